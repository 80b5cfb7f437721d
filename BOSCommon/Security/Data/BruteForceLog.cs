using System.Net;

namespace BOSCommon.Security.Data
{
    /// <summary>A suspicious login attempt (or a blocked address): the server blocks addresses on this list.</summary>
    [Serializable]
    public class BruteForceLog
    {
        public BruteForceLog()
        {
        }

        public BruteForceLog(IPAddress address)
        {
            Address = address.GetAddressBytes();
        }

        /// <summary>The address's bytes (new IPAddress(Address) gives it back).</summary>
        public byte[] Address { get; set; }
        public DateTime DateTime { get; set; } = DateTime.Now;

        public override bool Equals(object obj) =>
            obj is BruteForceLog other && (Address ?? new byte[0]).SequenceEqual(other.Address ?? new byte[0]) && DateTime == other.DateTime;

        public override int GetHashCode() => (Address == null ? 0 : new IPAddress(Address).GetHashCode()) ^ DateTime.GetHashCode();

        public override string ToString() => $"{DateTime:G} {(Address == null ? "" : new IPAddress(Address).ToString())}";
    }
}
