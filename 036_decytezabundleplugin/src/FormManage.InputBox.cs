/*
 * Shows a small modal prompt with a caption, a description label and one text field, and hands the
 * typed text back through Value. OK and Cancel carry DialogResult values and are set as the accept
 * and cancel buttons, so when the box is opened with ShowDialog, Enter or Escape closes it with
 * that result.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace de.cyteza.bundle_plugin
{
    public class InputBox : Form
    {
        private System.ComponentModel.IContainer components;
        private TextBox textBox;
        private Button cancel_btn;
        private Button ok_btn;
        private Label beschreibung;
        public string Value { 
            get { return textBox.Text; }
            set { textBox.Text = value; }
        }

        /// <summary>
        /// The caption and description are set after InitializeComponent, so they replace the
        /// designer's placeholder texts. The default value leaves the text field empty.
        /// </summary>
        public InputBox(string head, string text, string value="")
        {
            InitializeComponent();
            Text = head;
            beschreibung.Text = text;
            textBox.Text = value;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBox = new System.Windows.Forms.TextBox();
            this.cancel_btn = new System.Windows.Forms.Button();
            this.ok_btn = new System.Windows.Forms.Button();
            this.beschreibung = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // textBox
            // 
            this.textBox.Location = new System.Drawing.Point(12, 36);
            this.textBox.Name = "textBox";
            this.textBox.Size = new System.Drawing.Size(324, 20);
            this.textBox.TabIndex = 0;
            this.textBox.WordWrap = false;
            // 
            // cancel_btn
            // 
            this.cancel_btn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancel_btn.Location = new System.Drawing.Point(261, 62);
            this.cancel_btn.Name = "cancel_btn";
            this.cancel_btn.Size = new System.Drawing.Size(75, 23);
            this.cancel_btn.TabIndex = 1;
            this.cancel_btn.Text = "Cancel";
            this.cancel_btn.UseVisualStyleBackColor = true;
            // 
            // ok_btn
            // 
            this.ok_btn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ok_btn.Location = new System.Drawing.Point(180, 61);
            this.ok_btn.Name = "ok_btn";
            this.ok_btn.Size = new System.Drawing.Size(75, 23);
            this.ok_btn.TabIndex = 2;
            this.ok_btn.Text = "OK";
            this.ok_btn.UseVisualStyleBackColor = true;
            // 
            // beschreibung
            // 
            this.beschreibung.AutoSize = true;
            this.beschreibung.Location = new System.Drawing.Point(13, 13);
            this.beschreibung.Name = "beschreibung";
            this.beschreibung.Size = new System.Drawing.Size(72, 13);
            this.beschreibung.TabIndex = 3;
            this.beschreibung.Text = "Beschreibung";
            // 
            // InputBox
            // 
            this.AcceptButton = this.ok_btn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancel_btn;
            this.ClientSize = new System.Drawing.Size(348, 96);
            this.Controls.Add(this.beschreibung);
            this.Controls.Add(this.ok_btn);
            this.Controls.Add(this.cancel_btn);
            this.Controls.Add(this.textBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InputBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Header";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
