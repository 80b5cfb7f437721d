/*
 * Finds .hex files under the tool's own folder and parses a chosen one through the injected
 * reader.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace lanleLor.Calbevio.Firmware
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
            // CodeBase is a file URI, so stripping the prefix turns it into a path before the
            // folder is taken.
            var directoryName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase.Replace("file:///", String.Empty));
            if (directoryName == null)
                throw new InvalidOperationException("Directory with the tool cannot be null");

            // Searches all subfolders as well. The FileInfo objects are created lazily when
            // enumerated.
            var files = Directory.GetFiles(directoryName, FirmwareFileNamePattern, SearchOption.AllDirectories);
            return files.Select(f=>new FileInfo(f));
        }

        public Firmware LoadFirmware(string pathToFileWithFirmware)
        {
            // Disposing the stream after reading is fine because Firmware reads every line before
            // returning.
            using (var stream = File.Open(pathToFileWithFirmware,FileMode.Open,FileAccess.Read))
            {
                return _firmwareReader.ReadFirmware(stream);
            }
        }
    }
}
