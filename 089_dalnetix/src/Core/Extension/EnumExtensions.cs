using System;

namespace dalnetix.Core.Extension
{
    public static class EnumExtensions
    {
        /// <summary>
        /// The enum member named (or numbered) by text; the given value when the text names none.
        /// </summary>
        public static T Parse<T>(this T value, string text, bool ignoreCase = false) where T : struct
        {
            T result;
            if (!string.IsNullOrEmpty(text) && Enum.TryParse(text, ignoreCase, out result))
            {
                return result;
            }
            return value;
        }

        /// <summary>
        /// The attribute of type A on the enum member, or null.
        /// </summary>
        public static A Get<A>(this Enum value) where A : System.Attribute
        {
            return Selsatia.Common.Core.Extension.EnumExtensions.Get<A>(value);
        }
    }
}
