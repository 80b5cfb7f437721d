/*
 * Shows the standard values of the owning GenericValueEditor in a drop-down list below the editor,
 * sized to the widest text, and returns the picked value. The editor service and the list box are
 * created on first use and then reused for later edits. Picking an item closes the drop-down,
 * which lets the blocking DropDownControl call return.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace BOSConfig.Editors.Common.Config.Controls;

internal class StandardValuesUIEditor : UITypeEditor
{
    private GenericValueEditor            editor;
    private StandardValuesListBox         listbox;
    private IWindowsFormsEditorService    edSvc;

    public StandardValuesUIEditor(GenericValueEditor editor)
    {
        this.editor = editor;
    }

    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {
        return (UITypeEditorEditStyle.DropDown);
    }

    public override object EditValue(
        ITypeDescriptorContext context,
        IServiceProvider provider,
        object value)
    {
        if (null == edSvc)
        {
            edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
        }
        // Without the editor service nothing is shown and the value comes back unchanged.
        if (null != edSvc)
        {
            if (null == listbox)
            {
                listbox = new StandardValuesListBox(editor);
                // The handler is attached only once, because the list box is created only once.
                listbox.SelectedIndexChanged += new EventHandler(OnListBoxChanged);
            }
            object[] items = editor.GetStandardValues();
            listbox.Items.Clear();
            int width = 0;
            Font listFont = listbox.Font;
            using (Graphics g = listbox.CreateGraphics())
            {
                foreach (object o in items)
                {
                    // Duplicate values (by Equals) are skipped, so each value appears once.
                    if (listbox.Items.Contains(o))
                        continue;
                    string s = editor.GetValueAsText(o);
                    // In preview-only mode no text is measured, so the width stays 0 until the
                    // preview margin is added.
                    if (!editor.ShowPreviewOnly)
                        width = (int)Math.Max(width, g.MeasureString(s, listFont).Width);
                    listbox.Items.Add(o);
                }
            }
            if (editor.paintValueSupported)
                width += 24;
            Rectangle box = editor.Bounds;
            listbox.SelectedItem = value;
            // Height is at least one row (font height plus 2) and at most 200 pixels; with a
            // 13-pixel font and a preferred height of 400, the list is 200 pixels high.
            listbox.Height = Math.Max(listFont.Height + 2, Math.Min(200, listbox.PreferredHeight));
            // The list is never narrower than the editor it drops down from.
            listbox.Width = Math.Max(width, box.Width);
            edSvc.DropDownControl(listbox);
            // If nothing is selected when the drop-down closes, the original value is kept.
            if (null != listbox.SelectedItem)
                return (listbox.SelectedItem);
            else
                return (value);
        }
        return (value);
    }

    private void OnListBoxChanged(object sender, EventArgs e)
    {
        edSvc.CloseDropDown();
    }
}
