namespace Extension.NGFC.Devices
{
    /// <summary>
    /// Represents the capabilities of a device.
    /// </summary>
    public class DeviceCapabilities
    {
        /// <summary>
        /// Gets or sets a value indicating whether the device supports movement triggering calibration.
        /// </summary>
        /// <value>True if the device supports triggering calibration movement; otherwise false.</value>
        public bool HasTriggerCalibrationMovement { get; set; }
    }
}
