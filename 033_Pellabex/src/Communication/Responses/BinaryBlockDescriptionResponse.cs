namespace Pellabex.Communication.Responses
{
    /// <summary>
    /// Describes a binary block.
    /// </summary>
    public class BinaryBlockDescriptionResponse : ResponseBase
    {
        /// <summary>
        /// minimum length of the binary.
        /// </summary>
        public const int MinRawLength = 9;

        /// <summary>
        /// maximum length of the binary.
        /// </summary>
        public const int MaxRawLength = 10;

        /// <summary>
        /// Constructor creates a valid instance of a binary block description response request.
        /// </summary>
        /// <param name="rawData">The raw data.</param>
        public BinaryBlockDescriptionResponse(byte[] rawData)
            : base(rawData)
        {
            if (rawData == null)
            {
                throw new System.ArgumentNullException(nameof(rawData));
            }

            if (rawData.Length < MinRawLength || rawData.Length > MaxRawLength)
            {
                throw new System.ArgumentException(
                    string.Format("Invalid ReadBinaryBlockDescription length: {0} (expected {1} or {2})", rawData.Length, MinRawLength, MaxRawLength),
                    nameof(rawData));
            }

            ServiceId = rawData[0];
            PayloadLength = rawData[1];
            Channel = (ushort)((rawData[2] << 8) | rawData[3]);

            BinaryBlockId = rawData[4];
            Size = (uint)(rawData[5] << 24) + (uint)(rawData[6] << 16) + (uint)(rawData[7] << 8) + (uint)rawData[8];
            Flags = rawData.Length == MaxRawLength ? rawData[9] : (byte?)null;
        }

        /// <summary>
        /// gets Service ID of the response.
        /// </summary>
        public byte ServiceId { get; }

        /// <summary>
        /// gets Payload length of the response.
        /// </summary>
        public byte PayloadLength { get; }

        /// <summary>
        /// gets the channel.
        /// </summary>
        public ushort Channel { get; }

        /// <summary>
        /// Gets the binary block id.
        /// </summary>
        public byte BinaryBlockId { get; }

        /// <summary>
        /// Gets the size.
        /// </summary>
        public uint Size { get; }

        /// <summary>
        /// gets the flags.
        /// </summary>
        public byte? Flags { get; }

        /// <summary>
        /// whether it uses the FPC_MEMORY_METHOD.
        /// </summary>
        public bool FPCMemoryMethod => Flags == null || Flags == 0 || Flags == 2;

        /// <summary>
        /// whether it uses the FPC2_MEMORY_METHOD.
        /// </summary>
        public bool FPC2MemoryMethod => Flags == 1;
    }
}
