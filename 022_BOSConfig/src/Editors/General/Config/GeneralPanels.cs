using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BOSCommon.Data;
using BOSCommon.Helpers.Namespace;
using BOSCommon.Node.Common;
using BOSCommon.Object.Namespace;
using BOSConfig.Editors.Common.Config.SettingsAdapters;
using BOSConfig.Helpers;
using DorroFen;
using DorroFen.Helpers;
using TimeZone = DorroFen.Helpers.TimeZone;

namespace BOSConfig.Helpers
{
    /// <summary>Picks one item of a list (or checks several); items show their DisplayMember when one is given.</summary>
    public class ListForm : DialogForm
    {
        private readonly ListBox mList;

        public ListForm(string title, IEnumerable<object> items, object selected, string displayMember = null, bool multiple = false)
        {
            Text = title;
            ClientSize = new Size(420, 420);
            mList = multiple ? new CheckedListBox { CheckOnClick = true } : new ListBox();
            mList.Dock = DockStyle.Fill;
            mList.IntegralHeight = false;
            mList.DisplayMember = displayMember;
            mList.Items.AddRange(items.ToArray());
            Body.Controls.Add(mList);
            mList.SelectedItem = selected;
            mList.DoubleClick += (s, e) => OkButton.PerformClick();
        }

        public object Selected => mList.SelectedItem;

        /// <summary>The checked items (multiple) or the selected one.</summary>
        public List<object> Checked => mList is CheckedListBox box ? box.CheckedItems.Cast<object>().ToList() : new List<object> { Selected };

        public void Check(Func<object, bool> check)
        {
            for (var i = 0; i < mList.Items.Count; i++) (mList as CheckedListBox)?.SetItemChecked(i, check(mList.Items[i]));
        }
    }
}

namespace BOSConfig.Editors.General.Config
{
    /// <summary>
    /// The plain frame of the system nodes' own panels: the node's actions in a tool strip above its settings grid. The
    /// node is the server's copy: a function called on it runs on the server; a failure is shown.
    /// </summary>
    public class NodePanel : UserControl, IConfigPanel
    {
        protected readonly ToolStrip Tools = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
        protected readonly PropertyGrid Grid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };

        public NodePanel()
        {
            Controls.Add(Grid);
            Controls.Add(Tools);
        }

        protected NodeHost Host { get; private set; }

        public virtual void LoadPanel(NodeHost selectedObject)
        {
            Host = selectedObject;
            Grid.SelectedObject = new SettingsInfoGridAdapter(Host, Host.NodeObject.NodeSettings, null);
            Tools.Visible = Tools.Items.Count > 0;
        }

        protected void AddButton(string text, Action action) => Tools.Items.Add(new ToolStripButton(text, null, (s, e) => Run(action)));

        protected void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, exception.GetBaseException().Message, Host?.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>A node function's answer, or the fallback when the server can't give it.</summary>
        protected T Ask<T>(string function, T fallback = default)
        {
            try
            {
                return Host.CallFunction(function) is T answer ? answer : fallback;
            }
            catch (Exception)
            {
                return fallback;
            }
        }

        /// <summary>Calls a function that changes the server's tree below the node, then shows the server's tree again.</summary>
        protected void CallAndReload(string function, params object[] arguments)
        {
            Host.CallFunction(function, arguments);
            (Host.Config as ConfigPanel)?.Reload();
        }

        /// <summary>A button that loads the defaults shipped with the server (over the node's own, or merged into them).</summary>
        protected void AddLoadDefaults(string text, string function) => AddButton(text, () =>
        {
            var answer = MessageBox.Show(this, "Replace the existing ones with the defaults? (No: add the missing defaults)", text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (answer != DialogResult.Cancel) CallAndReload(function, answer == DialogResult.Yes);
        });
    }

    /// <summary>The server's clock: time zone, time server, synchronisation and the date and time; and the holidays, vacations and working days.</summary>
    public class TimePanel : NodePanel
    {
        private readonly TextBox mZone = new TextBox { ReadOnly = true, Dock = DockStyle.Fill };
        private readonly TextBox mServer = new TextBox { Dock = DockStyle.Fill };
        private readonly CheckBox mNtp = new CheckBox { Text = "Synchronise with the time server", Dock = DockStyle.Fill };
        private readonly DateTimePicker mTime = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy-MM-dd HH:mm:ss", Dock = DockStyle.Fill };
        private TimeZoneData mZones;
        private string mServerRead;
        private bool mNtpRead;
        private DateTime mTimeRead;

