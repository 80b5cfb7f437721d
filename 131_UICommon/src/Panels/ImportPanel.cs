/*
 * Takes a user name and password, fetches a controller list from a cloud web API and merges it
 * into the host's connection profiles. ShowPanel must run before Import, Cancel or the close
 * button is used, since each calls the stored host. Pressing Enter in the password box follows the
 * same path as the Import button. On success the host saves settings and closes the panel with
 * true; Cancel closes it with false, and an exception during import shows a localized error
 * instead.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net.Http;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using BOSCommon.Client.Data;
using BOSCommon.Cloud;
using BOSCommon.Helpers;
using UICommon.Common;
using UICommon.Controls;
using UICommon.Helpers;

namespace UICommon.Panels;

public class ImportPanel : UserControl, IConnectionPanelForm
{
    /// <summary>
    /// The ValdaTra assembly is loaded by name when the panel is built; a missing resource key
    /// makes GetString return null, leaving that text blank.
    /// </summary>
    readonly ResourceManager mResourceManager = new("ValdaTra.Properties.Localization", Assembly.Load("ValdaTra"));

    string mUserName;
    string mPassword;
    ProfilePanel mHost;

    public ImportPanel()
    {
        InitializeComponent();
        // Must follow InitializeComponent, which creates the controls and sets default texts that
        // Translate then overwrites.
        Translate();
    }

    public void Translate()
    {
        label2.Text = mResourceManager.GetString("Import");

        labelImportFromWeb.Text = mResourceManager.GetString("ImportFromWeb");
        cmButtonKeyboard.Text = mResourceManager.GetString("Keyboard");
        labelUserName.Text = mResourceManager.GetString("Username");
        labelPassword.Text = mResourceManager.GetString("Password");
        cmButtonImport.Text = mResourceManager.GetString("Import");
        cmButtonCancel.Text = mResourceManager.GetString("Cancel");
    }

    public void ShowPanel(ProfilePanel host)
    {
        // Until this runs mHost is null, and every close or import path dereferences it.
        mHost = host;
    }

    private void passwordText_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Enter)
        {
            e.Handled = true;
            // Passing null is fine because cmButtonImport_Click never reads its arguments.
            cmButtonImport_Click(this, null);
        }
    }

    void buttonCancel_Click(object sender, EventArgs e)
    {
        mHost.ClosePanel(this, false);
    }

    private void cmButtonKeyboard_Click(object sender, EventArgs e)
    {
        OnScreenKeyboard.ShowOsk();
    }

    private void LoginPanel_SizeChanged(object sender, EventArgs e)
    {
        // Hands panel6's current size to SetPanelSize so panel2 is placed again after each resize.
        FrameSizeClass.SetPanelSize(panel6.Width, panel6.Height, panel2);
    }

    private void cmButtonImport_Click(object sender, EventArgs e)
    {
        mUserName = userNameText.Text;
        mPassword = passwordText.Text;
        LoadProfilesFromCloud();
    }

    public void LoadProfilesFromCloud()
    {
        try
        {
            using HttpClient client = new()
            {
                BaseAddress = new Uri(BOSUrls.APIUrl + "api/bosclient/"),
                Timeout = new TimeSpan(0, 0, 0, 5)
            };

            // Both values are escaped and default to empty, so a null or an '&' cannot break the
            // query; the call blocks the UI thread for up to the 5-second timeout.
            HttpResponseMessage response = client.GetAsync("GetControllers?userName=" + Uri.EscapeDataString(mUserName ?? string.Empty) + "&password=" + Uri.EscapeDataString(mPassword ?? string.Empty)).GetAwaiter().GetResult();
            string reply = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            // The body is parsed whatever the HTTP status; bad JSON or a null list throws into the
            // catch.
            var controllers = (List<Controllers2>)Serialization.JSSer.Deserialize(reply, typeof(List<Controllers2>));
            foreach (var controller in controllers)
            {
                ConnectionProfile p = null;
                // Only non-manual profiles can match by AccessID; with several matches the last
                // one wins.
                foreach (var profile in mHost.Settings.ProfileList)
                {
                    if (!profile.Manual)
                    {
                        if (profile.AccessID == controller.AccessID)
                        {
                            p = profile;
                        }
                    }
                }
                // Example: reply A and B with automatic profile A present, A is updated in place
                // and B is added as non-manual.
                if (p == null)
                {
                    ConnectionProfile profile = new(controller)
                    {
                        Manual = false
                    };
                    mHost.Settings.ProfileList.Add(profile);
                }
                else
                {
                    p.Update(controller);
                }
            }

            // Runs only after all controllers merge; a mid-loop failure skips saving, though
            // earlier in-memory changes remain.
            mHost.SaveSettings(false);
            mHost.ClosePanel(this, true);
        }
        catch (Exception)
        {
            _ = MessageBox.Show(mResourceManager.GetString("ErrorWebUpdate"));
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        tableLayoutPanel1 = new TableLayoutPanel();
        panel1 = new Panel();
        label1 = new Label();
        textBox1 = new TextBox();
        panel5 = new Panel();
        label2 = new Label();
        cmButton2 = new CMButton();
        cmButtonClose1 = new CMButton();
        panel6 = new Panel();
        panel2 = new CMFrame();
        panel4 = new Panel();
        passwordText = new TextBox();
        labelPassword = new Label();
        userNameText = new TextBox();
        labelUserName = new Label();
        labelImportFromWeb = new Label();
        panel3 = new Panel();
        cmButtonKeyboard = new CMButton();
        cmButtonCancel = new CMButton();
        cmButtonImport = new CMButton();
        panel1.SuspendLayout();
        panel5.SuspendLayout();
        panel6.SuspendLayout();
        panel2.SuspendLayout();
        panel4.SuspendLayout();
        panel3.SuspendLayout();
        SuspendLayout();
        // 
        // tableLayoutPanel1
        // 
        tableLayoutPanel1.ColumnCount = 4;
        tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
        tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
        tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 400F));
        tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
        tableLayoutPanel1.Dock = DockStyle.Fill;
        tableLayoutPanel1.Location = new Point(0, 0);
        tableLayoutPanel1.Name = "tableLayoutPanel1";
        tableLayoutPanel1.RowCount = 4;
        tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
        tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
        tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
        tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
        tableLayoutPanel1.Size = new Size(200, 100);
        tableLayoutPanel1.TabIndex = 0;
        // 
        // panel1
        // 
        panel1.Controls.Add(label1);
        panel1.Controls.Add(textBox1);
        panel1.Location = new Point(263, 88);
        panel1.Name = "panel1";
        panel1.Size = new Size(394, 333);
        panel1.TabIndex = 80;
        // 
        // label1
        // 
        label1.AutoSize = true;
        label1.BackColor = Color.Transparent;
        label1.Font = new Font("Arial", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 238);
        label1.ForeColor = Color.White;
        label1.Location = new Point(19, 0);
        label1.Name = "label1";
        label1.Size = new Size(48, 22);
        label1.TabIndex = 77;
        label1.Text = "PIN:";
        // 
        // textBox1
        // 
        textBox1.BorderStyle = BorderStyle.FixedSingle;
        textBox1.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
        textBox1.Location = new Point(23, 37);
        textBox1.Name = "textBox1";
        textBox1.PasswordChar = '*';
        textBox1.Size = new Size(204, 20);
        textBox1.TabIndex = 78;
        // 
        // panel5
        // 
        panel5.BackColor = Color.WhiteSmoke;
        panel5.Controls.Add(label2);
        panel5.Controls.Add(cmButton2);
        panel5.Controls.Add(cmButtonClose1);
        panel5.Dock = DockStyle.Top;
        panel5.Location = new Point(0, 0);
        panel5.Name = "panel5";
        panel5.Size = new Size(800, 40);
        panel5.TabIndex = 95;
        // 
        // label2
        // 
        label2.BackColor = Color.Transparent;
        label2.Dock = DockStyle.Fill;
        label2.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 238);
        label2.Location = new Point(40, 0);
        label2.Name = "label2";
        label2.Size = new Size(720, 40);
        label2.TabIndex = 95;
        label2.Text = "About";
        label2.TextAlign = ContentAlignment.MiddleCenter;
        // 
        // cmButton2
        // 
        cmButton2.AutoTextColor = true;
        cmButton2.BackColor = Color.Transparent;
        cmButton2.BackColorOn = Color.Yellow;
        cmButton2.BackgroundImageLayout = ImageLayout.Stretch;
        cmButton2.BorderColor = Color.Empty;
        cmButton2.CenterIcon = false;
        cmButton2.ColorIcon = true;
        cmButton2.DefaultSize = new Size(300, 30);
        cmButton2.Dock = DockStyle.Left;
        cmButton2.Font = new Font("Arial", 4F, FontStyle.Regular, GraphicsUnit.Pixel);
        cmButton2.ForeColor = SystemColors.ControlDarkDark;
        cmButton2.HideBorder = true;
        cmButton2.HideShadows = true;
        cmButton2.ImageSvg = "LogoC";
        cmButton2.InvertStatusLight = false;
        cmButton2.Location = new Point(0, 0);
        cmButton2.Margin = new Padding(1);
        cmButton2.Name = "cmButton2";
        cmButton2.Orientation = CMButtonOrientation.Auto;
        cmButton2.Roundness = 1;
        cmButton2.ShowSettingsButton = false;
        cmButton2.ShowStatusLight = false;
        cmButton2.Size = new Size(40, 40);
        cmButton2.State = false;
        cmButton2.StatusLightColorOff = Color.Empty;
        cmButton2.StatusLightColorOn = Color.Empty;
        cmButton2.StatusText = null;
        cmButton2.TabIndex = 94;
        cmButton2.Text = null;
        cmButton2.TextColor = Color.White;
        cmButton2.TextColorOn = Color.Black;
        // 
        // cmButtonClose1
        // 
        cmButtonClose1.AutoTextColor = true;
        cmButtonClose1.BackColor = Color.Transparent;
        cmButtonClose1.BackColorOn = Color.Yellow;
        cmButtonClose1.BackgroundImageLayout = ImageLayout.Stretch;
        cmButtonClose1.BorderColor = Color.Empty;
        cmButtonClose1.CenterIcon = false;
        cmButtonClose1.ColorIcon = true;
        cmButtonClose1.DefaultSize = new Size(300, 30);
        cmButtonClose1.Dock = DockStyle.Right;
        cmButtonClose1.Font = new Font("Arial", 4F, FontStyle.Regular, GraphicsUnit.Pixel);
        cmButtonClose1.ForeColor = SystemColors.ControlDarkDark;
        cmButtonClose1.HideBorder = true;
        cmButtonClose1.HideShadows = true;
        cmButtonClose1.ImageSvg = "Close";
        cmButtonClose1.InvertStatusLight = false;
        cmButtonClose1.Location = new Point(760, 0);
        cmButtonClose1.Margin = new Padding(1);
        cmButtonClose1.Name = "cmButtonClose1";
        cmButtonClose1.Orientation = CMButtonOrientation.Auto;
        cmButtonClose1.Roundness = 1;
        cmButtonClose1.ShowSettingsButton = false;
        cmButtonClose1.ShowStatusLight = false;
        cmButtonClose1.Size = new Size(40, 40);
        cmButtonClose1.State = false;
        cmButtonClose1.StatusLightColorOff = Color.Empty;
        cmButtonClose1.StatusLightColorOn = Color.Empty;
        cmButtonClose1.StatusText = null;
        cmButtonClose1.TabIndex = 0;
        cmButtonClose1.Text = null;
        cmButtonClose1.TextColor = Color.White;
        cmButtonClose1.TextColorOn = Color.Black;
        cmButtonClose1.Click += buttonCancel_Click;
        // 
        // panel6
        // 
        panel6.BackColor = Color.White;
        panel6.Controls.Add(panel2);
        panel6.Dock = DockStyle.Fill;
        panel6.Location = new Point(0, 40);
        panel6.Name = "panel6";
        panel6.Size = new Size(800, 440);
        panel6.TabIndex = 96;
        // 
        // panel2
        // 
        panel2.BackColor = Color.WhiteSmoke;
        panel2.BackgroundColor = Color.FromArgb(180, 220, 220, 220);
        panel2.BackgroundImageLayout = ImageLayout.None;
        panel2.Controls.Add(panel4);
        panel2.Controls.Add(panel3);
        panel2.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 238);
        panel2.ForeColor = Color.Black;
        panel2.Location = new Point(235, 77);
        panel2.Name = "panel2";
        panel2.Padding = new Padding(5);
        panel2.Size = new Size(342, 350);
        panel2.TabIndex = 83;
        // 
        // panel4
        // 
        panel4.Controls.Add(passwordText);
        panel4.Controls.Add(labelPassword);
        panel4.Controls.Add(userNameText);
        panel4.Controls.Add(labelUserName);
        panel4.Controls.Add(labelImportFromWeb);
        panel4.Dock = DockStyle.Fill;
        panel4.Location = new Point(5, 5);
        panel4.Name = "panel4";
        panel4.Padding = new Padding(20);
        panel4.Size = new Size(332, 290);
        panel4.TabIndex = 80;
        // 
        // passwordText
        // 
        passwordText.BorderStyle = BorderStyle.FixedSingle;
        passwordText.Dock = DockStyle.Top;
        passwordText.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
        passwordText.Location = new Point(20, 101);
        passwordText.Name = "passwordText";
        passwordText.PasswordChar = '*';
        passwordText.Size = new Size(292, 20);
        passwordText.TabIndex = 1;
        passwordText.KeyDown += passwordText_KeyDown;
        // 
        // labelPassword
        // 
        labelPassword.AutoSize = true;
        labelPassword.BackColor = Color.Transparent;
        labelPassword.Dock = DockStyle.Top;
        labelPassword.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 238);
        labelPassword.Location = new Point(20, 85);
        labelPassword.Name = "labelPassword";
        labelPassword.Size = new Size(64, 16);
        labelPassword.TabIndex = 53;
        labelPassword.Text = "Password";
        // 
        // userNameText
        // 
        userNameText.BorderStyle = BorderStyle.FixedSingle;
        userNameText.Dock = DockStyle.Top;
        userNameText.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 238);
        userNameText.Location = new Point(20, 65);
        userNameText.Name = "userNameText";
        userNameText.Size = new Size(292, 20);
        userNameText.TabIndex = 0;
        // 
        // labelUserName
        // 
        labelUserName.AutoSize = true;
        labelUserName.BackColor = Color.Transparent;
        labelUserName.Dock = DockStyle.Top;
        labelUserName.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 238);
        labelUserName.Location = new Point(20, 49);
        labelUserName.Name = "labelUserName";
        labelUserName.Size = new Size(66, 16);
        labelUserName.TabIndex = 49;
        labelUserName.Text = "Username";
        // 
        // labelImportFromWeb
        // 
        labelImportFromWeb.BackColor = Color.Transparent;
        labelImportFromWeb.Dock = DockStyle.Top;
        labelImportFromWeb.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 238);
        labelImportFromWeb.Location = new Point(20, 20);
        labelImportFromWeb.Name = "labelImportFromWeb";
        labelImportFromWeb.Size = new Size(292, 29);
        labelImportFromWeb.TabIndex = 54;
        labelImportFromWeb.Text = "Import from web account";
        // 
        // panel3
        // 
        panel3.Controls.Add(cmButtonKeyboard);
        panel3.Controls.Add(cmButtonCancel);
        panel3.Controls.Add(cmButtonImport);
        panel3.Dock = DockStyle.Bottom;
        panel3.Location = new Point(5, 295);
        panel3.Name = "panel3";
        panel3.Size = new Size(332, 50);
        panel3.TabIndex = 129;
        // 
        // cmButtonKeyboard
        // 
        cmButtonKeyboard.AutoTextColor = true;
        cmButtonKeyboard.BackColor = Color.Transparent;
        cmButtonKeyboard.BackColorOn = Color.Yellow;
        cmButtonKeyboard.BackgroundImageLayout = ImageLayout.Stretch;
        cmButtonKeyboard.BorderColor = Color.Empty;
        cmButtonKeyboard.CenterIcon = false;
        cmButtonKeyboard.ColorIcon = false;
        cmButtonKeyboard.DefaultSize = new Size(300, 30);
        cmButtonKeyboard.Dock = DockStyle.Left;
        cmButtonKeyboard.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
        cmButtonKeyboard.ForeColor = SystemColors.ControlDarkDark;
        cmButtonKeyboard.HideBorder = false;
        cmButtonKeyboard.HideShadows = false;
        cmButtonKeyboard.ImageSvg = "Keyboard";
        cmButtonKeyboard.InvertStatusLight = false;
        cmButtonKeyboard.Location = new Point(0, 0);
        cmButtonKeyboard.Margin = new Padding(1);
        cmButtonKeyboard.Name = "cmButtonKeyboard";
        cmButtonKeyboard.Orientation = CMButtonOrientation.Auto;
        cmButtonKeyboard.Roundness = 1;
        cmButtonKeyboard.ShowSettingsButton = false;
        cmButtonKeyboard.ShowStatusLight = false;
        cmButtonKeyboard.Size = new Size(70, 50);
        cmButtonKeyboard.State = false;
        cmButtonKeyboard.StatusLightColorOff = Color.Empty;
        cmButtonKeyboard.StatusLightColorOn = Color.Empty;
        cmButtonKeyboard.StatusText = null;
        cmButtonKeyboard.TabIndex = 0;
        cmButtonKeyboard.Text = "Keyboard";
        cmButtonKeyboard.TextColor = Color.White;
        cmButtonKeyboard.TextColorOn = Color.Empty;
        cmButtonKeyboard.Click += cmButtonKeyboard_Click;
        // 
        // cmButtonCancel
        // 
        cmButtonCancel.AutoTextColor = true;
        cmButtonCancel.BackColor = Color.Transparent;
        cmButtonCancel.BackColorOn = Color.Yellow;
        cmButtonCancel.BackgroundImageLayout = ImageLayout.Stretch;
        cmButtonCancel.BorderColor = Color.Empty;
        cmButtonCancel.CenterIcon = false;
        cmButtonCancel.ColorIcon = true;
        cmButtonCancel.DefaultSize = new Size(300, 30);
        cmButtonCancel.Dock = DockStyle.Right;
        cmButtonCancel.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
        cmButtonCancel.ForeColor = SystemColors.ControlDarkDark;
        cmButtonCancel.HideBorder = false;
        cmButtonCancel.HideShadows = false;
        cmButtonCancel.ImageSvg = "Cancel";
        cmButtonCancel.InvertStatusLight = false;
        cmButtonCancel.Location = new Point(192, 0);
        cmButtonCancel.Margin = new Padding(1);
        cmButtonCancel.Name = "cmButtonCancel";
        cmButtonCancel.Orientation = CMButtonOrientation.Auto;
        cmButtonCancel.Roundness = 1;
        cmButtonCancel.ShowSettingsButton = false;
        cmButtonCancel.ShowStatusLight = false;
        cmButtonCancel.Size = new Size(70, 50);
        cmButtonCancel.State = false;
        cmButtonCancel.StatusLightColorOff = Color.Empty;
        cmButtonCancel.StatusLightColorOn = Color.Empty;
        cmButtonCancel.StatusText = null;
        cmButtonCancel.TabIndex = 1;
        cmButtonCancel.Text = "Cancel";
        cmButtonCancel.TextColor = Color.White;
        cmButtonCancel.TextColorOn = Color.Empty;
        cmButtonCancel.Click += buttonCancel_Click;
        // 
        // cmButtonImport
        // 
        cmButtonImport.AutoTextColor = true;
        cmButtonImport.BackColor = Color.Transparent;
        cmButtonImport.BackColorOn = Color.Yellow;
        cmButtonImport.BackgroundImageLayout = ImageLayout.Stretch;
        cmButtonImport.BorderColor = Color.Empty;
        cmButtonImport.CenterIcon = false;
        cmButtonImport.ColorIcon = true;
        cmButtonImport.DefaultSize = new Size(300, 30);
        cmButtonImport.Dock = DockStyle.Right;
        cmButtonImport.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
        cmButtonImport.ForeColor = SystemColors.ControlDarkDark;
        cmButtonImport.HideBorder = false;
        cmButtonImport.HideShadows = true;
        cmButtonImport.ImageSvg = "Import";
        cmButtonImport.InvertStatusLight = false;
        cmButtonImport.Location = new Point(262, 0);
        cmButtonImport.Margin = new Padding(1);
        cmButtonImport.Name = "cmButtonImport";
        cmButtonImport.Orientation = CMButtonOrientation.Auto;
        cmButtonImport.Roundness = 1;
        cmButtonImport.ShowSettingsButton = false;
        cmButtonImport.ShowStatusLight = false;
        cmButtonImport.Size = new Size(70, 50);
        cmButtonImport.State = false;
        cmButtonImport.StatusLightColorOff = Color.Empty;
        cmButtonImport.StatusLightColorOn = Color.Empty;
        cmButtonImport.StatusText = null;
        cmButtonImport.TabIndex = 2;
        cmButtonImport.Text = "Import";
        cmButtonImport.TextColor = Color.White;
        cmButtonImport.TextColorOn = Color.Empty;
        cmButtonImport.Click += cmButtonImport_Click;
        // 
        // ImportPanel
        // 
        BackColor = Color.Transparent;
        Controls.Add(panel6);
        Controls.Add(panel5);
        Name = "ImportPanel";
        Size = new Size(800, 480);
        SizeChanged += LoginPanel_SizeChanged;
        panel1.ResumeLayout(false);
        panel1.PerformLayout();
        panel5.ResumeLayout(false);
        panel6.ResumeLayout(false);
        panel2.ResumeLayout(false);
        panel4.ResumeLayout(false);
        panel4.PerformLayout();
        panel3.ResumeLayout(false);
        ResumeLayout(false);
    }

    /// <summary>
    /// Stays null here, hence Dispose's null check.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private Label labelUserName;
    private Label labelPassword;
    private TextBox userNameText;
    private TextBox passwordText;
    private TableLayoutPanel tableLayoutPanel1;
    private Panel panel1;
    private Label label1;
    private TextBox textBox1;
    private CMFrame panel2;
    private Panel panel4;
    private CMButton cmButtonCancel;
    private Panel panel3;
    private CMButton cmButtonKeyboard;
    private Label labelImportFromWeb;
    private CMButton cmButtonImport;
    private Panel panel5;
    private Label label2;
    private CMButton cmButton2;
    private CMButton cmButtonClose1;
    private Panel panel6;
}
