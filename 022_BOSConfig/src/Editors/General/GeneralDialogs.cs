using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using BOSCommon.Interfaces;
using BOSCommon.Node.Common;
using BOSCommon.ValueTypes;
using BOSConfig.Helpers;
using DorroFen.Helpers;

namespace BOSConfig.Editors.General.Config.Variables
{
    /// <summary>Asks for a mode's number and name; both must be unique among the enum's items.</summary>
    public class ModeNameForm : DialogForm
    {
        private readonly NumericUpDown mValue = new NumericUpDown { Minimum = int.MinValue, Maximum = int.MaxValue };
        private readonly TextBox mName = new TextBox();
        private List<EnumItem> mItems = new List<EnumItem>();
        private EnumItem mEdited;

        public ModeNameForm()
        {
            Text = "Mode";
            ClientSize = new Size(320, 110);
            AddRow("Value", mValue);
            AddRow("Name", mName);
        }

        public int Value => (int)mValue.Value;

        public new string Name => mName.Text.Trim();

        public void Add(List<EnumItem> items)
        {
            mItems = items;
            mValue.Value = items.Count == 0 ? 0 : items.Max(i => i.Value) + 1;
        }

        public void Edit(List<EnumItem> items, EnumItem item)
        {
            mItems = items;
            mEdited = item;
            mValue.Value = item.Value;
            mName.Text = item.Text;
        }

        protected override bool Accept()
        {
            var others = mItems.Where(i => i != mEdited).ToList();
            var error = Name.Length == 0 ? "Enter a name." :
                others.Any(i => i.Text == Name) ? "A mode with this name exists." :
                others.Any(i => i.Value == Value) ? "A mode with this value exists." : null;
            if (error == null) return true;
            MessageBox.Show(this, error, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }
    }
}

namespace BOSConfig.Editors.General.Config.Messages
{
    /// <summary>Which users a recipient list offers.</summary>
    public static class SearchController
    {
        public enum ResourceType
        {
            All,
            Call,
        }
    }

    /// <summary>Picks the users a message goes to (an Addresses list of persons).</summary>
    public class RecipientsForm : DialogForm
    {
        private readonly CheckedListBox mUsers = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
        private Addresses mAddresses;

        public RecipientsForm()
        {
            Text = "Recipients";
            ClientSize = new Size(360, 360);
            Body.Controls.Add(mUsers);
        }

        public void LoadControl(IConfig config, NodeHost host, Addresses addresses, SearchController.ResourceType type)
        {
            mAddresses = addresses;
            var users = config.Configuration.UsersHost;
            if (users == null) return;
            foreach (var user in users.GetSubnodes("DorroFen.User, DorroFen"))
                mUsers.Items.Add(user.Path, addresses.HasUser(user.Path));
        }

        public DialogResult ShowDialog(IConfig owner) => ShowDialog(owner as IWin32Window);

        protected override bool Accept()
        {
            mAddresses.Persons = mUsers.CheckedItems.Cast<string>().Select(path => new Person { ObjectName = path }).ToList();
            return true;
        }
    }
}

namespace BOSConfig.UI.Dialogs
{
    /// <summary>Asks for an address to put on the block list.</summary>
    public class AddSecurityLog : DialogForm
    {
        private readonly TextBox mAddress = new TextBox();

        public AddSecurityLog()
        {
            Text = "Block Address";
            ClientSize = new Size(320, 80);
            AddRow("IP address", mAddress);
        }

        public string BlacklistIPAddress => mAddress.Text.Trim();

        protected override bool Accept()
        {
            if (IPAddress.TryParse(BlacklistIPAddress, out _)) return true;
            MessageBox.Show(this, "Enter an IP address.", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }
    }
}

namespace BOSConfig.Dialogs
{
    using BOSCommon.Drivers.Discovery;

    /// <summary>Looks for a driver's devices on the network (the node's DiscoverAsync) and takes the chosen one (DiscoveryComplete).</summary>
    public class DiscoverySettingEditorForm : DialogForm
    {
        private readonly NodeHost mHost;
        private readonly ListView mList = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false };
        private readonly Label mStatus = new Label { Dock = DockStyle.Top, Height = 22, Text = "Searching…" };

        public DiscoverySettingEditorForm(NodeHost host)
        {
            mHost = host;
            Text = "Discovery - " + host.Name;
            ClientSize = new Size(560, 320);
            Body.Controls.Add(mList);
            Body.Controls.Add(mStatus);
            Shown += async (s, e) =>
            {
                try
                {
                    var found = await System.Threading.Tasks.Task.Run(() => mHost.CallFunction("DiscoverAsync") as List<DiscoveryData>) ?? new List<DiscoveryData>();
                    foreach (var data in found)
                    {
                        while (mList.Columns.Count < data.Columns.Count) mList.Columns.Add("", data.Widths.ElementAtOrDefault(mList.Columns.Count) is var w && w > 0 ? w : 120);
                        mList.Items.Add(new ListViewItem(data.Columns.ToArray()) { Tag = data });
                    }
                    mStatus.Text = found.Count + " found.";
                }
                catch (Exception exception)
                {
                    mStatus.Text = "Discovery failed: " + exception.GetBaseException().Message;
                }
            };
        }

        protected override bool Accept()
        {
            if (mList.SelectedItems.Count == 0) return false;
            mHost.CallFunction("DiscoveryComplete", mList.SelectedItems[0].Tag);
            return true;
        }
    }
}
