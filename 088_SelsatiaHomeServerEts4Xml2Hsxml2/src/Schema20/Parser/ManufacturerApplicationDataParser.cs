/*
 * Builds manufacturer application data from the extracted project folder. Each top-level directory
 * whose name contains "M-" is one manufacturer: its Hardware.xml supplies products and
 * Hardware2Program links, and every file in it whose name contains "M-" supplies an application
 * program with its ComObjects and ComObjectRefs. Each step is a lazy iterator, so nothing loads
 * until the AddRange calls in Create enumerate them into lists and dictionaries. Every XPath query
 * binds the prefix cyteza to the namespace passed in, so that namespace must match the files'
 * default namespace.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Selsatia.HomeServer.Ets4Xml2Hsxml2.PreSchema20;
using Selsatia.HomeServer.Ets4Xml2Hsxml2.Shared;

namespace Selsatia.HomeServer.Ets4Xml2Hsxml2.Schema20.Parser
{
    internal class ManufacturerApplicationDataParser
    {
        public ManufacturerApplicationDataList Create(string workingFolder, string cytezaNamespace)
        {
            var manufacturerApplicationDataList = new ManufacturerApplicationDataList();

            var manufacturerDirectories = Directory.EnumerateDirectories(workingFolder, "*M-*", SearchOption.TopDirectoryOnly);
            // ToDictionary inside AddRange drives the iterator, so file and XML errors surface
            // here, and two directories with the same manufacturer RefId throw ArgumentException.
            manufacturerApplicationDataList.AddRange(CreateManufacturerApplicationData(manufacturerDirectories, cytezaNamespace));

            return manufacturerApplicationDataList;
        }

        private IEnumerable<ManufacturerApplicationData> CreateManufacturerApplicationData(IEnumerable<string> manufacturerDirectories, string cytezaNamespace)
        {
            foreach (var manufacturerDirectory in manufacturerDirectories)
            {
                var manufacturerApplicationData = new ManufacturerApplicationData();

                var hardwareFilePath = Path.Combine(manufacturerDirectory, "Hardware.xml");

                XmlDocument document = new XmlDocument();
                // Each manufacturer directory must contain Hardware.xml, or Load throws.
                document.Load(hardwareFilePath);

                var manager = new XmlNamespaceManager(document.NameTable);
                manager.AddNamespace("cyteza", cytezaNamespace);

                // With a wrong namespace or a missing path this returns null, and the next line
                // throws NullReferenceException.
                var manufacturerNode = document.SelectSingleNode("cyteza:CYTEZA/cyteza:ManufacturerData/cyteza:Manufacturer", manager);

                manufacturerApplicationData.Id = manufacturerNode.Attributes["RefId"]?.Value;
                manufacturerApplicationData.AddRange(CreateProductInfo(document, cytezaNamespace));
                manufacturerApplicationData.AddRange(CreateHardware2Program(document, cytezaNamespace));
                manufacturerApplicationData.AddRange(CreateApplicationPrograms(manufacturerDirectory, cytezaNamespace));

                yield return manufacturerApplicationData;
            }
        }

        private IEnumerable<Application> CreateApplicationPrograms(string manufacturerDirectory, string cytezaNamespace)
        {
            // The pattern also keeps Hardware.xml out, since its name has no "M-".
            var applicationProgramFilePaths = Directory.EnumerateFiles(manufacturerDirectory, "*M-*", SearchOption.TopDirectoryOnly);

            foreach (var applicationProgramFilePath in applicationProgramFilePaths)
            {
                var document = new XmlDocument();
                document.Load(applicationProgramFilePath);

                var manager = new XmlNamespaceManager(document.NameTable);
                manager.AddNamespace("cyteza", cytezaNamespace);

                var application = new Application();
                string xpathAppProgram = "cyteza:CYTEZA/cyteza:ManufacturerData/cyteza:Manufacturer/cyteza:ApplicationPrograms/cyteza:ApplicationProgram";
                // Only the first ApplicationProgram in each file is read.
                var applicationProgramNode = document.SelectSingleNode(xpathAppProgram, manager);

                application.Id = applicationProgramNode?.Attributes["Id"]?.Value;
                // ApplicationVersion and ApplicationNumber must be present as decimal numbers,
                // because XmlConvert.ToUInt16 throws on null or non-numeric text.
                application.AppPrgVersion = XmlConvert.ToUInt16(applicationProgramNode.Attributes["ApplicationVersion"]?.Value);
                application.AppPrgDeviceType = XmlConvert.ToUInt16(applicationProgramNode.Attributes["ApplicationNumber"].Value);
                application.AppPrgName = applicationProgramNode.Attributes["Name"]?.Value;
                application.AddComObjects(CreateComObjects(document, cytezaNamespace));
                application.AddComObjectRefs(CreateComObjectRefs(document, cytezaNamespace));

                yield return application;
            }
        }

        private IEnumerable<ComObject> CreateComObjects(XmlDocument applicationDocument, string cytezaNamespace)
        {
            var manager = new XmlNamespaceManager(applicationDocument.NameTable);
            manager.AddNamespace("cyteza", cytezaNamespace);

            // The // steps match ComObject elements at any depth below any Static element under
            // ApplicationPrograms.
            var comObjectNodes = applicationDocument.SelectNodes("cyteza:CYTEZA/cyteza:ManufacturerData/cyteza:Manufacturer/cyteza:ApplicationPrograms//cyteza:Static//cyteza:ComObject", manager);

            foreach (XmlNode node in comObjectNodes)
            {
                var comObject = new ComObject();
                // The ?. guards only Attributes, so a ComObject without an Id throws
                // NullReferenceException.
                comObject.Id = node.Attributes?["Id"].Value;

                KnxprojToHsxml2Converter.InitializeComObjectFromBase(node, comObject);
                yield return comObject;
            }
        }

        private IEnumerable<ComObjectRef> CreateComObjectRefs(XmlDocument applicationDocument, string cytezaNamespace)
        {
            var manager = new XmlNamespaceManager(applicationDocument.NameTable);
            manager.AddNamespace("cyteza", cytezaNamespace);

            // Unlike in CreateComObjects, ComObjectRefs must be a direct child of Static, and each
            // ComObjectRef a direct child of ComObjectRefs.
            var comObjectRefNodes = applicationDocument.SelectNodes("cyteza:CYTEZA/cyteza:ManufacturerData/cyteza:Manufacturer/cyteza:ApplicationPrograms//cyteza:Static/cyteza:ComObjectRefs/cyteza:ComObjectRef", manager);

            foreach (XmlNode node in comObjectRefNodes)
            {
                var comObjectRef = ComObjectRef.CreateUninitializedComObject();
                comObjectRef.Id = node.Attributes?["Id"]?.Value;
                comObjectRef.RefId = node.Attributes?["RefId"]?.Value;

                // The patch method takes a ref Shared.ComObject, so the ref passes through a
                // variable of that type; comObjectRef itself is yielded, so only changes made to
                // that same object reach the caller.
                Shared.ComObject tmpComObject = comObjectRef;
                KnxprojToHsxml2Converter.PatchComObjectWithRefValues(node, ref tmpComObject);

                yield return comObjectRef;
            }
        }

        private IEnumerable<Hardware2Program> CreateHardware2Program(XmlDocument hardwareDocument, string cytezaNamespace)
        {
            var xpathHw2Program = "cyteza:CYTEZA/cyteza:ManufacturerData/cyteza:Manufacturer/cyteza:Hardware/cyteza:Hardware/cyteza:Hardware2Programs/cyteza:Hardware2Program";
            var manager = new XmlNamespaceManager(hardwareDocument.NameTable);
            manager.AddNamespace("cyteza", cytezaNamespace);

            var hw2ProgramNodes = hardwareDocument.SelectNodes(xpathHw2Program, manager);

            var xpathApplicationRefId = "cyteza:ApplicationProgramRef";
            foreach (XmlNode hw2ProgrampNode in hw2ProgramNodes)
            {
                var hardware2Program = new Hardware2Program();
                hardware2Program.Id = hw2ProgrampNode.Attributes?["Id"]?.Value;
                // The relative XPath reads the first ApplicationProgramRef child of this link; a
                // link without one gets a null ApplicationProgramRefId.
                hardware2Program.ApplicationProgramRefId = hw2ProgrampNode.SelectSingleNode(xpathApplicationRefId, manager)?.Attributes?["RefId"]?.Value;
                yield return hardware2Program;
            }
        }

        private IEnumerable<ManufacturerApplicationData.Product> CreateProductInfo(XmlDocument hardwareDoc, string cytezaNamespace)
        {
            var manager = new XmlNamespaceManager(hardwareDoc.NameTable);
            manager.AddNamespace("cyteza", cytezaNamespace);

            var nodeList = hardwareDoc.SelectNodes("cyteza:CYTEZA/cyteza:ManufacturerData/cyteza:Manufacturer/cyteza:Hardware/cyteza:Hardware/cyteza:Products/cyteza:Product", manager);

            foreach (XmlNode xmlNode in nodeList)
            {
                string orderNumber = "";
                string text = "";
                string productId = "";

                // SelectNodes yields no null nodes, and a missing attribute sets its field to
                // null, not to the empty starting value.
                if (xmlNode != null)
                {
                    orderNumber = xmlNode.Attributes["OrderNumber"]?.Value;
                    text = xmlNode.Attributes["Text"]?.Value;
                    productId = xmlNode.Attributes["Id"]?.Value;
                }

                yield return new ManufacturerApplicationData.Product { Id = productId, OrderNumer = orderNumber, Text = text };
            }
        }
    }
}
