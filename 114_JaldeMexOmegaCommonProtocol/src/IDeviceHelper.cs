/*
 * Declares the copy, create and extension operations for adding devices to a domain; DeviceHelper
 * implements them by choosing a routine from the bus type.
 */
using Welsaria.Omega.Core.Design;
using Welsaria.Omega.Core.Model;
using Welsaria.Omega.Core.Library.Catalog;

namespace JaldeMex.Omega.CommonProtocol
{
    public interface IDeviceHelper
    {
        BusDevice CopyDevice(Domain domain, BusDevice device, Line line, int segment);
        BusDevice CreateDevice(Domain domain, CatalogProduct prod, string name, Line line, int segment, int? ia = null);
        BusDevice CreateDeviceExtension(Domain domain, CatalogProduct prod, string name, BusDevice master, ActivationProcessor proc = null);
    }
}
