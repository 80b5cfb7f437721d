using System;
using System.Linq;

namespace lanleLor.Utils
{
    public static class ReflectionUtils
    {
        /// <summary>
        /// The attribute of the given type put on an enum member, or null.
        /// </summary>
        public static T ExtractAttributeFromEnumValue<T>(this Enum value) where T : Attribute
        {
            var member = value.GetType().GetField(value.ToString());
            return member?.GetCustomAttributes(typeof(T), false).Cast<T>().FirstOrDefault();
        }

        /// <summary>
        /// The first attribute of the given type on the enum member that matches the predicate, or null.
        /// </summary>
        public static T ExtractAttributeFromEnumValue<T>(this Enum value, Func<T, bool> predicate) where T : Attribute
        {
            var member = value.GetType().GetField(value.ToString());
            return member?.GetCustomAttributes(typeof(T), false).Cast<T>().FirstOrDefault(predicate);
        }
    }
}
