namespace Cyteza.Kim.Common
{
	/// <summary>
	/// Turns a value that may be null into one that is not, or throws.
	/// </summary>
	public static class NullableHelper
	{
		/// <summary>The value; an <see cref="ArgumentNullException"/> when it is null.</summary>
		/// <param name="lineNumber">Where the value was required (generated code passes its line).</param>
		public static T Required<T>(this T value, string message = null, int lineNumber = 0) where T : class =>
			value ?? throw new ArgumentNullException(nameof(value), Describe<T>(message, lineNumber));

		public static T Required<T>(this T? value, string message = null, int lineNumber = 0) where T : struct =>
			value ?? throw new ArgumentNullException(nameof(value), Describe<T>(message, lineNumber));

		private static string Describe<T>(string message, int lineNumber) =>
			(message ?? $"A value of type {typeof(T).Name} is required.") + (lineNumber > 0 ? $" (line {lineNumber})" : string.Empty);

		/// <summary>The same check called as a plain static method (through using static).</summary>
		public static T Required<T>(T value) where T : class => value.Required(null);

		public static T Required<T>(T? value) where T : struct => value.Required(null);

		/// <summary>The value; an <see cref="InvalidOperationException"/> when it is null.</summary>
		public static T InvalidOperationWhenNull<T>(this T value, string message = null) where T : class =>
			value ?? throw new InvalidOperationException(message ?? $"A value of type {typeof(T).Name} was expected, but there is none.");

		public static T InvalidOperationWhenNull<T>(this T? value, string message = null) where T : struct =>
			value ?? throw new InvalidOperationException(message ?? $"A value of type {typeof(T).Name} was expected, but there is none.");
	}
}
