/*
 * Edits, in place, a list of EnumItem entries passed to Init, which must run before any toolbar
 * button is used. Add and Edit open ModeNameForm with the whole list and copy back its Value and
 * Name on OK. Delete, Up and Down change the list directly, and every change then rebinds the list
 * box.
 */
using BOSCommon.ValueTypes;
using BOSConfig.Editors.General.Config.Variables;
using UICommon.Editors;

namespace BOSConfig.Editors.General.Config.Forms;

public class EnumEditorForm : Form
{
    public List<EnumItem> Items;
    public int Value;

    private System.ComponentModel.IContainer components;
    private ListBox listBox1;
    private ToolStrip toolStripUp;
    private ToolStripButtonSvg toolStripButtonAdd;
    private ToolStripButtonSvg toolStripButtonEdit;
    private ToolStripButtonSvg toolStripButtonDelete;
    private ToolStripSeparator toolStripSeparator5;
    private ToolStripButtonSvg toolStripButtonUp;
    private ToolStripButtonSvg toolStripButtonDown;

    public EnumEditorForm()
    {
        InitializeComponent();
    }

    public void Init(List<EnumItem> items)
    {
        // Keeps the caller's list, not a copy, so changes made here reach the caller at once.
        Items = items;
        RefereshListBox();
    }

    private void buttonAdd_Click(object sender, EventArgs e)
    {
        using var frm = new ModeNameForm();
        frm.Add(Items);
        if (frm.ShowDialog() == DialogResult.OK)
        {
            Items.Add(new(frm.Value, frm.Name));
            RefereshListBox();
            listBox1.SelectedIndex = Items.Count - 1;
        }
    }

