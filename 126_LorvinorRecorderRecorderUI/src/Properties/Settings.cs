/*
 * The UI's user settings: the panel shown last and the most recently used filters, searches and
 * connection strings (one list per database provider).
 */
using System.Collections.Specialized;
using System.Configuration;

namespace Lorvinor.Recorder.RecorderUI.Properties
{
    public sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [UserScopedSetting]
        public string ActivePanel
        {
            get => (string)this[nameof(ActivePanel)];
            set => this[nameof(ActivePanel)] = value;
        }

        [UserScopedSetting]
        public StringCollection MruFilters
        {
            get => (StringCollection)this[nameof(MruFilters)];
            set => this[nameof(MruFilters)] = value;
        }

        [UserScopedSetting]
        public StringCollection MruSearches
        {
            get => (StringCollection)this[nameof(MruSearches)];
            set => this[nameof(MruSearches)] = value;
        }

        [UserScopedSetting]
        public StringCollection MruConnectionStrings_SqlLite
        {
            get => (StringCollection)this[nameof(MruConnectionStrings_SqlLite)];
            set => this[nameof(MruConnectionStrings_SqlLite)] = value;
        }

        [UserScopedSetting]
        public StringCollection MruConnectionStrings_MySql
        {
            get => (StringCollection)this[nameof(MruConnectionStrings_MySql)];
            set => this[nameof(MruConnectionStrings_MySql)] = value;
        }

        [UserScopedSetting]
        public StringCollection MruConnectionStrings_MicrosoftSqlServer
        {
            get => (StringCollection)this[nameof(MruConnectionStrings_MicrosoftSqlServer)];
            set => this[nameof(MruConnectionStrings_MicrosoftSqlServer)] = value;
        }

        [UserScopedSetting]
        public StringCollection MruConnectionStrings_Odbc
        {
            get => (StringCollection)this[nameof(MruConnectionStrings_Odbc)];
            set => this[nameof(MruConnectionStrings_Odbc)] = value;
        }

        [UserScopedSetting]
        public StringCollection MruConnectionStrings_OleDb
        {
            get => (StringCollection)this[nameof(MruConnectionStrings_OleDb)];
            set => this[nameof(MruConnectionStrings_OleDb)] = value;
        }

        [UserScopedSetting]
        public StringCollection MruConnectionStrings_Custom
        {
            get => (StringCollection)this[nameof(MruConnectionStrings_Custom)];
            set => this[nameof(MruConnectionStrings_Custom)] = value;
        }
    }
}
