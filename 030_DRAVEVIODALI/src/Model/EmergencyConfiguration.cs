namespace DRAVEVIO.DALI.Model
{
    public enum EmergencyConfiguration
    {
        /// <summary>
        /// If for device there is no way to tell whether it is configured to be emergency device.
        /// </summary>
        Irrelevant,

        /// <summary>
        /// For device for which it was determined that device is configured to be emergency device.
        /// </summary>
        ConfiguredToBeEmergencyDevice,

        /// <summary>
        /// For device for which it was determined that device is not configured to be emergency device.
        /// </summary>
        NotConfiguredToBeEmergencyDevice
    }
}
