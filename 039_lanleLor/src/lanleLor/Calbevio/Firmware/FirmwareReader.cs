/*
 * Creates Firmware from a stream, behind an injectable interface.
 */
namespace lanleLor.Calbevio.Firmware
{
    public class FirmwareReader : IFirmwareReader
    {
        public Firmware ReadFirmware(System.IO.Stream input)
        {
            return new Firmware(input);
        }
    }
}
