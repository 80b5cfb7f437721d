/*
 * The mains-powered modules, push-button mechanisms, plugs and heating devices, and the wireless
 * four-button switch. Switching devices read their indicator setting, dimmers their levels per
 * channel, shutters their motor and drive times, motion switches their occupancy settings and
 * thermostats their set-point limits. Plugs, sockets and the LK switch have no parameters.
 */
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Omega.Zigbee.Devices;
using JaldeMex.Omega.Zigbee.ZigbeeHttp.Models;

namespace JaldeMex.Omega.Zigbee.UI.Devices.Views
{
    public abstract class SwitchModuleBaseViewModel : CommonDeviceViewModel
    {
        protected SwitchModuleBaseViewModel(GetDevicesDevice device) : base(device) { }

        protected override IEnumerable<ParameterGroup> CreateParameterGroups()
        {
            yield return new ParameterGroup(1, DeviceCluster.ManuSpecificSESwitch, DeviceManufacturer.JaldeMex, new DeviceAttributes.SwitchIndication());
        }
    }

    public abstract class DimmerModuleBaseViewModel : CommonDeviceViewModel
    {
        private readonly int _channels;

        protected DimmerModuleBaseViewModel(GetDevicesDevice device, int channels) : base(device)
        {
            _channels = channels;
        }

        protected override IEnumerable<ParameterGroup> CreateParameterGroups()
        {
            return Enumerable.Range(1, _channels).Select(ep => new ParameterGroup(ep, DeviceCluster.LevelCtrl, null,
                new DeviceAttributes.MinLevel(), new DeviceAttributes.MaxLevel(), new DeviceAttributes.OnLevel(),
                new DeviceAttributes.StartUpCurrentLevel(), new DeviceAttributes.OnOffTransitionTime()));
        }
    }

    public abstract class ShutterModuleBaseViewModel : CommonDeviceViewModel
    {
        protected ShutterModuleBaseViewModel(GetDevicesDevice device) : base(device) { }

        protected override IEnumerable<ParameterGroup> CreateParameterGroups()
        {
            yield return new ParameterGroup(1, DeviceCluster.ClosuresWindowCovering, null,
                new DeviceAttributes.MotorTypeChannel1(), new DeviceAttributes.CurtainStatusChannel1(),
                new DeviceAttributes.LiftDriveUpTime(), new DeviceAttributes.LiftDriveDownTime());
        }
    }

    public abstract class MotionSwitchBaseViewModel : CommonDeviceViewModel
    {
        protected MotionSwitchBaseViewModel(GetDevicesDevice device) : base(device) { }

        protected override IEnumerable<ParameterGroup> CreateParameterGroups()
        {
            yield return new ParameterGroup(1, DeviceCluster.MotionSensorSwitch, DeviceManufacturer.JaldeMex,
                new DeviceAttributes.OccupancyDfltOperationMode(), new DeviceAttributes.PirOToUDelay(),
                new DeviceAttributes.AmbienceLightThreshold(), new DeviceAttributes.OccupancyAction());
        }
    }

    public class MicroModuleSwitchViewModel : SwitchModuleBaseViewModel
    {
        public MicroModuleSwitchViewModel(GetDevicesDevice device) : base(device) { }
    }

    public class MicroModuleDimmerViewModel : DimmerModuleBaseViewModel
    {
        public MicroModuleDimmerViewModel(GetDevicesDevice device) : base(device, 1) { }
    }

    public class MicroModuleShutterViewModel : ShutterModuleBaseViewModel
    {
        public MicroModuleShutterViewModel(GetDevicesDevice device) : base(device) { }
    }

    public class Relay1GSwitchViewModel : SwitchModuleBaseViewModel
    {
        public Relay1GSwitchViewModel(GetDevicesDevice device) : base(device) { }
    }

    public class Relay2GSwitchViewModel : SwitchModuleBaseViewModel
    {
        public Relay2GSwitchViewModel(GetDevicesDevice device) : base(device) { }
    }

    public class OneToTen1GDimmerViewModel : DimmerModuleBaseViewModel
    {
        public OneToTen1GDimmerViewModel(GetDevicesDevice device) : base(device, 1) { }
    }

