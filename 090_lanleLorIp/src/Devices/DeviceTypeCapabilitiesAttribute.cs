using System;

namespace lanleLor.Ip.Devices
{
    /// <summary>What a device type supports, put on its DeviceType value.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class DeviceTypeCapabilitiesAttribute : Attribute
    {
        public DeviceTypeCapabilitiesAttribute(bool canBeUpdated, bool hasWebSite, bool canBeAssignedToUnicastGroup, bool canBeReset, bool canBlinkLed)
        {
            CanBeUpdated = canBeUpdated;
            HasWebSite = hasWebSite;
            CanBeAssignedToUnicastGroup = canBeAssignedToUnicastGroup;
            CanBeReset = canBeReset;
            CanBlinkLed = canBlinkLed;
        }

        public bool CanBeUpdated { get; }
        public bool HasWebSite { get; }
        public bool CanBeAssignedToUnicastGroup { get; }
        public bool CanBeReset { get; }
        public bool CanBlinkLed { get; }
    }
}
