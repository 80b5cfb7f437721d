/*
 * Turns firmware blocks into bootloader telegrams of nine data bytes each. Start and end records
 * give one telegram each, unknown records give none, and two-byte blocks give a boot base
 * telegram. All other blocks are cut into nine-byte telegrams that alternate between the lower and
 * the upper part.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using lanleLor.Utils;

namespace Extension.Calbevio.Firmware
{
    public class FirmwareGenerator : IFirmwareTelegramGenerator
    {
        public const int SingleTelegramSize = 9;
        public const int SingleLineLength = 18;
        public const int BootBaseTelegramLength = 2;

        public IEnumerable<Telegram> GenerateTelegrams(Firmware firmware)
        {
            return firmware.Blocks.SelectMany(GenerateTelegrams);
        }

        public IEnumerable<Telegram> GenerateTelegrams(FirmwareBlock firmwareBlock)
        {
            if (firmwareBlock.BlockType == FirmwareBlockType.RecordStart)
            {
                return new List<Telegram> {new Telegram(FirmwareBlockPart.Lower, TelegramType.Normal, ExtractBytesToBeSend(firmwareBlock))};
            }

            if (firmwareBlock.BlockType == FirmwareBlockType.RecordEnd)
            {
                return new List<Telegram> {new Telegram(FirmwareBlockPart.Lower, TelegramType.End, ExtractBytesToBeSend(firmwareBlock))};
            }

            if (firmwareBlock.BlockType == FirmwareBlockType.Unknown)
            {
                return Enumerable.Empty<Telegram>();
            }

            var bytesToBeSend = ExtractBytesToBeSend(firmwareBlock);

            // A length of 2 marks a boot base block, except for data blocks, which take the normal
            // split.
            if (firmwareBlock.BlockType != FirmwareBlockType.Data && firmwareBlock.Length == BootBaseTelegramLength)
            {
                return new List<Telegram> { new Telegram(FirmwareBlockPart.Lower, TelegramType.BootBase, bytesToBeSend.ToArray()) };
            }

            TelegramType telegramType = TelegramType.Normal;
            // A payload under 18 bytes, less than two full telegrams, marks every telegram of the
            // block as short.
            if (bytesToBeSend.Count() < SingleLineLength)
            {
                telegramType = TelegramType.Short;
            }

            // Example: 22 bytes split into 9, 9 and 4, with parts Lower, Upper, Lower; the last
            // chunk gets five zeros and the type stays Normal. 12 bytes split into 9 and 3, Lower
            // and Upper, both Short.
            return bytesToBeSend.Partition(SingleTelegramSize)
                .Select((b, index) =>
                {
                    var bytes = b.ToArray();
                    // To determine whether lower bit needs to be used for sending, data are send lower upper lower upper...
                    var block = index % 2 == 0 ? FirmwareBlockPart.Lower : FirmwareBlockPart.Upper;
                    return bytes.Length == SingleTelegramSize ? new Telegram(block, telegramType, bytes) : new Telegram(block, telegramType, AlignWithZeros(bytes, SingleTelegramSize));
                });
        }

        private byte[] AlignWithZeros(byte[] input, int expectedLength)
        {
            if (input.Length >= expectedLength)
            {
                return input;
            }

            var zeros = Enumerable.Repeat((byte)0, expectedLength - input.Length);
            return input.Concat(zeros).ToArray();
        }

        private byte[] ExtractBytesToBeSend(FirmwareBlock firmwareBlock)
        {
            // The payload is the address bytes in machine byte order followed by the data, and
            // short blocks get their length byte in front. Start and end telegrams use this
            // payload without padding.
            var bytesToBeSend = BitConverter.GetBytes(firmwareBlock.Address).ToArray().Concat(firmwareBlock.Data).ToArray();
            if (firmwareBlock.IsShortBlock)
            {
                bytesToBeSend = new[] { firmwareBlock.Length }.Concat(bytesToBeSend).ToArray();
            }

            return bytesToBeSend;
        }
    }
}
