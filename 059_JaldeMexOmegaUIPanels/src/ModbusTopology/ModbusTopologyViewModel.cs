/*
 * Builds a fixed list of view models, one for each Modbus bus device of an installation, in the
 * order GetBusDevices returns them.
 */
using System.Collections.Generic;
using System.Linq;
using Welsaria.Omega.Core.Design;
using Welsaria.Omega.Core.Library.Catalog;
using Welsaria.Omega.Core.Library.Products;
using Welsaria.Omega.Core.Model;
using JaldeMex.Omega.Common.Toolkit;

namespace JaldeMex.Omega.UI.Panels.ModbusTopology
{
  public class ModbusTopologyViewModel : NotifyPropertyChangedBase
  {
    public IReadOnlyCollection<ModbusDeviceViewModel> Devices { get; }

    public ModbusTopologyViewModel(Installation installation)
    {
      // The list is read once here, so devices added to the installation later do not appear in
      // it.
      this.Devices = installation
        .GetBusDevices(BusType.Modbus)
        .Select(
          busDevice =>
          {
            return new ModbusDeviceViewModel(
              busDevice);
          }
          )
      .ToList();
    }
  }
}
