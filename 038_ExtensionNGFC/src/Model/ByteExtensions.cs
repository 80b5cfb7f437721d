namespace Extension.NGFC
{
    internal static class ByteExtensions
    {
        /// <summary>Whether bit <paramref name="position"/> (0 = least significant) of the status byte is set.</summary>
        public static bool IsBitSet(this byte value, int position)
        {
            return Pellabex.Utils.BitUtils.IsBitSet(value, position);
        }
    }
}
