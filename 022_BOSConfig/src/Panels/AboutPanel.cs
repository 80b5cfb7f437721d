using System.Drawing;
using System.Windows.Forms;
using BOSConfig.Helpers;
using UICommon.Common;
using UICommon.Panels;

namespace BOSConfig.Panels
{
    /// <summary>The program's name, version and copyright in the connection screen.</summary>
    public class AboutPanel : UserControl, IConnectionPanelForm
    {
        private ProfilePanel mProfilePanel;

        public AboutPanel(MainForm mainForm)
        {
            Dock = DockStyle.Fill;
            BackColor = Color.White;
            var close = new Button { Text = "Close", Dock = DockStyle.Bottom, Height = 32 };
            close.Click += (s, e) => mProfilePanel?.ClosePanel(this, false);
            Controls.Add(new Label
            {
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                Font = new Font(Font.FontFamily, 12),
                Text = AssemblyInfo.GetAssemblyTitle() + "\nVersion " + typeof(AboutPanel).Assembly.GetName().Version,
            });
            Controls.Add(close);
        }

        public void ShowPanel(ProfilePanel host) => mProfilePanel = host;
    }
}
