/*
 * Checks of bus addresses typed by the user. An individual address is area.line.device with area
 * and line 0..15 and device 0..255 (for example 1.1.255).
 */
using Cyteza.Falcon;

namespace JaldeMex.Omega.Services.Standalone.Helper
{
    public interface ICytezaHelper
    {
        bool IsValidIndividualAddress(string individualAddress);
    }

    public class CytezaHelper : ICytezaHelper
    {
        public bool IsValidIndividualAddress(string individualAddress) =>
            IndividualAddress.TryParse(individualAddress, out _);
    }
}
