/*
 * Converts parsed firmware into the ordered telegrams used for an update.
 */
using System.Collections.Generic;

namespace lanleLor.Calbevio.Firmware
{
    public interface IFirmwareTelegramGenerator
    {
        IEnumerable<Telegram> GenerateTelegrams(Firmware firmware);
    }
}
