/*
 * Base for finders that recognize one device type's firmware files with a regular expression that
 * has the named groups EcuVersion, RuntimeVersion and Comment. Derived classes assign
 * FirmwareFileRegex and implement CreateFirmware. The base class uses that regex to test file
 * names, to parse versions for FirmwareFactory, and to turn a directory listing into firmware
 * objects with their size on disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using lanleLor.Base.Interfaces;
using lanleLor.Ip.Firmware.Firmwares;

namespace lanleLor.Ip.Firmware
{
    public abstract class FirmwareFinderBase : IFirmwareFinder
    {
        #region consts

        private const string EcuVersionGroupName = "EcuVersion";
        private const string RuntimeVersionGroupName = "RuntimeVersion";
        private const string CommentGroupName = "Comment";
        protected const string FirmwareFileExtension = "bin";
        protected const string FirmwareFilePreffix = "DRAVEVIO";

        #endregion

        #region fields

        /// <summary>
        /// Never assigned in this class; a derived class must set it before any member here is
        /// called, or those calls throw on null.
        /// </summary>
        protected Regex FirmwareFileRegex;
        protected IBranding Branding;

        #endregion

        #region Implementation of IFirmwareFinder

        /// <summary>
        /// DeviceType
        /// </summary>
        public DeviceType DeviceType { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="branding"></param>
        protected FirmwareFinderBase(IBranding branding)
        {
            Branding = branding;
        }

        /// <summary>
        /// Finds firmware files of concrete type in directory and creates list of firmware objects
        /// </summary>
        /// <param name="files">The list of file names that represent files in directory</param>
        /// <param name="directory">Directory from which firmwares should be searched</param>
        /// <returns>Returns the list of firmware objects </returns>
        public IEnumerable<IFirmware> FindFirmwares(string[] files, string directory)
        {
            // Names that do not match are dropped, and a group that is absent or unmatched yields
            // an empty string. The name is the file name with every occurrence of the untrimmed
            // comment text removed; for example, with Comment " beta" the name loses " beta", and
            // with no comment it equals the file name. The size comes from the file in the given
            // directory and is 0 if the file does not exist. The query is lazy, so the matching,
            // the disk lookups and the CreateFirmware calls repeat on each enumeration.
            return files
            .Select(file => new
            {
                file,
                match = FirmwareFileRegex.Match(file)
            })
            .Where(a => a.match.Success)
            .Select(a => new
            {
                a.file,
                a.match,
                ecuVersion = a.match.Groups[EcuVersionGroupName].Value
            })
            .Select(a => new
            {
                a.file,
                a.match,
                a.ecuVersion,
                runtimeVersion = a.match.Groups[RuntimeVersionGroupName].Value
            })
            .Select(a => new
            {
                a.file,
                a.match,
                a.ecuVersion,
                a.runtimeVersion,
                comment = a.match.Groups[CommentGroupName].Value
            })
            .Select(a => new
            {
                a.file,
                a.match,
                a.ecuVersion,
                a.runtimeVersion,
                a.comment,
                name = a.comment == string.Empty ? a.file : a.file.Replace(a.comment, string.Empty)
            })
            .Select(a => new
            {
                a.file,
                a.match,
                a.ecuVersion,
                a.runtimeVersion,
                a.comment,
                a.name,
                fileInfo = new FileInfo(Path.Combine(directory, a.file))
            })
            .Select(a => new
            {
                a.file,
                a.match,
                a.ecuVersion,
                a.runtimeVersion,
                a.comment,
                a.name,
                a.fileInfo,
                size = a.fileInfo.Exists ? a.fileInfo.Length : 0L
            })
            .Select( a => CreateFirmware(a.file, a.name, a.ecuVersion, a.runtimeVersion, directory, DeviceType, a.comment.Trim(), a.size));
        }

        /// <summary>
        /// Checks if the file is Firmware file
        /// </summary>
        /// <param name="firmwareFileName">Name of the firmware file</param>
        /// <returns>Returns true if the file is firmware file, otherwise false</returns>
        public bool CheckIfFileIsFirmwareFile(string firmwareFileName)
        {
            return FirmwareFileRegex.IsMatch(firmwareFileName);
        }

        public string ParseEcuVersion(string firmwareFileName)
        {
            // A name that does not match yields an empty string rather than an error, because a
            // failed Match reports empty group values.
            return FirmwareFileRegex.Match(firmwareFileName).Groups[EcuVersionGroupName].Value;
        }

        public string ParseRuntimeVersion(string firmwareFileName)
        {
            return FirmwareFileRegex.Match(firmwareFileName).Groups[RuntimeVersionGroupName].Value;
        }

        /// <summary>
        /// Receives the trimmed comment and the size found on disk, which is 0 when the file is
        /// absent; deviceType is this finder's own DeviceType.
        /// </summary>
        protected abstract IFirmware CreateFirmware(string file, string name, string ecuVersion, string runtimeVersion, string directory, DeviceType deviceType, string comment, long size = 0);
        #endregion
    }
}
