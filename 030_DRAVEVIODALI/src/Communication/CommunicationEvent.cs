namespace DRAVEVIO.DALI.Communication
{
    using System.Collections.Generic;
    using System.Linq;

    using DRAVEVIO.DALI.ExtensionMethods;
    using DRAVEVIO.DALI.Model;

    /// <summary>
    /// A class to communication events.
    /// </summary>
    public class CommunicationEvent
    {
        private readonly byte[] _rawData;

        private List<int> _usedDevicesIds;
        private List<bool> _usedDevices;

        public byte[] RawData => _rawData;

		public byte Channel { get; }

        /// <summary>
        /// Gets the list of used in the channel device IDs.
        /// </summary>
        public List<int> UsedDevicesIds
        {
            get
            {
                if (this._usedDevicesIds != null)
                {
                    return this._usedDevicesIds;
                }

                if (this._rawData == null || this._rawData.Length < 10)
                {
                    return new List<int>();
                }

                return this._usedDevicesIds = Response.GetUsedDeviceIds(this._rawData).UsedDeviceIds;
            }
        }

        /// <summary>
        /// Gets the list of the devices in the channel and a flag indicating whether they are used or not.
        /// </summary>
        public List<bool> UsedDevices
        {
            get
            {
                if (this._usedDevices != null)
                {
                    return this._usedDevices;
                }

                if (this._rawData == null || this._rawData.Length < 10)
                {
                    return Enumerable.Repeat(false, 64).ToList();
                }

                return this._usedDevices = Response.GetUsedDevices(this._rawData.ToArray()).UsedDevices;
            }
        }

		public CommunicationEvent(byte channel, IEnumerable<byte> data)
        {
            Channel = channel;
            byte[] tempData = data?.ToArray();
            _rawData = tempData ?? new byte[0];
        }
    }
}
