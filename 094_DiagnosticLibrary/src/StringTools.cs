using System;
using System.Collections.Generic;

namespace DiagnosticLibrary
{
    public static class StringTools
    {
        /// <summary>
        /// Every start index of value in text, left to right (ordinal, overlapping matches included).
        /// </summary>
        public static IEnumerable<int> IndexOfAll(string text, string value)
        {
            var result = new List<int>();
            for (int index = text.IndexOf(value, StringComparison.Ordinal); index >= 0; index = text.IndexOf(value, index + 1, StringComparison.Ordinal))
            {
                result.Add(index);
            }
            return result;
        }
    }
}
