/*
 * Turns firmware into bootloader telegrams. BootDataState uses the whole-firmware overload and
 * skips its first telegram.
 */
using System.Collections.Generic;

namespace lanleLor.Calbevio.Firmware
{
    /// <summary>
    /// Generates valid telegrams to be sent to the boot loader of the device
    /// </summary>
    public interface IFirmwareTelegramGenerator
    {
        IEnumerable<Telegram> GenerateTelegrams(Firmware firmware);

        IEnumerable<Telegram> GenerateTelegrams(FirmwareBlock firmwareBlock);
    }
}
