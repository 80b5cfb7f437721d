/*
 * Builds a tree of template nodes that follows the type hierarchy reported by NamespaceBrowser and
 * keeps it up to date. On OnInit, a node named Devices or Tasks becomes the root for that type,
 * records the type in Type and reconciles its children; nodes with other names are left untouched.
 * GetTemplates then finds the template node for a requested type by searching into NodeTemplate
 * children.
 */
using BOSCommon.Node.Attributes;
using BOSCommon.Helpers.Namespace;
using BOSCommon.NameSpace;
using BOSCommon.Node.Common;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DorroFen.Template
{
    [Serializable]
    [NodeInfo(DisplayName = "Nodes", Icon = "Template.svg", Info = "Node templates.", FolderNode = true, PreventDelete = true, PreventRename = true)]
    public class NodeTemplates : NodeBase
    {
        public NodeTemplates()
        {
        }

        public NodeTemplates(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        [NodeSetting(DisplayName = "Node Type", ReadOnly = true)]
        public string? Type { get; set; }

        protected override void OnInit()
        {
            base.OnInit();

            InitTemplates();
        }

        void InitTemplates()
        {
            // The root type is chosen from the host's Name alone; any other name builds no tree
            // and leaves Type as it is.
            if (Host!.Name == "Devices")
            {
                ConstructTreeFromDeviceHolder(Host, "DorroFen.Devices, DorroFen");

                Type = "DorroFen.Devices, DorroFen";
                Host!.PropertyChanged(nameof(Type), Type);
            }

            if (Host!.Name == "Tasks")
            {
                ConstructTreeFromDeviceHolder(Host, "DorroFen.Tasks, DorroFen");

                Type = "DorroFen.Tasks, DorroFen";
                Host!.PropertyChanged(nameof(Type), Type);
            }
        }

        public void ConstructTreeFromDeviceHolder(NodeHost host, string? nodeType)
        {
            // Children are matched to the returned entries by comparing their Type setting with
            // each entry's Type.
            List<NodeTypeInfo> availableSubObjects = NamespaceBrowser.GetAvailableSubObjectsWithFirstType(nodeType!);

            foreach (NodeTypeInfo nodeTypeInfo in availableSubObjects)
            {
                bool foundNode = false;

                foreach (NodeHost node in host.GetNodes())
                {
                    if ((string)node.GetSetting(nameof(Type))! == nodeTypeInfo.Type)
                    {
                        foundNode = true;

                        // A matched child is renamed to the current display name, and its own
                        // subtree is reconciled against that type.
                        node.Name = nodeTypeInfo.DisplayName;
                        ConstructTreeFromDeviceHolder(node, nodeTypeInfo.Type);
                    }
                }

                if (!foundNode)
                {
                    // The new node is built standalone and copied in; recursion continues on the
                    // host that AddSubnodeCopy returns, not on newNode.
                    NodeHost newNode = new(nodeTypeInfo.DisplayName, new NodeTemplate() { Type = nodeTypeInfo.Type! });

                    NodeHost n = host.AddSubnodeCopy(newNode);
                    ConstructTreeFromDeviceHolder(n, nodeTypeInfo.Type);
                }
            }

            // Children whose Type matches no available entry are collected first and removed once
            // enumeration has finished.
            List<NodeHost> removeNodes = new();
            foreach (NodeHost node in host.GetNodes())
            {
                bool nodeStillExists = false;

                foreach (NodeTypeInfo nodeTypeInfo in availableSubObjects)
                {
                    if ((string)node.GetSetting(nameof(Type))! == nodeTypeInfo.Type)
                    {
                        nodeStillExists = true;
                    }
                }

                if (!nodeStillExists)
                {
                    removeNodes.Add(node);
                }
            }

            foreach (NodeHost node in removeNodes)
            {
                node.Remove();
            }
        }

        [NodeFunction(Hidden = true)]
        public NodeHost? GetTemplates(string type)
        {
            // A match on this root's own Type returns the root host. Otherwise the first non-null
            // result from a NodeTemplate child's SearchTemplates wins, and null means there is no
            // match.
            if (Type == type)
            {
                return Host;
            }

            foreach (NodeHost n in Host!.GetNodes())
            {
                if (n.NodeObject is NodeTemplate nodeTemplate)
                {
                    NodeHost? nh = nodeTemplate.SearchTemplates(type);

                    if (nh != null)
                    {
                        return nh;
                    }
                }
            }

            return null;
        }
    }
}
