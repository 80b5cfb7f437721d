namespace DRAVEVIO.DALI.Model
{
    using System.Collections.Generic;
    using System.Linq;

    public class StatusesEventArgs
    {
        /// <summary>
        /// Gets the index of the channel this device was discovered on.
        /// </summary>
        public byte Channel { get; protected set; }

        /// <summary>
        /// Gets the type of status <see cref="GroupOrDevice"/>
        /// </summary>
        public GroupOrDevice GroupOrDevice { get; protected set; }

        /// <summary>
        /// Gets the offset of the Statuses
        /// </summary>
        public byte Offset { get; protected set; }

        /// <summary>
        /// Gets the ordered Statuses enumeration
        /// </summary>
        public IEnumerable<Status> Statuses { get; protected set; }

        protected StatusesEventArgs()
        {
        }

        /// <summary>
        /// Creates the status event from given raw data for a new DALI 2 device.
        /// </summary>
        /// <param name="rawData">The raw data of the DALI 2 device.</param>
        /// <returns>The new status event from given raw data.</returns>
        public static StatusesEventArgs CreateForNewDaliDevice(byte[] rawData)
        {
            byte data = (byte)((rawData[2] & 0b10000000) >> 7);
            byte channel = rawData[1];
            byte offset = (byte)(rawData[2] & 0b01111111);
            GroupOrDevice type = data == 1 ? GroupOrDevice.Group : GroupOrDevice.Device;

            return new StatusesEventArgs
            {
                Channel = channel,
                GroupOrDevice = type,
                Offset = offset,
                Statuses = rawData.Skip(3).Select((rawByte, iterator) => Status.CreateStatusForNewDaliDevice(channel, (byte)(offset + iterator), type, rawByte)).ToList()
            };
        }
    }
}
