/*
 * Picks a designer routine by bus type and returns the device it makes. Copy switches on the
 * source device's bus type and create switches on the catalog product's bus type. An extension
 * always uses one routine, tied to its master device.
 */
using Welsaria.Omega.Core.Design;
using Welsaria.Omega.Core.Model;
using Welsaria.Omega.Core.Library.Catalog;
using Welsaria.Omega.Core.Library.Products;

namespace JaldeMex.Omega.CommonProtocol
{
    public class DeviceHelper : IDeviceHelper
    {
        /// <summary>
        /// Common-protocol and Modbus devices share the generic bus copy, and line is used only by
        /// the default twisted-pair branch.
        /// </summary>
        public BusDevice CopyDevice(Domain domain, BusDevice device, Line line, int segment)
        {
            switch (device.BusType)
            {
                case BusType.CommonProtocol:
                    return DomainDesigner.CopyBusDevice(domain, device);
                case BusType.Zigbee:
                    return DomainDesigner.CopyZigbeeDevice(domain, device);
                case BusType.Modbus:
                    return DomainDesigner.CopyBusDevice(domain, device);
                default:
                    return DomainDesigner.CopyCytezaDevice(domain, device, line, segment);
            }
        }

        public BusDevice CreateDevice(Domain domain, CatalogProduct prod, string name, Line line, int segment, int? ia = null)
        {
            // CommonProtocol is not listed here, so such products take the default branch with the
            // given line, segment and optional ia.
            switch (prod.BusType)
            {
                case BusType.Modbus:
                    return DomainDesigner.CreateBusDevice(domain, prod, name);
                case BusType.Zigbee:
                    return DomainDesigner.CreateZigbeeDevice(domain, prod, name, null);
                default:
                    return DomainDesigner.CreateCytezaDevice(domain, prod, name, line, segment, ia);
            }
        }

        public BusDevice CreateDeviceExtension(Domain domain, CatalogProduct prod, string name, BusDevice master, ActivationProcessor proc = null)
        {
            return DomainDesigner.CreateExtensionDevice(domain, prod, name, master, proc);
        }
    }
}
