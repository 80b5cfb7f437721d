/*
 * A button that paints itself in one of two looks: by default a combo-box drop-down arrow that
 * shows as pressed while the left mouse button is held, or, when IsDialog is set, the normal
 * button face with three small dots centred near the bottom. Left-button down and up set and clear
 * a shared pressed flag and repaint, and OnPaint reads that flag together with IsDialog and
 * Enabled.
 */
using System.Windows.Forms;
using System.Drawing;

namespace BOSConfig.Editors.Common.Config.Controls;

internal class EditorButton : Button
{
    private bool dialog;
    /// <summary>
    /// Only left-button down and up change this flag, and only the combo-arrow look reads it.
    /// </summary>
    private bool pushed;

    public EditorButton()
    {
        SetStyle(ControlStyles.Selectable, true);
        BackColor = SystemColors.Control;
        ForeColor = SystemColors.ControlText;
        TabStop = false;
        IsDefault = false;
        dialog = false;
        Cursor = Cursors.Default;
    }

    public bool IsDialog
    {
        get
        {
            return dialog;
        }

        set
        {
            dialog = value;
            // Repaints at once so the change of look shows without waiting for another paint.
            Invalidate();
        }
    }

    protected override void OnMouseDown(MouseEventArgs arg)
    {
        base.OnMouseDown(arg);
        if (arg.Button == MouseButtons.Left)
        {
            pushed = true;
            Invalidate();
        }
    }

    protected override void OnMouseUp(MouseEventArgs arg)
    {
        base.OnMouseUp(arg);
        if (arg.Button == MouseButtons.Left)
        {
            pushed = false;
            Invalidate();
        }
    }

    protected override void OnPaint(PaintEventArgs pe)
    {
        Graphics  g = pe.Graphics;
        Rectangle rect = ClientRectangle;
        if (dialog)
        {
            base.OnPaint(pe);
            // The three 2-pixel dots sit at x, x+4 and x+8, so they span 10 pixels centred on the
            // middle; for a width of 20 the dots start at 5, 9 and 13.
            int x = (rect.X + rect.Width / 2) - 5;
            int y = rect.Bottom - 5;
            Brush brush = new SolidBrush(Enabled ? SystemColors.ControlText : SystemColors.GrayText);
            g.FillRectangle(brush, x, y, 2, 2);
            g.FillRectangle(brush, x + 4, y, 2, 2);
            g.FillRectangle(brush, x + 8, y, 2, 2);
            brush.Dispose();
        }
        else
        {
            // Disabled takes priority over pushed, so a disabled button never paints as pressed.
            ControlPaint.DrawComboButton(g, ClientRectangle, (!Enabled ? ButtonState.Inactive : (pushed ? ButtonState.Pushed : ButtonState.Normal)));
        }
    }
}
