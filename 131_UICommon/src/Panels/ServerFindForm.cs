using BOSCommon.Protocol;

namespace UICommon.Panels
{
    /// <summary>Lists the servers found on the local network; OK gives the chosen one's name and address.</summary>
    public class ServerFindForm : Form
    {
        private readonly ListBox mList = new() { Dock = DockStyle.Fill, IntegralHeight = false };

        public ServerFindForm()
        {
            Text = "Find";
            Size = new Size(360, 300);
            StartPosition = FormStartPosition.CenterParent;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var refresh = new Button { Text = "Refresh" };
            refresh.Click += (_, _) => Search();
            buttons.Controls.AddRange([cancel, ok, refresh]);
            Controls.Add(mList);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            mList.DoubleClick += (_, _) => { DialogResult = DialogResult.OK; };
            FormClosing += (_, _) =>
            {
                if (mList.SelectedItem is ServerDiscovery.FoundServer server)
                {
                    SelectedLocation = server.Name;
                    SelectedIP = server.IP;
                }
                else if (DialogResult == DialogResult.OK)
                {
                    DialogResult = DialogResult.Cancel;
                }
            };
            Shown += (_, _) => Search();
        }

        public string SelectedLocation { get; private set; }

        public string SelectedIP { get; private set; }

        private void Search()
        {
            mList.Items.Clear();
            Cursor = Cursors.WaitCursor;
            try
            {
                foreach (var server in ServerDiscovery.Find(TimeSpan.FromSeconds(2)))
                    mList.Items.Add(server);
            }
            catch (Exception)
            {
            }
            Cursor = Cursors.Default;
            if (mList.Items.Count > 0)
                mList.SelectedIndex = 0;
        }
    }
}
