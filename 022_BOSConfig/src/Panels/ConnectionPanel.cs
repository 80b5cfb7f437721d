/*
 * A full-screen panel that wraps a ProfilePanel for choosing a connection profile and passes the
 * chosen profile to the main form. ShowData must run before any connect, because it stores the
 * main form that Connect hands the profile to and loads the profile list. A connect starts either
 * from the profile panel's OnConnect event or from a direct call with a profile, and it may come
 * from any thread.
 */
using System.Drawing;
using System.Windows.Forms;
using BOSCommon.Client.Data;
using UICommon.Common;
using UICommon.Helpers;
using UICommon.Panels;

namespace BOSConfig.Panels
{
    public class ConnectionPanel : CMFormFullScreen
    {
        private MainForm mMainForm;

        /// <summary>
        /// Connection panel
        /// </summary>
        public ConnectionPanel()
        {
            InitializeComponent();
            InitCMForm();
            // Double buffering with all painting in WM_PAINT reduces flicker when the full-screen
            // panel redraws.
            this.SetStyle(ControlStyles.DoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
        }

        /// <summary>
        /// Show bos connect data
        /// </summary>
        public void ShowData(MainForm mainForm)
        {
            mMainForm = mainForm;

            profilePanel1.LoadPanel(mainForm);
        }

        /// <summary>
        /// Raised by the profile panel; passes no profile, so Connect falls back to the current
        /// selection.
        /// </summary>
        private void profilePanel1_OnConnect()
        {
            Connect();
        }

        public delegate void ConnectDelegate(ConnectionProfile p);

        public void Connect(ConnectionProfile profile = null)
        {
            // Off the UI thread, re-enters Connect on the UI thread with the same argument and
            // waits for it to finish.
            if (InvokeRequired)
            {
                ConnectDelegate d = new ConnectDelegate(Connect);
                this.Invoke(d, new object[] { profile });
                return;
            }

            // A null argument means "use the selection"; with nothing selected, the call returns
            // without connecting.
            if (profile == null)
            {
                if (profilePanel1.SelectedProfile == null)
                    return;

                profile = profilePanel1.SelectedProfile;

            }

            mMainForm.ConnectTo(profile);
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        private UICommon.Panels.ProfilePanel profilePanel1;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit dispose, not from the finalizer
            // path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support 
        /// </summary>
        private void InitializeComponent()
        {
            this.profilePanel1 = new UICommon.Panels.ProfilePanel();
            this.SuspendLayout();
            // 
            // profilePanel1
            // 
            this.profilePanel1.BackColor = System.Drawing.Color.Transparent;
            this.profilePanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.profilePanel1.EnableOffline = true;
            this.profilePanel1.HideSettings = true;
            this.profilePanel1.Location = new System.Drawing.Point(0, 0);
            this.profilePanel1.Name = "profilePanel1";
            this.profilePanel1.Settings = null;
            this.profilePanel1.Size = new System.Drawing.Size(705, 456);
            this.profilePanel1.TabIndex = 91;
            this.profilePanel1.OnConnect += new UICommon.Panels.ProfilePanel.OnConnectDelegate(this.profilePanel1_OnConnect);
            // 
            // ConnectionPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.profilePanel1);
            this.DoubleBuffered = true;
            this.Name = "ConnectionPanel";
            this.Size = new System.Drawing.Size(705, 456);
            this.ResumeLayout(false);

        }
        #endregion

        public void SaveSettings()
        {
            profilePanel1.SaveSettings(false);
        }
    }
}
