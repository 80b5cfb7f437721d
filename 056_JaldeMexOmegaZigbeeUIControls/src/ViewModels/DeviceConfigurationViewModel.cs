/*
 * Edits the name and location of one device and writes them to the gateway; the listed device
 * takes them once the gateway has accepted them.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Infrastructure;
using JaldeMex.Omega.Zigbee.UI.Devices.Views;
using JaldeMex.Omega.Zigbee.UI.Resources;
using JaldeMex.Omega.Zigbee.ZigbeeHttp;

namespace JaldeMex.Omega.Zigbee.UI.ViewModels
{
    public class DeviceConfigurationViewModel : NotifyPropertyChangedBase
    {
        private readonly CommonDeviceViewModel _device;
        private readonly IZigbeeHttpClient _httpClient;
        private string _name;
        private string _location;

        public DeviceConfigurationViewModel(CommonDeviceViewModel device, IZigbeeHttpClient httpClient)
        {
            _device = device;
            _httpClient = httpClient;
            _name = device.Name;
            _location = device.Location;
            ApplyCommand = new CommandHandler(async o => await ApplyAsync(), o => !string.IsNullOrWhiteSpace(Name));
        }

        public CommonDeviceViewModel Device => _device;

        public string Name { get => _name; set => RaiseAndSetIfChanged(ref _name, value); }

        public string Location { get => _location; set => RaiseAndSetIfChanged(ref _location, value); }

        public ICommand ApplyCommand { get; }

        /// <summary>
        /// Sends the name and location with the device's current mapping; a refused or failed
        /// request leaves the device as it was and is shown in a dialog.
        /// </summary>
        public async Task ApplyAsync()
        {
            try
            {
                using var source = new CancellationTokenSource(10000);
                await _httpClient.DeviceUpdateAsync(_device.IeeeAddress, Name, Location, _device.Mapping, source.Token);
                _device.Name = Name;
                _device.Location = Location;
            }
            catch (Exception ex)
            {
                var (message, tips) = new HttpExceptionHelper().ExceptionToStringAndTips(ex);
                (DIHelper.GetRequiredService<IDialogService>() as IDialogService)?.ShowDialog(
                    message, true, Resources_Hybrid.titleError, DialogServiceButtons.OK, DialogServiceIcon.Error, "", "", tips);
            }
        }
    }
}
