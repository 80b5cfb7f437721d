/*
 * Shortens a string until its UTF-8 encoding fits within a byte limit, dropping characters from
 * the end one at a time. For example, "aé" is 3 UTF-8 bytes, so with a limit of 2 it becomes "a".
 */
using BOSCommon;
using BOSCommon.Node.Common;
using BOSCommon.Node.Object;
using ZalraNor.Devices.Base;

namespace ZalraNor.Common
{
    public static class StringEncodingHelper
    {
        /// <summary>
        /// Returns maximum length of string possible to set by UTF8.
        /// </summary>
        /// <param name="desiredString"></param>
        /// <param name="maxByteLengthInUTF8">Returned string maximum length.</param>
        public static string GetStringByUTF8MaximumByteLength(string desiredString, int maxByteLengthInUTF8)
        {
            System.Text.Encoding utf8 = System.Text.Encoding.UTF8;
            string resultString = desiredString;
            byte[] utf8Bytes = utf8.GetBytes(resultString);

            // The string is re-encoded on every pass, so multi-byte characters are measured by
            // their real UTF-8 size.
            while (utf8Bytes.Length > maxByteLengthInUTF8)
            {
                resultString = resultString.Remove(resultString.Length - 1, 1);
                // If the new last character is a high surrogate, it is removed too, so the result
                // never ends in half of a surrogate pair.
                if (resultString.Length > 0 && char.IsHighSurrogate(resultString[resultString.Length - 1]))
                {
                    resultString = resultString.Remove(resultString.Length - 1, 1);
                }
                utf8Bytes = utf8.GetBytes(resultString);
            }

            return resultString;
        }
    }
}
