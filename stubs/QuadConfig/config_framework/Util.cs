// Stand-in for the configurator's plug-in framework: helpers of the plug-ins' item handling.
using System.Collections.Generic;

namespace de.cyteza.config_framework.Core.Util
{
    public static class ItemUtils
    {
        /// <summary>
        /// The ID stored for an item, or a new one from the sequence when none is stored; the sequence then
        /// stays above every ID read, so later new items do not reuse one.
        /// </summary>
        public static int GetCommonID(string value, ref int sequence)
        {
            int id;
            if (int.TryParse(value, out id) && id > 0)
            {
                if (id >= sequence)
                {
                    sequence = id + 1;
                }
                return id;
            }
            return sequence++;
        }
    }
}

namespace de.cyteza.config_framework.Extension
{
    public static class DictionaryExtensions
    {
        /// <summary>The pairs as rows of a two-column array: key, value.</summary>
        public static T[,] ConvertDictionaryToArray2D<T>(this IDictionary<T, T> dictionary)
        {
            T[,] array = new T[dictionary.Count, 2];
            int row = 0;
            foreach (KeyValuePair<T, T> pair in dictionary)
            {
                array[row, 0] = pair.Key;
                array[row, 1] = pair.Value;
                row++;
            }
            return array;
        }
    }
}