    public class OneToTen2GDimmerViewModel : DimmerModuleBaseViewModel
    {
        public OneToTen2GDimmerViewModel(GetDevicesDevice device) : base(device, 2) { }
    }

    public class Dali1GDimmerViewModel : DimmerModuleBaseViewModel
    {
        public Dali1GDimmerViewModel(GetDevicesDevice device) : base(device, 1) { }
    }

    public class Dali2GDimmerViewModel : DimmerModuleBaseViewModel
    {
        public Dali2GDimmerViewModel(GetDevicesDevice device) : base(device, 2) { }
    }

    public class RotaryDimmer1ChannelViewModel : DimmerModuleBaseViewModel
    {
        public RotaryDimmer1ChannelViewModel(GetDevicesDevice device) : base(device, 1) { }
    }

    public class OneGangDimmerViewModel : DimmerModuleBaseViewModel
    {
        public OneGangDimmerViewModel(GetDevicesDevice device) : base(device, 1) { }
    }

    public class OneGangShutterViewModel : ShutterModuleBaseViewModel
    {
        public OneGangShutterViewModel(GetDevicesDevice device) : base(device) { }
    }

    public class OneGangSwitchViewModel : SwitchModuleBaseViewModel
    {
        public OneGangSwitchViewModel(GetDevicesDevice device) : base(device) { }
    }

    public class MotionSensorDimmerViewModel : MotionSwitchBaseViewModel
    {
        public MotionSensorDimmerViewModel(GetDevicesDevice device) : base(device) { }
    }

    public class MotionSensorSwitchViewModel : MotionSwitchBaseViewModel
    {
        public MotionSensorSwitchViewModel(GetDevicesDevice device) : base(device) { }
    }

    public class SocketOutletViewModel : CommonDeviceViewModel
    {
        public SocketOutletViewModel(GetDevicesDevice device) : base(device) { }
    }

    public class SmartPlugViewModel : CommonDeviceViewModel
    {
        public SmartPlugViewModel(GetDevicesDevice device) : base(device) { }
    }

    public class SmartPlugWiserViewModel : CommonDeviceViewModel
    {
        public SmartPlugWiserViewModel(GetDevicesDevice device) : base(device) { }
    }

    public class LKSwitchViewModel : CommonDeviceViewModel
    {
        public LKSwitchViewModel(GetDevicesDevice device) : base(device) { }
    }

    /// <summary>
    /// Battery-powered switch whose four buttons work as one rocker, two rockers or four buttons;
    /// each button sends its switch action or its up/down scene.
    /// </summary>
    public class WirelessFourButtonSwitchViewModel : BatteryPoweredDeviceViewModel
    {
        public WirelessFourButtonSwitchViewModel(GetDevicesDevice device) : base(device) { }

        protected override IEnumerable<ParameterGroup> CreateParameterGroups()
        {
            yield return new ParameterGroup(null, DeviceCluster.ManuSpecificSESwitch, DeviceManufacturer.JaldeMex,
                new DeviceAttributes.SwitchMode(), new DeviceAttributes.SwitchAction(),
                new DeviceAttributes.UpScene(), new DeviceAttributes.DownScene());
        }
    }

    public abstract class ThermostatBaseViewModel : BatteryPoweredDeviceViewModel
    {
        protected ThermostatBaseViewModel(GetDevicesDevice device) : base(device) { }

        protected override IEnumerable<ParameterGroup> CreateParameterGroups()
        {
            yield return new ParameterGroup(1, DeviceCluster.HvacThermostat, null,
                new DeviceAttributes.MinHeatSetpointLimit(), new DeviceAttributes.MaxHeatSetpointLimit());
        }
    }

    public class RadiatorThermostatViewModel : ThermostatBaseViewModel
    {
        public RadiatorThermostatViewModel(GetDevicesDevice device) : base(device) { }
    }

    public class ThermostatViewModel : ThermostatBaseViewModel
    {
        public ThermostatViewModel(GetDevicesDevice device) : base(device) { }
    }
}
