using BOSCommon.Drivers.Common;

namespace DorroFen.Drivers.Common
{
    /// <summary>
    /// Tells the serial layer a modem reply is complete when the buffer ends in carriage return
    /// plus line feed, or in the "&gt; " text prompt.
    /// </summary>
    public class GSMModemParser : ParserBase
    {
        private readonly byte[] mEndsWith = new byte[] { 13, 10 };
        private readonly byte[] mInput = new byte[] { 62, 32 };

        public override bool IsCommandComplete(byte[] buffer, int length)
        {
            if (EndsWith(buffer, mEndsWith, length))
                return true;
            
            return EndsWith(buffer, mInput, length);
        }
    }
}
