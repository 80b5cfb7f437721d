/*
 * Parses one hex-record line into length, address, type, data and checksum. IsShortBlock decides
 * whether the telegram generator prefixes the length.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace lanleLor.Calbevio.Firmware
{
    public class FirmwareBlock
    {
        public const int NumberOfBytesInNormalBlock = 16;
        public const string SingleValuePattern = "[0-9A-F]{2}";
        public const string StartIndictator = ":";

        public FirmwareBlock(string input)
        {
            Parse(input);
        }


        public byte Length { get; private set; }
        public UInt16 Address { get; private set; }

        public FirmwareBlockType BlockType { get; private set; }

        public IEnumerable<byte> Data { get; private set; }

        public byte Checksum { get; private set; }

        public bool IsShortBlock
        {
            get
            {
                // True for type-0 or Unknown blocks that carry fewer than 16 bytes. For example,
                // length 5 is short and length 16 is not.
                return ((byte)this.BlockType == 0 || this.BlockType == FirmwareBlockType.Unknown) && this.Length< FirmwareBlock.NumberOfBytesInNormalBlock;
            }
        }

        private void Parse(string input)
        {
            // Only uppercase hex pairs match, so lowercase digits and the ":" are skipped. Fewer
            // than four pairs makes the indexing throw.
            var allItems = Regex.Matches(input, SingleValuePattern).Cast<Match>().Select(m => Byte.Parse(m.Value, NumberStyles.AllowHexSpecifier)).ToList();
            Length = allItems.First();
            // The low byte comes first. For example, pairs 03 34 12 00 AA BB CC 5F give length 3,
            // address 0x1234, type 0, data AA BB CC and checksum 5F.
            Address = (UInt16)((allItems[2] << 8) + (allItems[1]));
            BlockType = (FirmwareBlockType)allItems[3];
            if (Length == 0)
            {
                Data=new List<byte>();
            }
            else
            {
                // The data is a lazy query over the parsed list. If the line holds fewer bytes
                // than Length, fewer bytes are returned.
                Data = allItems.Skip(4).Take(Length);
            }
            Checksum = allItems.Last();
        }
    }
}
