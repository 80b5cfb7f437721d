namespace UICommon.Panels
{
    partial class ProfileSettings
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            panel3 = new Panel();
            labelTitle = new Label();
            cmButton2 = new UICommon.Controls.CMButton();
            cmButtonClose1 = new UICommon.Controls.CMButton();
            panelMain = new Panel();
            panel2 = new UICommon.Controls.CMFrame();
            panel4 = new Panel();
            checkBoxRememberMe = new CheckBox();
            textBoxPassword = new TextBox();
            labelPassword = new Label();
            textBoxUserName = new TextBox();
            labelUserName = new Label();
            panelMore = new Panel();
            textBoxPublicAddress = new TextBox();
            labelPublicAddress = new Label();
            linkLabelFind = new LinkLabel();
            textBoxLocalAddress = new TextBox();
            labelLocalAddress = new Label();
            textBoxServerName = new TextBox();
            labelServerName = new Label();
            textBoxAccessID = new TextBox();
            labelAccessID = new Label();
            checkBoxManual = new CheckBox();
            panel1 = new Panel();
            cmButtonCancel = new UICommon.Controls.CMButton();
            cmButtonKeyboard = new UICommon.Controls.CMButton();
            cmButtonOK = new UICommon.Controls.CMButton();
            panel3.SuspendLayout();
            panelMain.SuspendLayout();
            panel2.SuspendLayout();
            panel4.SuspendLayout();
            panelMore.SuspendLayout();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // panel3
            // 
            panel3.BackColor = Color.WhiteSmoke;
            panel3.Controls.Add(labelTitle);
            panel3.Controls.Add(cmButton2);
            panel3.Controls.Add(cmButtonClose1);
            panel3.Dock = DockStyle.Top;
            panel3.Location = new Point(0, 0);
            panel3.Name = "panel3";
            panel3.Size = new Size(800, 40);
            panel3.TabIndex = 94;
            // 
            // labelTitle
            // 
            labelTitle.BackColor = Color.Transparent;
            labelTitle.Dock = DockStyle.Fill;
            labelTitle.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point);
            labelTitle.Location = new Point(40, 0);
            labelTitle.Name = "labelTitle";
            labelTitle.Size = new Size(720, 40);
            labelTitle.TabIndex = 95;
            labelTitle.Text = "About";
            labelTitle.TextAlign = ContentAlignment.MiddleCenter;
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
            cmButton2.Orientation = UICommon.Controls.CMButtonOrientation.Auto;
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
            cmButtonClose1.Orientation = UICommon.Controls.CMButtonOrientation.Auto;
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
            // panelMain
            // 
            panelMain.BackColor = Color.White;
            panelMain.Controls.Add(panel2);
            panelMain.Dock = DockStyle.Fill;
            panelMain.Location = new Point(0, 40);
            panelMain.Name = "panelMain";
            panelMain.Size = new Size(800, 545);
            panelMain.TabIndex = 95;
            // 
            // panel2
            // 
            panel2.BackColor = Color.WhiteSmoke;
            panel2.BackgroundColor = Color.Empty;
            panel2.BackgroundImageLayout = ImageLayout.None;
            panel2.Controls.Add(panel4);
            panel2.Controls.Add(panel1);
            panel2.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point);
            panel2.ForeColor = Color.Black;
            panel2.Location = new Point(211, 62);
            panel2.Name = "panel2";
            panel2.Padding = new Padding(5);
            panel2.Size = new Size(375, 470);
            panel2.TabIndex = 83;
            // 
            // panel4
            // 
            panel4.AutoScroll = true;
            panel4.BackColor = Color.Transparent;
            panel4.Controls.Add(checkBoxRememberMe);
            panel4.Controls.Add(textBoxPassword);
            panel4.Controls.Add(labelPassword);
            panel4.Controls.Add(textBoxUserName);
            panel4.Controls.Add(labelUserName);
            panel4.Controls.Add(panelMore);
            panel4.Controls.Add(textBoxAccessID);
            panel4.Controls.Add(labelAccessID);
            panel4.Controls.Add(checkBoxManual);
            panel4.Dock = DockStyle.Fill;
            panel4.Location = new Point(5, 5);
            panel4.Name = "panel4";
            panel4.Padding = new Padding(20);
            panel4.Size = new Size(365, 410);
            panel4.TabIndex = 0;
            // 
            // checkBoxRememberMe
            // 
            checkBoxRememberMe.AutoSize = true;
            checkBoxRememberMe.Dock = DockStyle.Top;
            checkBoxRememberMe.Location = new Point(20, 272);
            checkBoxRememberMe.Name = "checkBoxRememberMe";
            checkBoxRememberMe.Size = new Size(325, 20);
            checkBoxRememberMe.TabIndex = 4;
            checkBoxRememberMe.Text = "Remember Me";
            checkBoxRememberMe.UseVisualStyleBackColor = true;
            // 
            // textBoxPassword
            // 
            textBoxPassword.Dock = DockStyle.Top;
            textBoxPassword.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point);
            textBoxPassword.ForeColor = SystemColors.ControlText;
            textBoxPassword.Location = new Point(20, 252);
            textBoxPassword.Name = "textBoxPassword";
            textBoxPassword.PasswordChar = '*';
            textBoxPassword.Size = new Size(325, 20);
            textBoxPassword.TabIndex = 3;
            textBoxPassword.Enter += textBoxPassword_Enter;
            // 
            // labelPassword
            // 
            labelPassword.AutoSize = true;
            labelPassword.Dock = DockStyle.Top;
            labelPassword.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point);
            labelPassword.Location = new Point(20, 236);
            labelPassword.Name = "labelPassword";
            labelPassword.Size = new Size(68, 16);
            labelPassword.TabIndex = 63;
            labelPassword.Text = "Password";
            labelPassword.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // textBoxUserName
            // 
            textBoxUserName.Dock = DockStyle.Top;
            textBoxUserName.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point);
            textBoxUserName.ForeColor = SystemColors.ControlText;
            textBoxUserName.Location = new Point(20, 216);
            textBoxUserName.Name = "textBoxUserName";
            textBoxUserName.Size = new Size(325, 20);
            textBoxUserName.TabIndex = 2;
            // 
            // labelUserName
            // 
            labelUserName.AutoSize = true;
            labelUserName.Dock = DockStyle.Top;
            labelUserName.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point);
            labelUserName.Location = new Point(20, 200);
            labelUserName.Name = "labelUserName";
            labelUserName.Size = new Size(71, 16);
            labelUserName.TabIndex = 62;
            labelUserName.Text = "Username";
            labelUserName.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // panelMore
            // 
            panelMore.AutoSize = true;
            panelMore.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            panelMore.Controls.Add(textBoxPublicAddress);
            panelMore.Controls.Add(labelPublicAddress);
            panelMore.Controls.Add(linkLabelFind);
            panelMore.Controls.Add(textBoxLocalAddress);
            panelMore.Controls.Add(labelLocalAddress);
            panelMore.Controls.Add(textBoxServerName);
            panelMore.Controls.Add(labelServerName);
            panelMore.Dock = DockStyle.Top;
            panelMore.Location = new Point(20, 76);
            panelMore.Name = "panelMore";
            panelMore.Size = new Size(325, 124);
            panelMore.TabIndex = 1;
            // 
            // textBoxPublicAddress
            // 
            textBoxPublicAddress.Dock = DockStyle.Top;
            textBoxPublicAddress.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point);
            textBoxPublicAddress.ForeColor = SystemColors.ControlText;
            textBoxPublicAddress.Location = new Point(0, 104);
            textBoxPublicAddress.Name = "textBoxPublicAddress";
            textBoxPublicAddress.Size = new Size(325, 20);
            textBoxPublicAddress.TabIndex = 78;
            // 
            // labelPublicAddress
            // 
            labelPublicAddress.AutoSize = true;
            labelPublicAddress.Dock = DockStyle.Top;
            labelPublicAddress.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point);
            labelPublicAddress.Location = new Point(0, 88);
            labelPublicAddress.Name = "labelPublicAddress";
            labelPublicAddress.Size = new Size(101, 16);
            labelPublicAddress.TabIndex = 79;
            labelPublicAddress.Text = "Public Address";
            labelPublicAddress.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // linkLabelFind
            // 
            linkLabelFind.AutoSize = true;
            linkLabelFind.Dock = DockStyle.Top;
            linkLabelFind.Location = new Point(0, 72);
            linkLabelFind.Name = "linkLabelFind";
            linkLabelFind.Size = new Size(32, 16);
            linkLabelFind.TabIndex = 77;
            linkLabelFind.TabStop = true;
            linkLabelFind.Text = "Find";
            linkLabelFind.TextAlign = ContentAlignment.MiddleRight;
            linkLabelFind.Click += buttonFind_Click;
            // 
            // textBoxLocalAddress
            // 
            textBoxLocalAddress.Dock = DockStyle.Top;
            textBoxLocalAddress.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point);
            textBoxLocalAddress.ForeColor = SystemColors.ControlText;
            textBoxLocalAddress.Location = new Point(0, 52);
            textBoxLocalAddress.Name = "textBoxLocalAddress";
            textBoxLocalAddress.Size = new Size(325, 20);
            textBoxLocalAddress.TabIndex = 1;
            // 
            // labelLocalAddress
            // 
            labelLocalAddress.AutoSize = true;
            labelLocalAddress.Dock = DockStyle.Top;
            labelLocalAddress.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point);
            labelLocalAddress.Location = new Point(0, 36);
            labelLocalAddress.Name = "labelLocalAddress";
            labelLocalAddress.Size = new Size(96, 16);
            labelLocalAddress.TabIndex = 43;
            labelLocalAddress.Text = "Local Address";
            labelLocalAddress.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // textBoxServerName
            // 
            textBoxServerName.Dock = DockStyle.Top;
            textBoxServerName.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point);
            textBoxServerName.ForeColor = SystemColors.ControlText;
            textBoxServerName.Location = new Point(0, 16);
            textBoxServerName.Name = "textBoxServerName";
            textBoxServerName.Size = new Size(325, 20);
            textBoxServerName.TabIndex = 0;
            // 
            // labelServerName
            // 
            labelServerName.AutoSize = true;
            labelServerName.Dock = DockStyle.Top;
            labelServerName.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point);
            labelServerName.Location = new Point(0, 0);
            labelServerName.Name = "labelServerName";
            labelServerName.Size = new Size(90, 16);
            labelServerName.TabIndex = 48;
            labelServerName.Text = "Server Name";
            labelServerName.TextAlign = ContentAlignment.MiddleRight;
            // 
            // textBoxAccessID
            // 
            textBoxAccessID.Dock = DockStyle.Top;
            textBoxAccessID.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point);
            textBoxAccessID.ForeColor = SystemColors.ControlText;
            textBoxAccessID.Location = new Point(20, 56);
            textBoxAccessID.Name = "textBoxAccessID";
            textBoxAccessID.Size = new Size(325, 20);
            textBoxAccessID.TabIndex = 0;
            // 
            // labelAccessID
            // 
            labelAccessID.AutoSize = true;
            labelAccessID.Dock = DockStyle.Top;
            labelAccessID.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point);
            labelAccessID.Location = new Point(20, 40);
            labelAccessID.Name = "labelAccessID";
            labelAccessID.Size = new Size(67, 16);
            labelAccessID.TabIndex = 5;
            labelAccessID.Text = "Access ID";
            labelAccessID.TextAlign = ContentAlignment.MiddleRight;
            // 
            // checkBoxManual
            // 
            checkBoxManual.AutoSize = true;
            checkBoxManual.Dock = DockStyle.Top;
            checkBoxManual.Location = new Point(20, 20);
            checkBoxManual.Name = "checkBoxManual";
            checkBoxManual.Size = new Size(325, 20);
            checkBoxManual.TabIndex = 80;
            checkBoxManual.Text = "Manual configuration";
            checkBoxManual.UseVisualStyleBackColor = true;
            checkBoxManual.CheckedChanged += checkBoxManual_CheckedChanged;
            // 
            // panel1
            // 
            panel1.BackColor = Color.Transparent;
            panel1.Controls.Add(cmButtonCancel);
            panel1.Controls.Add(cmButtonKeyboard);
            panel1.Controls.Add(cmButtonOK);
            panel1.Dock = DockStyle.Bottom;
            panel1.Location = new Point(5, 415);
            panel1.Name = "panel1";
            panel1.Size = new Size(365, 50);
            panel1.TabIndex = 84;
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
            cmButtonCancel.Location = new Point(225, 0);
            cmButtonCancel.Margin = new Padding(1);
            cmButtonCancel.Name = "cmButtonCancel";
            cmButtonCancel.Orientation = UICommon.Controls.CMButtonOrientation.Auto;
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
            cmButtonKeyboard.ForeColor = Color.White;
            cmButtonKeyboard.HideBorder = false;
            cmButtonKeyboard.HideShadows = false;
            cmButtonKeyboard.ImageSvg = "Keyboard";
            cmButtonKeyboard.InvertStatusLight = false;
            cmButtonKeyboard.Location = new Point(0, 0);
            cmButtonKeyboard.Margin = new Padding(1);
            cmButtonKeyboard.Name = "cmButtonKeyboard";
            cmButtonKeyboard.Orientation = UICommon.Controls.CMButtonOrientation.Auto;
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
            // cmButtonOK
            // 
            cmButtonOK.AutoTextColor = true;
            cmButtonOK.BackColor = Color.Transparent;
            cmButtonOK.BackColorOn = Color.Yellow;
            cmButtonOK.BackgroundImageLayout = ImageLayout.Stretch;
            cmButtonOK.BorderColor = Color.Empty;
            cmButtonOK.CenterIcon = false;
            cmButtonOK.ColorIcon = true;
            cmButtonOK.DefaultSize = new Size(300, 30);
            cmButtonOK.Dock = DockStyle.Right;
            cmButtonOK.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            cmButtonOK.ForeColor = SystemColors.ControlDarkDark;
            cmButtonOK.HideBorder = false;
            cmButtonOK.HideShadows = false;
            cmButtonOK.ImageSvg = "OK";
            cmButtonOK.InvertStatusLight = false;
            cmButtonOK.Location = new Point(295, 0);
            cmButtonOK.Margin = new Padding(1);
            cmButtonOK.Name = "cmButtonOK";
            cmButtonOK.Orientation = UICommon.Controls.CMButtonOrientation.Auto;
            cmButtonOK.Roundness = 1;
            cmButtonOK.ShowSettingsButton = false;
            cmButtonOK.ShowStatusLight = false;
            cmButtonOK.Size = new Size(70, 50);
            cmButtonOK.State = false;
            cmButtonOK.StatusLightColorOff = Color.Empty;
            cmButtonOK.StatusLightColorOn = Color.Empty;
            cmButtonOK.StatusText = null;
            cmButtonOK.TabIndex = 2;
            cmButtonOK.Text = "OK";
            cmButtonOK.TextColor = Color.White;
            cmButtonOK.TextColorOn = Color.Empty;
            cmButtonOK.Click += buttonOK_Click;
            // 
            // ProfileSettings
            // 
            BackColor = Color.Transparent;
            Controls.Add(panelMain);
            Controls.Add(panel3);
            Name = "ProfileSettings";
            Size = new Size(800, 585);
            SizeChanged += ProfileSettings_SizeChanged;
            panel3.ResumeLayout(false);
            panelMain.ResumeLayout(false);
            panel2.ResumeLayout(false);
            panel4.ResumeLayout(false);
            panel4.PerformLayout();
            panelMore.ResumeLayout(false);
            panelMore.PerformLayout();
            panel1.ResumeLayout(false);
            ResumeLayout(false);
        }

        private TextBox textBoxServerName;
        private Label labelLocalAddress;
        private TextBox textBoxLocalAddress;
        private Label labelServerName;
        private Label labelUserName;
        private Label labelPassword;
        private TextBox textBoxUserName;
        private TextBox textBoxPassword;
        private UICommon.Controls.CMFrame panel2;
        private Panel panel4;
        private UICommon.Controls.CMButton cmButtonCancel;
        private UICommon.Controls.CMButton cmButtonOK;
        private UICommon.Controls.CMButton cmButtonKeyboard;
        private Panel panel1;
        private Panel panel3;
        private Label labelTitle;
        private UICommon.Controls.CMButton cmButton2;
        private UICommon.Controls.CMButton cmButtonClose1;
        private Panel panelMain;
        private LinkLabel linkLabelFind;
        private Panel panelMore;
        private CheckBox checkBoxManual;
        private TextBox textBoxAccessID;
        private Label labelAccessID;
        private CheckBox checkBoxRememberMe;
        private TextBox textBoxPublicAddress;
        private Label labelPublicAddress;
    }
}
