/*
 * Defines a panel node whose first control shows the name of another node, picked through
 * NameNode. OnInit copies the name once and sets a rename callback. When that node is later
 * renamed, the callback copies the new name, saves the settings and notifies usages.
 */
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Object;
using BOSCommon.References;
using TelvaZo.Controls;
using System;
using System.Runtime.Serialization;

namespace TelvaZo.Nodes
{
    [Serializable()]
    [NodeInfo(DisplayName = "Control", Icon = "MainNode.svg", Info = "Home panel of a visualization theme.",
        Controls = "TelvaZo.Controls.NodeControl, TelvaZo", ConfigPanel = "Theme.Config.ThemeEditorWeb", 
        Catergory = "Themes", NodeIcon = true)]
    public class NodeControlNode : PanelBase
    {
        public NodeControlNode() : base()
        {
        }

        public NodeControlNode(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        protected override void OnCreate()
        {
            base.OnCreate();

            // A new node gets an empty reference, so OnInit can set its callback without a null
            // check.
            NameNode = new NodeReference();
        }

        [NodeSetting(DisplayName = "Name Node", Category = "\tObject")]
        public NodeReference NameNode
        {
            get;
            set;
        }

        /// <summary>
        /// Called in the host after the initialization.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();

            // Replaces any earlier callback on the reference rather than adding another one.
            NameNode.ObjectRenamed = NameNode_ReferenceChanged;

            if (NameNode.ReferencedHost != null)
            {
                string newText = NameNode.ReferencedHost.Name;

                // With no controls there is nothing to label, so the name is not copied.
                if (Controls.Count > 0)
                {
                    NodeControl.SetText(Controls[0], newText);
                    Host.PropertyChanged("Controls", Controls);
                }
            }
        }

        /// <summary>
        /// Unlike the copy in OnInit, this one also saves settings and notifies usages. It does
        /// nothing when the panel has no controls.
        /// </summary>
        private void NameNode_ReferenceChanged()
        {
            string newText = NameNode.ReferencedHost.Name;

            if (Controls.Count > 0)
            {
                NodeControl.SetText(Controls[0], newText);
                Host.PropertyChanged("Controls", Controls);
                Host.SaveSettings();
                Host.NotifyUsages();
            }
        }
    }
}
