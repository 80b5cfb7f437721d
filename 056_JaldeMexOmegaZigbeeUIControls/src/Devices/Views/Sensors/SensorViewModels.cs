/*
 * The battery-powered sensors: window/door contact, water leakage, motion, temperature/humidity and
 * smoke alarm. Their readings come with each message (DeviceAttributesModel); the motion sensor also
 * has its sensitivity and detection time-out as parameters.
 */
using System.Collections.Generic;
using JaldeMex.Omega.Zigbee.Devices;
using JaldeMex.Omega.Zigbee.ZigbeeHttp.Models;

namespace JaldeMex.Omega.Zigbee.UI.Devices.Views.Sensors
{
    public class WindowDoorSensorViewModel : BatteryPoweredDeviceViewModel
    {
        public WindowDoorSensorViewModel(GetDevicesDevice device) : base(device) { }
    }

    public class WaterLeakageSensorViewModel : BatteryPoweredDeviceViewModel
    {
        public WaterLeakageSensorViewModel(GetDevicesDevice device) : base(device) { }
    }

    public class TemperatureHumiditySensorViewModel : BatteryPoweredDeviceViewModel
    {
        public TemperatureHumiditySensorViewModel(GetDevicesDevice device) : base(device) { }
    }

    public class SmokeAlarmViewModel : BatteryPoweredDeviceViewModel
    {
        public SmokeAlarmViewModel(GetDevicesDevice device) : base(device) { }
    }

    public class MotionSensorViewModel : BatteryPoweredDeviceViewModel
    {
        public MotionSensorViewModel(GetDevicesDevice device) : base(device) { }

        protected override IEnumerable<ParameterGroup> CreateParameterGroups()
        {
            yield return new ParameterGroup(1, DeviceCluster.SsIasZone, null,
                new DeviceAttributes.ZoneSensitivityLevel(), new DeviceAttributes.DetectionTimeout());
        }
    }
}
