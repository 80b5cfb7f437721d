/*
 * The wall switches, dimmers, blinds and battery-powered "freelocate" keypads of the AvatarOn
 * range. Their indicator settings are read from the range's own cluster; dimmers add their level
 * settings and blinds their drive times, one group per channel (endpoint).
 */
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Omega.Zigbee.Devices;
using JaldeMex.Omega.Zigbee.ZigbeeHttp.Models;

namespace JaldeMex.Omega.Zigbee.UI.Devices.Views
{
    public abstract class AvatarOnSwitchBaseViewModel : CommonDeviceViewModel
    {
        protected AvatarOnSwitchBaseViewModel(GetDevicesDevice device, int channels) : base(device)
        {
            Channels = channels;
        }

        public int Channels { get; }

        protected override IEnumerable<ParameterGroup> CreateParameterGroups()
        {
            yield return new ParameterGroup(1, DeviceCluster.ManuSpecificSEAvatar, DeviceManufacturer.JaldeMex,
                new DeviceAttributes.IndicatorLevel(), new DeviceAttributes.IndicatorColor(), new DeviceAttributes.SwitchIndicationAvatar());
        }
    }

    public class AvatarOn1GSwitchViewModel : AvatarOnSwitchBaseViewModel
    {
        public AvatarOn1GSwitchViewModel(GetDevicesDevice device) : base(device, 1) { }
    }

    public class AvatarOn2GSwitchViewModel : AvatarOnSwitchBaseViewModel
    {
        public AvatarOn2GSwitchViewModel(GetDevicesDevice device) : base(device, 2) { }
    }

    public class AvatarOn3GSwitchViewModel : AvatarOnSwitchBaseViewModel
    {
        public AvatarOn3GSwitchViewModel(GetDevicesDevice device) : base(device, 3) { }
    }

    public class AvatarOn1SwitchViewModel : AvatarOnSwitchBaseViewModel
    {
        public AvatarOn1SwitchViewModel(GetDevicesDevice device) : base(device, 1) { }
    }

    public class AvatarOn2SwitchesViewModel : AvatarOnSwitchBaseViewModel
    {
        public AvatarOn2SwitchesViewModel(GetDevicesDevice device) : base(device, 2) { }
    }

    public class AvatarOn3SwitchesViewModel : AvatarOnSwitchBaseViewModel
    {
        public AvatarOn3SwitchesViewModel(GetDevicesDevice device) : base(device, 3) { }
    }

    public abstract class AvatarOnDimmerBaseViewModel : AvatarOnSwitchBaseViewModel
    {
        protected AvatarOnDimmerBaseViewModel(GetDevicesDevice device, int channels) : base(device, channels) { }

        protected override IEnumerable<ParameterGroup> CreateParameterGroups()
        {
            return base.CreateParameterGroups().Concat(Enumerable.Range(1, Channels).Select(ep =>
                new ParameterGroup(ep, DeviceCluster.LevelCtrl, null,
                    new DeviceAttributes.MinLevel(), new DeviceAttributes.MaxLevel(), new DeviceAttributes.OnLevel(),
                    new DeviceAttributes.StartUpCurrentLevel(), new DeviceAttributes.OnOffTransitionTime(), new DeviceAttributes.ControlMode())));
        }
    }

    public class AvatarOn1GDimmerViewModel : AvatarOnDimmerBaseViewModel
    {
        public AvatarOn1GDimmerViewModel(GetDevicesDevice device) : base(device, 1) { }
    }

    public class AvatarOn2GDimmerViewModel : AvatarOnDimmerBaseViewModel
    {
        public AvatarOn2GDimmerViewModel(GetDevicesDevice device) : base(device, 2) { }
    }

    public abstract class AvatarOnBlindBaseViewModel : AvatarOnSwitchBaseViewModel
    {
        protected AvatarOnBlindBaseViewModel(GetDevicesDevice device, int channels) : base(device, channels) { }

        protected override IEnumerable<ParameterGroup> CreateParameterGroups()
        {
            var groups = base.CreateParameterGroups().ToList();
            groups.Add(new ParameterGroup(1, DeviceCluster.ClosuresWindowCovering, null,
                new DeviceAttributes.MotorTypeChannel1(), new DeviceAttributes.CurtainStatusChannel1(),
                new DeviceAttributes.LiftDriveUpTime(), new DeviceAttributes.LiftDriveDownTime(), new DeviceAttributes.TiltOpenCloseAndStepTime()));
            if (Channels > 1)
                groups.Add(new ParameterGroup(2, DeviceCluster.ClosuresWindowCovering, null,
                    new DeviceAttributes.MotorTypeChannel2(), new DeviceAttributes.CurtainStatusChannel2(),
                    new DeviceAttributes.LiftDriveUpTime(), new DeviceAttributes.LiftDriveDownTime(), new DeviceAttributes.TiltOpenCloseAndStepTime()));
            return groups;
        }
    }

    public class AvatarOn1GBlindViewModel : AvatarOnBlindBaseViewModel
    {
        public AvatarOn1GBlindViewModel(GetDevicesDevice device) : base(device, 1) { }
    }

    public class AvatarOn2GBlindViewModel : AvatarOnBlindBaseViewModel
    {
        public AvatarOn2GBlindViewModel(GetDevicesDevice device) : base(device, 2) { }
    }

    /// <summary>
    /// Battery-powered keypad that can be placed anywhere: each key has a configuration and a scene.
    /// </summary>
    public abstract class AvatarOnFreelocateBaseViewModel : BatteryPoweredDeviceViewModel
    {
        private readonly int _keys;

        protected AvatarOnFreelocateBaseViewModel(GetDevicesDevice device, int keys) : base(device)
        {
            _keys = keys;
        }

        protected override IEnumerable<ParameterGroup> CreateParameterGroups()
        {
            var attributes = new List<DeviceAttributeBase> { new DeviceAttributes.KeyConfig1(), new DeviceAttributes.KeyScene1(), new DeviceAttributes.KeyConfig2(), new DeviceAttributes.KeyScene2() };
            if (_keys > 2)
                attributes.AddRange(new DeviceAttributeBase[] { new DeviceAttributes.KeyConfig3(), new DeviceAttributes.KeyScene3(), new DeviceAttributes.KeyConfig4(), new DeviceAttributes.KeyScene4() });
            yield return new ParameterGroup(1, DeviceCluster.ManuSpecificSEAvatar, DeviceManufacturer.JaldeMex, attributes.ToArray());
        }
    }

    public class AvatarOn2KFreelocateViewModel : AvatarOnFreelocateBaseViewModel
    {
        public AvatarOn2KFreelocateViewModel(GetDevicesDevice device) : base(device, 2) { }
    }

    public class AvatarOn4KFreelocateViewModel : AvatarOnFreelocateBaseViewModel
    {
        public AvatarOn4KFreelocateViewModel(GetDevicesDevice device) : base(device, 4) { }
    }
}