        public TimePanel()
        {
            var rows = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 2, Height = 112 };
            rows.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120));
            rows.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            var zone = new Panel { Dock = DockStyle.Fill, Height = 24 };
            var pick = new Button { Text = "…", Dock = DockStyle.Right, Width = 26 };
            pick.Click += (s, e) =>
            {
                mZones = (TimeZoneData)new TypeEditors.TimeZoneDataTypeEditor().EditValue(null, null, mZones);
                mZone.Text = mZones.ToString();
            };
            zone.Controls.Add(mZone);
            zone.Controls.Add(pick);
            foreach (var (label, control) in new (string, Control)[] { ("Time zone", zone), ("Time server", mServer), ("", mNtp), ("Date and time", mTime) })
            {
                rows.Controls.Add(new Label { Text = label, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft });
                rows.Controls.Add(control);
            }
            Controls.Add(rows);
            rows.BringToFront();
            Grid.BringToFront();
            AddButton("Apply", Apply);
            AddButton("Refresh", ReadClock);
        }

        public override void LoadPanel(NodeHost selectedObject)
        {
            base.LoadPanel(selectedObject);
            ReadClock();
        }

        private void ReadClock()
        {
            mZones = new TimeZoneData { CurrentTimeZone = Ask<string>("GetCurrentTimeZone"), SupportedTimeZones = Ask("GetSupportedTimeZones", new TimeZone[0]) };
            mZone.Text = mZones.ToString();
            mServer.Text = mServerRead = Ask("GetTimeServer", "");
            mNtp.Checked = mNtpRead = Ask<bool>("GetNTPSetting");
            mTime.Value = mTimeRead = Ask("GetCurrentDateTime", DateTime.Now);
        }

        /// <summary>Sets on the server what was changed here.</summary>
        private void Apply()
        {
            if (mZones?.WantedTimeZone != null) Host.CallFunction("SetCurrentTimeZone", mZones.WantedTimeZone.TimeZoneInfo);
            if (mServer.Text != mServerRead && !Equals(Host.CallFunction("SetTimeServer", mServer.Text), true))
                throw new ArgumentException("The time server can't be set to " + mServer.Text + ".");
            if (mNtp.Checked != mNtpRead) Host.CallFunction("SetNTP", mNtp.Checked);
            if (!mNtp.Checked && mTime.Value != mTimeRead) Host.CallFunction("SetDateTime", mTime.Value);
            ReadClock();
        }
    }

    /// <summary>The translations of the configuration's texts, a column a language: edited here, saved to the server.</summary>
    public class TranslationsPanel : NodePanel
    {
        private readonly DataGridView mTable = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false };

        public TranslationsPanel()
        {
            Controls.Remove(Grid);
            Controls.Add(mTable);
            mTable.BringToFront();
            AddButton("Save", () => Host.SetSetting("TranslationData", mTable.DataSource, true));
            AddButton("Languages", SelectLanguages);
            AddButton("Refresh texts", () => CallAndReload("RefreshTranslations"));
        }

        private DataTable Table => mTable.DataSource as DataTable;

        public override void LoadPanel(NodeHost selectedObject)
        {
            base.LoadPanel(selectedObject);
            mTable.DataSource = (Host.GetSetting("TranslationData") as DataTable)?.Copy();
            foreach (DataGridViewColumn column in mTable.Columns) column.ReadOnly = column.Index < 3;
        }

        private void SelectLanguages()
        {
            var languages = Table?.Columns.Cast<DataColumn>().Skip(3).Select(c => c.ColumnName).ToList() ?? new List<string>();
            var cultures = CultureInfo.GetCultures(CultureTypes.NeutralCultures).Where(c => c.Name.Length > 0).OrderBy(c => c.DisplayName);
            using (var form = new ListForm("Languages", cultures, null, nameof(CultureInfo.DisplayName), true))
            {
                form.Check(c => languages.Contains(((CultureInfo)c).TwoLetterISOLanguageName));
                if (form.ShowDialog(this) == DialogResult.OK) CallAndReload("SelectLanguages", (object)form.Checked.Cast<CultureInfo>().ToArray());
            }
        }
    }

    /// <summary>The files node: the default images and sounds loaded from the server.</summary>
    public class MediaPanel : NodePanel
    {
        public MediaPanel()
        {
            AddLoadDefaults("Load default media", nameof(Media.LoadDefaultImages));
        }
    }

    /// <summary>The templates node: the default templates loaded from the server.</summary>
    public class TemplatesPanel : NodePanel
    {
        public TemplatesPanel()
        {
            AddLoadDefaults("Load default templates", nameof(DorroFen.Templates.LoadDefaultTemplates));
        }
    }

    /// <summary>A media folder's files and folders: files added from disk (uploaded to the server) and removed (there too).</summary>
    public class MediaFolderPanel : NodePanel
    {
        private readonly ListView mFiles = new ListView { Dock = DockStyle.Fill, View = View.List, HideSelection = false };

        public MediaFolderPanel()
        {
            Controls.Remove(Grid);
            Controls.Add(mFiles);
            mFiles.BringToFront();
            mFiles.DoubleClick += (s, e) => { if (mFiles.SelectedItems.Count > 0) Host.Config.SelectNode(((NodeHost)mFiles.SelectedItems[0].Tag).Path); };
            AddButton("Add files", AddFiles);
            AddButton("Remove", () =>
            {
                foreach (ListViewItem item in mFiles.SelectedItems) ((NodeHost)item.Tag).Remove();
                ShowFiles();
            });
        }

        public override void LoadPanel(NodeHost selectedObject)
        {
            base.LoadPanel(selectedObject);
            ShowFiles();
        }

        private void ShowFiles()
        {
            mFiles.Items.Clear();
            foreach (var node in Host.GetNodes()) mFiles.Items.Add(new ListViewItem(node.Name) { Tag = node });
            Host.Config.RefreshSubnodes(Host);
        }

        private void AddFiles()
        {
            var type = NamespaceBrowser.GetAvailableSubObjects(Host.NodeObjectType).First(t => !string.IsNullOrEmpty(t.FileTypeFilter));
            using (var dialog = new OpenFileDialog { Filter = type.FileTypeFilter, Multiselect = true })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK) return;
                foreach (var file in dialog.FileNames)
                    using (var stream = File.OpenRead(file))
                        Host.AddSubnode(Path.GetFileName(file), (NodeBase)Reflector.CreateInstance(type.NodeType)).SetMediaFile(stream);
            }
            ShowFiles();
        }
    }

    public class ImagesPanel : MediaFolderPanel
    {
    }

    public class SoundsPanel : MediaFolderPanel
    {
    }

    /// <summary>A sound file: uploaded from and downloaded to disk as an image file is (there is no picture to show).</summary>
    public class SoundPanel : ImagePanel
    {
    }

    /// <summary>
    /// The controller's licence as the server gives it (the building's GetLicense; Refresh asks the licence service
    /// again), with the web pages where a licence is requested and the controller registered. Nothing is set here.
    /// </summary>
    public class LicenseEditor : Settings.FormEditor
    {
        protected override Form CreateForm(NodeHost building) => new LicenseForm(building);
    }

    public class LicenseForm : DialogForm
    {
        private readonly TextBox mText = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill };
        private License2 mLicense = new License2();

        public LicenseForm(NodeHost building)
        {
            Text = "License";
            ClientSize = new Size(520, 240);
            CancelButtonControl.Visible = false;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34 };
            Body.Controls.Add(mText);
            Body.Controls.Add(buttons);
            void Add(string text, Action action)
            {
                var button = new Button { Text = text, AutoSize = true };
                button.Click += (s, e) =>
                {
                    try
                    {
                        action();
                    }
                    catch (Exception exception)
                    {
                        MessageBox.Show(this, exception.GetBaseException().Message, text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                };
                buttons.Controls.Add(button);
            }
            Add("Refresh", () => ShowLicense((License2)building.CallFunction(nameof(Building.RefreshLicense)) ??
                                             throw new InvalidOperationException("The license service could not be reached or refused the refresh.")));
            Add("Request license", () => Process.Start(Building.GetLicenseRequestLink(mLicense)));
            Add("Register controller", () => Process.Start(Building.GetRegisterControllerLink(mLicense)));
            Add("Report license error", () => Process.Start(Building.GetLicenseErrorReportLink(mLicense)));
            ShowLicense(building.CallFunction(nameof(Building.GetLicense)) as License2);
        }

        private void ShowLicense(License2 license)
        {
            mLicense = license ?? new License2();
            mText.Text = "Server name: " + mLicense.ServerName + "\r\nAccess ID: " + mLicense.AccessID + "\r\nTunnel service: " + mLicense.TunnelService +
                         "\r\nSupport active: " + mLicense.SupportActive;
        }
    }
}

