/*
 * A full-screen settings view with a header bar holding a logo button, a title and a close button,
 * above a frame that holds the system settings area. The constructor keeps the main form and
 * builds the controls. ShowPanel must run before the close button is used, because it supplies the
 * ProfilePanel that closes this view and makes the system area visible. Closing saves settings
 * through the main form and then hands the close to that ProfilePanel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using UICommon.Common;
using UICommon.Controls;
using UICommon.Helpers;
using UICommon.Panels;

namespace BOSConfig.Panels
{
    /// <summary>
    /// Application settings panel
    /// </summary>
    public class AppSettingsPanel : CMFormFullScreen, IConnectionPanelForm
    {
        public MainForm MainForm { get; set; }

        /// <summary>
        /// Starts as a new ProfilePanel, so the close handler has a non-null target even if
        /// ShowPanel never ran; ShowPanel replaces it with the host panel.
        /// </summary>
        private ProfilePanel mConnectionPanel = new ProfilePanel();
        /// <summary>
        /// Only System has a matching branch in SetPanel; choosing About leaves every view hidden.
        /// </summary>
        private enum ViewType
        {
            System,
            About
        }

        #region "Form events"
        /// <summary>
        /// Application settings panel
        /// </summary>
        public AppSettingsPanel(MainForm mainForm)
        {
            MainForm = mainForm;
            InitializeComponent();
            Translate();
        }

        /// <summary>
        /// Apply dynamic translations
        /// </summary>
        public void Translate()
        {
        }
        #endregion


        #region "Functions"
        /// <summary>
        /// Show the connection information
        /// </summary>
        public void ShowPanel(ProfilePanel connectionPanel)
        {
            // Stored first so that a later close goes through the panel that showed this view.
            mConnectionPanel = connectionPanel;
            InitCMForm();

            SetPanel(ViewType.System);
        }
        #endregion

        #region "Control events"
        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Settings are saved before the panel closes, so they are written even though the view
            // is torn down next.
            MainForm.SaveSettings();
            mConnectionPanel.ClosePanel(this, false);
        }

        private void SetPanel(ViewType view)
        {
            // Hides the view first, then the switch shows only the chosen one.
            panelSystem.Visible = false;
            switch (view)
            {
                case ViewType.System:
                    panelSystem.Visible = true;
                    break;
            }
        }
        #endregion

        #region "Form events"
        private void ServicePanel_SizeChanged(object sender, EventArgs e)
        {
            // Runs whenever panel6 changes size, passing its current width and height so panelMain
            // is laid out within it.
            FrameSizeClass.SetPanelSize(panel6.Width, panel6.Height, panelMain, null, null, 0);
        }

        private void buttonClearCache_Click(object sender, EventArgs e)
        {
        }
        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panelSystem;
        private UICommon.Controls.CMFrame panelMain;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Label label1;
        private UICommon.Controls.CMButton cmButton2;
        private UICommon.Controls.CMButton cmButtonClose1;

        /// <summary>
        /// Required method for Designer support 
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panel3 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.cmButton2 = new UICommon.Controls.CMButton();
            this.cmButtonClose1 = new UICommon.Controls.CMButton();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panelSystem = new System.Windows.Forms.Panel();
            this.panelMain = new UICommon.Controls.CMFrame();
            this.panel6 = new System.Windows.Forms.Panel();
            this.panel3.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.panel6.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.FromArgb(180, 220, 220, 220);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.cmButton2);
            this.panel3.Controls.Add(this.cmButtonClose1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(966, 40);
            this.panel3.TabIndex = 93;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label1.Location = new System.Drawing.Point(40, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(886, 40);
            this.label1.TabIndex = 95;
            this.label1.Text = "Settings";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cmButton2
            // 
            this.cmButton2.AutoTextColor = true;
            this.cmButton2.BackColor = System.Drawing.Color.Empty;
            this.cmButton2.BackColorOn = System.Drawing.Color.Yellow;
            this.cmButton2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.cmButton2.BorderColor = System.Drawing.Color.Empty;
            this.cmButton2.CenterIcon = false;
            this.cmButton2.ColorIcon = true;
            this.cmButton2.DefaultSize = new System.Drawing.Size(300, 30);
            this.cmButton2.Dock = System.Windows.Forms.DockStyle.Left;
            this.cmButton2.Font = new System.Drawing.Font("Arial", 4F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cmButton2.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.cmButton2.HideBorder = true;
            this.cmButton2.HideShadows = true;
            this.cmButton2.ImageSvg = "LogoC";
            this.cmButton2.InvertStatusLight = false;
            this.cmButton2.Location = new System.Drawing.Point(0, 0);
            this.cmButton2.Margin = new System.Windows.Forms.Padding(1);
            this.cmButton2.Name = "cmButton2";
            this.cmButton2.Orientation = UICommon.Controls.CMButtonOrientation.Horizontal;
            this.cmButton2.Roundness = 1;
            this.cmButton2.ShowSettingsButton = false;
            this.cmButton2.ShowStatusLight = false;
            this.cmButton2.Size = new System.Drawing.Size(40, 40);
            this.cmButton2.State = false;
            this.cmButton2.StatusLightColorOff = System.Drawing.Color.Empty;
            this.cmButton2.StatusLightColorOn = System.Drawing.Color.Empty;
            this.cmButton2.StatusText = null;
            this.cmButton2.TabIndex = 94;
            this.cmButton2.Text = null;
            this.cmButton2.TextColor = System.Drawing.Color.White;
            this.cmButton2.TextColorOn = System.Drawing.Color.Black;
            // 
            // cmButtonClose1
            // 
            this.cmButtonClose1.AutoTextColor = true;
            this.cmButtonClose1.BackColor = System.Drawing.Color.Empty;
            this.cmButtonClose1.BackColorOn = System.Drawing.Color.Yellow;
            this.cmButtonClose1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.cmButtonClose1.BorderColor = System.Drawing.Color.Empty;
            this.cmButtonClose1.CenterIcon = true;
            this.cmButtonClose1.ColorIcon = true;
            this.cmButtonClose1.DefaultSize = new System.Drawing.Size(300, 30);
            this.cmButtonClose1.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmButtonClose1.Font = new System.Drawing.Font("Arial", 4F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cmButtonClose1.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.cmButtonClose1.HideBorder = true;
            this.cmButtonClose1.HideShadows = true;
            this.cmButtonClose1.ImageSvg = "Close";
            this.cmButtonClose1.InvertStatusLight = false;
            this.cmButtonClose1.Location = new System.Drawing.Point(926, 0);
            this.cmButtonClose1.Margin = new System.Windows.Forms.Padding(1);
            this.cmButtonClose1.Name = "cmButtonClose1";
            this.cmButtonClose1.Orientation = UICommon.Controls.CMButtonOrientation.Horizontal;
            this.cmButtonClose1.Roundness = 1;
            this.cmButtonClose1.ShowSettingsButton = false;
            this.cmButtonClose1.ShowStatusLight = false;
            this.cmButtonClose1.Size = new System.Drawing.Size(40, 40);
            this.cmButtonClose1.State = false;
            this.cmButtonClose1.StatusLightColorOff = System.Drawing.Color.Empty;
            this.cmButtonClose1.StatusLightColorOn = System.Drawing.Color.Empty;
            this.cmButtonClose1.StatusText = null;
            this.cmButtonClose1.TabIndex = 0;
            this.cmButtonClose1.Text = null;
            this.cmButtonClose1.TextColor = System.Drawing.Color.Empty;
            this.cmButtonClose1.TextColorOn = System.Drawing.Color.Empty;
            this.cmButtonClose1.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // panel4
            // 
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(200, 100);
            this.panel4.TabIndex = 0;
            // 
            // panel5
            // 
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(200, 100);
            this.panel5.TabIndex = 0;
            // 
            // panelSystem
            // 
            this.panelSystem.BackColor = System.Drawing.Color.Transparent;
            this.panelSystem.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSystem.Location = new System.Drawing.Point(5, 5);
            this.panelSystem.Name = "panelSystem";
            this.panelSystem.Padding = new System.Windows.Forms.Padding(5);
            this.panelSystem.Size = new System.Drawing.Size(308, 443);
            this.panelSystem.TabIndex = 98;
            this.panelSystem.Visible = false;
            // 
            // panelMain
            // 
            this.panelMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelMain.BackColor = System.Drawing.Color.Transparent;
            this.panelMain.BackgroundColor = System.Drawing.Color.FromArgb(180, 220, 220, 220);
            this.panelMain.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panelMain.Controls.Add(this.panelSystem);
            this.panelMain.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.panelMain.ForeColor = System.Drawing.Color.Black;
            this.panelMain.Location = new System.Drawing.Point(340, 6);
            this.panelMain.Name = "panelMain";
            this.panelMain.Padding = new System.Windows.Forms.Padding(5);
            this.panelMain.Size = new System.Drawing.Size(318, 453);
            this.panelMain.TabIndex = 100;
            // 
            // panel6
            // 
            this.panel6.BackColor = System.Drawing.Color.Transparent;
            this.panel6.Controls.Add(this.panelMain);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Location = new System.Drawing.Point(0, 40);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(966, 465);
            this.panel6.TabIndex = 101;
            this.panel6.SizeChanged += new System.EventHandler(this.ServicePanel_SizeChanged);
            // 
            // AppSettingsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.panel6);
            this.Controls.Add(this.panel3);
            this.Name = "AppSettingsPanel";
            this.Size = new System.Drawing.Size(966, 505);
            this.panel3.ResumeLayout(false);
            this.panelMain.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
