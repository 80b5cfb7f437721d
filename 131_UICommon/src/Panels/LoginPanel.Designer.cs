using System.Windows.Forms;

namespace UICommon.Panels
{
    partial class LoginPanel
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            panel1 = new System.Windows.Forms.Panel();
            label1 = new System.Windows.Forms.Label();
            textBox1 = new System.Windows.Forms.TextBox();
            panel2 = new Controls.CMFrame();
            panel4 = new System.Windows.Forms.Panel();
            passwordText = new System.Windows.Forms.TextBox();
            labelPassword = new System.Windows.Forms.Label();
            userNameText = new System.Windows.Forms.TextBox();
            labelUserName = new System.Windows.Forms.Label();
            panel3 = new System.Windows.Forms.Panel();
            cmButtonKeyboard = new Controls.CMButton();
            cmButtonCancel = new Controls.CMButton();
            cmButtonConnect = new Controls.CMButton();
            panel5 = new System.Windows.Forms.Panel();
            labelProfileName = new System.Windows.Forms.Label();
            checkBoxRememberMe = new System.Windows.Forms.CheckBox();
            panel1.SuspendLayout();
            panel2.SuspendLayout();
            panel4.SuspendLayout();
            panel3.SuspendLayout();
            panel5.SuspendLayout();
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
            tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 4;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanel1.Size = new System.Drawing.Size(200, 100);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // panel1
            // 
            panel1.Controls.Add(label1);
            panel1.Controls.Add(textBox1);
            panel1.Location = new System.Drawing.Point(263, 88);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(394, 333);
            panel1.TabIndex = 80;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.BackColor = System.Drawing.Color.Transparent;
            label1.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 238);
            label1.ForeColor = System.Drawing.Color.White;
            label1.Location = new System.Drawing.Point(19, 0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(48, 22);
            label1.TabIndex = 77;
            label1.Text = "PIN:";
            // 
            // textBox1
            // 
            textBox1.BorderStyle = BorderStyle.FixedSingle;
            textBox1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            textBox1.Location = new System.Drawing.Point(23, 37);
            textBox1.Name = "textBox1";
            textBox1.PasswordChar = '*';
            textBox1.Size = new System.Drawing.Size(204, 20);
            textBox1.TabIndex = 78;
            // 
            // panel2
            // 
            panel2.BackColor = System.Drawing.Color.WhiteSmoke;
            panel2.BackgroundColor = new System.Drawing.Color();
            panel2.BackgroundImageLayout = ImageLayout.None;
            panel2.Controls.Add(panel4);
            panel2.Controls.Add(panel3);
            panel2.Controls.Add(panel5);
            panel2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            panel2.ForeColor = System.Drawing.Color.Black;
            panel2.Location = new System.Drawing.Point(233, 61);
            panel2.Name = "panel2";
            panel2.Padding = new Padding(5);
            panel2.Size = new System.Drawing.Size(342, 350);
            panel2.TabIndex = 83;
            // 
            // panel4
            // 
            panel4.Controls.Add(checkBoxRememberMe);
            panel4.Controls.Add(passwordText);
            panel4.Controls.Add(labelPassword);
            panel4.Controls.Add(userNameText);
            panel4.Controls.Add(labelUserName);
            panel4.Dock = DockStyle.Fill;
            panel4.Location = new System.Drawing.Point(5, 65);
            panel4.Name = "panel4";
            panel4.Padding = new Padding(20);
            panel4.Size = new System.Drawing.Size(332, 230);
            panel4.TabIndex = 80;
            // 
            // passwordText
            // 
            passwordText.BorderStyle = BorderStyle.FixedSingle;
            passwordText.Dock = DockStyle.Top;
            passwordText.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            passwordText.Location = new System.Drawing.Point(20, 72);
            passwordText.Name = "passwordText";
            passwordText.PasswordChar = '*';
            passwordText.Size = new System.Drawing.Size(292, 20);
            passwordText.TabIndex = 1;
            passwordText.Enter += passwordText_Enter;
            passwordText.KeyDown += passwordText_KeyDown;
            // 
            // labelPassword
            // 
            labelPassword.AutoSize = true;
            labelPassword.BackColor = System.Drawing.Color.Transparent;
            labelPassword.Dock = DockStyle.Top;
            labelPassword.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 238);
            labelPassword.Location = new System.Drawing.Point(20, 56);
            labelPassword.Name = "labelPassword";
            labelPassword.Size = new System.Drawing.Size(73, 16);
            labelPassword.TabIndex = 53;
            labelPassword.Text = "Password:";
            // 
            // userNameText
            // 
            userNameText.BorderStyle = BorderStyle.FixedSingle;
            userNameText.Dock = DockStyle.Top;
            userNameText.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            userNameText.Location = new System.Drawing.Point(20, 36);
            userNameText.Name = "userNameText";
            userNameText.Size = new System.Drawing.Size(292, 20);
            userNameText.TabIndex = 0;
            // 
            // labelUserName
            // 
            labelUserName.AutoSize = true;
            labelUserName.BackColor = System.Drawing.Color.Transparent;
            labelUserName.Dock = DockStyle.Top;
            labelUserName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 238);
            labelUserName.Location = new System.Drawing.Point(20, 20);
            labelUserName.Name = "labelUserName";
            labelUserName.Size = new System.Drawing.Size(76, 16);
            labelUserName.TabIndex = 49;
            labelUserName.Text = "Username:";
            // 
            // panel3
            // 
            panel3.Controls.Add(cmButtonKeyboard);
            panel3.Controls.Add(cmButtonCancel);
            panel3.Controls.Add(cmButtonConnect);
            panel3.Dock = DockStyle.Bottom;
            panel3.Location = new System.Drawing.Point(5, 295);
            panel3.Name = "panel3";
            panel3.Size = new System.Drawing.Size(332, 50);
            panel3.TabIndex = 129;
            // 
            // cmButtonKeyboard
            // 
            cmButtonKeyboard.AutoTextColor = true;
            cmButtonKeyboard.BackColor = System.Drawing.Color.Transparent;
            cmButtonKeyboard.BackColorOn = System.Drawing.Color.Yellow;
            cmButtonKeyboard.BackgroundImageLayout = ImageLayout.Center;
            cmButtonKeyboard.BorderColor = new System.Drawing.Color();
            cmButtonKeyboard.CenterIcon = false;
            cmButtonKeyboard.ColorIcon = false;
            cmButtonKeyboard.DefaultSize = new System.Drawing.Size(300, 30);
            cmButtonKeyboard.Dock = DockStyle.Left;
            cmButtonKeyboard.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            cmButtonKeyboard.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            cmButtonKeyboard.HideBorder = false;
            cmButtonKeyboard.HideShadows = false;
            cmButtonKeyboard.ImageSvg = "Keyboard";
            cmButtonKeyboard.InvertStatusLight = false;
            cmButtonKeyboard.Location = new System.Drawing.Point(0, 0);
            cmButtonKeyboard.Margin = new Padding(1);
            cmButtonKeyboard.Name = "cmButtonKeyboard";
            cmButtonKeyboard.Orientation = UICommon.Controls.CMButtonOrientation.Auto;
            cmButtonKeyboard.Roundness = 1;
            cmButtonKeyboard.ShowSettingsButton = false;
            cmButtonKeyboard.ShowStatusLight = false;
            cmButtonKeyboard.Size = new System.Drawing.Size(70, 50);
            cmButtonKeyboard.State = false;
            cmButtonKeyboard.StatusLightColorOff = new System.Drawing.Color();
            cmButtonKeyboard.StatusLightColorOn = new System.Drawing.Color();
            cmButtonKeyboard.StatusText = null;
            cmButtonKeyboard.TabIndex = 0;
            cmButtonKeyboard.Text = "Keyboard";
            cmButtonKeyboard.TextColor = System.Drawing.Color.White;
            cmButtonKeyboard.TextColorOn = new System.Drawing.Color();
            cmButtonKeyboard.Click += cmButtonKeyboard_Click;
            // 
            // cmButtonCancel
            // 
            cmButtonCancel.AutoTextColor = true;
            cmButtonCancel.BackColor = System.Drawing.Color.Transparent;
            cmButtonCancel.BackColorOn = System.Drawing.Color.Yellow;
            cmButtonCancel.BackgroundImageLayout = ImageLayout.Center;
            cmButtonCancel.BorderColor = new System.Drawing.Color();
            cmButtonCancel.CenterIcon = false;
            cmButtonCancel.ColorIcon = true;
            cmButtonCancel.DefaultSize = new System.Drawing.Size(300, 30);
            cmButtonCancel.Dock = DockStyle.Right;
            cmButtonCancel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            cmButtonCancel.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            cmButtonCancel.HideBorder = false;
            cmButtonCancel.HideShadows = false;
            cmButtonCancel.ImageSvg = "Cancel";
            cmButtonCancel.InvertStatusLight = false;
            cmButtonCancel.Location = new System.Drawing.Point(192, 0);
            cmButtonCancel.Margin = new Padding(1);
            cmButtonCancel.Name = "cmButtonCancel";
            cmButtonCancel.Orientation = UICommon.Controls.CMButtonOrientation.Auto;
            cmButtonCancel.Roundness = 1;
            cmButtonCancel.ShowSettingsButton = false;
            cmButtonCancel.ShowStatusLight = false;
            cmButtonCancel.Size = new System.Drawing.Size(70, 50);
            cmButtonCancel.State = false;
            cmButtonCancel.StatusLightColorOff = new System.Drawing.Color();
            cmButtonCancel.StatusLightColorOn = new System.Drawing.Color();
            cmButtonCancel.StatusText = null;
            cmButtonCancel.TabIndex = 1;
            cmButtonCancel.Text = "Cancel";
            cmButtonCancel.TextColor = System.Drawing.Color.White;
            cmButtonCancel.TextColorOn = new System.Drawing.Color();
            cmButtonCancel.Click += buttonCancel_Click;
            // 
            // cmButtonConnect
            // 
            cmButtonConnect.AutoTextColor = true;
            cmButtonConnect.BackColor = System.Drawing.Color.Transparent;
            cmButtonConnect.BackColorOn = System.Drawing.Color.Yellow;
            cmButtonConnect.BackgroundImageLayout = ImageLayout.Center;
            cmButtonConnect.BorderColor = new System.Drawing.Color();
            cmButtonConnect.CenterIcon = false;
            cmButtonConnect.ColorIcon = true;
            cmButtonConnect.DefaultSize = new System.Drawing.Size(300, 30);
            cmButtonConnect.Dock = DockStyle.Right;
            cmButtonConnect.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            cmButtonConnect.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            cmButtonConnect.HideBorder = false;
            cmButtonConnect.HideShadows = false;
            cmButtonConnect.ImageSvg = "OK";
            cmButtonConnect.InvertStatusLight = false;
            cmButtonConnect.Location = new System.Drawing.Point(262, 0);
            cmButtonConnect.Margin = new Padding(1);
            cmButtonConnect.Name = "cmButtonConnect";
            cmButtonConnect.Orientation = UICommon.Controls.CMButtonOrientation.Auto;
            cmButtonConnect.Roundness = 1;
            cmButtonConnect.ShowSettingsButton = false;
            cmButtonConnect.ShowStatusLight = false;
            cmButtonConnect.Size = new System.Drawing.Size(70, 50);
            cmButtonConnect.State = false;
            cmButtonConnect.StatusLightColorOff = new System.Drawing.Color();
            cmButtonConnect.StatusLightColorOn = new System.Drawing.Color();
            cmButtonConnect.StatusText = null;
            cmButtonConnect.TabIndex = 2;
            cmButtonConnect.Text = "Connect";
            cmButtonConnect.TextColor = System.Drawing.Color.White;
            cmButtonConnect.TextColorOn = new System.Drawing.Color();
            cmButtonConnect.Click += buttonConnect_Click;
            // 
            // panel5
            // 
            panel5.Controls.Add(labelProfileName);
            panel5.Dock = DockStyle.Top;
            panel5.ForeColor = System.Drawing.Color.Black;
            panel5.Location = new System.Drawing.Point(5, 5);
            panel5.Name = "panel5";
            panel5.Size = new System.Drawing.Size(332, 60);
            panel5.TabIndex = 81;
            // 
            // labelProfileName
            // 
            labelProfileName.Dock = DockStyle.Fill;
            labelProfileName.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            labelProfileName.Location = new System.Drawing.Point(0, 0);
            labelProfileName.Name = "labelProfileName";
            labelProfileName.Size = new System.Drawing.Size(332, 60);
            labelProfileName.TabIndex = 77;
            labelProfileName.Text = "Profile";
            labelProfileName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // checkBoxRememberMe
            // 
            checkBoxRememberMe.AutoSize = true;
            checkBoxRememberMe.Dock = DockStyle.Top;
            checkBoxRememberMe.Location = new System.Drawing.Point(20, 92);
            checkBoxRememberMe.Name = "checkBoxRememberMe";
            checkBoxRememberMe.Size = new System.Drawing.Size(292, 20);
            checkBoxRememberMe.TabIndex = 54;
            checkBoxRememberMe.Text = "Remember Me";
            checkBoxRememberMe.UseVisualStyleBackColor = true;
            // 
            // LoginPanel
            // 
            BackColor = System.Drawing.Color.White;
            Controls.Add(panel2);
            Name = "LoginPanel";
            Size = new System.Drawing.Size(800, 480);
            SizeChanged += LoginPanel_SizeChanged;
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panel2.ResumeLayout(false);
            panel4.ResumeLayout(false);
            panel4.PerformLayout();
            panel3.ResumeLayout(false);
            panel5.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.Label labelUserName;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.TextBox userNameText;
        private System.Windows.Forms.Label labelProfileName;
        private System.Windows.Forms.TextBox passwordText;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox1;
        private Controls.CMFrame panel2;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel5;
        private Controls.CMButton cmButtonCancel;
        private Controls.CMButton cmButtonConnect;
        private System.Windows.Forms.Panel panel3;
        private Controls.CMButton cmButtonKeyboard;
        private System.Windows.Forms.CheckBox checkBoxRememberMe;
    }
}
