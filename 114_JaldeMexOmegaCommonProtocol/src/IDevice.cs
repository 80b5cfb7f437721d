/*
 * Declares a single copy operation that returns a new bus device.
 */
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.CommonProtocol
{
    public interface IDevice
    {
        BusDevice CopyDevice(Domain domain, BusDevice device, Line line, int segment);
    }
}
