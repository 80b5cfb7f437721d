/*
 * Shows an object in a property grid through GenericSettingsInfoGridAdapter and closes with OK.
 * Edit must be called before OK can be used; the window bounds are restored on construction and
 * saved when it closes.
 */
using BOSCommon.Node.Common;
using BOSConfig.Editors.Common.Config.Helpers;
using BOSConfig.Editors.Common.Config.SettingsAdapters;

namespace BOSConfig.Editors.Common.Config.Forms;

public class GenericObjectForm : Form
{
    public object command;
    public Button button1;
    private PropertyGrid peDevice;
    private Panel panel1;
    private Panel panel2;

    public GenericObjectForm()
    {
        InitializeComponent();
        AppDataStorage.ApplyFormBounds(this);
    }

    private void InitializeComponent()
    {
        var resources = new System.ComponentModel.ComponentResourceManager(typeof(GenericObjectForm));
        button1 = new Button();
        peDevice = new PropertyGrid();
        panel1 = new Panel();
        panel2 = new Panel();
        panel1.SuspendLayout();
        panel2.SuspendLayout();
        SuspendLayout();
        // 
        // button1
        // 
        button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        button1.DialogResult = DialogResult.OK;
        button1.Enabled = false;
        button1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        button1.Location = new Point(306, 10);
        button1.Name = "button1";
        button1.Size = new Size(80, 35);
        button1.TabIndex = 1;
        button1.Text = "OK";
        button1.Click += button1_Click;
        // 
        // peDevice
        // 
        peDevice.Dock = DockStyle.Fill;
        peDevice.Location = new Point(0, 0);
        peDevice.Name = "peDevice";
        peDevice.PropertySort = PropertySort.Categorized;
        peDevice.Size = new Size(386, 340);
        peDevice.TabIndex = 0;
        peDevice.ToolbarVisible = false;
        // 
        // panel1
        // 
        panel1.Controls.Add(peDevice);
        panel1.Dock = DockStyle.Fill;
        panel1.Location = new Point(10, 10);
        panel1.Name = "panel1";
        panel1.Size = new Size(386, 340);
        panel1.TabIndex = 16;
        // 
        // panel2
        // 
        panel2.Controls.Add(button1);
        panel2.Dock = DockStyle.Bottom;
        panel2.Location = new Point(10, 350);
        panel2.Name = "panel2";
        panel2.Size = new Size(386, 45);
        panel2.TabIndex = 17;
        // 
        // GenericObjectForm
        // 
        AcceptButton = button1;
        ClientSize = new Size(406, 405);
        Controls.Add(panel1);
        Controls.Add(panel2);
        FormBorderStyle = FormBorderStyle.SizableToolWindow;
        Icon = (Icon)resources.GetObject("$this.Icon");
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "GenericObjectForm";
        Padding = new Padding(10);
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "Task Command";
        FormClosing += TaskCommandForm_FormClosing;
        panel1.ResumeLayout(false);
        panel2.ResumeLayout(false);
        ResumeLayout(false);
    }

    private void button1_Click(object sender, EventArgs e)
    {
        DialogResult = DialogResult.OK;
        Close();
    }

    public void Edit(object editedCommand, NodeHost host)
    {
        var dt = new GenericSettingsInfoGridAdapter(editedCommand, host);
        // Redraws the grid whenever the adapter raises Refresh.
        dt.Refresh += Gsiga_Refresh;
        Text = editedCommand.GetType().Name;
        // OK starts disabled, so it only works once an object is shown.
        button1.Enabled = true;
        peDevice.SelectedObject = dt;
    }

    private void Gsiga_Refresh()
    {
        peDevice.Refresh();
    }

    private void TaskCommandForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        AppDataStorage.SaveFormBounds(this);
    }
}
