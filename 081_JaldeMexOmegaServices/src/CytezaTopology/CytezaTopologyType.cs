/*
 * Each topology kind has exactly one shared instance that pairs its enum value with a localized
 * display name. ToString gives the name for the UI, and ToEnum recovers the enum value.
 * GetTypeFromEnum returns the matching static instance, so instances can be compared by reference.
 */
namespace JaldeMex.Omega.Services.CytezaTopology
{
    using Resources = JaldeMex.Omega.Services.Resources.Resources_Topology;

    public sealed class CytezaTopologyType
    {
        private readonly string _name;
        private readonly EnumCytezaTopologyType _type;

        public static readonly CytezaTopologyType TpBackbone = new CytezaTopologyType(EnumCytezaTopologyType.TpBackbone, Resources.txtTopologyTypeTp);
        public static readonly CytezaTopologyType IpBackbone = new CytezaTopologyType(EnumCytezaTopologyType.IpBackbone, Resources.txtTopologyTypeIpBackbone);
        public static readonly CytezaTopologyType IpMainLine = new CytezaTopologyType(EnumCytezaTopologyType.IpMainLine, Resources.txtTopologyTypeIpMainLine);

        /// <summary>
        /// The constructor is private, so the three static fields are the only instances that can
        /// exist.
        /// </summary>
        private CytezaTopologyType(EnumCytezaTopologyType type, string name)
        {
            _type = type; _name = name;
        }

        public override string ToString()
        {
            return _name;
        }

        public EnumCytezaTopologyType ToEnum()
        {
	        return _type;
        }

        public static CytezaTopologyType GetTypeFromEnum(EnumCytezaTopologyType type)
        {
            switch (type)
            {	        
                case EnumCytezaTopologyType.TpBackbone: return TpBackbone;
                case EnumCytezaTopologyType.IpBackbone: return IpBackbone;	            
                case EnumCytezaTopologyType.IpMainLine: return IpMainLine;	            
                // Any enum value not listed here falls back to TpBackbone instead of throwing.
                default: return TpBackbone;
            }
        }
    }
}
