using System.ComponentModel;

namespace SollaRex.Common.Enums
{
    /// <summary>Languages of names and synonyms; the description is the language code sent to Google.</summary>
    public enum LanguageEnum
    {
        [Description("en")] English,
        [Description("ar")] Arabic,
        [Description("zh")] Chinese,
        [Description("fr")] French,
        [Description("de")] German,
        [Description("it")] Italian,
        [Description("ko")] Korean,
        [Description("pt")] Portuguese,
        [Description("es")] Spanish,
        [Description("th")] Thai,
    }
}
