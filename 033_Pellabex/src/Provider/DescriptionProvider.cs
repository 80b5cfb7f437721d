/*
 * Builds a device description file name from range, output count and firmware version, then asks
 * the injected pipeline to read that file. The result is kept in DeviceDescription, so readers of
 * the interface property, such as RequestUtils, see the last loaded description.
 */
using System;
using System.Linq;
using System.Reflection;
using lanleLor.Base.Logger;
using Pellabex.Interfaces;
using Pellabex.Models;
using Pellabex.Xml.Processing;

namespace Pellabex.Provider
{
    public class DescriptionProvider : IDeviceDescriptionProvider
    {
        private readonly IPipeline _pipeline;

        public DeviceDescription DeviceDescription { get; private set; }

        public DescriptionProvider(IPipeline pipeline)
        {
            _pipeline = pipeline;
        }

        public DeviceDescription GetDeviceDescription(string deviceRange, byte numberOfOutputs, Version deviceFirmwareVersion, DescriptionSource descriptionSource, string xmlProjectManifestPrefix, string deviceDefinitionsProjectManifestPrefix, Assembly assembly)
        {
            // Dots become underscores, so range "R" with 4 outputs and firmware 1.2.3 gives
            // R_4_1_2_3.xml. descriptionSource is only used in the log line.
            var deviceFirmwareVersionReplace = deviceFirmwareVersion.ToString().Replace(".", "_");
            var deviceFileName = string.Format("{0}_{1}_{2}.xml", deviceRange, numberOfOutputs, deviceFirmwareVersionReplace);

            Logger.GetLogger().LogInfo($"Extracting {deviceFileName} from {descriptionSource}");

            DeviceDescription = _pipeline.ReadDeviceDescription(deviceFileName, xmlProjectManifestPrefix, deviceDefinitionsProjectManifestPrefix, assembly);
            return DeviceDescription;
        }
    }
}
