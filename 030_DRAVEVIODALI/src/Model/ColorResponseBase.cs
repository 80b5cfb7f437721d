/*
 * Parses the header shared by color replies, which must be exactly 10 bytes. Any other length or
 * null leaves ResponseIsCorrect false, and derived constructors then return early.
 */
namespace DRAVEVIO.DALI.Model
{
    public abstract class ColorResponseBase
    {
        public byte Output { get; }

        public byte ItemIndex { get; }

        public GroupOrDevice GroupOrDevice { get; }

        public ColorType ColorType { get; }

        public bool ResponseIsCorrect { get; }

        protected ColorResponseBase(byte[] rawData)
        {
            if (rawData == null || rawData.Length != 10)
            {
                return;
            }
            ResponseIsCorrect = true;
            Output = rawData[1];
            // Byte 2 packs the item index in its low seven bits and the group flag in bit 7, so
            // 0x83 means group 3.
            ItemIndex = (byte)(rawData[2] & 0x7F);
            GroupOrDevice = (rawData[2] & 0x80) == 0x80 ? GroupOrDevice.Group : GroupOrDevice.Device;
            ColorType = (ColorType)rawData[3];
        }
    }
}
