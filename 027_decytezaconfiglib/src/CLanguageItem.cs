
/*
 * Pairs a language code with its display text; both default to empty strings.
 */
namespace de.cyteza.config_lib
{
    public class CLanguageItem
    {
        public string Code = "";
        public string Text = "";

        public CLanguageItem()
        { }

        public CLanguageItem(string _code, string _text)
        {
            Code = _code;
            Text = _text;
        }
    }
}
