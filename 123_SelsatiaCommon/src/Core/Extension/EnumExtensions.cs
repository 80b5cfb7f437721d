using System;
using System.Linq;

namespace Selsatia.Common.Core.Extension
{
    /// <summary>
    /// Reads attributes attached to enum members.
    /// </summary>
    public static class EnumExtensions
    {
        /// <summary>
        /// Returns the attribute of type <typeparamref name="T"/> on the enum member, or null.
        /// </summary>
        public static T Get<T>(this Enum value) where T : System.Attribute
        {
            var field = value.GetType().GetField(value.ToString());
            return field == null ? null : field.GetCustomAttributes(typeof(T), false).OfType<T>().FirstOrDefault();
        }
    
        /// <summary>
        /// Returns the text of the attribute of type <typeparamref name="T"/> on the enum member,
        /// or the member name when it has none.
        /// </summary>
        public static string AsString<T>(this Enum value) where T : System.Attribute
        {
            var attribute = value.Get<T>();
            return attribute == null ? value.ToString() : attribute.ToString();
        }
    }
}