    private void toolStripButtonEdit_Click(object sender, EventArgs e)
    {
        if (listBox1.SelectedItem != null)
        {
            // The cast holds because the list box is bound to Items, so its entries are EnumItem
            // objects.
            var item = (EnumItem)listBox1.SelectedItem;
            using var frm = new ModeNameForm();
            frm.Edit(Items, item);
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                item.Value = frm.Value;
                item.Text = frm.Name;
                RefereshListBox();
                listBox1.SelectedItem = item;
            }
        }
    }

    private void buttonDelete_Click(object sender, EventArgs e)
    {
        if (listBox1.SelectedIndex != -1)
        {
            Items.Remove((EnumItem)listBox1.SelectedItem);
            RefereshListBox();
        }
    }

    private void RefereshListBox()
    {
        // Clearing DataSource first makes the list box rebind; assigning the same list again would
        // be ignored, and a plain List sends no change notice.
        listBox1.DataSource = null;
        listBox1.DataSource = Items;
        listBox1.DisplayMember = "InfoString";
    }

    private void buttonUp_Click(object sender, EventArgs e)
    {
        var index = listBox1.SelectedIndex;
        // Index 0 cannot move up and -1 means nothing is selected; for index 2 the items at 1 and
        // 2 swap and the selection follows to 1.
        if (index > 0)
        {
            var i = index;
            var prev = Items[i - 1];
            Items[i - 1] = Items[i];
            Items[i] = prev;
            RefereshListBox();
            listBox1.SelectedIndex = i - 1;
        }
    }

    private void buttonDown_Click(object sender, EventArgs e)
    {
        var index = listBox1.SelectedIndex;
        // Allows 0 to Count - 2; with three items, index 1 swaps with 2 and the selection moves to
        // 2.
        if (index >= 0 && index < Items.Count - 1)
        {
            var i = index;
            var prev = Items[i + 1];
            Items[i + 1] = Items[i];
            Items[i] = prev;
            RefereshListBox();
            listBox1.SelectedIndex = i + 1;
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
        var resources = new System.ComponentModel.ComponentResourceManager(typeof(EnumEditorForm));
        toolStripUp = new ToolStrip();
        toolStripButtonAdd = new ToolStripButtonSvg();
        toolStripButtonEdit = new ToolStripButtonSvg();
        toolStripButtonDelete = new ToolStripButtonSvg();
        toolStripSeparator5 = new ToolStripSeparator();
        toolStripButtonUp = new ToolStripButtonSvg();
        toolStripButtonDown = new ToolStripButtonSvg();
        listBox1 = new ListBox();
        toolStripUp.SuspendLayout();
        SuspendLayout();
        // 
        // toolStripUp
        // 
        toolStripUp.BackColor = Color.White;
        toolStripUp.Items.AddRange(new ToolStripItem[] { toolStripButtonAdd, toolStripButtonEdit, toolStripButtonDelete, toolStripSeparator5, toolStripButtonUp, toolStripButtonDown });
        toolStripUp.LayoutStyle = ToolStripLayoutStyle.Flow;
        toolStripUp.Location = new Point(0, 0);
        toolStripUp.Name = "toolStripUp";
        toolStripUp.RenderMode = ToolStripRenderMode.System;
        toolStripUp.Size = new Size(311, 23);
        toolStripUp.TabIndex = 99;
        toolStripUp.Text = "toolStrip1";
        // 
        // toolStripButtonAdd
        // 
        toolStripButtonAdd.ImageSvg = "Add";
        toolStripButtonAdd.ImageTransparentColor = Color.Magenta;
        toolStripButtonAdd.Name = "toolStripButtonAdd";
        toolStripButtonAdd.Size = new Size(49, 20);
        toolStripButtonAdd.Text = "Add";
        toolStripButtonAdd.Click += buttonAdd_Click;
        // 
        // toolStripButtonEdit
        // 
        toolStripButtonEdit.ImageSvg = "Edit";
        toolStripButtonEdit.ImageTransparentColor = Color.Magenta;
        toolStripButtonEdit.Name = "toolStripButtonEdit";
        toolStripButtonEdit.Size = new Size(47, 20);
        toolStripButtonEdit.Text = "Edit";
        toolStripButtonEdit.Click += toolStripButtonEdit_Click;
        // 
        // toolStripButtonDelete
        // 
        toolStripButtonDelete.ImageSvg = "Delete";
        toolStripButtonDelete.ImageTransparentColor = Color.Magenta;
        toolStripButtonDelete.Name = "toolStripButtonDelete";
        toolStripButtonDelete.Size = new Size(60, 20);
        toolStripButtonDelete.Text = "Delete";
        toolStripButtonDelete.Click += buttonDelete_Click;
        // 
        // toolStripSeparator5
        // 
        toolStripSeparator5.Name = "toolStripSeparator5";
        toolStripSeparator5.Size = new Size(6, 23);
        // 
        // toolStripButtonUp
        // 
        toolStripButtonUp.ImageSvg = "Up";
        toolStripButtonUp.ImageTransparentColor = Color.Magenta;
        toolStripButtonUp.Name = "toolStripButtonUp";
        toolStripButtonUp.Size = new Size(42, 20);
        toolStripButtonUp.Text = "Up";
        toolStripButtonUp.Click += buttonUp_Click;
        // 
        // toolStripButtonDown
        // 
        toolStripButtonDown.ImageSvg = "Down";
        toolStripButtonDown.ImageTransparentColor = Color.Magenta;
        toolStripButtonDown.Name = "toolStripButtonDown";
        toolStripButtonDown.Size = new Size(58, 20);
        toolStripButtonDown.Text = "Down";
        toolStripButtonDown.Click += buttonDown_Click;
        // 
        // listBox1
        // 
        listBox1.Dock = DockStyle.Fill;
        listBox1.DrawMode = DrawMode.Normal;
        listBox1.FormattingEnabled = true;
        listBox1.Items.AddRange(new object[] { "sdfsdf" });
        listBox1.Location = new Point(0, 23);
        listBox1.Name = "listBox1";
        listBox1.Size = new Size(311, 301);
        listBox1.TabIndex = 98;
        // 
        // EnumEditorForm
        // 
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(311, 324);
        Controls.Add(listBox1);
        Controls.Add(toolStripUp);
        FormBorderStyle = FormBorderStyle.SizableToolWindow;
        Icon = (Icon)resources.GetObject("$this.Icon");
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "EnumEditorForm";
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "Enum Descriptions";
        toolStripUp.ResumeLayout(false);
        toolStripUp.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }
}
