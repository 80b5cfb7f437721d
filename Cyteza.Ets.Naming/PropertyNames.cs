/*
 * Display names of object-model properties, as undo descriptions and messages show them. A name is
 * the property's words in lower case ("GroupAddresses" gives "group addresses"); a name ending in
 * "Plural" is the plural of the rest ("DevicePlural" gives "devices").
 */
using System.Text;

namespace Cyteza.Ets.Naming
{
    public static class PropertyNames
    {
        private const string PluralSuffix = "Plural";

        public static string GetPropertyName(string propertyName)
        {
            if (string.IsNullOrEmpty(propertyName))
            {
                return propertyName;
            }
            if (propertyName.EndsWith(PluralSuffix) && propertyName.Length > PluralSuffix.Length)
            {
                return Pluralize(Words(propertyName.Substring(0, propertyName.Length - PluralSuffix.Length)));
            }
            return Words(propertyName);
        }

        private static string Words(string name)
        {
            var text = new StringBuilder();
            for (int i = 0; i < name.Length; i++)
            {
                char c = name[i];
                bool wordStart = i > 0 && char.IsUpper(c) && (char.IsLower(name[i - 1]) || (i + 1 < name.Length && char.IsLower(name[i + 1])));
                if (wordStart)
                {
                    text.Append(' ');
                }
                bool acronym = char.IsUpper(c) && ((i + 1 < name.Length && char.IsUpper(name[i + 1])) || (i > 0 && char.IsUpper(name[i - 1]) && (i + 1 == name.Length || !char.IsLower(name[i + 1]))));
                text.Append(acronym ? c : char.ToLowerInvariant(c));
            }
            return text.ToString();
        }

        private static string Pluralize(string words)
        {
            if (words.EndsWith("s") || words.EndsWith("x") || words.EndsWith("ch") || words.EndsWith("sh"))
            {
                return words + "es";
            }
            if (words.EndsWith("y") && words.Length > 1 && "aeiou".IndexOf(words[words.Length - 2]) < 0)
            {
                return words.Substring(0, words.Length - 1) + "ies";
            }
            return words + "s";
        }
    }
}
