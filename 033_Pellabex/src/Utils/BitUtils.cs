/*
 * Tests single bits and decodes a four-byte packed timestamp into a "day.month.year / hh:mm:ss"
 * string.
 */
namespace Pellabex.Utils
{
    public static class BitUtils
    {
        public static bool IsBitSet(byte b, int pos)
        {
            // pos counts from 0 at the least significant bit.
            return ((b & (1 << pos)) != 0);
        }

        public static string GetDate(byte[] data)
        {
            // With data[0] most significant, the 32 bits hold, from the top: 6 year bits, 4 month,
            // 5 day, 6 seconds, 6 minutes and 5 hours. data needs at least four bytes.
            var hours = data[3] & 0x001F;
            var minutes = ((data[3] >> 5) + ((data[2] << 3) & 0x3F));
            var seconds =  ((data[2] >> 3) + ((data[1] << 5) & 0x3F));
            var day = ((data[1] >> 1) & 0x1F);
            var month = (((data[1] >> 6) + (data[0] << 2)) & 0xF);
            var year = ((data[0] >> 2) & 0x3F) + 2020;

            // Only the time parts are zero-padded, so day and month print without a leading zero.
            string strHours = hours < 10 ? $"0{hours}" : hours.ToString();
            string strMinutes =  minutes < 10 ? $"0{minutes}" : minutes.ToString();
            string strSeconds =  seconds < 10 ? $"0{seconds}" : seconds.ToString();

            return $"{day}.{month}.{year} / {strHours}:{strMinutes}:{strSeconds}";
        }
    
    }
}
