/*
 * Builds a DeviceDescription from device range, output count, firmware version and source, using
 * manifest prefixes and an assembly to locate its files.
 */
using System;
using System.Reflection;
using Pellabex.Models;

namespace Pellabex.Interfaces
{
    public interface IDeviceDescriptionProvider
    {
        DeviceDescription DeviceDescription { get; }

        DeviceDescription GetDeviceDescription(string deviceRange, byte numberOfOutputs, Version deviceFirmwareVersion, DescriptionSource source, string xmlProjectManifestPrefix, string deviceDefinitionsProjectManifestPrefix, Assembly assembly);
    }
}
