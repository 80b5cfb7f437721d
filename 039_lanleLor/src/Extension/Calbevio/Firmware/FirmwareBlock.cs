/*
 * Turns one text record of a firmware image into its fields. The record's uppercase hex pairs
 * become a byte list, and the constructor's single Parse call reads length, address, block type,
 * data and checksum from that list. IsShortBlock then judges the type and length that Parse set.
 * All values are fixed at construction and read-only afterwards.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Extension.Calbevio.Firmware
{
    public class FirmwareBlock
    {
        public const int NumberOfBytesInNormalBlock = 16;

        public const string SingleValuePattern = "[0-9A-F]{2}";

        public const string StartIndictator = ":";

        public FirmwareBlock(string input)
        {
            this.Parse(input);
        }

        /// <summary>
        /// 预期的 Data长度 0...16
        /// </summary>
        public byte Length { get; private set; }

        /// <summary>
        /// 起始位置.       
        /// </summary>
        public ushort Address { get; private set; }

        /// <summary>
        /// 数据类型.
        /// </summary>
        public FirmwareBlockType BlockType { get; private set; }

        /// <summary>
        /// 数据(上限16字节)
        /// </summary>
        public IEnumerable<byte> Data { get; private set; }

        public byte Checksum { get; private set; }

        /// <summary>
        /// 是否为短传输块 (即Data Length < 16字节)
        /// </summary>
        public bool IsShortBlock
        {
            get
            {
                // Only Data or Unknown records can be short: a Data record with Length 10 is
                // short, and a record of any other type never is.
                return (this.BlockType == FirmwareBlockType.Data || this.BlockType == FirmwareBlockType.Unknown)
                       && this.Length < NumberOfBytesInNormalBlock;
            }
        }

        /// <summary>
        /// 解析固件区块
        /// </summary>
        private void Parse(string input)
        {
            // Only pairs of uppercase hex digits match, so the leading colon and any other
            // characters are skipped; for example ":0A" yields the single byte 0x0A.
            var allBytes = Regex.Matches(input, SingleValuePattern).Cast<Match>()
                                .Select(m => byte.Parse(m.Value, NumberStyles.AllowHexSpecifier)).ToList();

            this.Length = allBytes.First();
            // The second byte is the low half and the third byte the high half, so bytes 0x12,
            // 0x34 give 0x3412.
            this.Address = (ushort)((allBytes[2] << 8) + allBytes[1]);
            this.BlockType = (FirmwareBlockType)allBytes[3];

            if (this.Length == 0)
                this.Data = new List<byte>();
            else
                this.Data = allBytes.Skip(4).Take(this.Length);

            // The checksum is always the last matched byte, whatever Length says.
            this.Checksum = allBytes.Last();
        }
    }
}
