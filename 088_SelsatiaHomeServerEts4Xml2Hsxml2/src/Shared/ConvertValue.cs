/*
 * Translates project text values into the forms the hsxml output needs. It turns on/off words into
 * booleans, the group address structure into a label, and object size text such as "2 Bytes" into
 * either a bit count or a type code from 0 to 15, plus that code back into a bit count. The
 * size-to-code and code-to-bits tables agree: "2 Bytes" gives code 8, and "8" gives 16 bits, the
 * same as the direct bit count.
 */
using System;

namespace Selsatia.HomeServer.Ets4Xml2Hsxml2.Shared
{
    internal static class ConvertValue
    {
        /// <summary>
        /// Compares case-insensitively against ENABLED; every other text, including an empty one,
        /// gives false, and a null value throws.
        /// </summary>
        internal static bool EnabledDisabledToBool(string value)
        {
            if (value.ToUpper() == "ENABLED")
            {
                return true;
            }
            return false;
        }

        internal static string GaStructureToString(GroupAddressStructure structure)
        {
            switch (structure)
            {
                case GroupAddressStructure.FreeStructure:
                    return "free";
                case GroupAddressStructure.TwoLevelStructure:
                    return "two-level";
                case GroupAddressStructure.ThreeLevelStructure:
                    return "three-level";
                case GroupAddressStructure.UnknownStructure:
                default:
                    return "unknown";
            }
        }

        /// <summary>
        /// Expects "&lt;count&gt; &lt;unit&gt;" with one space: "4 Bit" gives 4*1 = 4 and "3 Bytes"
        /// gives 3*8 = 24. An unknown unit leaves the multiplier at 0 and so returns 0, a missing
        /// unit part throws IndexOutOfRangeException, and a non-numeric count throws.
        /// </summary>
        internal static ushort ObjectSizeToSizeInBit(string value)
        {
            if (value.ToUpper() == "LEGACYVARDATA")
                return 0;

            var parts = value.Split(' ');
            var count = Convert.ToUInt16(parts[0]);
            ushort multiple = 0;

            switch (parts[1].ToUpperInvariant())
            {
                case "BIT":
                    multiple = 1;
                    break;
                case "BYTE":
                    multiple = 8;
                    break;
                case "BYTES":
                    multiple = 8;
                    break;
            }

            // The product is computed as int and cast to ushort, so a count of 8192 bytes (65536
            // bits) wraps to 0.
            return (ushort)(count * multiple);
        }

        /// <summary>
        /// short needed for hsxml
        /// </summary>
        public static short ObjectSizeToObjectType(string value)
        {        
            // Needs an exact string such as "10 BYTES" after upper-casing; any unlisted size falls
            // to 0, the same code as "1 Bit".
            switch (value.ToUpperInvariant())
            {
                case "1 BIT":
                    return 0;
                case "2 BIT":
                    return 1;
                case "3 BIT":
                    return 2;
                case "4 BIT":
                    return 3;
                case "5 BIT":
                    return 4;
                case "6 BIT":
                    return 5;
                case "7 BIT":
                    return 6;
                case "1 BYTE":
                    return 7;
                case "2 BYTES":
                    return 8;
                case "3 BYTES":
                    return 9;
                case "4 BYTES":
                    return 10;
                case "6 BYTES":
                    return 11;
                case "8 BYTES":
                    return 12;
                case "10 BYTES":
                    return 13;
                case "14 BYTES":
                    return 14;
                case "LEGACYVARDATA":
                    return 15;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// short needed for hsxml
        /// </summary>
        public static short ObjectTypeToSizeInBit(string value)
        {
            // Matches the decimal text exactly and case-sensitively, so "08" or " 8" gives 0, and
            // code 15 for variable data also gives 0.
            switch (value)
            {
                case "0":
                    return 1;
                case "1":
                    return 2;
                case "2":
                    return 3;
                case "3":
                    return 4;
                case "4":
                    return 5;
                case "5":
                    return 6;
                case "6":
                    return 7;
                case "7":
                    return 8;
                case "8":
                    return 16;
                case "9":
                    return 24;
                case "10":
                    return 32;
                case "11":
                    return 48;
                case "12":
                    return 64;
                case "13":
                    return 80;
                case "14":
                    return 112;
                case "15":
                    return 0;
                default:
                    return 0;
            }
        }
    }
}
