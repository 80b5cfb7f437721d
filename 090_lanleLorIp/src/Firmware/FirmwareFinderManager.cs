/*
 * Holds a fixed, ordered list of five firmware finders and picks the first one whose pattern
 * accepts a given file name.
 */
using System.Collections.Generic;
using System.Linq;
using lanleLor.Base.Interfaces;
using lanleLor.Ip.Firmware.IPX;

namespace lanleLor.Ip.Firmware
{
    public class FirmwareFinderManager : IFirmwareFinderManager
    {
        private readonly IEnumerable<IFirmwareFinder> _firmwareFinders;

        public FirmwareFinderManager(IBranding branding)
        {
            _firmwareFinders = new List<IFirmwareFinder>
            {
                 new FirmwareIprs311Finder(branding), 
                 new FirmwareIpss311Finder(branding),
                 new FirmwareIprs351Finder(branding),
                 new FirmwareIpss351Finder(branding),
                 new FirmwareAbasFinder(branding)
            };
        }

        public IEnumerable<IFirmwareFinder> GetAllFirmwareFinders()
        {
            return _firmwareFinders;
        }

        public IFirmwareFinder FindSuitableFirmwareFinder(string firmwareFileName)
        {
            // List order decides which finder wins when patterns overlap; First throws
            // InvalidOperationException when no finder matches, and FirmwareFactory.Create catches
            // it.
            return _firmwareFinders.First(ff => ff.CheckIfFileIsFirmwareFile(firmwareFileName));
        }
    }
}
