using System.Windows.Forms;

namespace DimmerLoadTester
{
    /// <summary>
    /// Shows the program's name and version.
    /// </summary>
    public class AboutWindow : Form
    {
        public AboutWindow()
        {
            Text = "About";
            Width = 300;
            Height = 120;
            Controls.Add(new Label { Dock = DockStyle.Fill, Text = Application.ProductName + " " + Application.ProductVersion });
        }
    }
}
