/*
 * A device-level finding; Device may be null when a reported load id matched no load.
 */
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.Services.Commissioning
{
    public class DevicesErrorDetails : CommonErrorDetails
    {
        public AbstractDevice Device { get; set; }
    }
}
