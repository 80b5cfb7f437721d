/*
 * Wraps a core floor domain for binding: it copies the floor's name and id, and on first request
 * it builds product wrappers for every CYTEZA bus device and power device on the floor and on each
 * child domain. The list is built once and cached, so the floor's devices are read only at that
 * first call.
 */
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Omega.Common.Controls.OmegaProduct;
using JaldeMex.Omega.Common.Toolkit;
using Welsaria.Omega.Core.Model;
using Welsaria.Omega.Core.Design;
using Welsaria.Omega.Core.Library.Products;

namespace JaldeMex.Omega.UI.Panels.Domains
{
    public class OmegaFloor : NotifyPropertyChangedBase
    {
        #region Name
        private string name;
        public string Name
        {
            get => name;
            set
            {
                if (name != value)
                {
                    name = value;
                    OnPropertyChanged("Name");
                }
            }
        }
        #endregion

        private int id;
        public int Id
        {
            get => id;
            set
            {
                if (id != value)
                {
                    id = value;
                    OnPropertyChanged("Id");
                }
            }
        }
  
        #region Core Floor
        /// <summary>
        /// Domaine d'étage du coeur de domaine
        ///</summary>
        public Domain Floor { get; set; }
        #endregion

        /// <summary>
        /// Cache filled by the first GetAllProducts call and returned unchanged afterwards, so
        /// devices added to the floor later do not appear.
        /// </summary>
        private IList<OmegaProduct> products;
        /// <summary>
        /// The order is the floor's own bus devices, then its power devices, then for each domain
        /// from GetAllChildren its bus devices followed by its power devices. For example, a floor
        /// with 2 bus devices and 1 power device, plus one child holding 1 bus device, yields 4
        /// products in that order. Floor must be non-null at the first call.
        /// </summary>
        public IList<OmegaProduct> GetAllProducts()
        {
            if (products == null)
            {
                products = new List<OmegaProduct>();

                var busDevices = Floor.GetBusDevices(BusType.BusCyteza);
                if (busDevices.Count > 0)
                    foreach (
                        var product in
                    busDevices.Select(
                            busDevice =>
                                new OmegaProduct(busDevice)))
                        products.Add(product);

                IReadOnlyCollection<PowerDevice> powerDevices = Floor.GetPowerDevices();
                if (powerDevices.Count > 0)
                    foreach (
                        var product in
                            powerDevices.Select(powerDevice => new OmegaProduct(powerDevice)))
                        products.Add(product);

                

                var allSubDomains = DomainDesigner.GetAllChildren(Floor);
                foreach (var domain in allSubDomains)
                {
                    if (domain.GetBusDevices(BusType.BusCyteza).Count > 0)
                        foreach (
                            var product in
                        domain.GetBusDevices(BusType.BusCyteza).Select(busDevice => new OmegaProduct(busDevice)))
                            products.Add(product);
                    if (domain.GetPowerDevices().Count > 0)
                        foreach (var product in domain.GetPowerDevices().Select(powerDevice => new OmegaProduct(powerDevice)))
                            products.Add(product);
                }
            }

            return products;
        }

        
        /// <summary>
        /// Name and Id are copied once and not refreshed; a null domain leaves them null and 0.
        /// </summary>
        public OmegaFloor(Domain domFloor)
        {
            Floor = domFloor;
            if (Floor != null)
            {
                Name = Floor.Name;
                Id = Floor.Id;
            }
        }
    }
}
