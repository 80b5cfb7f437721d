/*
 * Turns a non-negative int into a base-36 string whose digits are lowercase letters followed by
 * 0-9. The result is left-padded with 'a', the zero digit, to at least four characters.
 */
using System;
using System.Linq;
using System.Text;

namespace Selsatia.Common.GDS_RestApi
{
    public static class UidConverter
    {
        private static readonly int UidBase = UidChars.Length;
        private const string UidChars = "abcdefghijklmnopqrstuvwxyz0123456789";
        private const int Numerics = 4;
        public const int UidMaxNumber = 1213056;
    
        public static string ConvertToUid(int number)
        {
            // Input that is out of range returns an empty string instead of throwing.
            if (number > UidMaxNumber || number < 0)
            {
                return String.Empty;
            }

            int remainder;
            String returnValue = "";

            // Digits are produced least significant first and prepended. Example: 37 gives
            // remainder 1 ('b') and leaves 1, then the final 'b' makes "bb", which is padded to
            // "aabb".
            while (number >= UidBase)
            {
                remainder = number % UidBase;
                returnValue = UidChars[remainder] + returnValue;
                number = number / UidBase;
            }

            returnValue = UidChars[number] + returnValue; //last number

            StringBuilder result = new StringBuilder();

            if(Numerics - returnValue.Length > 0)
            {
                result.Append(UidChars[0], Numerics - returnValue.Length);
            }

            return result.Append(returnValue).ToString();
        }
    }
}
