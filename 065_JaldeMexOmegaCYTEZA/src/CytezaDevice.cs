/*
 * Implements the common device interface by handing each device copy to the domain designer.
 */
using Welsaria.Omega.Core.Design;
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.CYTEZA
{
    public class CytezaDevice : JaldeMex.Omega.CommonProtocol.IDevice
    {
        public BusDevice CopyDevice(Domain domain, BusDevice device, Line line, int segment)
        {
            return DomainDesigner.CopyCytezaDevice(domain, device, line, segment);
        }
    }
}
