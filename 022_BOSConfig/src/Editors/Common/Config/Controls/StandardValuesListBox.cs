/*
 * An owner-drawn list used by the drop-down value picker, where each row shows a preview painted
 * by the owning editor's Editor, the text from GetValueAsText, or both. With painting supported
 * and preview-only set, the preview fills the row. With painting supported otherwise, a 20-pixel
 * preview box sits on the left and the text follows it. Without painting support, only text is
 * drawn.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace BOSConfig.Editors.Common.Config.Controls;

internal class StandardValuesListBox : ListBox
{
    private GenericValueEditor    editor;

    public StandardValuesListBox(GenericValueEditor control)
    {
        editor = control;
        BorderStyle = BorderStyle.None;
        // Turning off IntegralHeight keeps the height set by the drop-down editor from being
        // rounded to whole rows.
        IntegralHeight = false;
        DrawMode = DrawMode.OwnerDrawFixed;
    }

    protected override void OnDrawItem(DrawItemEventArgs e)
    {
        e.DrawBackground();
        // The background is drawn before this check, so an invalid index still gets a cleared row.
        if (e.Index < 0 || e.Index >= Items.Count)
            return;
        object val = Items[e.Index];
        Rectangle rect = e.Bounds;
        if (editor.paintValueSupported)
        {
            Pen pen = new Pen(ForeColor);
            try
            {
                Rectangle val_rect = e.Bounds;
                // DrawRectangle draws one pixel past the width and height, so the height is
                // reduced by one to keep the frame's bottom edge inside the row.
                val_rect.Height -= 1;
                if (editor.ShowPreviewOnly)
                {
                    val_rect.X += 2;
                    // In preview-only mode the box starts 2 pixels in and stops 3 pixels short of
                    // the right edge.
                    val_rect.Width -= 5;
                }
                else
                {
                    val_rect.Width = 20;
                    val_rect.X += 2;
                    // The text starts 22 pixels right: the 2-pixel offset plus the 20-pixel box.
                    rect.X += 22;
                    rect.Width -= 22;
                }
                editor.Editor.PaintValue(val, e.Graphics, val_rect);
                e.Graphics.DrawRectangle(pen, val_rect);
            }
            finally
            {
                pen.Dispose();
            }
        }
        // Text is skipped only when preview-only mode and painting support are both on.
        if (!editor.ShowPreviewOnly || !editor.paintValueSupported)
        {
            Brush brush = new SolidBrush(e.ForeColor);
            StringFormat format = new StringFormat();
            try
            {
                e.Graphics.DrawString(editor.GetValueAsText(val), Font, brush, rect, format);
            }
            finally
            {
                brush.Dispose();
                format.Dispose();
            }
        }
    }

    protected override void OnMeasureItem(MeasureItemEventArgs e)
    {
        e.ItemHeight += 1;
    }
}
