using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BOSCommon.Helpers;
using BOSCommon.Interfaces;
using BOSCommon.Node.Common;
using BOSCommon.Services.WebRTC;
using BOSConfig.Editors.Common.Config.SettingsAdapters;
using BOSConfig.Helpers;
using RenriLia.EIB.Common;
using RenriLia.EnOcean.Common;

namespace BOSConfig.Editors.Devices
{
    /// <summary>Picks the players that play together with a player (their node paths).</summary>
    public class SpeakersForm : DialogForm
    {
        private readonly CheckedListBox mList = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };

        public SpeakersForm()
        {
            Text = "Speakers";
            ClientSize = new Size(360, 320);
            Body.Controls.Add(mList);
        }

        /// <summary>The chosen players; the group shown when the dialog was cancelled.</summary>
        public SpeakersGroup SpeakersList { get; private set; }

        public void LoadControl(List<string> devices, SpeakersGroup group)
        {
            SpeakersList = group ?? new SpeakersGroup();
            mList.Items.Clear();
            foreach (var device in devices) mList.Items.Add(device, SpeakersList.Speakers.Contains(device));
        }

        public DialogResult ShowDialog(IConfig owner) => ShowDialog(owner as IWin32Window);

        protected override bool Accept()
        {
            SpeakersList = new SpeakersGroup { Speakers = mList.CheckedItems.Cast<string>().ToList() };
            return true;
        }
    }

    /// <summary>A location for the weather service: latitude and longitude.</summary>
    public class LocationForm : DialogForm
    {
        private readonly TextBox mLatitude = new TextBox();
        private readonly TextBox mLongitude = new TextBox();

        public LocationForm(NodeHost host)
        {
            Text = "Location - " + host.Name;
            ClientSize = new Size(320, 110);
            AddRow("Latitude", mLatitude);
            AddRow("Longitude", mLongitude);
        }

        public double Latitude { get; private set; }
        public double Longitude { get; private set; }

        protected override bool Accept()
        {
            if (!double.TryParse(mLatitude.Text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var latitude) ||
                !double.TryParse(mLongitude.Text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var longitude) ||
                Math.Abs(latitude) > 90 || Math.Abs(longitude) > 180)
            {
                MessageBox.Show(this, "Enter latitude (-90..90) and longitude (-180..180) in degrees, e.g. 46.05 and 14.51.", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            Latitude = latitude;
            Longitude = longitude;
            return true;
        }
    }
}

namespace BOSConfig.Editors.Devices.EIB
{
    /// <summary>Picks the group address a data point reads its state back from, among the data points of its interface.</summary>
    public class StatusAddressForm : DialogForm
    {
        private readonly ListBox mList = new ListBox { Dock = DockStyle.Fill };

        public StatusAddressForm()
        {
            Text = "Status Address";
            ClientSize = new Size(420, 360);
            Body.Controls.Add(mList);
            mList.DoubleClick += (s, e) => OkButton.PerformClick();
        }

        public string Value { get; private set; }

        public void Init(NodeHost cyteza, NodeHost host)
        {
            mList.Items.Clear();
            if (cyteza == null) return;
            foreach (var point in cyteza.ToList().Where(h => h != host && h.NodeObject is EIBDataPoint))
                mList.Items.Add(new KeyValuePair<string, string>(((EIBDataPoint)point.NodeObject).Address, point.Path));
            mList.DisplayMember = "Value";
            mList.Format += (s, e) => e.Value = ((KeyValuePair<string, string>)e.ListItem).Key + "  " + ((KeyValuePair<string, string>)e.ListItem).Value;
        }

        protected override bool Accept()
        {
            if (!(mList.SelectedItem is KeyValuePair<string, string> item)) return false;
            Value = item.Key;
            return true;
        }
    }

    /// <summary>The connection settings of a KNX interface, and the cloud tunnel's session when the licence has the tunnel service.</summary>
    public class CYTEZAServerSettingForm : Form
    {
        private readonly PropertyGrid mGrid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };
        private readonly Label mTunnel = new Label { Dock = DockStyle.Bottom, Height = 40 };

        public CYTEZAServerSettingForm(NodeHost host)
        {
            Host = host;
            Name = "CYTEZAServerSettingForm";
            Text = "KNX Interface - " + host.Path;
            ClientSize = new Size(460, 380);
            Controls.Add(mGrid);
            Controls.Add(mTunnel);
        }

        public NodeHost Host { get; }

        public void Init(IConfig config, WebRTCOfferBOS4 offer, bool tunnelService)
        {
            mGrid.SelectedObject = new SettingsInfoGridAdapter(Host, Host.NodeObject.NodeSettings, null);
            mTunnel.Text = !tunnelService ? "The licence has no tunnel service." :
                offer == null ? "No tunnel session." : $"Tunnel session {offer.SessionId}, open until {offer.Expires:g}.";
        }
    }
}

