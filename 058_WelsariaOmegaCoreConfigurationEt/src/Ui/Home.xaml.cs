/*
 * Add-in tab control whose text block shows a fixed two-line heading, then one status line picked
 * by the constructor flag.
 */
using System.Windows.Controls;

namespace Welsaria.Omega.Core.Configuration.Ets.App.Ui {
    public partial class Home: UserControl {
        public Home(bool restartEts){
            InitializeComponent();
            textBlock.Text = "Northwind Controls\n" +
                "jalneTix Remote control\n";
            // ConfigurationApp passes its static servers-started flag here; true means an earlier
            // instance already started the remote services, so a restart is requested.
            if(restartEts) {
                textBlock.Text += "The App was already started once. Restart ETS please.";
            }
            else {
                textBlock.Text += "Do not close";
            }
        }
    }
}
