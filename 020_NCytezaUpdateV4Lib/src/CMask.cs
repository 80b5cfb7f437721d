/*
 * Constants holding the known 16-bit MASK values that CUpdateFile accepts.
 */
namespace NCytezaUpdateV4Lib
{
    public static class CMask
    {
        /// <summary>
        /// CUpdateFile accepts a file only if its MASK equals one of these five values.
        /// </summary>
        public const ushort ApplicationStackXmega0705 = 0x705;
        public const ushort IpInterfaceStack0021 = 0x0021; //IP-Interface
        public const ushort IpRouterStack091A = 0x091A; //IP_Router und IP_Backbone
        public const ushort TpKopplerStack0912 = 0x912;
        public const ushort ApplicationStackSystemBSecureTm4c07B0 = 0x7B0;
    }
}
