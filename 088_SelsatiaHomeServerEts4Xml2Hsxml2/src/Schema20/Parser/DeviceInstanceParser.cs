/*
 * Reads an installation XML file and turns every DeviceInstance element, at any depth, into a
 * DeviceInstance object. Name, address, description, hardware and product references are copied
 * from the element's attributes. Line and area addresses come from the parent and grandparent
 * elements when those are named Line and Area. Com object instance refs are read from the
 * ComObjectInstanceRefs child. Group object instance ids are gathered from the GroupObjectTree
 * child in two ways: from its own attribute, and from the attributes of every Node below it. All
 * queries use the prefix cyteza bound to the namespace URI the caller passes in, so that URI must
 * match the file's namespace.
 */
namespace Selsatia.HomeServer.Ets4Xml2Hsxml2.Schema20.Parser
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;

    using Selsatia.HomeServer.Ets4Xml2Hsxml2.Shared;

    internal class DeviceInstanceParser
    {
        /// <summary>
        /// Loads the whole file into memory; Load throws if the path cannot be read or the XML is
        /// malformed.
        /// </summary>
        public DevinceInstanceList Create(string installationXmlPath, string cytezaNamespace)
        {
            DevinceInstanceList devinceInstanceList = new DevinceInstanceList();
            Logger.WriteLog("Starting to collect device instances from installation xml (0.xml).");

            XmlDocument document = new XmlDocument();
            document.Load(installationXmlPath);

            // CreateDevices is lazy, and AddRange enumerates it here, so every device is built
            // before Create returns.
            devinceInstanceList.AddRange(this.CreateDevices(document, cytezaNamespace));

            return devinceInstanceList;
        }

        private IEnumerable<DeviceInstance> CreateDevices(XmlDocument installationDoc, string cytezaNamespace)
        {
            // Binds the prefix cyteza to the caller's namespace URI; every later query for this
            // document reuses this manager.
            var namespaceManager = new XmlNamespaceManager(installationDoc.NameTable);
            namespaceManager.AddNamespace("cyteza", cytezaNamespace);

            // The // axis finds DeviceInstance elements at any depth, not only those under a line.
            var deviceInstances = installationDoc.SelectNodes("//cyteza:DeviceInstance", namespaceManager);
            foreach (XmlNode deviceInstanceNode in deviceInstances)
            {
                // A missing attribute yields null rather than an exception. ComObjectInstanceRefs
                // stays a lazy sequence, so each enumeration runs its XPath query again and builds
                // new ComObjectInstanceRef objects.
                var deviceInstance = new DeviceInstance
                                         {
                                             Name = deviceInstanceNode.Attributes["Name"]?.Value,
                                             Address = deviceInstanceNode.Attributes["Address"]?.Value,
                                             Description = deviceInstanceNode.Attributes["Description"]?.Value,
                                             LineAddress = GetParentLineAddress(deviceInstanceNode, namespaceManager),
                                             AreaAddress = GetParentAreaAddress(deviceInstanceNode, namespaceManager),
                                             Hardware2ProgramRefId = deviceInstanceNode.Attributes["Hardware2ProgramRefId"]?.Value,
                                             ProductRefId = deviceInstanceNode.Attributes["ProductRefId"]?.Value,
                                             ComObjectInstanceRefs = CreateComObjectInstanceRefs(deviceInstanceNode, namespaceManager),
                                             GroupAddressTree =
                                                 new GroupAddressTree
                                                     {
                                                         GroupObjectInstances = GetGroupObjectInstancesFromGroupObjectTreeAttribute(
                                                             deviceInstanceNode,
                                                             namespaceManager),
                                                         NodeGroupObjectInstances = CollectGroupObjectInstancesFromGroupObjectTreeNodes(
                                                             deviceInstanceNode,
                                                             namespaceManager)
                                                     }
                                         };

                yield return deviceInstance;
            }
        }

        /// <summary>
        /// Returns the parent element's Address when that parent is named Line, compared without
        /// regard to case; otherwise returns null.
        /// </summary>
        private static string GetParentLineAddress(XmlNode device, XmlNamespaceManager manager)
        {
            const string xpathExpression = "./parent::*";
            var parentNode = device.SelectSingleNode(xpathExpression, manager);
            return parentNode?.Name.ToUpperInvariant() == "LINE" ? parentNode?.Attributes["Address"].Value : null;
        }

        /// <summary>
        /// Applies the same test one level up: returns the grandparent's Address when it is named
        /// Area, otherwise null. A device placed directly under an area therefore gets neither a
        /// line address nor an area address.
        /// </summary>
        private static string GetParentAreaAddress(XmlNode device, XmlNamespaceManager manager)
        {
            const string xpathExpression = "./parent::*/parent::*";
            var parentNode = device.SelectSingleNode(xpathExpression, manager);
            return parentNode?.Name.ToUpper() == "AREA" ? parentNode?.Attributes["Address"].Value : null;
        }

        /// <summary>
        /// Yields one ComObjectInstanceRef for each ComObjectInstanceRef child of the device's
        /// ComObjectInstanceRefs element.
        /// </summary>
        private IEnumerable<ComObjectInstanceRef> CreateComObjectInstanceRefs(
            XmlNode device,
            XmlNamespaceManager manager)
        {
            var comObjectRefs = GetComobjectInstanceRefs(device, manager);

            foreach (XmlNode comObjectRef in comObjectRefs)
            {
                // Links is split on single spaces, so "a b" gives two links; a missing attribute
                // gives an empty array.
                var comObjectInstanceRef = new ComObjectInstanceRef
                                                {
                                                    DatapointType = comObjectRef.Attributes["DatapointType"]?.Value,
                                                    Links = comObjectRef.Attributes["Links"]?.Value.Split(' ') ?? new string[] { }
                                                };
                // The RefId wrapper is created at once, but its id is only split when a part of it
                // is first read.
                comObjectInstanceRef.SetRefId(comObjectRef.Attributes["RefId"]?.Value);
                yield return comObjectInstanceRef;
            }
        }

        private static XmlNodeList GetComobjectInstanceRefs(XmlNode device, XmlNamespaceManager manager)
        {
            return device.SelectNodes("./cyteza:ComObjectInstanceRefs/cyteza:ComObjectInstanceRef", manager);
        }

        /// <summary>
        /// Called with the device node. Splits the GroupObjectInstances attribute of the direct
        /// GroupObjectTree child on spaces into a dictionary whose keys and values are the same id.
        /// No attribute gives an empty dictionary, and an id that appears twice makes ToDictionary
        /// throw.
        /// </summary>
        private static IDictionary<string, string> GetGroupObjectInstancesFromGroupObjectTreeAttribute(
            XmlNode comObjectInstanceRefXml,
            XmlNamespaceManager manager)
        {
            var gaAttribute = comObjectInstanceRefXml.SelectSingleNode("./cyteza:GroupObjectTree", manager)?.Attributes?["GroupObjectInstances"]?.Value;
            return gaAttribute != null ? gaAttribute.Split(' ').ToDictionary(ga => ga) : new Dictionary<string, string>();
        }

        /// <summary>
        /// Gathers GroupObjectInstances from every Node at any depth under GroupObjectTree and
        /// splits each value on spaces. Duplicates are removed before the id-to-id dictionary is
        /// built, so an id shared between nodes does not throw. With no nodes the result is empty.
        /// </summary>
        private static IDictionary<string, string> CollectGroupObjectInstancesFromGroupObjectTreeNodes(
            XmlNode comObjectInstanceRefXml,
            XmlNamespaceManager manager)
        {
            return
                comObjectInstanceRefXml
                .SelectNodes("./cyteza:GroupObjectTree//cyteza:Node/@GroupObjectInstances", manager)
                .OfType<XmlAttribute>()
                .Select(n => n.Value)
                .SelectMany(v => v.Split(' '))
                .Distinct()
                .ToDictionary(refId => refId);
        }
    }
}
