/*
 * Code-behind that only loads the bus enable, bitrate, parity and duplex controls.
 */
namespace JaldeMex.Omega.UI.Panels.Controllers
{
    using System.Windows.Controls;

    public partial class ControllerModbusSubView : UserControl
    {
        public ControllerModbusSubView()
        {
            this.InitializeComponent();
        }
    }
}
