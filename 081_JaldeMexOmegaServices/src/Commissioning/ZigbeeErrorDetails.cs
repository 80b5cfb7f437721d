/*
 * A wireless device reported because the installation contains no Hybrid bus device.
 */
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.Services.Commissioning
{
    public class ZigbeeErrorDetails : CommonErrorDetails
    {
        public AbstractDevice Device { get; set; }
    }
}
