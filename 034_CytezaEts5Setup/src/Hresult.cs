/*
 * Tests HRESULT codes by sign alone, so that codes MSI reports in non-standard form cannot count
 * as success.
 */
namespace Cyteza.Ets5.Setup
{
    internal class Hresult
    {
        // We only need to parse HRESULTs in MSI custom actions. MSI internally uses non-standard HRESULTs
        // that mark error codes as success codes, which WPF refuses to handle.
        // So here we manually parse any HRESULT and don't allow MSI errors to be recognized as success codes.

        /// <summary>
        /// Determines if an HRESULT indicates success.
        /// </summary>
        /// <param name="status">HRESULT to check.</param>
        /// <returns>True if HRESULT indicates success.</returns>
        public static bool Succeeded(int status)
        {
            // Only the sign bit is checked. For example, 0 and 1 succeed, while any code with the
            // high bit set is negative as an int and fails.
            return (0 <= status);
        }
    }
}
