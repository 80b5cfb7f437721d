using Cyteza.Kim.Common.TaggedString.Interfaces;

namespace Cyteza.Kim.Common.TaggedString
{
	public sealed class LanguageTaggedString : ILanguageTaggedString, IEquatable<LanguageTaggedString>
	{
		public LanguageTaggedString(string value, string language)
		{
			Value = value ?? throw new ArgumentNullException(nameof(value));
			Language = language;
		}

		public string Value { get; }

		public string Language { get; }

		public bool Equals(LanguageTaggedString other) =>
			other != null && Value == other.Value && (Language ?? string.Empty) == (other.Language ?? string.Empty);

		public override bool Equals(object obj) => Equals(obj as LanguageTaggedString);

		public override int GetHashCode() => Value.GetHashCode();

		public override string ToString() => string.IsNullOrEmpty(Language) ? Value : $"{Value}@{Language}";
	}
}
