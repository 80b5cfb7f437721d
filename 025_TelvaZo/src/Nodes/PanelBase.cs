/*
 * Abstract base for theme panel nodes. It holds layout, appearance and child-control settings,
 * gives children hierarchical IDs, and gathers live property values from registered references for
 * clients. OnCreate fills defaults for a new node, and HostInit empties References and numbers the
 * children "0.0", "0.1" and so on. OnInit then copies the host name into Text and, when a master
 * panel is linked, drops the local controls. Every read of ValueUpdates walks the registered
 * references afresh, and GetPanel hands out the master panel's node object in place of this one
 * when a clone link is set.
 */
using Newtonsoft.Json;

namespace TelvaZo.Nodes
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.Collections.Generic;
    using DorroFen.Helpers;
    using BOSCommon.Interfaces;
    using Drawing = BOSCommon.Drawing;
    using BOSCommon.Helpers;
    using BOSCommon.Node.Attributes;
    using BOSCommon.Object.Attributes;
    using BOSCommon.Node.Common;
    using BOSCommon.References;
    using BOSCommon.References.Common;
    using DorroFen.Objects;
    using TelvaZo.Common;
    using BOSCommon.Client.Actions;
    using BOSCommon.ValueTypes;
    using BOSCommon;
    using System.Globalization;
    using TelvaZo.Helpers;
    using BOSCommon.Data;
    using TelvaZo.References;
    using BOSCommon.Obsolete;

    [Serializable]
    public abstract class PanelBase : NodeBase, IThemePanel, IThemeContainer, IThemeControl, ISerializable, IConvertSettings
    {
        #region fields
        /// <summary>
        /// Backing field for Rows; the setter keeps it at 1 or more.
        /// </summary>
        private int mRows;
        /// <summary>
        /// Backing field for Text; OnInit and Rename overwrite it with the host name.
        /// </summary>
        private string mText;
        #endregion

        [JsonIgnore]
        public List<string> WatchNodes { get; set; } = new List<string>();

        /// <summary>
        /// Filled by RegisterReference, replaced with an empty list in HostInit, and read by
        /// GetValueUpdates, so any reference registered before HostInit is discarded.
        /// </summary>
        public List<ReferenceBase> References = new List<ReferenceBase>();

        #region init

        protected PanelBase()
        {
        }

        protected PanelBase(SerializationInfo info, StreamingContext ctxt)
            : base(info, ctxt)
        {
        }

        /// <summary>
        /// Defaults for a new panel: 1280x720 at the origin, one row, a column ratio of 0.67,
        /// spacing of 10 and automatic positioning. Image is set only when it is still null, so an
        /// existing image survives, but the background and layout images and the color are always
        /// overwritten.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();
            Location = new Drawing.Point(0, 0);
            Size = new Drawing.Size(1280, 720);
            Rows = 1;
            if (Image == null)
            {
                Image = new ImageReference("Common\\Room.svg");
            }

            BackgroundImage = new ImageReference(@"Backgrounds\Background.jpg");
            LayoutImage = new ImageReference("");
            BackgroundColor = new Drawing.Color("Background");
            ColumnWidthHeightRatio = 0.67;
            Controls = new List<IThemeControl>();
            PositioningType = PositioningTypes.Automatic;
            MasterPanel = new ThemePanelCloneReference();
            WatchNodes = new List<string>();
            Spacing = 10;
            Text = "";
        }


        #endregion

        #region IThemePanel Members

        [Browsable(false)]
        public string UIControlType
        {
            get { return "BOSTheme.Nodes.PanelNodeControl"; }
        }

        [JsonIgnore]
        public IThemeControl Holder { get; set; }

        /// <summary>
        /// The panel is the root of the ID scheme and always reports "0"; assigned values are
        /// discarded. Children get "0.&lt;index&gt;", and GetControlByID maps "0" back to this
        /// panel.
        /// </summary>
        public string ID
        {
            get { return "0"; }
            set { }
        }

        public string Name { get; set; }

        /// <summary>
        /// Empty; the panel itself has no template to refresh, and UpdateTemplates handles the
        /// children.
        /// </summary>
        public void UpdateTemplate()
        {
        }

        [NodeSetting(DisplayName = "Clone", Category = "\t\t\t\t\t\t\t\t\t\t\t\tTemplate", Description="Link to the master panel. All contents of master panel are cloned and copied to this panel.", ObjectReferenceTypeFilter = "BOSTheme.Nodes.PanelNode, BOSTheme")]
        public ThemePanelCloneReference MasterPanel { get; set; }

        [NodeSetting(DisplayName = "Positioning", Description="Use automatic or free positioning.")]
        public PositioningTypes PositioningType { get; set; }

        [NodeSetting(DisplayName = "Disable Zoom", Description="If true, zooming is disabled.", FilterPropertyName = "PositioningType", FilterPropertyValue = PositioningTypes.Free)]
        public bool DisableZoom { get; set; }

        [NodeSetting(DisplayName = "Rows", Description="Number of rows in the panel node.", FilterPropertyName = "PositioningType", FilterPropertyValue = PositioningTypes.Automatic)]
        public int Rows
        {
            get
            {
                return mRows;
            }

            set
            {
                // Clamps to at least one row: 0 or -3 become 1, while 4 stays 4.
                mRows = value >= 1 ? value : 1;
            }
        }

        [NodeSetting(DisplayName = "Column Width Height Ratio", Description="Column with to height ratio. The panel columns are resized according to this value.", FilterPropertyName = "PositioningType", FilterPropertyValue = PositioningTypes.Automatic)]
        public double ColumnWidthHeightRatio { get; set; }
        [NodeSetting(DisplayName = "Spacing", Description="Space (in pixels) between panel's child controls.", FilterPropertyName = "PositioningType", FilterPropertyValue = PositioningTypes.Automatic)]
        public int Spacing { get; set; }

        [NodeSetting(DisplayName = "Location", Description="Control's location.", FilterPropertyName = "PositioningType", FilterPropertyValue = PositioningTypes.Free)]
        public Drawing.Point Location { get; set; }

        [NodeSetting(DisplayName = "Size", Description="Control's size.", FilterPropertyName = "PositioningType", FilterPropertyValue = PositioningTypes.Free)]
        public Drawing.Size Size { get; set; }

        [NodeSetting(DisplayName = "Controls", Description="Control collection.")]
        public List<IThemeControl> Controls { get; set; }

        [JsonIgnore]
        public List<IThemeControl> AllControls
        {
            get
            {
                // Returns the same top-level list as Controls; controls nested inside child
                // containers are not flattened in.
                return Controls;
            }
        }

        [NodeSetting(DisplayName = "Image", Category = "\t\t\t\tAppearance", Description="Image that represents the panel. Image will be displayed on navigation menus.")]
        public ImageReference Image { get; set; }

        [SettingInfo(ClientOnly = true)]
        public List<PropertyUpdateClass> ValueUpdates
        {
            // Rebuilt from References on every read, so each read reflects the current values of
            // the referenced nodes.
            get { return GetValueUpdates(); }
        }

        [NodeSetting(DisplayName = "Background Color", Category = "\t\t\t\tAppearance", Description="Panel's background color.")]
        public Drawing.Color BackgroundColor { get; set; }
        [NodeSetting(DisplayName = "Background Image", Category = "\t\t\t\tAppearance", Description="Panel's background image.")]
        public ImageReference BackgroundImage { get; set; }

        [NodeSetting(DisplayName = "Layout Background", Category = "\t\t\t\tAppearance", Description="Panel's layout image. Shown only when using Free PositioningType.", FilterPropertyName = "PositioningType", FilterPropertyValue = PositioningTypes.Free)]
        public ImageReference LayoutImage { get; set; }

        [NodeSetting(Hidden = true)]
        public virtual string Text
        {
            get
            { return mText; }
            set
            {
                mText = value;
            }
        }

        [NodeSetting(Hidden = true)]
        public string TranslatedText { get; set; }

        [NodeSetting(Hidden = true)]
        public ThemeColors ThemeColors { get; set; }

        [NodeValue(Hidden = true)]
        public bool ControlChanges { get; set; }

        #endregion

        public override void HostInit()
        {
            // If numbering throws (for example, a foreach over a null Controls), the exception is
            // swallowed so that base.HostInit still runs. IndexOf gives the child's position, so
            // the third child becomes "0.2".
            try
            {
                References = new List<ReferenceBase>();
                foreach (var control in Controls)
                {
                    control.ID = "0." + Controls.IndexOf(control);
                }
            }
            catch (Exception)
            {
            }

            base.HostInit();
        }

        protected override void OnInit()
        {
            base.OnInit();
            // Text is reset to the node's name and announced through PropertyChanged so connected
            // clients receive the new label.
            mText = Host.Name;
            Host.PropertyChanged(nameof(Text), mText);
            // A clone keeps no controls of its own; its content comes from the master panel
            // through GetPanel.
            if (!MasterPanel.Empty)
            {
                Controls = new List<IThemeControl>();
            }
        }

        /// <summary>
        /// With a clone link, it writes this panel's translated Text into the master's node object
        /// and returns that object, so callers see the master's controls under this panel's title.
        /// The shared master object is modified in the process. Without a link, it translates onto
        /// itself.
        /// </summary>
        public PanelBase GetPanel(CultureInfo language)
        {
            if (!MasterPanel.Empty)
            {
                var panelNode = (PanelBase)MasterPanel.ReferencedHost.NodeObject;
                panelNode.TranslatedText = Host.ThemesHost.GetTranslation(Text, language);
                return panelNode;
            }
            else
            {
                TranslatedText = Host.ThemesHost.GetTranslation(Text, language);
                return this;
            }

        }


        /// <summary>
        /// Same numbering as HostInit, but without the try/catch. After each child gets its ID, any
        /// child that is a container renumbers its own children through its own UpdateIds.
        /// </summary>
        public void UpdateIds()
        {
            foreach (var control in Controls)
            {
                control.ID = "0." + Controls.IndexOf(control);
                var container = control as IThemeContainer;
                if (container != null) container.UpdateIds();
            }

        }

        /// <summary>
        /// Depth-first search. It checks this panel's "0" first, then each child, and then that
        /// child's descendants before moving to the next sibling. The first match is returned; the
        /// result is null when nothing matches or Controls is null.
        /// </summary>
        public IThemeControl GetControlByID(string controlId)
        {
            if (controlId == ID) return this;
            if (Controls == null) return null;

            foreach (var control in Controls)
            {
                if (control.ID == controlId) return control;
                var container = control as IThemeContainer;
                if (container != null)
                {
                    var returnControl = container.GetControlByID(controlId);
                    if (returnControl != null) return returnControl;
                }
            }

            return null;
        }

        /// <summary>
        /// Appends without a duplicate check, so a reference registered twice yields its updates
        /// twice.
        /// </summary>
        public void RegisterReference(BOSCommon.References.Common.ReferenceBase value)
        {
            References.Add(value);
        }

        public List<PropertyUpdateClass> GetValueUpdates()
        {
            // list to return
            var list = new List<PropertyUpdateClass>();

            // no node -> no updates
            if (Host == null)
                return list;

            // Each reference appends zero or more entries to the shared list, in registration
            // order.
            foreach (var reference in References)
            {
                GetReference(list, reference);
            }

            return list;
        }

        /// <summary>
        /// Dispatches on the reference type. A non-empty value reference adds one entry carrying
        /// its stored Value, and a non-empty object reference adds one entry per read value. Any
        /// other type, and any empty reference, adds nothing.
        /// </summary>
        public void GetReference(List<PropertyUpdateClass> list, ReferenceBase value)
        {
            var valueReference = value as ThemeValueReference;
            if (valueReference != null && !valueReference.Empty)
            {
                // ThemeValueReference are fairly simple
                // just add the values to the list

                list.Add(
                    new PropertyUpdateClass(valueReference.ObjectName,
                        valueReference.PropertyName, valueReference.Value)
                );
                return;
            }

            var objeRef = value as ThemeObjectReference;
            if (objeRef != null && !objeRef.Empty)
            {
                // A referenced node that is not yet resolved contributes nothing until it is.
                if (objeRef.ReferencedHost == null) return; // referenced host not inited
                if (((ThemeObjectReference)value).ReferencedHost != null)
                    AddThemeObjectReferences(list, (ThemeObjectReference)value);
            }
        }

        /// <summary>
        /// When ReadValues lists names, only those are read; for example, ["State"] gives one entry
        /// (ObjectName, "State", current value). Otherwise every node value of the referenced node
        /// is included, each read by name through GetValue.
        /// </summary>
        private void AddThemeObjectReferences(List<PropertyUpdateClass> list, ThemeObjectReference objeRef)
        {

            if (objeRef.ReadValues.Count > 0)
            {
                foreach (var value in objeRef.ReadValues)
                {
                    list.Add(
                        new PropertyUpdateClass(
                            objeRef.ObjectName,
                            value,
                            objeRef.ReferencedHost.GetValue(value))
                    );
                }
            }
            else
            {
                foreach (var val in objeRef.ReferencedHost.NodeObject.NodeValues)
                {
                    list.Add(
                        new PropertyUpdateClass(
                            objeRef.ObjectName,
                            val.Name,
                            objeRef.ReferencedHost.GetValue(val.Name))
                    );
                }
            }
        }

        /// <summary>
        /// Resets the label after a rename; unlike OnInit, it raises no PropertyChanged.
        /// </summary>
        public override void Rename()
        {
            mText = Host.Name;
        }

        /// <summary>
        /// Forwarded to the MainNode that GetParentObject returns for this host; the cast requires
        /// that object to be a MainNode.
        /// </summary>
        public void PlaySound(PlaySound sound)
        {
            ((MainNode)Host.GetParentObject(typeof(MainNode))).PlaySound(sound);
        }

        public void SpeakText(CMString text)
        {
            ((MainNode)Host.GetParentObject(typeof(MainNode))).SpeakText(text);
        }

        /// <summary>
        /// Convert legacy settings: image filepath to image reference
        /// </summary>
        public List<NodeSettingData> ConvertSettings(List<NodeSettingData> input)
        {
            // Rewrites the stored settings in place and returns the same list. One key is renamed,
            // and plain string paths for the three image settings become ImageReference objects.
            foreach (var setting in input)
            {
                // Values stored under the key "CoulmnWidthHeightRatio" are moved to the current
                // property name so they load into ColumnWidthHeightRatio.
                if (setting.Name == "CoulmnWidthHeightRatio") setting.Name = "ColumnWidthHeightRatio";

                if (setting.Name == "Image" && setting.Value is string)
                {
                    setting.Value = new ImageReference((string) setting.Value);
                }

                if (setting.Name == "BackgroundImage" && setting.Value is string)
                {
                    setting.Value = new ImageReference((string) setting.Value);
                }

                if (setting.Name == "LayoutImage" && setting.Value is string)
                {
                    setting.Value = new ImageReference((string) setting.Value);
                }
            }

            return input;
        }

        /// <summary>
        /// Refreshes each child's template, then recurses into child containers so nested controls
        /// are refreshed too.
        /// </summary>
        public void UpdateTemplates()
        {
            foreach (var control in Controls)
            {
                control.UpdateTemplate();

                var container = control as IThemeContainer;
                if (container != null) container.UpdateTemplates();
            }
        }

        /// <summary>
        /// Restores the default background color and clears the background image to an empty path,
        /// instead of the background OnCreate sets, then resets each child's style.
        /// </summary>
        [NodeFunction(Description = "Resets All Styles")]
        public virtual void ResetStyle()
        {
            BackgroundColor = new Drawing.Color("Background");
            BackgroundImage = new ImageReference("");
            foreach (var control in Controls)
            {
                control.ResetStyle();
            }
        }

        [NodeFunction(DisplayName = "Reload Panel")]
        public virtual void ReloadPanel()
        {
            // Stop comes before start so the node restarts and runs its start-up path again.
            Host.NodeStop();
            Host.NodeStart();
        }

        /// <summary>
        /// Explicit implementation that maps IThemeControl.Host onto the node's own Host property,
        /// so both views share one host.
        /// </summary>
        NodeHost IThemeControl.Host
        {
            get => Host;
            set => Host = value;
        }
    }
}
