/*
 * Keeps one child node for each control type that NamespaceBrowser reports as having templates. On
 * OnInit it creates missing ones as ControlType nodes, renames existing ones to the current
 * display name and removes the rest. GetControlTemplates then maps a control type to the tree path
 * of its child.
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
    [NodeInfo(DisplayName = "Theme", Icon = "Template.svg", Info = "Theme control templates.", FolderNode = true, SystemNode = true)]
    public class ThemeControls : NodeBase
    {
        public ThemeControls()
        {
        }

        public ThemeControls(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        protected override void OnInit()
        {
            base.OnInit();

            InitTemplates();
        }

        void InitTemplates()
        {
            // The children are read once and reused by both the rename pass and the removal pass.
            IEnumerable<NodeHost> nodes = Host!.GetNodes();

            foreach (ControlTypeInfo controlTypeInfo in NamespaceBrowser.Controls)
            {
                if (controlTypeInfo.HasTemplates)
                {
                    bool foundNode = false;

                    foreach (NodeHost node in nodes)
                    {
                        // Children are matched on their Type setting, and the cast expects that
                        // setting to be a string or null.
                        if ((string)node.GetSetting("Type")! == controlTypeInfo.Type)
                        {
                            foundNode = true;

                            node.Name = controlTypeInfo.DisplayName;
                        }
                    }

                    if (!foundNode)
                    {
                        // The node is built standalone and added as a copy.
                        NodeHost newNode = new(controlTypeInfo.DisplayName, new ControlType() { Type = controlTypeInfo.Type! });
                        Host.AddSubnodeCopy(newNode);
                    }
                }
            }

            List<NodeHost> removeNodes = new();
            foreach (NodeHost node in nodes)
            {
                bool nodeStillExists = false;

                foreach (ControlTypeInfo controlTypeInfo in NamespaceBrowser.Controls)
                {
                    // A child survives only if its Type belongs to a control that still has
                    // templates, so a control that lost HasTemplates has its node removed.
                    if ((string)node.GetSetting("Type")! == controlTypeInfo.Type && controlTypeInfo.HasTemplates)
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
        public string? GetControlTemplates(string type)
        {
            foreach (NodeHost host in Host!.GetNodes())
            {
                // Each child's NodeObject is cast to ControlType; the first child whose Type
                // equals the argument gives the returned path, and no match returns null.
                if (((ControlType)host.NodeObject!).Type == type)
                {
                    return host.Path;
                }
            }

            return null;
        }
    }
}
