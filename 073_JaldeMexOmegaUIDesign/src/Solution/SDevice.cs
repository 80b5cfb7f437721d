/*
 * Snapshots a bus or power device into a JSON-serializable record holding its product ids, name,
 * preset, map position, parameters, functions and links. The bus constructor converts each
 * function to SBusFunction and gathers the links of all its functions through SLink. The power
 * constructor wraps the whole device in one SPowerFunction and copies the device's own links, so
 * only one of BusFunctions or PowerFunctions is ever filled.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.UI.Design.Solution
{
    public class SDevice
    {
        public double X { get; set; }

        public double Y { get; set; }

        public string ProductId { get; set; }

        public string CatalogProductID { get; set; }

        public string Name { get; set; }

        public string PresetId { get; set; }

        public List<SParameter> Parameters { get; set; }

        public List<SBusFunction> BusFunctions { get; set; }

        public List<SPowerFunction> PowerFunctions { get; set; }

        public int UniqueId { get; private set; }

        public List<SLink> Links { get; set; }
        
        /// <summary>
        /// Stores a bus device as a JSON object
        /// </summary>
        /// <param name="device">The device to store</param>
        [JsonConstructor]
        public SDevice(BusDevice device)
        {
            // A null device, as passed during deserialization, leaves every property at its
            // default so Json.NET can set them afterwards.
            if (device != null)
            {
                UniqueId = device.Id;
                // ProductId joins the catalog product's ProductId and Id into one string, while
                // CatalogProductID keeps the Id alone; catalog product lists prefer
                // CatalogProductID.
                ProductId = device.CatalogProduct.ProductId + device.CatalogProduct.Id;
                CatalogProductID = device.CatalogProduct.Id;
                Name = device.Name;
                PresetId = device.PresetId;
                // Position comes from the device's map in its own domain.
                X = device.GetMap(device.Domain).X;
                Y = device.GetMap(device.Domain).Y;

                Parameters =
                    device.GetParameters(true)
                        .Select(c => new SParameter(c))
                        .ToList();

                BusFunctions =
                    device.GetFunctions()
                        .Select(c => new SBusFunction((BusFunction)c))
                        .ToList();

                if (Links == null) Links = new List<SLink>();

                // Links are taken from the functions that GetAllFunctions returns, not from the
                // GetFunctions set stored in BusFunctions.
                foreach (BusFunction myFunction in device.GetAllFunctions())
                {
                    Links.AddRange(
                        myFunction
                            .GetLinks()
                            .Select(c => new SLink(c)));
                }
            }
        }

        /// <summary>
        /// Stores a power device as a JSON object
        /// </summary>
        /// <param name="device">The device to store</param>
        public SDevice(PowerDevice device)
        {
            if (device != null)
            {
                UniqueId = device.Id;
                ProductId = device.Product.Id;
                Name = device.Name;
                PresetId = device.PresetId;
                // Power devices keep an empty parameter list and no CatalogProductID, so product
                // lists fall back to ProductId.
                Parameters = new List<SParameter>();

                PowerFunctions = new List<SPowerFunction> { new SPowerFunction(device) };

                X = device.GetMap(device.Domain).X;
                Y = device.GetMap(device.Domain).Y;

                if (Links == null) Links = new List<SLink>();

                Links.AddRange(
                    device
                        .GetLinks()
                        .Select(c => new SLink(c)));
            }
        }
    }
}