namespace BOSConfig.Editors.Devices.Zwave
{
    /// <summary>Picks a node of the Z-Wave network (and a channel) for an association group.</summary>
    public class SelectNodeForm : DialogForm
    {
        private readonly ListBox mList = new ListBox { Dock = DockStyle.Fill };
        private readonly NumericUpDown mChannel = new NumericUpDown { Maximum = 127 };

        public SelectNodeForm(bool multiChannel)
        {
            Text = "Select Node";
            ClientSize = new Size(360, 320);
            Body.Controls.Add(mList);
            AddRow("Channel", mChannel).Parent.Dock = DockStyle.Bottom;
            mChannel.Parent.Visible = multiChannel;
        }

        public int NodeId { get; private set; }
        public int Channel => (int)mChannel.Value;

        /// <summary>Lists the devices below the network node (by their NodeId setting), except the device itself.</summary>
        public void FillListBox(NodeHost network, byte ownNodeId)
        {
            foreach (var device in network.GetNodes())
                if (device.GetSetting("NodeId") is byte id && id != ownNodeId)
                    mList.Items.Add(new KeyValuePair<byte, string>(id, device.Name));
            mList.Format += (s, e) => e.Value = ((KeyValuePair<byte, string>)e.ListItem).Key + "  " + ((KeyValuePair<byte, string>)e.ListItem).Value;
        }

        protected override bool Accept()
        {
            if (!(mList.SelectedItem is KeyValuePair<byte, string> item)) return false;
            NodeId = item.Key;
            return true;
        }
    }

    /// <summary>How often a battery device wakes up (seconds).</summary>
    public class WakeupIntervalForm : DialogForm
    {
        private readonly NumericUpDown mMinutes = new NumericUpDown { Minimum = 0, Maximum = 24 * 60 };

        public WakeupIntervalForm(NodeHost host, int interval)
        {
            Text = "Wake-up Interval - " + host.Name;
            ClientSize = new Size(300, 80);
            Interval = interval;
            mMinutes.Value = Math.Min(mMinutes.Maximum, interval / 60);
            AddRow("Minutes", mMinutes);
        }

        public int Interval { get; private set; }

        protected override bool Accept()
        {
            Interval = (int)mMinutes.Value * 60;
            return true;
        }
    }
}

namespace BOSConfig.Editors.Devices.EnOcean
{
    /// <summary>The taught-in switches of an EnOcean gateway.</summary>
    public class SwitchesEditorForm : ListEditorForm<EnOceanSwitch>
    {
        public SwitchesEditorForm(EnOceanSwitch[] switches) : base(new List<EnOceanSwitch>(switches ?? new EnOceanSwitch[0]))
        {
            Text = "Switches";
        }

        public EnOceanSwitch[] Switches => Items.ToArray();
    }
}

namespace BOSConfig.Editors.Devices.SBus
{
    /// <summary>The configuration of an S-Bus device: its settings, and its functions to run.</summary>
    public class ConfigForm : Form
    {
        public ConfigForm(NodeHost host)
        {
            Text = "Configuration - " + host.Path;
            ClientSize = new Size(640, 480);
            var functions = new Common.Config.Forms.FunctionsPanel { Dock = DockStyle.Bottom, Height = 180 };
            functions.ShowNodeFunctions(host, null);
            Controls.Add(new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = new SettingsInfoGridAdapter(host, host.NodeObject.NodeSettings, null) });
            Controls.Add(functions);
        }
    }
}
