/*
 * An enumerable collection of SettingsItem entries with a string indexer, per-setting possible
 * values and a SettingChangedEvent. It reports whether settings changed or the application needs a
 * restart, and offers calls to initialize, update, synchronize and restore defaults.
 */
using System;
using System.Collections.Generic;
using lanleLor.Base.Settings;

namespace lanleLor.Base.Interfaces
{
	public interface ISettingsCollection : IEnumerable<SettingsItem>
	{
		event EventHandler<SettingChangedEventArgs> SettingChangedEvent;

		ICollection<SettingsItem> SettingsItems { get; }
		void Initialize();
		void AddPossibleValue(string settingName, string possibleValue);
		IEnumerable<string> GetPossibleValues(string settingName);
		void RegisterSettingsItem(SettingsItem settingsItem);
		object this[string setting] { get; set; }
		void UpdateSettings();
		void SynchronizeSettings();
		bool SettingsChanged { get; }
		bool AppNeedsRestart { get; }
		void RestoreDefaultSettings();
	}
}
