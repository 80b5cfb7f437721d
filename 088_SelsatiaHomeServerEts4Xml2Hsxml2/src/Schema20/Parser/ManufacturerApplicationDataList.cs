/*
 * Keys manufacturer data by Id; _dictionary stays null until AddRange replaces it, so reading
 * ManufacturerApplicationData or looking up before then throws, and unknown ids return null.
 */
using System.Collections.Generic;
using System.Linq;

namespace Selsatia.HomeServer.Ets4Xml2Hsxml2.Schema20.Parser
{
    internal class ManufacturerApplicationDataList
    {
        private IDictionary<string, ManufacturerApplicationData> _dictionary;

        public void AddRange(IEnumerable<ManufacturerApplicationData> manufacturerApplicationData)
        {
            _dictionary = manufacturerApplicationData.ToDictionary(m => m.Id);
        }

        public IEnumerable<ManufacturerApplicationData> ManufacturerApplicationData { get { return _dictionary.Values; } }

        public ManufacturerApplicationData GetManufacturerApplicationData(string manufacturerId)
        {
            // A null manufacturerId makes ContainsKey throw ArgumentNullException.
            return _dictionary.ContainsKey(manufacturerId) ? _dictionary[manufacturerId] : null;
        }
    }
}
