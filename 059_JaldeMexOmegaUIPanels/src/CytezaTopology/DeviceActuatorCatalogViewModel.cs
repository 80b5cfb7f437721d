/*
 * Lists devices not yet placed in the CYTEZA topology for the chosen floor or distribution panel and
 * keeps that list current as devices are placed or returned. Setting SelectedFloorPanel raises
 * PropertyChanged, which the class handles itself to reload the products and reapply filters; the
 * constructor subscribes before assigning, so the first value already loads the list. Products is
 * the shown, sorted list and AllProducts a copy of it, and the add and remove methods update both.
 */
using JaldeMex.Omega.Common.Controls.Catalog;
using JaldeMex.Omega.Common.Toolkit.Extension;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Services.CytezaTopology;
using JaldeMex.Omega.Services.CytezaTopology.Models;
using JaldeMex.Omega.UI.Panels.Domains;
using Welsaria.Omega.Core.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.Omega.UI.Panels.CytezaTopology
{
    public class DeviceActuatorCatalogViewModel : CatalogViewModel
    {
        private ICytezaTopologyManager cytezaTopologyManager;
        private object selectedFloorPanel;

        public object SelectedFloorPanel
        {
            get => selectedFloorPanel;
            set { selectedFloorPanel = value; OnPropertyChanged("SelectedFloorPanel"); }
        }

        public DeviceActuatorCatalogViewModel(Installation installation, object selectedFloorPanel) : base(installation)
        {
            cytezaTopologyManager = DIHelper.GetRequiredService<ICytezaTopologyManager>() as ICytezaTopologyManager;
            PropertyChanged += DeviceActuatorCatalogViewModel_PropertyChanged;
            SelectedFloorPanel = selectedFloorPanel;
        }

        private void DeviceActuatorCatalogViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedFloorPanel")
            {
                InitializeProducts();
                ApplyFilters();
            }
        }

        public override void InitializeProducts()
        {
            // With no selection both lists keep their current content.
            if (selectedFloorPanel != null)
            {
                var devices = new List<CytezaDevice>();
                // A panel shows actuators whose domain is that panel, a floor shows ordinary
                // devices anywhere under it, and any other object leaves the list empty.
                if (this.SelectedFloorPanel is Panel selectedPanel)
                {
                    devices = cytezaTopologyManager.NotAssociatedDevices.Where(d => d.Type == CytezaDeviceType.Actuator && d.BusDevice.DomainId == selectedPanel.DomainPanel.Id).ToList();
                }
                else if (this.SelectedFloorPanel is OmegaFloor selectedFloor)
                {
                    devices = cytezaTopologyManager.NotAssociatedDevices.Where(d => d.Type == CytezaDeviceType.Device && IsDeviceInFloor(d.BusDevice, selectedFloor.Id)).ToList();
                }

                Products.Clear();
                devices.ForEach(t => Products.AddSorted(t, null));
                // AllProducts is a separate copy, so later changes to Products do not reach it and
                // both must be updated together.
                AllProducts = Products.ToList();
            }
        }

        public void RemoveDeviceFromCatalog(CytezaDevice device)
        {
            if (device == null)
            {
                return;
            }
            // Matching is by bus device Id, so any CytezaDevice for the same bus device removes the
            // entry; a miss in either list is only written to the console.
            var valueToRemove = Products.FirstOrDefault(p => ((CytezaDevice)p).BusDevice.Id == device.BusDevice.Id);
            if (valueToRemove != null)
            {
                Products.Remove(valueToRemove);
            }
            else
            {
                Console.WriteLine("Error CYTEZA device {0} not found in Products", device.Name);
            }


            var valueToRemoveAllProducts = AllProducts.FirstOrDefault(p => ((CytezaDevice)p).BusDevice.Id == device.BusDevice.Id);
            if (valueToRemoveAllProducts != null)
            {
                AllProducts.Remove(valueToRemoveAllProducts);
            }
            else
            {
                Console.WriteLine("Error CYTEZA device {0} not found in AllProducts", device.Name);
            }
        }

        public void AddDevice(CytezaDevice device)
        {
            var deviceAdded = false;
            var currentDomain = device.BusDevice.Domain;
            // Walks up to the owning floor or panel: a device on a floor or panel uses that
            // domain, one in a room its parent floor, one in a zone its grandparent, e.g. zone 7
            // in room 4 on floor 2 resolves to floor 2.
            var domain = (currentDomain.DomainType == DomainType.Panel || currentDomain.DomainType == DomainType.Floor) ? currentDomain :
                                 (currentDomain.Parent.DomainType == DomainType.Floor ? currentDomain.Parent : currentDomain.Parent.Parent);

            if (this.SelectedFloorPanel is Panel)
            {
                if (device.Type == CytezaDeviceType.Actuator && ((Panel)this.SelectedFloorPanel).DomainPanel.Id == domain.Id)
                {
                    deviceAdded = true;
                }
            }
            else if (this.SelectedFloorPanel is OmegaFloor && device.Type == CytezaDeviceType.Device && ((OmegaFloor)this.SelectedFloorPanel).Floor.Id == domain.Id)
            {
                deviceAdded = true;
            }

            // A device outside the current floor or panel is ignored.
            if (deviceAdded)
            {
                Products.AddSorted(device, null);
                AllProducts.Add(device);
            }
        }

        /// <summary>
        /// A floor matches directly, a room through its parent and a zone through its grandparent;
        /// any other domain type never matches.
        /// </summary>
        private static bool IsDeviceInFloor(BusDevice device, int floorId)
        {
            return (device.Domain.DomainType == DomainType.Floor && device.DomainId == floorId) ||
                           (device.Domain.DomainType == DomainType.Room && device.Domain.Parent.Id == floorId) ||
                           (device.Domain.DomainType == DomainType.Zone && device.Domain.Parent.Parent.Id == floorId);
        }

        /// <summary>
        /// Left empty, so this catalog adds no filters of its own.
        /// </summary>
        protected override void InitializeFilters()
        {
        }
    }
}
