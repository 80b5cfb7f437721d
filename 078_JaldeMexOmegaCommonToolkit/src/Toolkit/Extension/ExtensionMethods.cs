/*
 * String helpers.
 */
using System;

namespace JaldeMex.Omega.Common.Toolkit.Extension
{
    public static class ExtensionMethods
    {
        /// <summary>
        /// Whether the text holds the value, ignoring case; false when either is null.
        /// </summary>
        public static bool ContainsIgnoreCase(this string text, string value)
        {
            return text != null && value != null && text.IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }
}
