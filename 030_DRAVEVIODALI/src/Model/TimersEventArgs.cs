namespace DRAVEVIO.DALI.Model
{
    using System;

    public class TimersEventArgs
    {
        /// <summary>
        /// Gets the index of the channel the timers are active on.
        /// </summary>
        public byte Channel { get; }

        /// <summary>
        /// Gets the item index, which can either be a device or a group.
        /// </summary>
        public byte ItemIndex { get; }

        /// <summary>
        /// Gets the operating hours run.
        /// </summary>
        public int OperatingHours { get; }

        /// <summary>
        /// Gets the burn in time configured.
        /// </summary>
        public int BurnInTime { get; }

        /// <summary>
        /// Gets the type of timers, the type is identified based on ItemIndex.
        /// </summary>
        public GroupOrDevice GroupOrDevice { get; }

        public TimersEventArgs(byte[] rawData)
        {
            this.Channel = rawData[1];
            this.ItemIndex = (byte)(rawData[2] & 0b1111111);
            this.GroupOrDevice = (rawData[2] & 0b10000000) == 0b10000000 ? GroupOrDevice.Group : GroupOrDevice.Device;
            this.OperatingHours = BitConverter.ToInt32(rawData, 3);
            this.BurnInTime = BitConverter.ToInt16(rawData, 7);
        }
    }
}
