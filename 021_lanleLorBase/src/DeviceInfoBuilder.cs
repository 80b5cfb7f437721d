/*
 * Builds a new DeviceInfo from a blueprint: it copies the scalar header fields and the Rules
 * reference, then Append fills in the Properties array.
 */
namespace lanleLor.Base
{
    public static class DeviceInfoBuilder
    {
        #region Public Methods

        public static DeviceInfo Build(DeviceInfo blueprint)
        {
            var deviceInfo = new DeviceInfo()
            {
                DeviceFirmwareVersion = blueprint.DeviceFirmwareVersion,
                DeviceHardwareVersion = blueprint.DeviceHardwareVersion,
                DeviceName = blueprint.DeviceName,
                DeviceType = blueprint.DeviceType,
                PropertiesAccess = blueprint.PropertiesAccess,
                Rules = blueprint.Rules,
                NumberOfInputChannels = blueprint.NumberOfInputChannels,
                NumberOfOutputChannels = blueprint.NumberOfOutputChannels
            };
            // The new object starts with null Properties, so Append first sets an empty array and
            // then adds each blueprint property whose name is not yet present.
            deviceInfo.Append(blueprint);
            return deviceInfo;
        }
        #endregion Public Methods
    }
}
