/*
 * Keeps the firmware file names marked as ignored. They are loaded once from a text file in the
 * local firmware directory and the file is rewritten on every change. That directory is the
 * executing assembly's folder combined with a path from settings.
 */
using lanleLor.Base.Logger;
using lanleLor.Configuration;
using lanleLor.Ip.Firmware.Firmwares;
using lanleLor.Ip.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace lanleLor.Ip.Firmware
{
    public class IgnoredFirmwaresManager : IIgnoredFirmwaresManager
    {
        private const string IpFirmwareDirectory = "Load IP firmware to local directory";
        private const string IgnoredFirmwaresFileName = "IngoredFirmwares.txt";


        #region Fields

        private readonly string _pathToFileWithIgnoredFirmwares;
        private readonly ISettingsManager _settingsManager;
        private readonly List<string> _ignoredFirmwaresNames;

        #endregion Fields

        public IgnoredFirmwaresManager(ISettingsManager settingsManager)
        {
            _settingsManager = settingsManager;
            // _settingsManager must already be assigned here, because LocalFirmwareDirectory reads
            // the setting.
            _pathToFileWithIgnoredFirmwares = Path.Combine(LocalFirmwareDirectory, IgnoredFirmwaresFileName);
            if (File.Exists(_pathToFileWithIgnoredFirmwares))
            {
                try
                {
                    // One name per line; a read failure is logged and leaves an empty list, so
                    // construction still succeeds.
                    _ignoredFirmwaresNames = File.ReadAllLines(_pathToFileWithIgnoredFirmwares).ToList();
                }
                catch (Exception e)
                {
                    Logger.GetLogger().LogError(e, $"Failed to load ignored firmwared. Details: {e.Message}");
                    _ignoredFirmwaresNames = new List<string>();
                }
            }
            else
            {
                _ignoredFirmwaresNames = new List<string>();
            }
        }

        public IEnumerable<string> GetIgnoredFirmwares()
        {
            return _ignoredFirmwaresNames;
        }

        public void OnIgnoreFlageOfFirmwareChanged(IFirmware firmware, bool ignore)
        {
            // If the file held duplicates, only the first is removed; adding a name already
            // present or removing an absent one changes nothing, but the file is still rewritten.
            var alreadyContains = _ignoredFirmwaresNames.Contains(firmware.FileName);
            if (alreadyContains && !ignore)
            {
                _ignoredFirmwaresNames.Remove(firmware.FileName);
            }
            else if (!alreadyContains && ignore)
            {
                _ignoredFirmwaresNames.Add(firmware.FileName);
            }

            try
            {
                // On failure only a log entry is written, and the in-memory list keeps the change,
                // so the list and the file can differ.
                File.Delete(_pathToFileWithIgnoredFirmwares);
                File.WriteAllText(_pathToFileWithIgnoredFirmwares, string.Join(Environment.NewLine, _ignoredFirmwaresNames));
            }
            catch (Exception e)
            {
                Logger.GetLogger().LogError(e, $"Failed to update ignored firmwares. Details: {e.Message}");
            }
        }

        public string LocalFirmwareDirectory => Path.Combine(
                    Path.GetDirectoryName(
                        Path.Combine(
                            new[] {
                            Assembly.GetExecutingAssembly().CodeBase.Replace("file:///", string.Empty)
                        })), _settingsManager[IpFirmwareDirectory, false]);
    }
}
