/*
 * Turns one Firmware XML element into a firmware object. Attributes supply the file name,
 * checksum, optional URI and length, and the finder whose file-name pattern matches supplies the
 * device type and the ECU and runtime versions. The device type then selects either an Ipxs3 or an
 * Abas firmware class.
 */
using System;
using System.Xml.Linq;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Logger;
using lanleLor.Ip.Exceptions;
using lanleLor.Ip.Firmware.Firmwares;

namespace lanleLor.Ip.Firmware
{
    public class FirmwareFactory : IFirmwareFactory
    {
        #region Fields

        private readonly IFirmwareFinderManager _firmwareFinderManager;
        private readonly IBranding _branding;
        private readonly Logger _logger = Logger.GetLogger();

        #endregion

        #region Constructor

        public FirmwareFactory(IFirmwareFinderManager firmwareFinderManager, IBranding branding)
        {
            _firmwareFinderManager = firmwareFinderManager;
            _branding = branding;
        }

        #endregion

        #region IFirmwareFactory

        /// <summary>
        /// Fabric method that create Firmware object
        /// </summary>
        /// <param name="xElement">firmware in xElement format</param>
        public IFirmware Create(XElement xElement)
        {
            IFirmware result;
            // FileName and MD5 are read outside the try block, so an element missing either one
            // fails with an exception instead of a null result; Uri may be absent and then becomes
            // null.
            var fileName = xElement.Attribute("FileName").Value.Trim();
            var md5 = xElement.Attribute("MD5").Value;
            string uri = xElement.Attribute("Uri")?.Value;

            //Determine firmware properties
            long fileSize;
            IFirmwareFinder firmwareFinder;
            try
            {
                fileSize = long.Parse(xElement.Attribute("Length").Value);
                // A non-numeric Length, or a file name no finder recognizes (First throws when
                // nothing matches), goes to the catch below; both cases log the same message and
                // return null, which FirmwareListLoader drops.
                firmwareFinder = _firmwareFinderManager.FindSuitableFirmwareFinder(fileName);
            }
            catch (Exception e)
            {
                _logger.LogError(e,$"Error when parsing firmware size");
                return null;
            }
            
            switch (firmwareFinder.DeviceType)
            {
                case DeviceType.Iprs311:
                case DeviceType.Ipss351:
                case DeviceType.Iprs351:
                    // The file name serves as both file name and name, the comment is empty, and
                    // the MD5 attribute is stored as ExpectedChecksum.
                    result = new Ipxs3Firmware(fileName, 
                        fileName,
                        ecuVersion: firmwareFinder.ParseEcuVersion(fileName), 
                        runtimeVersion: firmwareFinder.ParseRuntimeVersion(fileName),
                        string.Empty,
                        firmwareFinder.DeviceType,
                        fileSize: fileSize,
                        branding: _branding)
                    {
                        ExpectedChecksum = md5, Uri = uri
                    };

                    break;
                case DeviceType.Abas:
                    result = new AbasFirmware(fileName, 
                        fileName, 
                        firmwareFinder.ParseEcuVersion(fileName),
                        firmwareFinder.ParseRuntimeVersion(fileName),
                        string.Empty,
                        firmwareFinder.DeviceType,
                        fileSize,
                        branding: _branding) 
                    { 
                        ExpectedChecksum = md5, Uri = uri
                    };
                    break;
                default:
                    // Any other device type from the finder is rejected; this exception is not
                    // caught here and reaches the caller.
                    throw new NotSupportedFirmwareException($"{fileName}");
            }

            return result;
        }

        #endregion
    }
}
