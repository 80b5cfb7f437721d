/*
 * Lists, for the selected floor, every load whose Panel is null as a catalog entry. Assigning
 * SelectedFloor raises PropertyChanged, and its handler rebuilds the entries and reapplies the
 * filters, so the floor setter is the one trigger for a refresh. Products holds the visible,
 * sorted entries and AllProducts a copy of them. RemoveDeviceFromCatalog and AddDevice keep both
 * in step when a load is taken or given back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using JaldeMex.Omega.Common.Controls.Catalog;
using JaldeMex.Omega.Common.Controls.Catalog.Filters;
using JaldeMex.Omega.Common.Toolkit.Extension;
using JaldeMex.Omega.UI.Panels.Domains;
using Welsaria.Omega.Core.Design;
using Welsaria.Omega.Core.Library.Catalog;
using Welsaria.Omega.Core.Library.Products;
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.UI.Panels.Actuators
{
    public class LoadsCatalogViewModel : CatalogViewModel
    {
        private OmegaFloor selectedFloor;
        public OmegaFloor SelectedFloor
        {
            get => selectedFloor;
            set
            {
                selectedFloor = value;
                OnPropertyChanged(nameof(SelectedFloor));
            }
        }

        #region Constructor

        public LoadsCatalogViewModel(Installation installation, OmegaFloor selectedFloor)
            : base(installation)
        {
            // The handler is subscribed before the floor is assigned so that this first assignment
            // builds the list. In the other order the list would stay empty until the floor
            // changed again.
            PropertyChanged += LoadsCatalogViewModel_PropertyChanged;
            SelectedFloor = selectedFloor;
        }

        private void LoadsCatalogViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(SelectedFloor))
            {
                InitializeProducts();
                ApplyFilters();
            }
        }
        #endregion

        #region Products
        public override void InitializeProducts()
        {
            if (SelectedFloor != null)
            {
                var products = new List<LoadsProductViewModel>();

                // A null floor leaves the current entries as they are. Otherwise the list is
                // cleared first, so loads are not duplicated across refreshes.
                Products.Clear();

                GetAllLoadsInDomain(products, SelectedFloor.Floor);

                products.ForEach(p => Products.AddSorted(p));

                // AllProducts is replaced by a copy of the sorted entries, so later changes to
                // Products do not reach it on their own.
                AllProducts = Products.ToList();
            }
        }

        public static int GetAllLoadsInDomain(List<LoadsProductViewModel> catalogProducts, Domain domain)
        {
            int devicesWithoutModule = 0;

            // Current Domain
            if (domain.DomainType == DomainType.Zone)
            {
                // The starting domain is scanned only when it is a Zone, while every child from
                // GetAllChildren is scanned whatever its type. The return value is the number of
                // entries added.
                devicesWithoutModule += GetPowerDevices(catalogProducts, domain);
            }

            // Subdomains
            foreach (var subdomain in DomainDesigner.GetAllChildren(domain))
            {
                devicesWithoutModule += GetPowerDevices(catalogProducts, subdomain);
            }

            return devicesWithoutModule;
        }

        private static int GetPowerDevices(IList<LoadsProductViewModel> catalogProducts, Domain domain)
        {
            int devicesWithoutModule = 0;

            var noModuleDevices = domain.GetPowerDevices()
                                        .Where(d => d.Panel == null)
                                        .ToList();

            if (noModuleDevices.Count > 0)
            {
                foreach (var device in noModuleDevices)
                {
                    LoadsProductViewModel loadViewModel = new LoadsProductViewModel(device);
                    catalogProducts.Add(loadViewModel);
                    devicesWithoutModule++;
                }
            }
            return devicesWithoutModule;
        }
        #endregion

        #region Filters

        protected override void InitializeFilters()
        {
            this.ComboFilters = CatalogFilterHelper.GetCatalogLoadComboFilters();
            this.CheckboxFilters = CatalogFilterHelper.GetCatalogLoadCheckboxFilters();
        }
        #endregion

        /// <summary>
        /// Helper method to remove a device from the both Products and AllProducts lists
        /// </summary>
        /// <param name="load"></param>
        public void RemoveDeviceFromCatalog(LoadsProductViewModel load)
        {
            // Entries are matched by load Id, not by reference, so a separately created view model
            // of the same load removes the listed one. A missing entry is only written to the
            // console.
            var prodToRemove = Products.FirstOrDefault(p => ((LoadsProductViewModel)p).Load.Id == load.Load.Id);

            if (prodToRemove != null)
            {
                Products.Remove(prodToRemove);
            }
            else
            {
                Console.WriteLine("Error load {0} not found in Products", load.Name);
            }

            var allProdToRemove = AllProducts.FirstOrDefault(p => ((LoadsProductViewModel)p).Load.Id == load.Load.Id);

            if (allProdToRemove != null)
            {
                AllProducts.Remove(allProdToRemove);
            }
            else
            {
                Console.WriteLine("Error load {0} not found in AllProducts", load.Name);
            }
        }

        /// <summary>
        /// Helper method to add a device to the catalog set by standar sorter
        /// </summary>
        /// <param name="device"></param>
        public void AddDevice(LoadsProductViewModel device)
        {
            //Only addLoad if belongs to this floor
            if (SelectedFloor.Floor.Id == (device.Load.Domain.DomainType == DomainType.Zone ? device.Load.Domain.Id :
                device.Load.Domain.Parent.DomainType == DomainType.Zone ? device.Load.Domain.Parent.Id : device.Load.Domain.Parent.Parent.Id))
            {
                // The load's floor is its own domain if that is a Zone, else its parent if that is
                // a Zone, else its grandparent. The load is added only when that id equals the
                // selected floor's id: to Products in sort order and to the end of AllProducts.
                Products.AddSorted(device);
                AllProducts.Add(device);
            }
        }
    }
}