namespace BOSConfig.Editors.General.Config.Templates
{
    /// <summary>The template of a node type: its settings and what the type is.</summary>
    public class NodeTemplatePanel : NodePanel
    {
        private readonly Label mInfo = new Label { Dock = DockStyle.Bottom, Height = 60 };

        public NodeTemplatePanel()
        {
            Controls.Add(mInfo);
        }

        public override void LoadPanel(NodeHost selectedObject)
        {
            base.LoadPanel(selectedObject);
            var type = NamespaceBrowser.GetNodeTypeInfo(selectedObject.GetSetting("Type") as string ?? "");
            mInfo.Text = type == null ? "" : type.DisplayName + ": " + type.Info;
        }
    }
}

namespace BOSConfig.Editors.General.TypeEditors
{
    /// <summary>Picks a setting's value in a list of what the server's node offers; the value stays when nothing is picked.</summary>
    public abstract class ListSelector : System.Drawing.Design.UITypeEditor
    {
        public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context) =>
            System.Drawing.Design.UITypeEditorEditStyle.Modal;

        /// <summary>The values offered for the setting of the node (the grid's node, null outside a grid).</summary>
        protected abstract IEnumerable<object> GetValues(NodeHost host, object value);

        protected virtual string DisplayMember => null;

        /// <summary>The picked item as the setting's value.</summary>
        protected virtual object ToValue(object item, object value) => item;

        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            using (var form = new ListForm(context?.PropertyDescriptor?.DisplayName ?? "", GetValues(SettingsInfoGridAdapterHelpers.GetHostFromContext(context), value), value, DisplayMember))
                return form.ShowDialog() == DialogResult.OK && form.Selected != null ? ToValue(form.Selected, value) : value;
        }
    }

    /// <summary>The regional settings the server knows (the building's GetRegions).</summary>
    public class RegionTypeEditor : ListSelector
    {
        protected override IEnumerable<object> GetValues(NodeHost host, object value) =>
            ((IEnumerable<CultureInfo>)host.MainNode.CallFunction(nameof(Building.GetRegions))).OrderBy(c => c.DisplayName);

        protected override string DisplayMember => nameof(CultureInfo.DisplayName);
    }

    /// <summary>The languages the clients show: English and those the translations have.</summary>
    public class CultureInfoTypeEditor : ListSelector
    {
        protected override IEnumerable<object> GetValues(NodeHost host, object value) =>
            new[] { "en" }.Concat(host.MainNode.GetDescendantsNodeObjectsOfType<Translations>().SelectMany(t => t.TranslationData.Columns.Cast<DataColumn>().Skip(3))
                .Select(c => c.ColumnName)).Distinct().Select(name => new CultureInfo(name));

        protected override string DisplayMember => nameof(CultureInfo.DisplayName);
    }

    /// <summary>The server's serial ports (the building's GetCOMPorts).</summary>
    public class COMPortSelector : ListSelector
    {
        protected override IEnumerable<object> GetValues(NodeHost host, object value) => (List<string>)host.MainNode.CallFunction(nameof(Building.GetCOMPorts));
    }

    /// <summary>The building's position (the sun node's latitude and longitude, both set at once).</summary>
    public class SunPositionTypeEditor : System.Drawing.Design.UITypeEditor
    {
        public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context) =>
            System.Drawing.Design.UITypeEditorEditStyle.Modal;

        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var sun = SettingsInfoGridAdapterHelpers.GetHostFromContext(context);
            using (var form = new Devices.LocationForm(sun))
            {
                if (form.ShowDialog() != DialogResult.OK) return value;
                sun.SetSetting(nameof(Sun.Latitude), form.Latitude, true);
                sun.SetSetting(nameof(Sun.Longitude), form.Longitude, true);
                return context.PropertyDescriptor.Name == nameof(Sun.Longitude) ? form.Longitude : form.Latitude;
            }
        }
    }

    /// <summary>A time zone of those the server supports (held by the value); the picked one is the wanted zone.</summary>
    public class TimeZoneDataTypeEditor : ListSelector
    {
        protected override IEnumerable<object> GetValues(NodeHost host, object value) => (value as TimeZoneData)?.SupportedTimeZones ?? new TimeZone[0];

        protected override string DisplayMember => nameof(TimeZone.DisplayString);

        protected override object ToValue(object item, object value) =>
            new TimeZoneData { CurrentTimeZone = ((TimeZoneData)value).CurrentTimeZone, SupportedTimeZones = ((TimeZoneData)value).SupportedTimeZones, WantedTimeZone = (TimeZone)item };
    }
}
