namespace dalnetix.Core.Extension
{
    public static class StringExtensions
    {
        /// <summary>
        /// The number text with its decimal separator ('.' or ',') replaced by the given one.
        /// </summary>
        public static string ReplaceDecimalSeparator(this string value, string separator)
        {
            if (string.IsNullOrEmpty(value) || string.IsNullOrEmpty(separator)) return value;
            return value.Replace(".", separator).Replace(",", separator);
        }
    }
}
