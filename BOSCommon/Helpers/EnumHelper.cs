using System.ComponentModel;
using System.Reflection;

namespace BOSCommon.Helpers
{
    public static class EnumHelper
    {
        /// <summary>The text of an enum value's [Description], or its name when it has none.</summary>
        public static string GetEnumDescription(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            return field?.GetCustomAttribute<DescriptionAttribute>(false)?.Description ?? value.ToString();
        }
    }
}
