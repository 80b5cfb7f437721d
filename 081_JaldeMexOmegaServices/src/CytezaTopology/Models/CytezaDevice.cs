/*
 * Wraps a bus device as a catalog product view model for the topology tree. It holds a display
 * name, the parent domain path and the device kind. TP1 devices also get a power value, while
 * devices on other bus types get an individual address and a dotted physical address. Ordering by
 * name is delegated to a string comparer helper that is resolved from the service container.
 */
using Welsaria.Omega.Core.Design;
using Welsaria.Omega.Core.Library.Products;
using Welsaria.Omega.Core.Model;
using System;
using JaldeMex.Omega.Common.Controls.Catalog;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Configuration;

namespace JaldeMex.Omega.Services.CytezaTopology.Models
{
    public class CytezaDevice : CatalogProductViewModel, IComparable
    {
        private string name;
        private string parentName;
        private CytezaDeviceType type;
        private BusDevice busDevice;
        private double powerDevice;
        private string physicalAddress;
        private IStringComparerHelper comparerHelper;

        public string Name
        {
            get => name;
            set
            {
                name = value;
	            OnPropertyChanged(nameof(Name));
            }
        }
        public string ParentName
        {
            get => parentName;
            set
            {
                parentName = value;
                OnPropertyChanged(nameof(ParentName));
            }
        }
        public CytezaDeviceType Type
        {
            get => type;
            set
            {
                type = value;
	            OnPropertyChanged(nameof(Type));
            }
        }
        public BusDevice BusDevice
        {
            get => busDevice;
            set
            {
                busDevice = value;
	            OnPropertyChanged(nameof(BusDevice));
            }
        }
        public double PowerDevice
        {
            get => powerDevice;
            set
            {
                powerDevice = value;
	            OnPropertyChanged(nameof(PowerDevice));
            }
        }
        public string PhysicalAddress
        {
            get => physicalAddress;
            set
            {
                physicalAddress = value;
	            OnPropertyChanged(nameof(PhysicalAddress));
            }
        }

        public int? IndividualAddress { get; private set; }

        /// <summary>
        /// busDevice must not be null, because the base constructor reads busDevice.CatalogProduct
        /// before this body runs.
        /// </summary>
        public CytezaDevice(string name, CytezaDeviceType type, BusDevice busDevice) : base(busDevice.CatalogProduct)
        {
            // The helper is resolved once per device, and CompareTo depends on it.
            comparerHelper = DIHelper.GetRequiredService<IStringComparerHelper>() as IStringComparerHelper;

            this.name = name;
            // The parent name is the device domain's short path, with its parts joined by "-".
            parentName = busDevice.Domain.GetShortPath(false, "-");
            this.type = type;
            this.busDevice = busDevice;
	        Label = name;

            // Only TP1 devices get a power value, and their IndividualAddress stays null. Devices
            // on every other bus type get an address, and their PowerDevice stays 0.
            if (busDevice.BusType == BusType.TP1)
            {
                PowerDevice = Tp1PowerSupplyDeviceDesigner.GetPower(busDevice);
            }
            else
            {
                UpdatePhysicalAddress();
            }
        }

        /// <summary>
        /// Casts PhysicalDevice to SModeDevice, so a device of any other kind throws
        /// InvalidCastException. Nothing refreshes these values automatically, so call this again
        /// after the device's line or Ia changes. For example, if the line address text is L and Ia
        /// is 5, PhysicalAddress becomes "L.5".
        /// </summary>
        public void UpdatePhysicalAddress()
        {
            var lineAddress = LineDesigner.AddressToString(((SModeDevice)BusDevice.PhysicalDevice).Line.Address);
            IndividualAddress = ((SModeDevice)BusDevice.PhysicalDevice).Ia;
            PhysicalAddress = $"{lineAddress}.{IndividualAddress}";
        }

        public int CompareTo(object obj)
        {
            // Returning 1 for null or for a non-device object places that object before this
            // device.
            if(!(obj is CytezaDevice other)) return 1;

            return comparerHelper.CompareStringsWithDigit(Name, other.Name);
        }
    }
}
