/*
 * Checks a downloaded update before it is applied. ValidateAssemblies requires all twelve core
 * library files somewhere under the extraction folder, then runs each one through
 * AssemblyDescription.Validate with the update configuration. ValidateChecksum compares an MD5
 * hash of the downloaded zip with the expected value. Each failure in ValidateAssemblies logs and
 * shows a message box before returning false.
 */
namespace lanleLor.Update
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography;

    using Ionic.Zip;

    using lanleLor.Base;
    using lanleLor.Base.Localization;
    using lanleLor.Base.Interfaces;
    using lanleLor.Base.Logger;
    using lanleLor.Utils;

    /// <summary>
    /// Update validator class.
    /// </summary>
    public class UpdateValidator
    {
        private static readonly string[] CoreAssemblies = { "Base.dll", "Communication.dll", "CommunicationModel.dll", "Configuration.dll", "Extensibility.dll", "Ip.dll", "GUI.dll", "Log.dll", "SBus.dll", "Tool.Version.dll", "Update.dll", "Utils.dll" };

        private readonly IMessageBoxService _messageBoxService;

        private readonly IFileSystem _fileSystem;

        private readonly Logger _log = Logger.GetLogger();

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateValidator"/> class.
        /// </summary>
        /// <param name="messageBoxService">Message box service.</param>
        /// <param name="fileSystem">Filesystem.</param>
        public UpdateValidator(IMessageBoxService messageBoxService, IFileSystem fileSystem)
        {
            this._messageBoxService = messageBoxService;
            this._fileSystem = fileSystem;
        }

        /// <summary>
        /// Validates the assemblies.
        /// Check if core asemblies are present and validate core assemblies.
        /// </summary>
        /// <param name="extractionPath">Extraction path.</param>
        /// <param name="updateConfiguration">Update configuration.</param>
        /// <returns>Whether validation has been successful.</returns>
        public bool ValidateAssemblies(string extractionPath, IUpdateConfiguration updateConfiguration)
        {
            var files = Directory.EnumerateFiles(extractionPath, "*.dll", SearchOption.AllDirectories).ToArray();
            // File names are compared without their folders, so a core library found in any
            // subfolder counts; a missing one gives the generic localized warning.
            if (!CollectionUtils.ContainsAll(files.Select(Path.GetFileName), CoreAssemblies))
            {
                this.ShowWarningInformation();
                return false;
            }


            // Every copy of a core file name is checked, so a file found in two subfolders is
            // validated twice; the full path is passed as File.
            var result = files.Where(assembly => CoreAssemblies.Contains(Path.GetFileName(assembly)))
                    .Select(assembly => new AssemblyDescription()
                    {
                        File = assembly,
                    })
                    .Where(description => !description.Validate(updateConfiguration))
                    .ToArray();

            if (result.Any())
            {
                // Lists the failing file names one per line in the message shown to the user.
                var message = "Assemblies " + string.Join(Environment.NewLine, result.Select(a => Path.GetFileName(a.File))) + " didn't pass examination";
                ShowWarningInformation(message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Validates the checksum.
        /// </summary>
        /// <param name="downloadedZip">Downloaded zip.</param>
        /// <param name="checksum">Checksum extracted from update description document.</param>
        /// <returns>True if checkums are the same False otherwise.</returns>
        public bool ValidateChecksum(ZipFile downloadedZip, string checksum)
        {
            var downloadedZipMd5 = ComputeCheckSum(downloadedZip);
            this._log.LogInfo($"Expected checksum {checksum} of {downloadedZip.Name}, calculated: {downloadedZipMd5}");

            // An empty or whitespace expected checksum always fails. Otherwise the trimmed value
            // must equal the computed text exactly, including case and dashes.
            return !string.IsNullOrWhiteSpace(checksum) && downloadedZipMd5 == checksum.Trim();
        }

        /// <summary>
        /// Computes the checksum of ZipFile.
        /// </summary>
        /// <param name="downloadedZip">Downloaded ZIP file.</param>
        /// <returns>Checksum.</returns>
        private string ComputeCheckSum(ZipFile downloadedZip)
        {
            var checksum = string.Empty;
            using (var md5 = MD5.Create())
            {
                // The zip is read again from its path on disk through the file system abstraction,
                // not from the ZipFile object.
                using (var file = this._fileSystem.OpenRead(downloadedZip.Name))
                {
                    // BitConverter.ToString produces uppercase hex byte pairs joined by dashes, in
                    // the form "AB-CD-...", which is the format the expected checksum must use.
                    checksum = BitConverter.ToString(md5.ComputeHash(file));
                }
            }

            return checksum;
        }

        private void ShowWarningInformation(string message = null)
        {
            // Without a message the user sees the localized "FailedToDownloadUpdates" text; with
            // one, the message itself is shown and logged.
            if (message == null)
            {
                _log.LogInfo("Assemblies verification has failed. Interrupting update process.");
                this._messageBoxService.ShowInformation(LocalizableStrings.Instance.GetString("FailedToDownloadUpdates"));
                return;
            }

            _log.LogInfo("Assemblies verification has failed. Interrupting update process. Reason: {0}", message);
            this._messageBoxService.ShowInformation(message);
        }
    }
}
