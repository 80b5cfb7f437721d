/*
 * Natural ordering of names that hold numbers, so "Room 2" sorts before "Room 10".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.Omega.Common.Toolkit
{
    public interface IStringComparerHelper
    {
        /// <summary>
        /// Compares two strings, taking runs of digits as numbers; case is ignored.
        /// </summary>
        int CompareStringsWithDigit(string x, string y);

        /// <summary>
        /// Returns the items sorted by the named property's text, in natural order.
        /// </summary>
        List<object> NaturalSort(IEnumerable items, string propertyName);
    }

    public class StringComparerHelper : IStringComparerHelper
    {
        public int CompareStringsWithDigit(string x, string y)
        {
            if (ReferenceEquals(x, y)) return 0;
            if (x == null) return -1;
            if (y == null) return 1;

            int i = 0, j = 0;
            while (i < x.Length && j < y.Length)
            {
                if (char.IsDigit(x[i]) && char.IsDigit(y[j]))
                {
                    int startX = i, startY = j;
                    while (i < x.Length && char.IsDigit(x[i])) i++;
                    while (j < y.Length && char.IsDigit(y[j])) j++;
                    string numberX = x.Substring(startX, i - startX).TrimStart('0');
                    string numberY = y.Substring(startY, j - startY).TrimStart('0');
                    int result = numberX.Length != numberY.Length
                        ? numberX.Length.CompareTo(numberY.Length)
                        : string.CompareOrdinal(numberX, numberY);
                    if (result != 0) return result;
                }
                else
                {
                    int result = char.ToUpperInvariant(x[i]).CompareTo(char.ToUpperInvariant(y[j]));
                    if (result != 0) return result;
                    i++;
                    j++;
                }
            }
            return (x.Length - i).CompareTo(y.Length - j);
        }

        public List<object> NaturalSort(IEnumerable items, string propertyName)
        {
            List<object> list = items.Cast<object>().ToList();
            return list.OrderBy(item => PropertyText(item, propertyName), Comparer<string>.Create(CompareStringsWithDigit)).ToList();
        }

        private static string PropertyText(object item, string propertyName)
        {
            object value = item?.GetType().GetProperty(propertyName)?.GetValue(item);
            return value?.ToString() ?? string.Empty;
        }
    }
}
