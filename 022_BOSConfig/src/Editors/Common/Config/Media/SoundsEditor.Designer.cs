namespace BOSConfig.Editors.Common.Config.Media;

partial class SoundsEditor
{
    private System.ComponentModel.IContainer components;
    private HelpProvider helpProvider1;
    private Panel panel1;
    private SoundSelector soundSelector1;
    private Button buttonCancel;
    private Button buttonOK;
    private Button buttonClear;

    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SoundsEditor));
        helpProvider1 = new HelpProvider();
        panel1 = new Panel();
        buttonCancel = new Button();
        buttonOK = new Button();
        soundSelector1 = new SoundSelector();
        buttonClear = new Button();
        panel1.SuspendLayout();
        SuspendLayout();
        // 
        // helpProvider1
        // 
        helpProvider1.HelpNamespace = "C:\\Projects\\Software\\Trenutna koda\\EIB\\Devices\\DigitalOutput.htm";
        // 
        // panel1
        // 
        panel1.Controls.Add(buttonClear);
        panel1.Controls.Add(buttonCancel);
        panel1.Controls.Add(buttonOK);
        panel1.Dock = DockStyle.Bottom;
        panel1.Location = new Point(10, 398);
        panel1.Name = "panel1";
        panel1.Size = new Size(424, 50);
        panel1.TabIndex = 1;
        // 
        // buttonCancel
        // 
        buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        buttonCancel.DialogResult = DialogResult.Cancel;
        buttonCancel.Location = new Point(258, 10);
        buttonCancel.Name = "buttonCancel";
        buttonCancel.Size = new Size(80, 40);
        buttonCancel.TabIndex = 0;
        buttonCancel.Text = "Cancel";
        buttonCancel.UseVisualStyleBackColor = true;
        buttonCancel.Click += button2_Click;
        // 
        // buttonOK
        // 
        buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        buttonOK.Location = new Point(344, 10);
        buttonOK.Name = "buttonOK";
        buttonOK.Size = new Size(80, 40);
        buttonOK.TabIndex = 1;
        buttonOK.Text = "OK";
        buttonOK.UseVisualStyleBackColor = true;
        buttonOK.Click += button1_Click;
        // 
        // soundSelector1
        // 
        soundSelector1.Dock = DockStyle.Fill;
        soundSelector1.Location = new Point(10, 10);
        soundSelector1.Name = "soundSelector1";
        soundSelector1.SelectedItem = null;
        soundSelector1.Size = new Size(424, 388);
        soundSelector1.TabIndex = 0;
        // 
        // buttonClear
        // 
        buttonClear.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        buttonClear.DialogResult = DialogResult.Cancel;
        buttonClear.Location = new Point(0, 10);
        buttonClear.Name = "buttonClear";
        buttonClear.Size = new Size(80, 40);
        buttonClear.TabIndex = 2;
        buttonClear.Text = "Clear";
        buttonClear.UseVisualStyleBackColor = true;
        buttonClear.Click += buttonClear_Click;
        // 
        // SoundsEditor
        // 
        AcceptButton = buttonOK;
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        CancelButton = buttonCancel;
        ClientSize = new Size(444, 458);
        Controls.Add(soundSelector1);
        Controls.Add(panel1);
        FormBorderStyle = FormBorderStyle.SizableToolWindow;
        Icon = (Icon)resources.GetObject("$this.Icon");
        Name = "SoundsEditor";
        Padding = new Padding(10);
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "Configuration sounds";
        Load += SoundsEditor_Load;
        panel1.ResumeLayout(false);
        ResumeLayout(false);
    }
}
