/*
 * A list box that prefixes each item with its zero-based index and fills rows whose text contains
 * "[Error]" with light coral. The default constructor installs its own painter, and the other lets
 * the caller supply one while keeping the fixed 15-pixel row height. The handlers only run when
 * DrawMode is set to an owner-draw mode, which is left to whoever creates the control.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BOSConfig.Editors.Common.Config.Controls
{
    public class IndexedListBox : ListBox
    {
        public IndexedListBox()
        {
            DrawItem += new DrawItemEventHandler(DrawItemHandler);
            MeasureItem += MeasureItemHandler;
        }
            
        public IndexedListBox(DrawItemEventHandler customDrawItemHandler)
        {
            DrawItem += customDrawItemHandler;
            MeasureItem += MeasureItemHandler;
        }
        
        protected override bool IsInputKey(Keys key)
        {
            // Treating Return as an input key sends Enter to this control's key events instead of
            // letting the form handle it.
            if (key == Keys.Return) return true;
            
            return base.IsInputKey(key);
        }

        private static void MeasureItemHandler(object sender, MeasureItemEventArgs e)
        {
            // MeasureItem is only raised in OwnerDrawVariable mode; there it gives every row 15
            // pixels.
            e.ItemHeight = 15;
        }

        private void DrawItemHandler(object sender, DrawItemEventArgs e)
        {
            if (Items.Count == 0) return;
    
            if (e.Index < 0 || e.Index >= Items.Count) return;

            ListBox listBox = (ListBox) sender;
            // For index 3 holding "Load failed [Error]", the row text becomes "3: Load failed
            // [Error]".
            string item = e.Index + ": " + listBox.Items[e.Index];
            
            Rectangle rect = new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height);

            Color backgroundColor;
            Color foregroundColor;
            // Selection takes priority over the error colour, so a selected error row is drawn
            // like any other selected row, with white text.
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                backgroundColor = e.BackColor;
                foregroundColor = Color.White;
            }
            else if (item.Contains("[Error]"))
            {
                backgroundColor = Color.LightCoral;
                foregroundColor = Color.Black;
            }
            else
            {
                backgroundColor = e.BackColor;
                foregroundColor = e.ForeColor;
            }
            
            using (SolidBrush brush = new SolidBrush(backgroundColor))
            {
                e.Graphics.FillRectangle(brush, rect);
            }
            
            // The text is centred vertically within the 15-pixel row.
            TextRenderer.DrawText(e.Graphics, item, e.Font, rect, foregroundColor, TextFormatFlags.VerticalCenter);
            
            // The focus rectangle is drawn last so it stays on top of the fill and text.
            e.DrawFocusRectangle();
        }
        
        private void InitializeComponent()
        {
            SuspendLayout();
            Size = new Size(120, 95);
            ResumeLayout(false);
        }
    }
}
