using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BOSCommon.Helpers.Namespace;
using BOSCommon.Interfaces;
using BOSCommon.NameSpace;
using BOSCommon.Node.Common;
using BOSCommon.Node.Object;
using BOSCommon.Object.Namespace;
using BOSConfig.Editors.Common.Config.SettingsAdapters;
using BOSConfig.Editors.General.Config;
using BOSConfig.Helpers;

namespace BOSConfig.Editors.Theme.Config
{
    /// <summary>
    /// A theme panel's editor (theme, panel, sub-panel, node control): the panel's settings above its controls, the
    /// selected control's settings beside them. Controls are added (of the types the themes offer) and removed; each
    /// change is stored in the panel's Controls setting on the server.
    /// </summary>
    public class ThemeEditorWeb : NodePanel
    {
        private readonly ListBox mControls = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false, FormattingEnabled = true };
        private readonly PropertyGrid mControlGrid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };
        private List<IThemeControl> mList;

        public ThemeEditorWeb()
        {
            var split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            var controls = new SplitContainer { Dock = DockStyle.Fill };
            Controls.Remove(Grid);
            split.Panel1.Controls.Add(Grid);
            split.Panel2.Controls.Add(controls);
            controls.Panel1.Controls.Add(mControls);
            controls.Panel2.Controls.Add(mControlGrid);
            Controls.Add(split);
            split.BringToFront();
            mControls.Format += (s, e) => e.Value = NamespaceBrowser.GetControlTypeInfo(Reflector.GetTypeString(e.ListItem.GetType()))?.DisplayName + " " + ((IThemeControl)e.ListItem).Name;
            mControls.SelectedIndexChanged += (s, e) => ShowControl(mControls.SelectedItem as IThemeControl);
            mControlGrid.PropertyValueChanged += (s, e) => Run(Store);
            AddButton("Add control", AddControl);
            AddButton("Remove control", () =>
            {
                mList.Remove(mControls.SelectedItem as IThemeControl);
                Store();
            });
        }

        public override void LoadPanel(NodeHost selectedObject)
        {
            base.LoadPanel(selectedObject);
            Grid.SelectedObject = new SettingsInfoGridAdapter(Host, Host.NodeObject.NodeSettings.Where(s => s.Name != "Controls").ToList(), Host.NodeObject as IThemePanel);
            mList = Host.GetSetting("Controls") as List<IThemeControl> ?? new List<IThemeControl>();
            ShowControls();
        }

        private void ShowControls()
        {
            mControls.Items.Clear();
            mControls.Items.AddRange(mList.Cast<object>().ToArray());
            ShowControl(null);
        }

        private void ShowControl(IThemeControl control)
        {
            mControlGrid.SelectedObject = null;
            if (control == null) return;
            (control as HostObject)?.Init(Host, null);
            var settings = NamespaceBrowser.GetControlTypeInfo(Reflector.GetTypeString(control.GetType())).NodeSettings.Select(info => new SettingData(info, control)).ToList();
            mControlGrid.SelectedObject = new ControlSettingsInfoGridAdapter(Host, settings, control.GetType(), control, Host.NodeObject as IThemePanel);
        }

        private void AddControl()
        {
            using (var form = new ListForm("Add control", NamespaceBrowser.Controls.Where(c => !c.InDevelopment).OrderBy(c => c.DisplayName), null, nameof(ControlTypeInfo.DisplayName)))
            {
                if (form.ShowDialog(this) != DialogResult.OK || !(form.Selected is ControlTypeInfo type)) return;
                mList.Add((IThemeControl)Reflector.CreateInstance(NamespaceBrowser.FindType(type.Type)));
            }
            Store();
        }

        /// <summary>Sends the panel's controls to the server, which then holds them as shown here.</summary>
        private void Store()
        {
            var selected = mControls.SelectedIndex;
            Host.SetSetting("Controls", mList, true);
            mList = Host.GetSetting("Controls") as List<IThemeControl>;
            ShowControls();
            mControls.SelectedIndex = Math.Min(selected, mControls.Items.Count - 1);
        }
    }
}
