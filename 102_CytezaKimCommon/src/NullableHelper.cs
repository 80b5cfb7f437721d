namespace Cyteza.Kim.Common
{
	/// <summary>
	/// Turns a value that may be null into one that is not, or throws. Generated code passes the line
	/// that required the value, which the exception message names.
	/// </summary>
	public static class NullableHelper
	{
		/// <summary>The value; an <see cref="ArgumentNullException"/> when it is null.</summary>
		public static T Required<T>(this T value, string message = null, int sourceLineNumber = 0) where T : class =>
			value ?? throw new ArgumentNullException(nameof(value), Describe<T>(message, sourceLineNumber, "is required"));

		public static T Required<T>(this T? value, string message = null, int sourceLineNumber = 0) where T : struct =>
			value ?? throw new ArgumentNullException(nameof(value), Describe<T>(message, sourceLineNumber, "is required"));

		/// <summary>The value; an <see cref="InvalidOperationException"/> when it is null.</summary>
		public static T InvalidOperationWhenNull<T>(this T value, string message = null, int sourceLineNumber = 0) where T : class =>
			value ?? throw new InvalidOperationException(Describe<T>(message, sourceLineNumber, "was expected, but there is none"));

		public static T InvalidOperationWhenNull<T>(this T? value, string message = null, int sourceLineNumber = 0) where T : struct =>
			value ?? throw new InvalidOperationException(Describe<T>(message, sourceLineNumber, "was expected, but there is none"));

		// The same checks called as plain static methods (through using static, which does not
		// offer extension methods that way); the line is a long so that the signatures differ.
		public static T Required<T>(T value) where T : class => value.Required(null);

		public static T Required<T>(T? value) where T : struct => value.Required(null);

		public static T Required<T>(T value, string message, long sourceLineNumber) where T : class => value.Required(message, (int)sourceLineNumber);

		public static T InvalidOperationWhenNull<T>(T value) where T : class => value.InvalidOperationWhenNull(null);

		public static T InvalidOperationWhenNull<T>(T value, string message, long sourceLineNumber) where T : class =>
			value.InvalidOperationWhenNull(message, (int)sourceLineNumber);

		private static string Describe<T>(string message, int sourceLineNumber, string problem) =>
			(message ?? $"A value of type {typeof(T).Name} {problem}.") + (sourceLineNumber > 0 ? $" (line {sourceLineNumber})" : string.Empty);
	}
}
