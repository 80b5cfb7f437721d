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
            Address = address;
        }

        public IPAddress Address { get; set; }
        public DateTime DateTime { get; set; } = DateTime.Now;

        public override bool Equals(object obj) => obj is BruteForceLog other && Equals(Address, other.Address) && DateTime == other.DateTime;
        public override int GetHashCode() => (Address?.GetHashCode() ?? 0) ^ DateTime.GetHashCode();
        public override string ToString() => $"{DateTime:G} {Address}";
    }
}
