namespace lanleLor.AnalogDevice.Communication.Parsers
{
    /// <summary>
    /// The configuration of one input channel as the device answers it: byte 0 the channel
    /// number, byte 1 whether the channel is in use, byte 2 the sensor type; device families read
    /// their own fields from the following bytes. The channel's threshold configurations are read
    /// one by one afterwards.
    /// </summary>
    public class ChannelConfiguration
    {
        public const int NumberOfThresholds = 2;

        public ChannelConfiguration()
        {
        }

        public ChannelConfiguration(byte[] bytes)
        {
            Fill(bytes);
        }

        public byte ChannelNumber { get; private set; }
        public AnalogNoYes ChannelInUse { get; private set; }
        public byte SensorType { get; private set; }
        public ThresholdConfiguration[] ThresholdConfigurations { get; } = new ThresholdConfiguration[NumberOfThresholds];

        protected void Fill(byte[] bytes)
        {
            if (bytes == null || bytes.Length < 3)
                return;
            ChannelNumber = bytes[0];
            ChannelInUse = (bytes[1] & 0x01) == 1 ? AnalogNoYes.Yes : AnalogNoYes.No;
            SensorType = bytes[2];
        }
    }
}
