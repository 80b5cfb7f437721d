/*
 * Looks up controller firmware under the configured images folder. Each environment folder holds a
 * manifest.json with version info, plus one subfolder per hardware type that holds the .img files,
 * named by a controller prefix. GetUpdateVersion reads the manifest. IsUpdateAvailable needs the
 * hardware folder, the manifest and a matching image. GetUpdateFiles loads the first matching
 * image and checks its four-byte header. For example, Production, HomeLYnk and HW2and3 resolve to
 * root\prod\imx6 and files named "w4k-*.img".
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using JaldeMex.Omega.Configuration.ControllerEnvironment.Config;
using JaldeMex.Omega.Configuration;
using System.ComponentModel;
using NLog;

namespace JaldeMex.Omega.Services.ControllerUpgrade
{
    public class ControllerFirmwareImage : IControllerFirmwareImage
    {
        private const string ManifestFileName = "manifest.json";
        private readonly NLog.Logger _logger = LogManager.GetCurrentClassLogger();
        private readonly IConfigSettings _configSettings;

        public ControllerFirmwareImage()
        {
            // The settings are resolved once at construction, and every path is built from their
            // FirmwareImagesFolderPath.
            _configSettings = DIHelper.GetRequiredService<IConfigSettings>() as IConfigSettings;
        }

        public VersionInfo GetUpdateVersion(ControllerEnvironmentType environment)
        {
            // For example, QA resolves to root\qa\manifest.json.
            string manifestFilePath = Path.Combine(_configSettings.FirmwareImagesFolderPath, ControllerEnvironmentToString(environment), ManifestFileName);

            if (File.Exists(manifestFilePath))
            {
                // Keys missing from the manifest leave Version or VersionId null, an empty file
                // yields null, and malformed JSON throws to the caller.
                return JsonConvert.DeserializeObject<VersionInfo>(File.ReadAllText(manifestFilePath));
            }
            else
            {
                // A missing manifest is logged as an error, and the caller receives null.
                _logger.Error($"File {manifestFilePath} was not found.");
            }

            return null;
        }

        public bool IsUpdateAvailable(ControllerEnvironmentType environment, ControllerType controlleType, ControllerHardwareType controllerHardwareType)
        {
            string imgFileFolderPath = Path.Combine(_configSettings.FirmwareImagesFolderPath, ControllerEnvironmentToString(environment), ControllerHardwareTypeToString(controllerHardwareType));
            // A missing hardware folder means no update, and nothing is logged.
            if (!Directory.Exists(imgFileFolderPath))
            {
                return false;
            }

            // One manifest per environment serves every hardware type.
            string manifestFilePath = Path.Combine(_configSettings.FirmwareImagesFolderPath, ControllerEnvironmentToString(environment), ManifestFileName);
            if (!File.Exists(manifestFilePath))
            {
                return false;
            }

            // The match is case-sensitive, so names like "W4K-a.img" or "w4k-a.IMG" do not count.
            return Directory.GetFiles(imgFileFolderPath).Any(f => Path.GetFileName(f).StartsWith(ControllerTypeToString(controlleType)) && Path.GetFileName(f).EndsWith(".img"));
        }

        public void GetUpdateFiles(ControllerEnvironmentType environment, ControllerType controlleType, ControllerHardwareType controllerHardwareType, out byte[] imgFileData, out string imgFileName)
        {
            // Both outputs stay null when the folder is missing or no file matches, so callers
            // must check them.
            imgFileName = null;
            imgFileData = null;

            string imgFileFolderPath = Path.Combine(_configSettings.FirmwareImagesFolderPath, ControllerEnvironmentToString(environment), ControllerHardwareTypeToString(controllerHardwareType));
            if (!Directory.Exists(imgFileFolderPath))
            {
                return;
            }

            // Directory.GetFiles returns files in no guaranteed order, so when several images
            // match, which one gets loaded is not defined.
            var files = Directory.GetFiles(imgFileFolderPath);
            foreach (var f in files)
            {
                var name = Path.GetFileName(f);
                if (name.StartsWith(ControllerTypeToString(controlleType)) && name.EndsWith(".img"))
                {
                    imgFileName = name;
                    // The whole image is read into memory.
                    imgFileData = File.ReadAllBytes(f);
                    // Each controller and hardware pair requires the image to start with the four
                    // ASCII characters listed. On a mismatch, InvalidOperationException is thrown
                    // after the outputs are already set. A file shorter than four bytes throws
                    // IndexOutOfRangeException instead.
                    if (controlleType == ControllerType.HomeLYnk && controllerHardwareType == ControllerHardwareType.HW1)
                    {
                        if (imgFileData[0] != 'L' || imgFileData[1] != 'M' || imgFileData[2] != '2' || imgFileData[3] != '8')
                        {
                            throw new InvalidOperationException("Image file for HomeLYnk (HW1) seems invalid!");
                        }
                    }

                    if (controlleType == ControllerType.HomeLYnk && controllerHardwareType == ControllerHardwareType.HW2and3)
                    {
                        if (imgFileData[0] != 'L' || imgFileData[1] != 'M' || imgFileData[2] != 'X' || imgFileData[3] != '6')
                        {
                            throw new InvalidOperationException("Image file for HomeLYnk (HW2&3) seems invalid!");
                        }
                    }

                    if (controlleType == ControllerType.SpaceLYnk && controllerHardwareType == ControllerHardwareType.HW1)
                    {
                        if (imgFileData[0] != 'S' || imgFileData[1] != 'L' || imgFileData[2] != '2' || imgFileData[3] != '8')
                        {
                            throw new InvalidOperationException("Image file for SpaceLYNk (HW1) seems invalid!");
                        }
                    }

                    if (controlleType == ControllerType.SpaceLYnk && controllerHardwareType == ControllerHardwareType.HW2and3)
                    {
                        if (imgFileData[0] != 'S' || imgFileData[1] != 'L' || imgFileData[2] != 'X' || imgFileData[3] != '6')
                        {
                            throw new InvalidOperationException("Image file for SpaceLYNk (HW2&3) seems invalid!");
                        }
                    }
                    // The loop stops at the first matching file.
                    break;
                }
            }
        }

        private static string GetAssemblyDirectory()
        {
            var assembly = Assembly.GetExecutingAssembly();
            var uriBuilder = new UriBuilder(assembly.CodeBase);
            return Path.GetDirectoryName(Uri.UnescapeDataString(uriBuilder.Path));
        }

        /// <summary>
        /// Maps an environment to its folder name; unmapped values throw
        /// InvalidEnumArgumentException.
        /// </summary>
        private static string ControllerEnvironmentToString(ControllerEnvironmentType environment)
        {
            switch (environment)
            {
                case ControllerEnvironmentType.Production: return "prod";
                case ControllerEnvironmentType.QA: return "qa";
                case ControllerEnvironmentType.Test: return "test";
                case ControllerEnvironmentType.PreProduction: return "preprod";

            }
            throw new InvalidEnumArgumentException(nameof(environment));
        }

        /// <summary>
        /// File-name prefix for each controller type.
        /// </summary>
        private static string ControllerTypeToString(ControllerType controlleType)
        {
            switch (controlleType)
            {
                case ControllerType.HomeLYnk: return "w4k-";
                case ControllerType.SpaceLYnk: return "sl-";
            }
            throw new InvalidEnumArgumentException("ControllerType");
        }

        /// <summary>
        /// Subfolder name for each hardware type.
        /// </summary>
        private static string ControllerHardwareTypeToString(ControllerHardwareType controllerHardwareType)
        {
            switch (controllerHardwareType)
            {
                case ControllerHardwareType.HW1: return "mxs";
                case ControllerHardwareType.HW2and3: return "imx6";
            }
            throw new InvalidEnumArgumentException("ControllerHardwareType");
        }
    }
}
