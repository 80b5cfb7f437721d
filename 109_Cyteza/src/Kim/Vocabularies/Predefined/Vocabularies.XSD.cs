/*
 * The XML Schema datatypes and the WoT Thing Description vocabulary. Member names are the ones
 * callers use; where the term is spelled otherwise, the Description attribute holds its text.
 */
using System.ComponentModel;

namespace Cyteza.Kim.Vocabularies.Predefined
{
    public static partial class Vocabularies
    {
        public enum XSD
        {
            [Description("anyURI")] AnyURI,
            [Description("base64Binary")] Base64Binary,
            [Description("boolean")] Boolean,
            [Description("byte")] Byte,
            [Description("dateTime")] DateTime,
            [Description("dateTimeStamp")] DateTimeStamp,
            [Description("decimal")] Decimal,
            [Description("double")] Double,
            [Description("float")] Float,
            [Description("hexBinary")] HexBinary,
            [Description("int")] Int,
            [Description("integer")] Integer,
            [Description("language")] Language,
            [Description("long")] Long,
            Name,
            NCName,
            NMTOKEN,
            [Description("negativeInteger")] NegativeInteger,
            [Description("nonNegativeInteger")] NonNegativeInteger,
            [Description("nonPositiveInteger")] NonPositiveInteger,
            [Description("normalizedString")] NormalizedString,
            [Description("positiveInteger")] PositiveInteger,
            [Description("short")] Short,
            [Description("string")] String,
            [Description("token")] Token,
            [Description("unsignedByte")] UnsignedByte,
            [Description("unsignedInt")] UnsignedInt,
            [Description("unsignedLong")] UnsignedLong,
            [Description("unsignedShort")] UnsignedShort
        }

        public enum ThingDescription
        {
        }
    }
}
