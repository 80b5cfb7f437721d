/*
 * Hosts the Modbus device list, giving the view a ModbusTopologyViewModel built from the
 * installation it is created with.
 */
using System.Windows.Controls;
using Welsaria.Omega.Core.Library.Products;

namespace JaldeMex.Omega.UI.Panels.ModbusTopology
{
  /// <summary>
  /// Interaction logic for ModbusTopologyView.xaml
  /// </summary>
  public partial class ModbusTopologyView : UserControl
  {
    public ModbusTopologyView(Welsaria.Omega.Core.Model.Installation installation)
    {
      InitializeComponent();
      this.DataContext = new ModbusTopologyViewModel(installation);
    }
  }

}
