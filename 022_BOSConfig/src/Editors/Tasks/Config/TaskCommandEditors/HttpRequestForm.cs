/*
 * Copies the login name, password, timeout, URL, POST data and reported values of an HttpRequest
 * command into the dialog's fields, and writes them back only when OK is pressed. Edit must run
 * before the form is shown, because it stores the command that the OK handler writes to and
 * enables the OK button.
 */
using BOSCommon;
using BOSCommon.Interfaces;
using BOSCommon.Node.Common;
using BOSCommon.References;
using BOSConfig.Editors.Common.Config.Helpers;
using RenriLia.Tasks.Common;
using RenriLia.Tasks.TaskCommands;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BOSConfig.Editors.Tasks.Config.TaskCommandEditors
{
	public class HttpRequestForm : Form, ICommandEditor
	{
		public HttpRequest mCommand;
		public Button button1;
		private Label label1;
		private Panel panel1;
		private Panel panel2;
		private Button buttonCancel;
		private TextBox textBoxPassword;
		private Label label2;
		private TextBox textBoxUserName;
		private Label label4;
		private Label label5;
		private NumericUpDown numericUpDownTimeout;
		private Label label7;
		private ValueReferenceListEditor propertyReferenceListEditorReportedProperties;
		private Label labelProperties;
		private Label label3;
		private TextBox textBoxPostData;
		private Label label6;
		private TextBox textBoxURL;
		public static NodeHost serverDeviceList;
		
		public HttpRequestForm()
		{
			InitializeComponent();
			// Runs after InitializeComponent so the stored bounds override the designer's size and
			// start position.
			AppDataStorage.ApplyFormBounds(this);
		}

		private void InitializeComponent()
		{
            ComponentResourceManager resources = new ComponentResourceManager(typeof(HttpRequestForm));
            button1 = new Button();
            label1 = new Label();
            panel1 = new Panel();
            propertyReferenceListEditorReportedProperties = new ValueReferenceListEditor();
            labelProperties = new Label();
            label3 = new Label();
            textBoxPostData = new TextBox();
            label5 = new Label();
            label6 = new Label();
            textBoxURL = new TextBox();
            numericUpDownTimeout = new NumericUpDown();
            label7 = new Label();
            textBoxPassword = new TextBox();
            label2 = new Label();
            textBoxUserName = new TextBox();
            label4 = new Label();
            panel2 = new Panel();
            buttonCancel = new Button();
            panel1.SuspendLayout();
            ((ISupportInitialize)numericUpDownTimeout).BeginInit();
            panel2.SuspendLayout();
            SuspendLayout();
            button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            button1.DialogResult = DialogResult.OK;
            button1.Enabled = false;
            button1.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 238);
            button1.Location = new Point(284, 15);
            button1.Name = "button1";
            button1.Size = new Size(80, 35);
            button1.TabIndex = 1;
            button1.Text = "OK";
            button1.Click += button1_Click;
            label1.Dock = DockStyle.Top;
            label1.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 238);
            label1.Location = new Point(0, 111);
            label1.Name = "label1";
            label1.Size = new Size(364, 19);
            label1.TabIndex = 15;
            label1.Text = "Http URL string (address): ";
            label1.TextAlign = ContentAlignment.MiddleLeft;
            panel1.Controls.Add(propertyReferenceListEditorReportedProperties);
            panel1.Controls.Add(labelProperties);
            panel1.Controls.Add(label3);
            panel1.Controls.Add(textBoxPostData);
            panel1.Controls.Add(label5);
            panel1.Controls.Add(label6);
            panel1.Controls.Add(textBoxURL);
            panel1.Controls.Add(label1);
            panel1.Controls.Add(numericUpDownTimeout);
            panel1.Controls.Add(label7);
            panel1.Controls.Add(textBoxPassword);
            panel1.Controls.Add(label2);
            panel1.Controls.Add(textBoxUserName);
            panel1.Controls.Add(label4);
            panel1.Dock = DockStyle.Fill;
            panel1.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 238);
            panel1.Location = new Point(10, 10);
            panel1.Name = "panel1";
            panel1.Size = new Size(364, 401);
            panel1.TabIndex = 16;
            propertyReferenceListEditorReportedProperties.AllowDrop = true;
            propertyReferenceListEditorReportedProperties.ClipboardIdentifier = "PropertyReference";
            propertyReferenceListEditorReportedProperties.Dock = DockStyle.Fill;
            propertyReferenceListEditorReportedProperties.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 238);
            propertyReferenceListEditorReportedProperties.Location = new Point(0, 298);
            propertyReferenceListEditorReportedProperties.Name = "propertyReferenceListEditorReportedProperties";
            propertyReferenceListEditorReportedProperties.Size = new Size(364, 103);
            propertyReferenceListEditorReportedProperties.Sorted = false;
            propertyReferenceListEditorReportedProperties.TabIndex = 28;
            labelProperties.AutoSize = true;
            labelProperties.Dock = DockStyle.Top;
            labelProperties.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 238);
            labelProperties.Location = new Point(0, 285);
            labelProperties.Name = "labelProperties";
            labelProperties.Size = new Size(57, 13);
            labelProperties.TabIndex = 29;
            labelProperties.Text = "Properties:";
            label3.Dock = DockStyle.Top;
            label3.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Italic, GraphicsUnit.Point, 238);
            label3.Location = new Point(0, 255);
            label3.Name = "label3";
            label3.Size = new Size(364, 30);
            label3.TabIndex = 26;
            label3.Text = "Use '%0',...,'%x' formatters to insert property values) ";
            label3.TextAlign = ContentAlignment.MiddleRight;
            textBoxPostData.Dock = DockStyle.Top;
            textBoxPostData.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 238);
            textBoxPostData.Location = new Point(0, 221);
            textBoxPostData.Multiline = true;
            textBoxPostData.Name = "textBoxPostData";
            textBoxPostData.ScrollBars = ScrollBars.Both;
            textBoxPostData.Size = new Size(364, 34);
            textBoxPostData.TabIndex = 2;
            label5.Dock = DockStyle.Top;
            label5.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 238);
            label5.Location = new Point(0, 204);
            label5.Name = "label5";
            label5.Size = new Size(364, 17);
            label5.TabIndex = 31;
            label5.Text = "POST data (optional):";
            label5.TextAlign = ContentAlignment.MiddleLeft;
            label6.Dock = DockStyle.Top;
            label6.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Italic, GraphicsUnit.Point, 238);
            label6.Location = new Point(0, 167);
            label6.Name = "label6";
            label6.Size = new Size(364, 37);
            label6.TabIndex = 32;
            label6.Text = "Use %u', '%p' for username and password and '%0',...,'%x' formatters to insert property values.";
            label6.TextAlign = ContentAlignment.MiddleRight;
            textBoxURL.Dock = DockStyle.Top;
            textBoxURL.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 238);
            textBoxURL.Location = new Point(0, 130);
            textBoxURL.Multiline = true;
            textBoxURL.Name = "textBoxURL";
            textBoxURL.ScrollBars = ScrollBars.Both;
            textBoxURL.Size = new Size(364, 37);
            textBoxURL.TabIndex = 30;
            numericUpDownTimeout.Dock = DockStyle.Top;
            numericUpDownTimeout.Increment = new Decimal(new int[] { 100, 0, 0, 0 });
            numericUpDownTimeout.Location = new Point(0, 91);
            numericUpDownTimeout.Maximum = new Decimal(new int[] { 60000, 0, 0, 0 });
            numericUpDownTimeout.Minimum = new Decimal(new int[] { 1000, 0, 0, 0 });
            numericUpDownTimeout.Name = "numericUpDownTimeout";
            numericUpDownTimeout.Size = new Size(364, 20);
            numericUpDownTimeout.TabIndex = 33;
            numericUpDownTimeout.Value = new Decimal(new int[] { 1000, 0, 0, 0 });
            label7.Dock = DockStyle.Top;
            label7.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 238);
            label7.Location = new Point(0, 74);
            label7.Name = "label7";
            label7.Size = new Size(364, 17);
            label7.TabIndex = 34;
            label7.Text = "Timeout (ms):";
            label7.TextAlign = ContentAlignment.MiddleLeft;
            textBoxPassword.Dock = DockStyle.Top;
            textBoxPassword.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 238);
            textBoxPassword.Location = new Point(0, 54);
            textBoxPassword.Name = "textBoxPassword";
            textBoxPassword.PasswordChar = '*';
            textBoxPassword.Size = new Size(364, 20);
            textBoxPassword.TabIndex = 1;
            label2.Dock = DockStyle.Top;
            label2.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 238);
            label2.Location = new Point(0, 37);
            label2.Name = "label2";
            label2.Size = new Size(364, 17);
            label2.TabIndex = 16;
            label2.Text = "Password:";
            label2.TextAlign = ContentAlignment.MiddleLeft;
            textBoxUserName.Dock = DockStyle.Top;
            textBoxUserName.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 238);
            textBoxUserName.Location = new Point(0, 17);
            textBoxUserName.Name = "textBoxUserName";
            textBoxUserName.Size = new Size(364, 20);
            textBoxUserName.TabIndex = 0;
            label4.Dock = DockStyle.Top;
            label4.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 238);
            label4.Location = new Point(0, 0);
            label4.Margin = new Padding(0);
            label4.Name = "label4";
            label4.Size = new Size(364, 17);
            label4.TabIndex = 22;
            label4.Text = "Username:";
            label4.TextAlign = ContentAlignment.MiddleLeft;
            panel2.Controls.Add(buttonCancel);
            panel2.Controls.Add(button1);
            panel2.Dock = DockStyle.Bottom;
            panel2.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 238);
            panel2.Location = new Point(10, 411);
            panel2.Name = "panel2";
            panel2.Size = new Size(364, 45);
            panel2.TabIndex = 17;
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.DialogResult = DialogResult.OK;
            buttonCancel.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 238);
            buttonCancel.Location = new Point(198, 15);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(80, 35);
            buttonCancel.TabIndex = 0;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += buttonCancel_Click;
            AcceptButton = button1;
            AutoScaleBaseSize = new Size(5, 13);
            CancelButton = buttonCancel;
            ClientSize = new Size(384, 466);
            Controls.Add(panel1);
            Controls.Add(panel2);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "HttpRequestForm";
            Padding = new Padding(10);
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Http Request";
            FormClosing += HttpRequestForm_FormClosing;
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ((ISupportInitialize)numericUpDownTimeout).EndInit();
            panel2.ResumeLayout(false);
            ResumeLayout(false);
        }

        public IConfig Config { get; set; }
        private NodeHost ParentTask { get; set; }

        public void Edit(TaskCommandBase editedCommand, IConfig config, NodeHost parentTask)
		{
			Config = config;
			// Throws InvalidCastException if the command is not an HttpRequest.
			mCommand = (HttpRequest)editedCommand;
			ParentTask = parentTask;
						
			button1.Enabled = true;

            textBoxPassword.Text = mCommand.Password;
            textBoxUserName.Text = mCommand.Username;
            // Timeout must lie between 1000 and 60000, the control's range, or this assignment
            // throws.
            numericUpDownTimeout.Value = mCommand.Timeout;
            textBoxURL.Text = mCommand.Url;
            textBoxPostData.Text = mCommand.PostData;
            mCommand.ReportedProperties.ForEach(propertyReferenceListEditorReportedProperties.Add);
        }

		private void button1_Click(object sender, EventArgs e)
		{
			mCommand.Password = textBoxPassword.Text;
            mCommand.Username = textBoxUserName.Text;
            mCommand.Timeout = (int)numericUpDownTimeout.Value;
            mCommand.Url = textBoxURL.Text;
            mCommand.PostData = textBoxPostData.Text;
            mCommand.ReportedProperties = new List<ValueReference>(propertyReferenceListEditorReportedProperties.References);
            
            DialogResult = DialogResult.OK;
			Close();
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			// Setting DialogResult closes a form shown with ShowDialog and leaves mCommand
			// unchanged.
			DialogResult = DialogResult.Cancel;
		}

        private void HttpRequestForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close, so the bounds are kept whether the user confirms or cancels.
            AppDataStorage.SaveFormBounds(this);
        }
    }
}
