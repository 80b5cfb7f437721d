namespace DRAVEVIO.DALI.Model
{
    using System.Linq;

    public class LevelsEventsArgs
    {
        /// <summary>
        /// The index of the channel this status is for.
        /// </summary>
        public byte Channel { get; private set; }
        
        /// <summary>
        /// The type of this status. It can be either Device or Group
        /// </summary>
        public GroupOrDevice GroupOrDevice { get; private set; }

        /// <summary>
        /// The offset to start reading the items at.
        /// </summary>
        public byte Offset { get; private set; }
        
        /// <summary>
        /// Contains all level statuses. It is possible that this collection is empty.
        /// </summary>
        public byte[] Levels { get; private set; }

        private LevelsEventsArgs()
        {
        }

        /// <summary>
        /// Parses the given raw data as DALI-2 level data.
        /// </summary>
        /// <param name="rawData">The raw data to parse.</param>
        /// <returns>The parsed levels</returns>
        public static LevelsEventsArgs CreateForNewDaliDevices(byte[] rawData)
        {
            return new LevelsEventsArgs
            {
                Offset = (byte)(rawData[2] & 0b01111111),
                Channel = rawData[1],
                GroupOrDevice = (GroupOrDevice)((rawData[2] & 0b10000000) >> 7),
                Levels = rawData.Skip(3).ToArray()
            };
        }

        /// <summary>
        /// Parses the given raw data as DALI-1 level data.
        /// </summary>
        /// <param name="rawData">The raw data to parse.</param>
        /// <returns>The parsed levels.</returns>
        public static LevelsEventsArgs CreateForOldDaliDevices(byte[] rawData)
        {
            return new LevelsEventsArgs
            {
                Offset = (byte)(rawData[0] >> 4),
                Channel = (byte)(rawData[0] & 0b1111),
                GroupOrDevice = GroupOrDevice.Group,
                Levels = rawData.Skip(1).ToArray()
            };
        }
        
    }
}
