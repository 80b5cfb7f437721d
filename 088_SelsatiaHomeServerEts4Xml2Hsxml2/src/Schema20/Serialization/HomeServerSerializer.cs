/*
 * Builds the home server XML project from a parsed project model and from lists of group ranges
 * and group addresses. Serialize first creates the skeleton: a UTF-8 declaration, a project root
 * with the xsi namespace and schema location, the project name and group address structure, and
 * empty devices and group-addresses elements. It then writes each device as a dev element with its
 * communication objects and their group address associations. Ranges are nested by parent id, and
 * each group address is placed in its parent range. Range and ga elements carry an id attribute
 * while the tree is assembled, and the last step removes it.
 */
namespace Selsatia.HomeServer.Ets4Xml2Hsxml2.Schema20.Serialization
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;

    using Selsatia.HomeServer.Ets4Xml2Hsxml2.Schema20.HomeServerObjectModel;
    using Selsatia.HomeServer.Ets4Xml2Hsxml2.Shared;

    using GroupAddress = Selsatia.HomeServer.Ets4Xml2Hsxml2.Shared.GroupAddress;

    internal class HomeServerSerializer
    {
        /// <summary>
        /// Order matters: CreateProject builds the devices and group-addresses elements that the
        /// two write steps look up by tag name.
        /// </summary>
        public XmlDocument Serialize(ProjectInfo info, HomeServerProject project, IEnumerable<GroupRange> groupRanges, IEnumerable<HomeServerProject.GroupAddress> groupAddresses)
        {
            XmlDocument document = this.CreateProject(info);
            this.WriteDevicesToXml(document, project);
            this.WriteGroupAddressesToXml(document, groupRanges, groupAddresses);
            return document;
        }

        private void WriteDevicesToXml(XmlDocument outputDoc, HomeServerProject hsproject)
        {
            // Takes the first devices element, which is the one CreateProject added under the
            // root.
            XmlNode xmlDevices = outputDoc.GetElementsByTagName("devices")[0];
            foreach (HomeServerProject.Device device in hsproject.Devices)
            {
                XmlNode xmlDevice = outputDoc.CreateNode(XmlNodeType.Element, "dev", string.Empty);
                XmlAttribute nameAttribute = outputDoc.CreateAttribute("name");
                nameAttribute.Value = device.Name;
                XmlAttribute addressAttribute = outputDoc.CreateAttribute("addr");
                // Formatted by CreateIndividualAddress as area.line.device.
                addressAttribute.Value = CreateIndividualAddress(device);
                XmlAttribute description = outputDoc.CreateAttribute("description");
                description.Value = device.Description;
                XmlAttribute orderNumber = outputDoc.CreateAttribute("ordernumber");
                orderNumber.Value = device.OrderNumber;

                // Hardware attributes are appended first, so on each dev element they come before
                // addr, name, description and ordernumber.
                this.PatchHardwareRelatedData(xmlDevice, device);

                xmlDevice.Attributes.Append(addressAttribute);
                xmlDevice.Attributes.Append(nameAttribute);
                xmlDevice.Attributes.Append(description);
                xmlDevice.Attributes.Append(orderNumber);

                // Always added; it stays empty when the device has no com object instances.
                XmlNode xmlComObjectInstanceRefs = outputDoc.CreateNode(XmlNodeType.Element, "communication-objects", string.Empty);
                foreach (HomeServerProject.ComObjectInstance comObjectInstanceRef in device.ComObjectInstanceReferences)
                {
                    XmlNode xmlCo = CreateCoNodeFromComObject(outputDoc, comObjectInstanceRef);

                    // An associations element is written only for objects that have at least one
                    // group address.
                    if (comObjectInstanceRef.GroupAddresses.Any())
                    {
                        XmlNode xmlAssociations = outputDoc.CreateNode(XmlNodeType.Element, "associations", string.Empty);
                        foreach (HomeServerProject.GroupAddress groupAddress in comObjectInstanceRef.GroupAddresses)
                        {
                            XmlNode xmlAssoc = outputDoc.CreateNode(XmlNodeType.Element, "assoc", string.Empty);
                            XmlAttribute assocAddressAttribute = outputDoc.CreateAttribute("addr");
                            assocAddressAttribute.Value = groupAddress.Address.ToString();
                            xmlAssoc.Attributes.Append(assocAddressAttribute);
                            // XmlConvert.ToString(true) yields "true". When Sending is false the
                            // send attribute is left out rather than written as false.
                            if (groupAddress.Sending)
                            {
                                XmlAttribute assocSendAttribute = outputDoc.CreateAttribute("send");
                                assocSendAttribute.Value = XmlConvert.ToString(true);
                                xmlAssoc.Attributes.Append(assocSendAttribute);
                            }

                            xmlAssociations.AppendChild(xmlAssoc);
                        }

                        xmlCo.AppendChild(xmlAssociations);
                    }

                    xmlComObjectInstanceRefs.AppendChild(xmlCo);
                }

                xmlDevice.AppendChild(xmlComObjectInstanceRefs);

                xmlDevices.AppendChild(xmlDevice);
            }
        }

        /// <summary>
        /// Manufacturer name and id are appended every time. The three application program
        /// attributes are always built but appended only when the device has a program, in the
        /// order name, devtype, version.
        /// </summary>
        private void PatchHardwareRelatedData(XmlNode deviceNode, HomeServerProject.Device device)
        {
            XmlAttribute manuAttribute = deviceNode.OwnerDocument.CreateAttribute("manufacturer");
            manuAttribute.Value = device.ManufacturerName;
            XmlAttribute manuidAttribute = deviceNode.OwnerDocument.CreateAttribute("manufacturer-id");
            manuidAttribute.Value = device.ManufacturerCytezaId.ToString();

            XmlAttribute appversionAttribute = deviceNode.OwnerDocument.CreateAttribute("appprg-version");
            appversionAttribute.Value = device.AppPrgVersion.ToString();
            XmlAttribute appdevtypeAttribute = deviceNode.OwnerDocument.CreateAttribute("appprg-devtype");
            appdevtypeAttribute.Value = device.AppPrgDeviceType.ToString();
            XmlAttribute appnameAttribute = deviceNode.OwnerDocument.CreateAttribute("appprg-name");
            appnameAttribute.Value = device.AppPrgName;

            deviceNode.Attributes.Append(manuAttribute);
            deviceNode.Attributes.Append(manuidAttribute);
            if (device.HasProgram)
            {
                deviceNode.Attributes.Append(appnameAttribute);
                deviceNode.Attributes.Append(appdevtypeAttribute);
                deviceNode.Attributes.Append(appversionAttribute);
            }
        }

        /// <summary>
        /// Builds one co element. nr, sizeinbit and objectlength are always written, and
        /// description and name only when they are not null. Each flag attribute is created every
        /// time but appended only when its flag is set, with the value "true", so a false flag
        /// leaves no attribute.
        /// </summary>
        private static XmlNode CreateCoNodeFromComObject(XmlDocument doc, HomeServerProject.ComObjectInstance comObject)
        {
            XmlNode xmlCo = doc.CreateNode(XmlNodeType.Element, "co", string.Empty);
            XmlAttribute nrAttribute = doc.CreateAttribute("nr");
            nrAttribute.Value = comObject.Number.ToString();
            xmlCo.Attributes.Append(nrAttribute);

            XmlAttribute descAttribute = doc.CreateAttribute("description");
            if (comObject.Description != null)
            {
                descAttribute.Value = comObject.Description;
                xmlCo.Attributes.Append(descAttribute);
            }

            XmlAttribute writeAttribute = doc.CreateAttribute("write-flag");
            if (comObject.WriteFlag)
            {
                writeAttribute.Value = XmlConvert.ToString(true);
                xmlCo.Attributes.Append(writeAttribute);
            }

            XmlAttribute updateAttribute = doc.CreateAttribute("update-flag");
            if (comObject.UpdateFlag)
            {
                updateAttribute.Value = XmlConvert.ToString(true);
                xmlCo.Attributes.Append(updateAttribute);
            }

            XmlAttribute sizeinbitAttribute = doc.CreateAttribute("sizeinbit");
            sizeinbitAttribute.Value = comObject.SizeInBit.ToString();
            xmlCo.Attributes.Append(sizeinbitAttribute);

            XmlAttribute readoninitAttribute = doc.CreateAttribute("readoninit-flag");
            if (comObject.ReadOnInitFlag)
            {
                readoninitAttribute.Value = XmlConvert.ToString(true);
                xmlCo.Attributes.Append(readoninitAttribute);
            }

            XmlAttribute readFlagAttribute = doc.CreateAttribute("read-flag");
            if (comObject.ReadFlag)
            {
                readFlagAttribute.Value = XmlConvert.ToString(true);
                xmlCo.Attributes.Append(readFlagAttribute);
            }

            XmlAttribute objectlengthAttribute = doc.CreateAttribute("objectlength");
            objectlengthAttribute.Value = comObject.ObjectLength.ToString();
            xmlCo.Attributes.Append(objectlengthAttribute);

            XmlAttribute nameAttribute = doc.CreateAttribute("name");
            if (comObject.Name != null)
            {
                nameAttribute.Value = comObject.Name;
                xmlCo.Attributes.Append(nameAttribute);
            }

            XmlAttribute comflagAttribute = doc.CreateAttribute("com-flag");
            if (comObject.ComFlag)
            {
                comflagAttribute.Value = XmlConvert.ToString(true);
                xmlCo.Attributes.Append(comflagAttribute);
            }

            XmlAttribute transmitAttribute = doc.CreateAttribute("transmit-flag");
            if (comObject.TransmitFlag)
            {
                transmitAttribute.Value = XmlConvert.ToString(true);
                xmlCo.Attributes.Append(transmitAttribute);
            }

            return xmlCo;
        }

        /// <summary>
        /// Nests range elements by parent id, then places each group address in its range. Every
        /// parent range must come before its children in the input. A child that arrives before its
        /// parent is logged, sets the last error to Unexpected and stays out of the tree, although
        /// it is still registered in the dictionary.
        /// </summary>
        private void WriteGroupAddressesToXml(
            XmlDocument document,
            IEnumerable<GroupRange> listOfGroupRanges,
            IEnumerable<HomeServerProject.GroupAddress> allGroupAddresses)
        {
            XmlNode xmlGroupAddresses = document.GetElementsByTagName("group-addresses")[0];

            // Maps each range id to its element; 1000 is only the starting capacity, not a limit.
            Dictionary<string, XmlNode> groupRangeNodeList = new Dictionary<string, XmlNode>(1000);

            foreach (GroupRange range in listOfGroupRanges)
            {
                XmlNode xmlRange = CreateRangeNodeFromGroupRange(document, range);
                // Dictionary.Add throws if two ranges share an Id.
                groupRangeNodeList.Add(range.Id, xmlRange);

                if (string.IsNullOrEmpty(range.ParentRangeId))
                {
                    xmlGroupAddresses.AppendChild(xmlRange);
                }
                else
                {
                    // parentGroupRange stays null when no range with that id has been added yet.
                    groupRangeNodeList.TryGetValue(range.ParentRangeId, out XmlNode parentGroupRange);
                    if (parentGroupRange != null)
                    {
                        parentGroupRange.AppendChild(xmlRange);
                    }
                    else
                    {
                        Logger.WriteLog("GroupRange with parent GroupRange that cannot be found. This project is defect.");
                        Error.LastEncounteredError = ErrorCode.Unexpected;
                    }
                }
            }

            foreach (HomeServerProject.GroupAddress groupAddress in allGroupAddresses)
            {
                XmlNode xmlAddress = CreateAddressNodeFromGroupAddress(document, groupAddress);
                // Each address's ParentGroupRangeId must be a range id registered in the loop
                // above; otherwise the indexer throws KeyNotFoundException.
                groupRangeNodeList[groupAddress.ParentGroupRangeId].AppendChild(xmlAddress);
                // Linked addresses are nested inside the ga element after it has been placed in
                // its range.
                AppendLinkedAddressesToNode(document, xmlAddress, groupAddress);
            }

            // Runs last, so range and ga elements lose the id attributes written during assembly.
            // The dictionary above is keyed on range.Id, not on these attributes.
            RemoveTemporaryIdentifierAttributes(document);
        }

        /// <summary>
        /// Writes id, name, start and end in that order; start and end use their plain ToString
        /// form.
        /// </summary>
        private static XmlNode CreateRangeNodeFromGroupRange(XmlDocument document, GroupRange range)
        {
            XmlNode xmlRange = document.CreateNode(XmlNodeType.Element, "range", string.Empty);
            XmlAttribute ranIdAttribute = document.CreateAttribute("id");
            ranIdAttribute.Value = range.Id;
            XmlAttribute rangeNameAttribute = document.CreateAttribute("name");
            rangeNameAttribute.Value = range.Name;
            XmlAttribute rangeStartAttribute = document.CreateAttribute("start");
            rangeStartAttribute.Value = range.Start.ToString();
            XmlAttribute rangeEndAttribute = document.CreateAttribute("end");
            rangeEndAttribute.Value = range.End.ToString();
            xmlRange.Attributes.Append(ranIdAttribute);
            xmlRange.Attributes.Append(rangeNameAttribute);
            xmlRange.Attributes.Append(rangeStartAttribute);
            xmlRange.Attributes.Append(rangeEndAttribute);
            return xmlRange;
        }

        private static void AppendLinkedAddressesToNode(
            XmlDocument document,
            XmlNode addressNode,
            HomeServerProject.GroupAddress groupAddress)
        {
            // No linked-gas element is written when there are no linked addresses.
            if (!groupAddress.LinkedGroupAddresses.Any())
            {
                return;
            }

            XmlNode xmlLinkedGAs = document.CreateNode(XmlNodeType.Element, "linked-gas", string.Empty);
            // Sorted ascending by numeric address, for example 4097 before 4100, so the output
            // order does not depend on the input order.
            var orderedLinkedAddressesByAddress = groupAddress.LinkedGroupAddresses.OrderBy(l => l.Address);
            foreach (ushort linkedGA in orderedLinkedAddressesByAddress.Select(l => l.Address))
            {
                XmlNode xmlLinkedGa = document.CreateNode(XmlNodeType.Element, "linked-ga", string.Empty);
                XmlAttribute linkedGaAttribute = document.CreateAttribute("addr");
                linkedGaAttribute.Value = linkedGA.ToString();
                xmlLinkedGa.Attributes.Append(linkedGaAttribute);
                xmlLinkedGAs.AppendChild(xmlLinkedGa);
            }

            addressNode.AppendChild(xmlLinkedGAs);
        }

        /// <summary>
        /// Builds one ga element. id, name, addr, description, comment, objectlength and sizeinbit
        /// are always written; central, sending and unused are written only when true.
        /// </summary>
        private static XmlNode CreateAddressNodeFromGroupAddress(XmlDocument document, HomeServerProject.GroupAddress address)
        {
            XmlNode xmlGroupAddress = document.CreateNode(XmlNodeType.Element, "ga", string.Empty);
            XmlAttribute idAttribute = document.CreateAttribute("id");
            idAttribute.Value = address.Id;
            xmlGroupAddress.Attributes.Append(idAttribute);

            XmlAttribute nameAttribute = document.CreateAttribute("name");
            nameAttribute.Value = address.Name;
            xmlGroupAddress.Attributes.Append(nameAttribute);

            XmlAttribute addressAttribute = document.CreateAttribute("addr");
            addressAttribute.Value = address.Address.ToString();
            xmlGroupAddress.Attributes.Append(addressAttribute);

            XmlAttribute centralAttribute = document.CreateAttribute("central");
            if (address.Central)
            {
                centralAttribute.Value = XmlConvert.ToString(true);
                xmlGroupAddress.Attributes.Append(centralAttribute);
            }

            XmlAttribute descriptionAttribute = document.CreateAttribute("description");
            descriptionAttribute.Value = address.Description;
            xmlGroupAddress.Attributes.Append(descriptionAttribute);

            XmlAttribute commentAttribute = document.CreateAttribute("comment");
            commentAttribute.Value = address.Comment;
            xmlGroupAddress.Attributes.Append(commentAttribute);

            XmlAttribute sendingAttribute = document.CreateAttribute("sending");
            if (address.Sending)
            {
                sendingAttribute.Value = XmlConvert.ToString(true);
                xmlGroupAddress.Attributes.Append(sendingAttribute);
            }

            XmlAttribute unusedAttribute = document.CreateAttribute("unused");
            if (address.Unused)
            {
                unusedAttribute.Value = XmlConvert.ToString(true);
                xmlGroupAddress.Attributes.Append(unusedAttribute);
            }

            // The attribute is appended first and its value is set through the collection
            // afterwards; objectlength holds ObjectLength unchanged.
            XmlAttribute objectlengthAttribute = document.CreateAttribute("objectlength");
            xmlGroupAddress.Attributes.Append(objectlengthAttribute);
            xmlGroupAddress.Attributes["objectlength"].Value = address.ObjectLength;

            XmlAttribute sizeinbitAttribute = document.CreateAttribute("sizeinbit");
            xmlGroupAddress.Attributes.Append(sizeinbitAttribute);
            // sizeinbit is not stored on the address; it is derived from ObjectLength through
            // ConvertValue.ObjectTypeToSizeInBit.
            xmlGroupAddress.Attributes["sizeinbit"].Value = ConvertValue.ObjectTypeToSizeInBit(address.ObjectLength).ToString();

            return xmlGroupAddress;
        }

        /// <summary>
        /// Removes id from every range and ga at any depth under group-addresses. The XPath is
        /// relative to the document, whose root element is project.
        /// </summary>
        private static void RemoveTemporaryIdentifierAttributes(XmlDocument document)
        {
            foreach (XmlNode groupRangeNode in document.SelectNodes("project/group-addresses//range"))
            {
                if (groupRangeNode.Attributes["id"] != null)
                {
                    groupRangeNode.Attributes.RemoveNamedItem("id");
                }
            }

            foreach (XmlNode groupAddressNode in document.SelectNodes("project/group-addresses//ga"))
            {
                if (groupAddressNode.Attributes["id"] != null)
                {
                    groupAddressNode.Attributes.RemoveNamedItem("id");
                }
            }
        }

        /// <summary>
        /// Creates the skeleton: a project root carrying name and ga-structure, then empty devices
        /// and group-addresses children in that order.
        /// </summary>
        private XmlDocument CreateProject(ProjectInfo info)
        {
            XmlDocument document = this.CreateXmlDocumentWithRootElement("project");
            XmlNode xmlProject = document.GetElementsByTagName("project")[0];

            XmlAttribute projNameAttribute = document.CreateAttribute("name");
            projNameAttribute.Value = info.Name;

            XmlAttribute gastucturAttribute = document.CreateAttribute("ga-structure");
            // The two-level and three-level values map to their own names; free and any other
            // value both map to "free".
            switch (info.GaStructure)
            {
                case GroupAddressStructure.TwoLevelStructure: gastucturAttribute.Value = "two-level"; break;
                case GroupAddressStructure.ThreeLevelStructure: gastucturAttribute.Value = "three-level"; break;
                case GroupAddressStructure.FreeStructure: gastucturAttribute.Value = "free"; break;
                default: gastucturAttribute.Value = "free"; break;
            }

            xmlProject.Attributes.Append(projNameAttribute);
            xmlProject.Attributes.Append(gastucturAttribute);

            XmlNode xmlDevices = document.CreateNode(XmlNodeType.Element, "devices", string.Empty);
            xmlProject.AppendChild(xmlDevices);

            XmlNode xmlGroupAddresses = document.CreateNode(XmlNodeType.Element, "group-addresses", string.Empty);
            xmlProject.AppendChild(xmlGroupAddresses);

            return document;
        }

        /// <summary>
        /// Creates a root element that declares the xsi prefix and carries a
        /// noNamespaceSchemaLocation; the root itself is in no namespace.
        /// </summary>
        private XmlDocument CreateXmlDocumentWithRootElement(string rootName)
        {
            XmlDocument document = CreateXmlDocumentWithStandardDeclaration();
            XmlNode xmlProject = document.CreateNode(XmlNodeType.Element, rootName, string.Empty);

            // An attribute with the xmlns prefix must use the W3C xmlns namespace URI, or
            // XmlDocument rejects it.
            XmlAttribute xmlns = document.CreateAttribute("xmlns", "xsi", "http://www.w3.org/2000/xmlns/");
            xmlns.Value = "http://www.w3.org/2001/XMLSchema-instance";
            xmlProject.Attributes.Append(xmlns);

            XmlAttribute location = document.CreateAttribute("xsi", "noNamespaceSchemaLocation", "http://www.w3.org/2001/XMLSchema-instance");
            xmlProject.Attributes.Append(location);
            // Setting the value after appending takes effect, because the collection holds this
            // same attribute object.
            location.Value = "http://www.homeserver-schemas.example/Homeserver/Ets4Xml2Hsxml2";

            document.AppendChild(xmlProject);
            return document;
        }

        /// <summary>
        /// Produces the declaration version 1.0 with encoding UTF-8; the empty standalone argument
        /// leaves standalone out.
        /// </summary>
        private static XmlDocument CreateXmlDocumentWithStandardDeclaration()
        {
            XmlDocument document = new XmlDocument();
            XmlDeclaration declarationNode = document.CreateXmlDeclaration("1.0", "UTF-8", string.Empty);
            document.AppendChild(declarationNode);
            return document;
        }

        /// <summary>
        /// Joins the parts as area.line.device: area "1", line "2" and device "3" give "1.2.3", and
        /// a missing line gives "1.-.3". Only area and line fall back to "-"; a null device address
        /// is written as empty text.
        /// </summary>
        private static string CreateIndividualAddress(HomeServerProject.Device device)
        {
            string areaAddress = "-";
            string lineAddress = "-";
            string deviceAddress = "-";

            deviceAddress = device.Address;
            lineAddress = device.LineAddress ?? lineAddress;
            areaAddress = device.AreaAddress ?? areaAddress;

            return $"{areaAddress}.{lineAddress}.{deviceAddress}";
        }
    }
}
