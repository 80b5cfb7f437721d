/*
 * Lets the user pick one of the controller's wireless interfaces, scan it for networks, join a
 * listed network with a password and disconnect, all through named calls on the NodeHost. Every
 * action reads the interface from the combo box and returns early when nothing is selected.
 * Connect and disconnect do not read a result directly. They start a five-second one-shot timer
 * whose tick reads the link state, updates the status label and restores the Connect button. The
 * status text also decides whether the Disconnect button is shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using BOSCommon.Node.Common;
using BOSCommon.Services.Network;

namespace BOSConfig.Editors.General.Settings
{
    public class WirelessManagerForm : Form
    {
        private readonly NodeHost mHost;
        private IContainer components;
        private Panel panel1;
        private Panel panel2;
        private ComboBox comboBoxInterfaces;
        private Label labelPassword;
        private TextBox textBoxPassword;
        private Button buttonScan;
        private Button buttonConnect;
        private ListBox listBoxScanned;
        private Label labelStatus;
        private Label label1;
        private Button buttonClose;
        private Timer timerRefresh;
        private Button buttonDisconnect;

        public WirelessManagerForm(NodeHost host)
        {
            InitializeComponent();
            // The tick handler is attached here and removed again in
            // WirelessManagerForm_FormClosed, so no refresh runs after the dialog has closed.
            timerRefresh.Tick += TimerRefresh_Tick;
            mHost = host;
            var networkInterfaces = (List<NetworkInterface>)mHost.CallFunction("GetWlanInterfaces", null);
            // Only 802.11 interfaces are kept from the host's list. Binding a non-empty list
            // selects its first item, and SelectedIndexChanged was wired in InitializeComponent,
            // so that selection already reads the link state.
            networkInterfaces = networkInterfaces.Where(x => x.Type == NetworkInterfaceType.Wireless80211).ToList();
            comboBoxInterfaces.DataSource = networkInterfaces;
            comboBoxInterfaces.DisplayMember = nameof(NetworkInterface.Name);
        }

        private void comboBoxInterfaces_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxInterfaces.SelectedValue == null)
                return;
            RefreshLinkState();
        }

        private void buttonScan_Click(object sender, EventArgs e)
        {
            if (comboBoxInterfaces.SelectedValue == null)
                return;
            // The scan runs on the UI thread, so the button is disabled and DoEvents lets it
            // repaint before the call blocks. The returned SSID strings replace the list box
            // contents.
            buttonScan.Enabled = false;
            Application.DoEvents();
            var scanned = (List<string>)mHost.CallFunction("WlanScan", ((NetworkInterface)comboBoxInterfaces.SelectedValue).Name);
            listBoxScanned.DataSource = scanned;
            buttonScan.Enabled = true;
        }

        private void buttonConnect_Click(object sender, EventArgs e)
        {
            if (comboBoxInterfaces.SelectedValue == null)
                return;
            // SelectedIndex is -1 when no scanned network is chosen.
            if (listBoxScanned.SelectedIndex <= -1)
            {
                MessageBox.Show("Please select network.", "Please select", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            if (string.IsNullOrEmpty(textBoxPassword.Text))
            {
                MessageBox.Show("Please enter password.", "Password missing", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // The button stays disabled and shows the connecting text until TimerRefresh_Tick
            // restores it five seconds later.
            buttonConnect.Enabled = false;
            buttonConnect.Text = "Connecting ...";
            Application.DoEvents();
            mHost.CallFunction("WlanConnect", ((NetworkInterface)comboBoxInterfaces.SelectedValue).Name,
                (string)listBoxScanned.SelectedItem, textBoxPassword.Text);
            RefreshStatusDelayed();
        }

        private void RefreshLinkState()
        {
            if (comboBoxInterfaces.SelectedValue == null)
                return;
            string ssid = (string)mHost.CallFunction("GetWlanInterfaceLinkState", ((NetworkInterface)comboBoxInterfaces.SelectedValue).Name);
            // A null or empty SSID from the host is treated as no link.
            if (string.IsNullOrEmpty(ssid))
            {
                ChangeStatusLabel("Not connected.");
                return;
            }

            ChangeStatusLabel("Connected to " + ssid);
        }

        private void RefreshStatusDelayed()
        {
            ChangeStatusLabel("Getting status ...");
            // Stopping before starting restarts the 5000 ms interval. A second call, such as a
            // disconnect shortly after a connect, pushes the refresh to five seconds after the
            // latest call.
            timerRefresh.Stop();
            timerRefresh.Enabled = true;
            timerRefresh.Start();
        }

        private void TimerRefresh_Tick(object sender, EventArgs e)
        {
            // Stopping first makes the timer fire once. The Connect button is re-enabled here even
            // when the tick followed a disconnect.
            timerRefresh.Stop();
            timerRefresh.Enabled = false;
            RefreshLinkState();
            buttonConnect.Enabled = true;
            buttonConnect.Text = "Connect to selected";
        }

        private void ChangeStatusLabel(string message)
        {
            labelStatus.Text = message;
            // The check is case-sensitive: "Connected to X" shows the Disconnect button, while
            // "Not connected." and "Getting status ..." hide it.
            buttonDisconnect.Visible = message.Contains("Connected to"); 
        }

        private void buttonDisconnect_Click(object sender, EventArgs e)
        {
            if (comboBoxInterfaces.SelectedValue == null)
                return;
            buttonDisconnect.Visible = false;
            Application.DoEvents();
            mHost.CallFunction("WlanDisconnect", ((NetworkInterface)comboBoxInterfaces.SelectedValue).Name);
            RefreshStatusDelayed();;
        }

        private void WirelessManagerForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            timerRefresh.Enabled = false;
            timerRefresh.Tick -= TimerRefresh_Tick;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components owns timerRefresh, which was created with it, so disposing it also
            // disposes the timer.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            panel1 = new Panel();
            buttonDisconnect = new Button();
            labelPassword = new Label();
            textBoxPassword = new TextBox();
            buttonScan = new Button();
            buttonConnect = new Button();
            listBoxScanned = new ListBox();
            labelStatus = new Label();
            label1 = new Label();
            comboBoxInterfaces = new ComboBox();
            panel2 = new Panel();
            buttonClose = new Button();
            timerRefresh = new Timer(components);
            panel1.SuspendLayout();
            panel2.SuspendLayout();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.Controls.Add(labelPassword);
            panel1.Controls.Add(buttonDisconnect);
            panel1.Controls.Add(textBoxPassword);
            panel1.Controls.Add(buttonScan);
            panel1.Controls.Add(buttonConnect);
            panel1.Controls.Add(labelStatus);
            panel1.Controls.Add(listBoxScanned);
            panel1.Controls.Add(label1);
            panel1.Controls.Add(comboBoxInterfaces);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new System.Drawing.Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(320, 294);
            panel1.TabIndex = 0;
            // 
            // buttonDisconnect
            // 
            buttonDisconnect.Location = new System.Drawing.Point(218, 44);
            buttonDisconnect.Name = "buttonDisconnect";
            buttonDisconnect.Size = new System.Drawing.Size(89, 23);
            buttonDisconnect.TabIndex = 9;
            buttonDisconnect.Text = "Disconnect";
            buttonDisconnect.UseVisualStyleBackColor = true;
            buttonDisconnect.Visible = false;
            buttonDisconnect.Click += buttonDisconnect_Click;
            // 
            // labelPassword
            // 
            labelPassword.AutoSize = true;
            labelPassword.Location = new System.Drawing.Point(12, 237);
            labelPassword.Name = "labelPassword";
            labelPassword.Size = new System.Drawing.Size(56, 13);
            labelPassword.TabIndex = 9;
            labelPassword.Text = "Password:";
            // 
            // textBoxPassword
            // 
            textBoxPassword.Location = new System.Drawing.Point(74, 234);
            textBoxPassword.Name = "textBoxPassword";
            textBoxPassword.PasswordChar = '*';
            textBoxPassword.Size = new System.Drawing.Size(233, 20);
            textBoxPassword.TabIndex = 8;
            // 
            // buttonScan
            // 
            buttonScan.Location = new System.Drawing.Point(15, 83);
            buttonScan.Name = "buttonScan";
            buttonScan.Size = new System.Drawing.Size(144, 23);
            buttonScan.TabIndex = 5;
            buttonScan.Text = "Scan";
            buttonScan.UseVisualStyleBackColor = true;
            buttonScan.Click += buttonScan_Click;
            // 
            // buttonConnect
            // 
            buttonConnect.Location = new System.Drawing.Point(15, 260);
            buttonConnect.Name = "buttonConnect";
            buttonConnect.Size = new System.Drawing.Size(144, 23);
            buttonConnect.TabIndex = 7;
            buttonConnect.Text = "Connect";
            buttonConnect.UseVisualStyleBackColor = true;
            buttonConnect.Click += buttonConnect_Click;
            // 
            // listBoxScanned
            // 
            listBoxScanned.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            listBoxScanned.FormattingEnabled = true;
            listBoxScanned.ItemHeight = 16;
            listBoxScanned.Location = new System.Drawing.Point(15, 112);
            listBoxScanned.Name = "listBoxScanned";
            listBoxScanned.Size = new System.Drawing.Size(292, 116);
            listBoxScanned.TabIndex = 6;
            // 
            // labelStatus
            // 
            labelStatus.AutoSize = true;
            labelStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            labelStatus.Location = new System.Drawing.Point(66, 47);
            labelStatus.Name = "labelStatus";
            labelStatus.Size = new System.Drawing.Size(108, 16);
            labelStatus.TabIndex = 4;
            labelStatus.Text = "Not connected";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label1.Location = new System.Drawing.Point(12, 47);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(48, 16);
            label1.TabIndex = 3;
            label1.Text = "Status:";
            // 
            // comboBoxInterfaces
            // 
            comboBoxInterfaces.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            comboBoxInterfaces.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxInterfaces.FormattingEnabled = true;
            comboBoxInterfaces.Location = new System.Drawing.Point(12, 12);
            comboBoxInterfaces.Name = "comboBoxInterfaces";
            comboBoxInterfaces.Size = new System.Drawing.Size(295, 21);
            comboBoxInterfaces.TabIndex = 0;
            comboBoxInterfaces.SelectedIndexChanged += comboBoxInterfaces_SelectedIndexChanged;
            // 
            // panel2
            // 
            panel2.Controls.Add(buttonClose);
            panel2.Dock = DockStyle.Bottom;
            panel2.Location = new System.Drawing.Point(0, 294);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(320, 45);
            panel2.TabIndex = 1;
            // 
            // buttonClose
            // 
            buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonClose.DialogResult = DialogResult.Cancel;
            buttonClose.Location = new System.Drawing.Point(233, 0);
            buttonClose.Name = "buttonClose";
            buttonClose.Size = new System.Drawing.Size(80, 40);
            buttonClose.TabIndex = 2;
            buttonClose.Text = "Close";
            buttonClose.UseVisualStyleBackColor = true;
            // 
            // timerRefresh
            // 
            timerRefresh.Interval = 5000;
            // 
            // WirelessManagerForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(320, 339);
            Controls.Add(panel1);
            Controls.Add(panel2);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "WirelessManagerForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Wireless Manager";
            FormClosed += WirelessManagerForm_FormClosed;
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panel2.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
