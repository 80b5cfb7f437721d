/*
 * Holds one segment's devices, its optional power supply and repeater, and its consumption value.
 * The device list is kept in IndividualAddress order: AddDevice inserts in order, and SortDevices
 * restores the order for the whole list.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.Services.CytezaTopology.Models
{
    using Resources = JaldeMex.Omega.Services.Resources.Resources_Topology;

    public class CytezaSegment : CytezaTopologyConfig
    {
        private ObservableCollection<CytezaDevice> devices;
        private CytezaDevice powerSupply;
        private CytezaDevice repeater;
        private double consumption;

        public ObservableCollection<CytezaDevice> Devices
        {
            get => devices;
            set
            {
                devices = value;
                OnPropertyChanged(nameof(Devices));
            }
        }

        public CytezaDevice PowerSupply
        {
            get => powerSupply;
            set
            {
                powerSupply = value;
                OnPropertyChanged(nameof(PowerSupply));
            }
        }

        public CytezaDevice Repeater
        {
            get => repeater;
            set
            {
                repeater = value;
                OnPropertyChanged(nameof(Repeater));
            }
        }

        public double Consumption
        {
            get => consumption;
            set
            {
                consumption = value;
                OnPropertyChanged(nameof(Consumption));
            }
        }

        public CytezaSegment(int id)
        {
            Id = id;
            Name = Resources.txtSegment + " " + id;
            devices = new ObservableCollection<CytezaDevice>();
        }

        public void SortDevices()
        {
            // Zero or one device is already sorted. Returning early also avoids replacing the
            // collection and raising a Devices change.
            if (devices.Count < 2)
                return;

            // This replaces the collection instead of reordering it, so bindings must re-read
            // Devices. Handlers attached to the old collection stay on the old one. OrderBy is
            // stable, and null addresses (TP1 devices) sort first.
            Devices = new ObservableCollection<CytezaDevice>(Devices.OrderBy(d => d.IndividualAddress));
        }

        public void AddDevice(CytezaDevice device)
        {
            // The device goes before the first existing device whose address is greater, so equal
            // addresses keep their insertion order. For example, adding 4 to [2,4,7] puts it after
            // the existing 4. A null address goes after any existing nulls. The result is only
            // fully sorted if the list was already sorted.
            for (int i = 0; i < devices.Count; i++)
            {
                if (Comparer<int?>.Default.Compare(device.IndividualAddress, devices[i].IndividualAddress) < 0)
                {
                    Devices.Insert(i, device);
                    return;
                }
            }

            Devices.Add(device);
        }
    }
}
