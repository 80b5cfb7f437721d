namespace DRAVEVIO.DALI.Configuration
{
    using System;

    using DRAVEVIO.DALI.Model;

    /// <summary>
    /// Combines all configuration items for a <see cref="Slave"/>.
    /// </summary>
    public sealed class SlaveConfiguration : ConfigurationBase
    {
        /// <summary>
        /// Gets the slave mode of the <see cref="Slave"/>.
        /// </summary>
        public SlaveMode SlaveModeConfiguration { get; set; }

        /// <summary>
        /// Gets the emergency configuration <see cref="EmergencyConfiguration"/> of the <see cref="Slave"/>.
        /// </summary>
        public EmergencyConfiguration EmergencyConfiguration { get; set; }
    
        public bool EmergencyDeviceDiscovered { get; set; }

        /// <summary>
        /// Gets the emergency device <see cref="EmergencyCapabilities"/> of the <see cref="Slave"/>.
        /// </summary>
        public EmergencyCapabilities EmergencyCapabilities { get; set; }

        /// <summary>
        /// Gets <see cref="SlaveDeviceType"/> of the <see cref="Slave"/>.
        /// </summary>
        public SlaveTypeConfiguration SlaveTypeConfiguration { get; set; }

        /// <summary>
        /// Color type(s) configured in ETS (for in runtime activation).
        /// </summary>
        public ColorType ColorType { get; set; }

        public SlaveConfiguration(byte channel, byte itemIndex, byte configurationByte) : base(channel, itemIndex, configurationByte)
        {
           
        }

        public SlaveConfiguration(byte channel, byte itemIndex) : base(channel, itemIndex, 0)
        {
        }

        #region Overridden base methods

        public override string ToString()
        {
            string result = string.Format("{0} AdditionalFunction: {1}, ForceLockEnabled: {2}, EmergencyConfiguration: {3}",
                Index,
                AdditionalFunction,
                ForceLockEnabled,
                EmergencyConfiguration);

        	return result;
        }

        #endregion Overridden base methods
    }
}
