/*
 * Maps manufacturer Id to master data; Add throws ArgumentException on a duplicate id, and Get
 * throws KeyNotFoundException on an unknown one, where ManufacturerApplicationDataList returns
 * null.
 */
using System.Collections.Generic;
using Selsatia.HomeServer.Ets4Xml2Hsxml2.Shared;

namespace Selsatia.HomeServer.Ets4Xml2Hsxml2.Schema20.Parser
{
    internal class ManufacturerList
    {
        private readonly IDictionary<string, ManufacturerMasterData> _manufacturerDictionary = new Dictionary<string, ManufacturerMasterData>();

        public void Add(string id, ManufacturerMasterData manufacturerMasterData)
        {
            _manufacturerDictionary.Add(id, manufacturerMasterData);
        }

        public ManufacturerMasterData Get(string id)
        {
            return _manufacturerDictionary[id];
        }
    }
}
