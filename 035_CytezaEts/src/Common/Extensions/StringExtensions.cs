using System;
using System.Net;

namespace Cyteza.Ets.Common.Extensions
{
    /// <summary> String extensions. </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// Truncates.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="maxLength">Length of the maximum.</param>
        /// <returns>The text truncated at maxLength chars.</returns>
        /// <exception cref="ArgumentOutOfRangeException">maxLength - maxLength must not be negative!</exception>
        public static string Truncate(this string text, int maxLength)
        {
            if (maxLength < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(maxLength), "maxLength must not be negative!");
            }

            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            if (text.Length <= maxLength)
            {
                return text;
            }

            return text.Substring(0, maxLength);
        }

        /// <summary> URL encode. </summary>
        /// <param name="text"> The text. </param>
        /// <returns> The string URL encoded </returns>
        internal static string UrlEncode(this string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            return WebUtility.UrlEncode(text);
        }

        /// <summary> Remove line endings. </summary>
        /// <param name="text"> The text. </param>
        /// <returns> String without line feeds and without carriage returns. </returns>
        public static string RemoveLineEndings(this string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            return text.Replace("\r", "").Replace("\n", "");
        }
    }
}
