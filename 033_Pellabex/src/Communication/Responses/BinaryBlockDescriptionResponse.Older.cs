namespace Pellabex.Communication.Responses
{
    /// <summary>
    /// Expect 9 byte answer to Binary Block Description request (section 14.2.11, page 449)
    /// </summary>
    public class BinaryBlockDescriptionResponse : ResponseBase
    {
        public const int ExpectedRawResponseSize = 9;

        /// <summary>
        /// Probably we will not use the binary block functionality because
        /// "if the value of the index is less than 0x24FF, only the unsigned8 variant of sub-index 0x01 is supported"
        /// which does not allow to work with transmissions larger than 255 bytes.
        /// We will use block transmission instead. (section 14.4.2, page 464)
        /// </summary>
        public byte BinaryBlockId { get; }
        public uint StartAddress { get; }
        public ushort Size { get; }

        public BinaryBlockDescriptionResponse(byte[] rawData) : base(rawData)
        {
            BinaryBlockId = rawData[4];
            StartAddress = 0; // only 0, reserved usage for future
            Size = (ushort)((rawData[5] << 24) + (rawData[6] << 16) + (rawData[7] << 8) + rawData[8]);
        }
    }
}
