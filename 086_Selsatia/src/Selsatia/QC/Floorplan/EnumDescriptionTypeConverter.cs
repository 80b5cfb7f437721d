/*
 * Shows enum values to type-conversion clients by their DescriptionAttribute text, falling back to
 * the member name when the attribute is missing or empty. Conversions to any type other than
 * string go to the base EnumConverter.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using System.Globalization;

namespace Selsatia.QC.Floorplan
{
    public class EnumDescriptionTypeConverter : EnumConverter
    {
        public EnumDescriptionTypeConverter(Type type)
            : base(type)
        { }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture,
        object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                if (value != null)
                {
                    // Finds the enum field whose name equals ToString(). A combined flags value
                    // such as "A, B" or an undefined number such as "42" matches no field, so it
                    // falls through to an empty string.
                    FieldInfo fi = value.GetType().GetField(value.ToString());
                    if (fi != null)
                    {
                        var attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute),
                         false);
                        return ((attributes.Length > 0) && (!String.IsNullOrEmpty(attributes[0].Description))) ?
                        attributes[0].Description : value.ToString();
                    }
                }

                return string.Empty;
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
