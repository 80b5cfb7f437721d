namespace Cyteza.Kim.KimParsing.Util
{
    public static class StringExtensions
    {
        /// <summary>"en50090-6-2" becomes "en5009062", "my-name" becomes "myName": hyphens go, the letter after each is upper case.</summary>
        public static string KebabToCamelCase(this string kebab)
        {
            var parts = kebab.Split('-');
            return parts[0] + string.Concat(parts.Skip(1).Where(p => p.Length > 0).Select(p => char.ToUpperInvariant(p[0]) + p.Substring(1)));
        }
    }
}
