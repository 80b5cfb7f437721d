/*
 * Reads an XML firmware list from a stream and builds one firmware object per Firmware element
 * under a Firmwares root, using the injected factory.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using lanleLor.Ip.Exceptions;
using lanleLor.Ip.Firmware.Firmwares;

namespace lanleLor.Ip.Firmware
{
    public class FirmwareListLoader : IFirmwareListLoader
    {
        #region Fields

        private readonly IFirmwareFactory _firmwareFactory;

        #endregion Fields

        public FirmwareListLoader(IFirmwareFactory firmwareFactory)
        {
            _firmwareFactory = firmwareFactory;
        }

        public IEnumerable<IFirmware> ParseFirmwares(System.IO.Stream inputStream)
        {
            // ToList runs the factory immediately; null results are skipped, but factory
            // exceptions reach the caller.
            return XDocument
                .Load(inputStream)
                .Elements("Firmwares")
                .Elements("Firmware")
                .Select( _firmwareFactory.Create)
                .Where(f => f != null)
                .ToList();
        }
    }
}
