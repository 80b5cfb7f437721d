/*
 * Splits a whole firmware, or one of its blocks, into the telegrams sent to the bootloader.
 */
using System.Collections.Generic;

namespace Extension.Calbevio.Firmware
{
    public interface IFirmwareTelegramGenerator
    {
        IEnumerable<Telegram> GenerateTelegrams(Firmware firmware);

        IEnumerable<Telegram> GenerateTelegrams(FirmwareBlock firmwareBlock);
    }
}
