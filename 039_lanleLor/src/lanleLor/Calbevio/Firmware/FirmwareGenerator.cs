/*
 * Turns parsed firmware blocks into nine-byte telegrams. Start and end blocks become single
 * telegrams, Unknown blocks are dropped, two-byte blocks of other non-zero types become boot-base
 * telegrams, and the rest are split into Lower/Upper pairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using lanleLor.Utils;

namespace lanleLor.Calbevio.Firmware
{
    public class FirmwareGenerator : IFirmwareTelegramGenerator
    {
        public const int SingleTelegramSize = 9;
        /// <summary>
        /// A threshold counted in bytes, not hex characters: two address bytes plus 16 data bytes
        /// reach it exactly.
        /// </summary>
        public const int SingleLineLength = SingleTelegramSize * 2;
        public const int BootBaseTelegramLength = 2;

        public IEnumerable<Telegram> GenerateTelegrams(Firmware firmware)
        {
            return firmware.Blocks.SelectMany(GenerateTelegrams);
        }

        /// <summary>
        /// The checks run in order, so start, end and Unknown blocks never reach the Length test or
        /// the splitting.
        /// </summary>
        public IEnumerable<Telegram> GenerateTelegrams(FirmwareBlock firmwareBlock)
        {
            if (firmwareBlock.BlockType == FirmwareBlockType.RecordStart)
            {
                return new List<Telegram>() { new Telegram(FirmwareBlockPart.Lower, TelegramType.Normal, ExtractBytesToBeSend(firmwareBlock)) };
            }
            if (firmwareBlock.BlockType == FirmwareBlockType.RecordEnd)
            {
                return new List<Telegram>() { new Telegram(FirmwareBlockPart.Lower, TelegramType.End, ExtractBytesToBeSend(firmwareBlock)) };
            }
            if(firmwareBlock.BlockType==FirmwareBlockType.Unknown)
            {
                return Enumerable.Empty<Telegram>();
            }

            var bytesToBeSend = ExtractBytesToBeSend(firmwareBlock);

            if ((byte)firmwareBlock.BlockType!=0&& firmwareBlock.Length == BootBaseTelegramLength  )
            {
                return new List<Telegram>() {new Telegram(FirmwareBlockPart.Lower,TelegramType.BootBase, bytesToBeSend.ToArray())};
            }
            TelegramType telegramType=TelegramType.Normal;
            // A full 16-byte block gives 2+16=18 bytes and stays Normal. A 5-byte short block
            // gives 1+2+5=8 bytes and becomes Short.
            if (bytesToBeSend.Count() < SingleLineLength)
            {
                telegramType = TelegramType.Short;
            }
            // Chunk positions alternate between Lower and Upper. For example, 13 bytes give a
            // Lower telegram of 9 bytes and an Upper telegram of 4 bytes plus 5 zeros.
            return bytesToBeSend.Partition(SingleTelegramSize).Select((b, index) => {
                var data = b.ToArray();
                FirmwareBlockPart firmwareBlockPart = index % 2 == 0 ? FirmwareBlockPart.Lower : FirmwareBlockPart.Upper;
                if (data.Length == SingleTelegramSize)
                {
                    return new Telegram(firmwareBlockPart, telegramType, data);
                }
                return new Telegram(firmwareBlockPart, telegramType, AlignWithZeros(data, SingleTelegramSize));
                    
            });
        }

        /// <summary>
        /// Pads with trailing zeros up to expectedLength and leaves longer input unchanged.
        /// </summary>
        byte[] AlignWithZeros(byte[] input, int expectedLength)
        {
            if (input.Length >= expectedLength)
            {
                return input;
            }

            var zeros = Enumerable.Repeat((byte) 0, expectedLength - input.Length);

            return input.Concat(zeros).ToArray();
        }

        /// <summary>
        /// BitConverter uses machine byte order. On little-endian hosts, address 0x1234 becomes 34
        /// 12, followed by the data, and short blocks also get their Length in front.
        /// </summary>
        byte[] ExtractBytesToBeSend(FirmwareBlock firmwareBlock)
        {
            var elementsToReturn =
                BitConverter.GetBytes(firmwareBlock.Address)
                    .ToArray()
                    .Concat(firmwareBlock.Data)
                    .ToArray();
            if (firmwareBlock.IsShortBlock)
                elementsToReturn = new byte[] { firmwareBlock.Length }.Concat(elementsToReturn).ToArray();
            return elementsToReturn;
        }
    }
}
