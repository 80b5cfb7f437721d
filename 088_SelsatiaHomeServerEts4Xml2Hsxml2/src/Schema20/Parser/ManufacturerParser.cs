/*
 * Reads cyteza_master.xml from the folder and fills a ManufacturerList with one
 * ManufacturerMasterData for each child of MasterData/Manufacturers, keyed by Id.
 */
using System;
using System.IO;
using System.Xml;
using Selsatia.HomeServer.Ets4Xml2Hsxml2.Shared;

namespace Selsatia.HomeServer.Ets4Xml2Hsxml2.Schema20.Parser
{
    internal class ManufacturerParser
    {
        public ManufacturerList Create(string folder, string cytezaNamespace)
        {
            Logger.WriteLog("Starting to parse the manufacturers of the cyteza_master.xml file.");

            ManufacturerList manufacturerList = new ManufacturerList();
            XmlDocument doc = new XmlDocument();
            var masterFilePath = Path.Combine(folder, "cyteza_master.xml");
            doc.Load(masterFilePath);

            var nsManager = new XmlNamespaceManager(doc.NameTable);
            nsManager.AddNamespace("cyteza", cytezaNamespace);
            // A null result here, from a wrong namespace or a missing element, makes the loop
            // throw.
            var manufacturers = doc.SelectSingleNode("cyteza:CYTEZA/cyteza:MasterData/cyteza:Manufacturers", nsManager);
            // Every child must carry Id, Name and a CytezaManufacturerId in decimal from 0 to
            // 65535; a missing attribute throws NullReferenceException, and a repeated Id makes
            // Add throw.
            foreach (XmlNode node in manufacturers.ChildNodes)
            {
                string refId = node.Attributes["Id"].Value;
                ushort cytezaId = Convert.ToUInt16(node.Attributes["CytezaManufacturerId"].Value);
                string name = node.Attributes["Name"].Value;
                manufacturerList.Add(refId, new ManufacturerMasterData(cytezaId, name));
            }
            return manufacturerList;
        }
    }
}
