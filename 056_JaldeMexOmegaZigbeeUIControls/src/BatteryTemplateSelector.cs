/*
 * Picks a data template per item, splitting battery-powered device view models from all other
 * devices.
 */
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Omega.Zigbee.UI.Devices.Views;

namespace JaldeMex.Omega.Zigbee.UI.Controls
{
  public class BatteryTemplateSelector : DataTemplateSelector
  {
    public DataTemplate BatteryTemplate { get; set; }
    public DataTemplate NoBatteryTemplate { get; set; }

    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
      // Null and any non-battery item fall to NoBatteryTemplate.
      return item is BatteryPoweredDeviceViewModel ? BatteryTemplate : NoBatteryTemplate;
    }
  }
}
