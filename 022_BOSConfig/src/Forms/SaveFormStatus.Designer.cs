using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BOSConfig.Forms;

using BOSConfig.Properties;

partial class SaveFormStatus {
	private IContainer components;
	private Button buttonCancel;
	private Panel panel1;
	private Label labelStatus;
	private PictureBox pictureBox1;

	protected override void Dispose(bool disposing) {
		if (disposing && components != null) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent() {
		buttonCancel = new Button();
		panel1 = new Panel();
		labelStatus = new Label();
		pictureBox1 = new PictureBox();
		panel1.SuspendLayout();
		((ISupportInitialize)pictureBox1).BeginInit();
		SuspendLayout();
		// 
		// buttonCancel
		// 
		buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		buttonCancel.Location = new Point(229, 15);
		buttonCancel.Name = "buttonCancel";
		buttonCancel.Size = new Size(79, 40);
		buttonCancel.TabIndex = 4;
		buttonCancel.Text = "Cancel";
		buttonCancel.UseVisualStyleBackColor = true;
		buttonCancel.Click += new System.EventHandler(buttonCancel_Click);
		// 
		// panel1
		// 
		panel1.Controls.Add(buttonCancel);
		panel1.Dock = DockStyle.Bottom;
		panel1.Location = new Point(10, 126);
		panel1.Name = "panel1";
		panel1.Size = new Size(308, 55);
		panel1.TabIndex = 87;
		// 
		// labelStatus
		// 
		labelStatus.Dock = DockStyle.Fill;
		labelStatus.Location = new Point(10, 10);
		labelStatus.Name = "labelStatus";
		labelStatus.Size = new Size(308, 88);
		labelStatus.TabIndex = 88;
		labelStatus.Text = "Exporting configuration...";
		labelStatus.TextAlign = ContentAlignment.MiddleCenter;
		// 
		// pictureBox1
		// 
		pictureBox1.BackColor = Color.Transparent;
		pictureBox1.BackgroundImageLayout = ImageLayout.Zoom;
		pictureBox1.Dock = DockStyle.Bottom;
		pictureBox1.Image = Resources.Spinner;
		pictureBox1.Location = new Point(10, 98);
		pictureBox1.Name = "pictureBox1";
		pictureBox1.Size = new Size(308, 28);
		pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
		pictureBox1.TabIndex = 0;
		pictureBox1.TabStop = false;
		// 
		// SaveFormStatus
		// 
		AutoScaleDimensions = new SizeF(6F, 13F);
		AutoScaleMode = AutoScaleMode.Font;
		ClientSize = new Size(328, 191);
		ControlBox = false;
		Controls.Add(labelStatus);
		Controls.Add(pictureBox1);
		Controls.Add(panel1);
		FormBorderStyle = FormBorderStyle.FixedToolWindow;
		Name = "SaveFormStatus";
		Padding = new Padding(10);
		ShowIcon = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		Text = "Export";
		panel1.ResumeLayout(false);
		((ISupportInitialize)pictureBox1).EndInit();
		ResumeLayout(false);
	}
}
