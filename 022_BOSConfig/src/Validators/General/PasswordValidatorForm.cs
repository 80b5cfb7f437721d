/*
 * A fixed dialog with a masked text box for confirming a password; clicking OK stores the typed
 * text in the public Password field, sets DialogResult to OK and closes.
 */
namespace BOSConfig.Validators.General {
    public class PasswordValidatorForm : Form {
        public string Password;
        private System.ComponentModel.IContainer components;
        private TextBox textBoxPassConfirm;
        private Label   label1;
        private Button  button1;

        public PasswordValidatorForm() {
            InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e) {
            // Only this handler assigns Password, so it stays null when the dialog is closed any
            // other way.
            Password = textBoxPassConfirm.Text;
            DialogResult = DialogResult.OK;
            Close();
        }

        protected override void Dispose(bool disposing) {
            if(disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            textBoxPassConfirm = new TextBox();
            label1 = new Label();
            button1 = new Button();
            SuspendLayout();
            // 
            // textBoxPassConfirm
            // 
            textBoxPassConfirm.Location = new Point(15, 25);
            textBoxPassConfirm.Name = "textBoxPassConfirm";
            textBoxPassConfirm.PasswordChar = '*';
            textBoxPassConfirm.Size = new Size(202, 20);
            textBoxPassConfirm.TabIndex = 0;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(12, 9);
            label1.Name = "label1";
            label1.Size = new Size(94, 13);
            label1.TabIndex = 1;
            label1.Text = "Confirm Password:";
            // 
            // button1
            // 
            button1.Location = new Point(142, 51);
            button1.Name = "button1";
            button1.Size = new Size(75, 23);
            button1.TabIndex = 2;
            button1.Text = "OK";
            button1.UseVisualStyleBackColor = true;
            button1.Click += button1_Click;
            // 
            // PasswordValidatorForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(235, 90);
            Controls.Add(button1);
            Controls.Add(textBoxPassConfirm);
            Controls.Add(label1);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "PasswordValidatorForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Password";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
