/*
 * Reads the group address hierarchy from an installation XML into a flat GroupAddressList.
 * Top-level ranges are added with an empty parent id, then ParseGroupRanges walks each range depth
 * first, adding nested ranges and addresses with the Id of the range that contains them, so the
 * tree can be rebuilt from parent ids.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Selsatia.HomeServer.Ets4Xml2Hsxml2.Shared;

namespace Selsatia.HomeServer.Ets4Xml2Hsxml2.Schema20.Parser
{
    internal class GroupAddressParser
    {
        public GroupAddressList Create(string installationXmlPath)
        {
            Logger.WriteLog("Starting to collect group addresses and ranges.");
            var groupAddressList = new GroupAddressList();

            var doc = new XmlDocument();
            doc.Load(installationXmlPath);

            // Only the first GroupAddresses element is used; if none exists or it has no children,
            // nodes[0] is null and the next line throws NullReferenceException.
            var nodes = doc.GetElementsByTagName("GroupAddresses");

            // When GroupAddresses wraps its ranges in GroupRanges, nodes becomes its child list,
            // so nodes[0] is the GroupRanges element and the loop visits the ranges inside it.
            if (nodes[0].ChildNodes[0].Name == "GroupRanges")
            {
                nodes = nodes[0].ChildNodes;
            }

            foreach (var node in nodes[0].ChildNodes)
            {
                groupAddressList.AddRange(CreateGroupRange((XmlNode) node, String.Empty));
                ParseGroupRanges(groupAddressList, (XmlNode) node);
            }

            return groupAddressList;
        }

        private GroupRange CreateGroupRange(XmlNode groupRange, string parentGroupRangeId)
        {
            // RangeStart, RangeEnd, Name and Id are required; Convert.ToUInt16 reads decimal text
            // and throws on values outside 0 to 65535.
            return new GroupRange()
            {
                Start = Convert.ToUInt16(groupRange.Attributes["RangeStart"].Value),
                End = Convert.ToUInt16(groupRange.Attributes["RangeEnd"].Value),
                Name = groupRange.Attributes["Name"].Value,
                Id = groupRange.Attributes["Id"].Value,
                ParentRangeId = parentGroupRangeId
            };
        }

        private void ParseGroupRanges(GroupAddressList groupAddressList, XmlNode parentGroupRange)
        {
            if (!parentGroupRange.HasChildNodes)
                return;

            // Each range is added before its children, and elements named other than GroupRange or
            // GroupAddress are skipped.
            foreach (XmlNode childRange in parentGroupRange.ChildNodes)
            {
                if (childRange.Name == "GroupRange")
                {
                    if (parentGroupRange.Attributes != null) groupAddressList.AddRange(CreateGroupRange(childRange, parentGroupRange.Attributes["Id"].Value));
                    ParseGroupRanges(groupAddressList, childRange);
                }
                else if (childRange.Name == "GroupAddress" && parentGroupRange.Attributes != null && childRange.Attributes != null)
                {
                    groupAddressList.AddGroupAddress(CreateGroupAddress(childRange, parentGroupRange.Attributes["Id"].Value));
                }
            }
        }

        private GroupAddress CreateGroupAddress(XmlNode node, string parentGroupRangeId)
        {
            // Central, Comment and Description are optional and default to false or an empty
            // string; XmlConvert.ToBoolean accepts "true", "false", "1" and "0", while Address, Id
            // and Name are required.
            return new GroupAddress
            {
                DatapointType = node.Attributes["DatapointType"]?.Value,
                Address = Convert.ToUInt16(node.Attributes["Address"].Value),
                Central = node.Attributes["Central"] != null && XmlConvert.ToBoolean(node.Attributes["Central"].Value),
                Comment = node.Attributes["Comment"] != null ? node.Attributes["Comment"].Value : String.Empty, 
                Description = node.Attributes["Description"] != null ? node.Attributes["Description"].Value : String.Empty,
                Id = node.Attributes["Id"].Value,
                Name = node.Attributes["Name"].Value,
                Sending = false, // not defined by the input file
                Unused = true, // not defined by the input file
                ParentGroupRangeId = parentGroupRangeId
            };
        }


    }
}
