using System.Windows.Forms;

namespace quad_client_config_editor
{
    /// <summary>
    /// Main form: the categories of the quad client's config.xml on the left, their settings in the grid.
    /// </summary>
    public class Form1 : Form
    {
        internal static CConfig_xml config;
        internal static bool starter;

        private readonly CMyPropertyGrid grid = new CMyPropertyGrid { Dock = DockStyle.Fill };
        private readonly ListBox categories = new ListBox { Dock = DockStyle.Left, Width = 180 };

        public Form1()
        {
            Text = CTranslate.translate("#form.caption");
            Width = 800;
            Height = 500;
            grid.Initialize();
            grid.Localize();
            grid.PropertyButtonClicked += (s, e) => grid.HandleClick(e);

            categories.Items.AddRange(new object[] {
                CTranslate.translate("#grid.caption.homeserver"), CTranslate.translate("#grid.caption.lang"),
                CTranslate.translate("#grid.caption.displayProfile"), CTranslate.translate("#grid.caption.graphic"),
                CTranslate.translate("#grid.caption.system"), CTranslate.translate("#grid.caption.misc") });
            categories.SelectedIndexChanged += (s, e) => grid.DrawCat(categories.SelectedIndex);

            var showPassword = new CheckBox { Text = CTranslate.translate("#form.show_password"), AutoSize = true };
            showPassword.CheckedChanged += (s, e) =>
            {
                config.PlainTextPassword = showPassword.Checked;
                if (categories.SelectedIndex == 0) grid.TogglePasswordFieldMasked();
            };
            var save = new Button { Text = CTranslate.translate("#form.save"), Dock = DockStyle.Right };
            save.Click += (s, e) =>
            {
                try
                {
                    config.saveFile();
                }
                catch (System.Exception ex)
                {
                    MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            };
            var bottom = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            bottom.Controls.Add(showPassword);
            bottom.Controls.Add(save);

            Controls.Add(grid);
            Controls.Add(categories);
            Controls.Add(bottom);
            categories.SelectedIndex = 0;
        }
    }
}
