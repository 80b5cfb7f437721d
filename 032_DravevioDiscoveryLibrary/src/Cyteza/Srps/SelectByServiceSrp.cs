/*
 * Builds or reads a four-byte SRP that carries a service family id and a minimum version after the
 * header.
 */
namespace Dravevio.DiscoveryLibrary.Cyteza.Srps
{
    public class SelectByServiceSrp : SrpBlock
    {
        public SelectByServiceSrp(byte[] frame, int offset) : base(frame, offset)
        {
        }

        /// <summary>
        /// A new block starts with family and version bytes of zero until they are set.
        /// </summary>
        public SelectByServiceSrp() : base(4, TypeCode.SelectByServiceSrp, true)
        {
        }

        public ServiceFamily ServiceFamilyId
        {
            get => (ServiceFamily) Bytes[2];
            set => Bytes[2] = (byte) value;
        }

        public byte MinimumVersion
        {
            get => Bytes[3];
            set => Bytes[3] = value;
        }
    }
}
