using System.Drawing;
using System.Windows.Forms;

namespace BOSConfig.Helpers
{
    /// <summary>The program's small dialogs: a body above OK and Cancel buttons; OK runs Accept, which may refuse to close.</summary>
    public class DialogForm : Form
    {
        protected readonly Panel Body = new Panel { Dock = DockStyle.Fill, Padding = new Padding(8) };
        protected readonly Button OkButton = new Button { Text = "OK", Width = 80 };
        protected readonly Button CancelButtonControl = new Button { Text = "Cancel", Width = 80, DialogResult = DialogResult.Cancel };

        public DialogForm()
        {
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36, Padding = new Padding(4) };
            buttons.Controls.Add(CancelButtonControl);
            buttons.Controls.Add(OkButton);
            Controls.Add(Body);
            Controls.Add(buttons);
            AcceptButton = OkButton;
            CancelButton = CancelButtonControl;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(420, 200);
            OkButton.Click += (s, e) =>
            {
                if (!Accept()) return;
                DialogResult = DialogResult.OK;
                Close();
            };
        }

        /// <summary>Takes what was entered; false keeps the dialog open.</summary>
        protected virtual bool Accept() => true;

        /// <summary>Adds a labelled control as a row of the body.</summary>
        protected T AddRow<T>(string label, T control) where T : Control
        {
            var row = new Panel { Dock = DockStyle.Top, Height = 26 };
            control.Dock = DockStyle.Fill;
            row.Controls.Add(control);
            row.Controls.Add(new Label { Text = label, Dock = DockStyle.Left, Width = 130, TextAlign = ContentAlignment.MiddleLeft });
            Body.Controls.Add(row);
            row.BringToFront();
            return control;
        }
    }
}
