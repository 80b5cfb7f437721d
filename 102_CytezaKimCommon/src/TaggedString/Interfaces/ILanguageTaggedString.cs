namespace Cyteza.Kim.Common.TaggedString.Interfaces
{
	/// <summary>
	/// A text and the language it is written in (an RDF language-tagged string).
	/// </summary>
	public interface ILanguageTaggedString
	{
		string Value { get; }

		/// <summary>The language tag, such as "en"; empty or null when the text has none.</summary>
		string Language { get; }
	}
}
