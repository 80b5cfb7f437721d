/*
 * Constants holding three 16-bit manufacturer ID values.
 */
namespace NCytezaUpdateV4Lib
{

    public static class CManufacturerId
    {
        public const ushort CALRELIO = 0x00A6;
        public const ushort JUNG = 0x0004;
        public const ushort LIME = 0x0198;
    }
}
