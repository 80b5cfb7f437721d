/*
 * Finds hex firmware files under the plug-in assembly's folder and loads a chosen file through the
 * firmware reader, closing the file once it has been parsed.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Extension.Calbevio.Firmware
{
    public class FirmwareProvider : IFirmwareProvider
    {
        public const string FirmwareFileNamePattern = "*.hex";
        private readonly IFirmwareReader _firmwareReader;

        public FirmwareProvider(IFirmwareReader firmwareReader)
        {
            _firmwareReader = firmwareReader;
        }

        public IEnumerable<FileInfo> GetAvailableFirmwareFiles()
        {
            // CodeBase is a file URI, so removing its prefix gives a local path. GetDirectoryName
            // returns null for a root path, which is turned into an exception. The search covers
            // all subdirectories.
            var directory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase.Replace("file:///", string.Empty));
            if (directory == null)
            {
                throw new System.InvalidOperationException("Directory with the tool cannot be null");
            }

            return Directory.GetFiles(directory, FirmwareFileNamePattern, SearchOption.AllDirectories).Select(f => new FileInfo(f));
        }

        public Firmware LoadFirmware(string pathToFileWithFirmware)
        {
            using (var fileWithFirmware = File.Open(pathToFileWithFirmware, FileMode.Open, FileAccess.Read))
            {
                return _firmwareReader.ReadFirmware(fileWithFirmware);
            }
        }
    }
}
