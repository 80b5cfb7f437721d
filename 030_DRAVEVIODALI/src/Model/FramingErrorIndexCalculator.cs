namespace DRAVEVIO.DALI.Model
{
    /// <summary>
    /// Calculates the corresponding address index from a framing error index.
    /// </summary>
    public class FramingErrorIndexCalculator
    {
        /// <summary>
        /// Calculates the corresponding address index from a framing error index.
        /// </summary>
        /// <param name="framingErrorIndex">The framing error to translate (starting from zero).</param>
        /// <returns>The corresponding address index to the given framing error index (also starting from zero).</returns>
        public int GetAddressIndex(int framingErrorIndex)
        {
            return framingErrorIndex / 8 * 8 + 7 - framingErrorIndex % 8;
        }
    }
}
