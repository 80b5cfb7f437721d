/*
 * What the parameters dialog shows: the parameters read from one device.
 */
using System.Collections.Generic;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Zigbee.UI.Models;

namespace JaldeMex.Omega.Zigbee.UI.Dialogs
{
    public class DeviceParametersViewModel : NotifyPropertyChangedBase
    {
        private List<DeviceParameter> _content;

        public List<DeviceParameter> Content { get => _content; set => RaiseAndSetIfChanged(ref _content, value); }
    }
}
