/*
 * The view model of one device in the Zigbee device list, made from the gateway's device record.
 * It shows the record (addresses, name, location, model), follows what the gateway pushes (link
 * quality, last message time, firmware upgrade progress, attributes) and reads the device's
 * parameters. Each device kind derives from it and names the parameters it has; a kind that names
 * none has no parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Infrastructure;
using JaldeMex.Omega.Zigbee.Devices;
using JaldeMex.Omega.Zigbee.Helpers;
using JaldeMex.Omega.Zigbee.UI.Models;
using JaldeMex.Omega.Zigbee.ZigbeeHttp.Models;
using JaldeMex.Omega.Zigbee.ZigbeeWebSockets;

namespace JaldeMex.Omega.Zigbee.UI.Devices.Views
{
    public abstract class CommonDeviceViewModel : NotifyPropertyChangedBase
    {
        /// <summary>
        /// State of a device the gateway lists without a model: it has not finished joining yet.
        /// </summary>
        public const string StateUnconfigured = "Unconfigured";
        public const string StateConfigured = "Configured";

        private string _name;
        private string _location;
        private string _state;
        private bool? _leaving;
        private int? _linkQuality;
        private DateTime? _updateTime;
        private bool _firmwareUpgradePending;
        private int _firmwareUpgradeProgress;

        protected CommonDeviceViewModel(GetDevicesDevice device)
        {
            Update(device);
        }

        /// <summary>
        /// The gateway's record the view model was last updated from.
        /// </summary>
        public GetDevicesDevice Device { get; private set; }

        public string IeeeAddress => Device.IeeeAddress;

        public int NetworkAddress => Device.NetworkAddress;

        public string Model => Device.Model;

        /// <summary>
        /// Display name of the model ("unknown" for a model the table does not list).
        /// </summary>
        public string ModelName => Hybrid.HybridModelToHybridName(Device.Model);

        public string Manufacturer => Device.Manufacturer;

        public string FirmwareVersion => Device.FirmwareVersion;

        public string Mapping => Device.Mapping;

        public string Name { get => _name; set => RaiseAndSetIfChanged(ref _name, value); }

        public string Location { get => _location; set => RaiseAndSetIfChanged(ref _location, value); }

        public string State { get => _state; set => RaiseAndSetIfChanged(ref _state, value); }

        public bool? Leaving { get => _leaving; set => RaiseAndSetIfChanged(ref _leaving, value); }

        public int? LinkQuality { get => _linkQuality; set => RaiseAndSetIfChanged(ref _linkQuality, value); }

        /// <summary>
        /// Local time of the last message from the device (or of the gateway's last record).
        /// </summary>
        public DateTime? UpdateTime { get => _updateTime; set => RaiseAndSetIfChanged(ref _updateTime, value); }

        public bool FirmwareUpgradePending { get => _firmwareUpgradePending; set => RaiseAndSetIfChanged(ref _firmwareUpgradePending, value); }

        public int FirmwareUpgradeProgress { get => _firmwareUpgradeProgress; set => RaiseAndSetIfChanged(ref _firmwareUpgradeProgress, value); }

        public DeviceAttributesModel Attributes { get; } = new DeviceAttributesModel();

        public bool HasParameters => CreateParameterGroups().Any(g => g.Attributes.Length > 0);

        /// <summary>
        /// Takes a newer record of the same device from the gateway.
        /// </summary>
        public virtual void Update(GetDevicesDevice device)
        {
            Device = device;
            Name = device.Name;
            Location = device.Location;
            Leaving = device.Leave != 0;
            State = string.IsNullOrEmpty(device.Model) ? StateUnconfigured : StateConfigured;
            if (device.LinkQuality != 0 || LinkQuality == null)
                LinkQuality = device.LinkQuality;
            if (device.UpdateTime > 0)
                UpdateTime = DateTimeOffset.FromUnixTimeSeconds(device.UpdateTime).LocalDateTime;
            Attributes.UpdateFromJson(device.Attributes);
            OnPropertyChanged(nameof(Model));
            OnPropertyChanged(nameof(ModelName));
        }

        /// <summary>
        /// Takes over what the list learnt about the device while another view model stood for it
        /// (the placeholder of an announced device): its link quality, last message time and
        /// firmware upgrade state.
        /// </summary>
        public virtual void Update(CommonDeviceViewModel previous)
        {
            LinkQuality = previous.LinkQuality ?? LinkQuality;
            if (previous.UpdateTime > UpdateTime || UpdateTime == null)
                UpdateTime = previous.UpdateTime;
            FirmwareUpgradePending = previous.FirmwareUpgradePending;
            FirmwareUpgradeProgress = previous.FirmwareUpgradeProgress;
        }

        /// <summary>
        /// Reads the device's parameters over the gateway's live connection, one request per group,
        /// and gives each as its name and value text.
        /// </summary>
        public async Task<List<DeviceParameter>> GetParams()
        {
            var client = DIHelper.GetRequiredService<IZigbeeWebSocketsClient>() as IZigbeeWebSocketsClient;
            var result = new List<DeviceParameter>();

            foreach (var group in CreateParameterGroups())
            {
                using var source = new CancellationTokenSource();
                var attributes = group.Attributes.ToList();
                await client.GetNamedAttributesAsync(IeeeAddress, group.Endpoint, attributes, group.Cluster, group.Manufacturer, source.Token);
                result.AddRange(attributes.Select(a => new DeviceParameter(a.GetName(), a.ToString())));
            }

            return result;
        }

        /// <summary>
        /// The device kind's parameters, grouped by the endpoint, cluster and manufacturer they are
        /// read from; fresh attribute objects on every call.
        /// </summary>
        protected virtual IEnumerable<ParameterGroup> CreateParameterGroups()
        {
            return Enumerable.Empty<ParameterGroup>();
        }

        protected class ParameterGroup
        {
            public ParameterGroup(int? endpoint, DeviceCluster? cluster, DeviceManufacturer? manufacturer, params DeviceAttributeBase[] attributes)
            {
                Endpoint = endpoint;
                Cluster = cluster;
                Manufacturer = manufacturer;
                Attributes = attributes;
            }

            public int? Endpoint { get; }
            public DeviceCluster? Cluster { get; }
            public DeviceManufacturer? Manufacturer { get; }
            public DeviceAttributeBase[] Attributes { get; }
        }
    }

    /// <summary>
    /// A device that runs on a battery and sleeps between messages: it reports its battery level,
    /// and it must be woken before its parameters can be read.
    /// </summary>
    public abstract class BatteryPoweredDeviceViewModel : CommonDeviceViewModel
    {
        private int? _batteryLevel;

        protected BatteryPoweredDeviceViewModel(GetDevicesDevice device) : base(device)
        {
        }

        public int? BatteryLevel { get => _batteryLevel; set => RaiseAndSetIfChanged(ref _batteryLevel, value); }

        public override void Update(CommonDeviceViewModel previous)
        {
            base.Update(previous);
            if (previous is BatteryPoweredDeviceViewModel battery && battery.BatteryLevel != null)
                BatteryLevel = battery.BatteryLevel;
        }
    }

    /// <summary>
    /// Placeholder of a device that has just announced itself: only its addresses are known until
    /// the gateway lists it.
    /// </summary>
    public class AnnouncedDeviceViewModel : CommonDeviceViewModel
    {
        public AnnouncedDeviceViewModel(GetDevicesDevice device) : base(device)
        {
            UpdateTime = DateTime.Now;
        }
    }

    /// <summary>
    /// A device of a model the list has no view model for.
    /// </summary>
    public class UnknownDeviceViewModel : CommonDeviceViewModel
    {
        public UnknownDeviceViewModel(GetDevicesDevice device) : base(device)
        {
        }
    }
}
