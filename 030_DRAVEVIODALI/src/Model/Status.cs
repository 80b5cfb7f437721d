namespace DRAVEVIO.DALI.Model
{
    using System;

    using DRAVEVIO.DALI.Configuration;

    public class Status
    {
        /// <summary>
        /// Gets the type of this status. It can be either Device or Group
        /// </summary>
        public GroupOrDevice GroupOrDevice { get; private set; }

        /// <summary>
        /// Gets the index of the channel this device was discovered on.
        /// </summary>
        public byte Channel { get; private set; }

        /// <summary>
        /// Gets the number of this item.
        /// If the item is a device then the address is between 0 and 63.
        /// If the item is a group then the address is between 0 and 15.
        /// </summary>
        public int Number { get; private set; }

        #region Properties

        /// <summary>
        /// Available for DALI-1 devices <seealso cref="OldGenerationStatusCommand"/> or DALI-2 devices <seealso cref="Command"/> <see cref="Command.StatusResponse"/>.
        /// </summary>
        public AdditionalFunctionStatus AdditionalFunctionStatus { get; private set; }

        /// <summary>
        /// Available for DALI-1 devices <seealso cref="OldGenerationStatusCommand"/> only. For new devices this is part of <see cref="AdditionalFunctionStatus"/>.
        /// </summary>
        public AdditionalFunctionStatus StaircaseLightingStatus { get; private set; }
        
        /// <summary>
        /// Available for DALI-2 devices <seealso cref="Command"/> <see cref="Command.StatusResponse"/> only.
        /// </summary>
        public bool BaseBrightnessActive { get; private set; }

        /// <summary>
        /// Available for DALI-1 devices <seealso cref="OldGenerationStatusCommand"/> or DALI-2 devices <seealso cref="Command"/> <see cref="Command.StatusResponse"/>.
        /// </summary>
        public bool BlockStatus { get; private set; }

        /// <summary>
        /// Available for DALI-1 devices <seealso cref="OldGenerationStatusCommand"/> or DALI-2 devices <seealso cref="Command"/> <see cref="Command.StatusResponse"/>.
        /// </summary>
        public bool ForcedOperationStatus { get; private set; }

        /// <summary>
        /// Available for DALI-1 devices <seealso cref="OldGenerationStatusCommand"/> or DALI-2 devices <seealso cref="Command"/> <see cref="Command.StatusResponse"/>.
        /// </summary>
        public bool BurnIn { get; private set; }

        /// <summary>
        /// Available for DALI-2 devices <seealso cref="Command"/> <see cref="Command.StatusResponse"/> only.
        /// </summary>
        public bool OnOff { get; private set; }

        #endregion

        private Status()
        {
        }

        /// <summary>
        /// Parses the given raw data as DALI-1 status data.
        /// </summary>
        /// <param name="channelNumber">The channel of the status.</param>
        /// <param name="itemNumber">The number of the device or group.</param>
        /// <param name="statusByte">The raw data to parse.</param>
        /// <returns>The parsed status.</returns>
        public static Status CreateStatusForOldDaliDevice(
            byte channelNumber,
            byte itemNumber,
            byte statusByte,
            GroupConfiguration groupConfiguration)
        {
            byte additionalFunctionStatus = (byte)(statusByte & 0x3);

            AdditionalFunctionStatus af = AdditionalFunctionStatus.Empty;
            switch (additionalFunctionStatus)
            {
                case 0:
                    af = AdditionalFunctionStatus.Inactive;
                    break;
                case 1:
                    af = AdditionalFunctionStatus.Standby;
                    break;
                case 2:
                    af = AdditionalFunctionStatus.Active;
                    break;
                case 3:
                    af = AdditionalFunctionStatus.BasisBrightness;
                    break;
            }
            
            AdditionalFunctionStatus stairStatus = (AdditionalFunctionStatus)((statusByte >> 2) & 0x3);

            return new Status
            {
                Number = itemNumber,
                GroupOrDevice = GroupOrDevice.Group,
                Channel = channelNumber,
                AdditionalFunctionStatus = af,
                StaircaseLightingStatus = stairStatus,
                BlockStatus = ((statusByte >> 4) & 0x1) == 0x1,
                ForcedOperationStatus = ((statusByte >> 5) & 0x1) == 0x1,
                BurnIn = ((statusByte >> 6) & 0x1) == 0x1
            };
        }

        /// <summary>
        /// Parses the given raw data as DALI-2 status data.
        /// </summary>
        /// <param name="channelNumber">The channel of the status.</param>
        /// <param name="itemNumber">The number of the device or group.</param>
        /// <param name="groupOrDevice">The ide ntifier if it is group of device status.</param>
        /// <param name="configurationByte">The raw data to parse.</param>
        /// <returns>The parsed status.</returns>
        public static Status CreateStatusForNewDaliDevice(
            byte channelNumber,
            byte itemNumber,
            GroupOrDevice groupOrDevice,
            byte configurationByte)
        {
            return new Status
            {
                Number = itemNumber,
                GroupOrDevice = groupOrDevice,
                Channel = channelNumber,
                AdditionalFunctionStatus = (AdditionalFunctionStatus)(configurationByte & 0x03),
                BaseBrightnessActive = (configurationByte & 0x08) == 0x08,
                BlockStatus = ((configurationByte & 0x10) == 0x10),
                ForcedOperationStatus = ((configurationByte & 0x20) == 0x20),
                BurnIn = ((configurationByte & 0x40) >> 6) == 1,
                OnOff = ((configurationByte & 0x80) >> 7) == 1
            };
        }

        public override string ToString()
        {
            return string.Format(
                "Ch: {0}, Type: {1}, Number: {2}, additional function: {3}, block status: {4}, forced operation: {5}",
                this.Channel,
                this.GroupOrDevice,
                this.Number,
                this.AdditionalFunctionStatus,
                this.BlockStatus,
                this.ForcedOperationStatus);
        }
    }
}
