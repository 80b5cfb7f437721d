using System.Net;

namespace BOSCommon.Security.Data
{
    /// <summary>An address on the server's block list (logins failed too often from it, or entered by hand), and since when.</summary>
    [Serializable]
    public class BruteForceLog
    {
        public BruteForceLog()
        {
        }

        public BruteForceLog(IPAddress address)
        {
            Address = address.GetAddressBytes();
            DateTime = DateTime.Now;
        }

        /// <summary>The address's bytes (new IPAddress(Address) gives it back).</summary>
        public byte[] Address { get; set; }
        public DateTime DateTime { get; set; }
    }
}
