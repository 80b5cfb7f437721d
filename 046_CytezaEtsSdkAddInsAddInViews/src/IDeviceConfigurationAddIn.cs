/*
 * Extends IEts4AddInV2 with a method that returns a WPF element for a given set of devices.
 */
using System.Collections.Generic;
using System.Windows;
using Cyteza.Ets.Sdk.Project;

namespace Cyteza.Ets.Sdk.AddIns.AddInViews
{
    [Properties.PublicAPI]
    public interface IDeviceConfigurationAddIn : IEts4AddInV2
    {
        FrameworkElement GetDcaUi(IEnumerable<Device> devices);
    }
}
