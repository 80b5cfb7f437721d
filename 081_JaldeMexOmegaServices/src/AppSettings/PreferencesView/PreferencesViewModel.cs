/*
 * Loads the stored user preferences into bindable properties and writes every later edit straight
 * back to PreferencesVM, saving at once. The constructor fills the six editable values from
 * Preferences.Instance.Infos. Only after that does it hook its own PropertyChanged event. From
 * then on, any property notification runs one handler that compares all six values with the stored
 * object, copies the ones that differ and calls Save once. The commands step the spare percentage,
 * reset the values to installation defaults, and turn an ISaveLogHelper archive into a zip the
 * user saves.
 */
using Microsoft.Win32;
using NLog;
using JaldeMex.Omega.AppPreferences.AppSettings;
using JaldeMex.Omega.AppPreferences.AppSettings.PreferencesSettings;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Services.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;

namespace JaldeMex.Omega.Services.AppSettings.PreferencesView
{
    public class PreferencesViewModel : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Builds the temporary log archive for ExportLogsExecute. It is passed to the constructor,
        /// while the other services come from DIHelper.
        /// </summary>
        private readonly ISaveLogHelper saveLogHelper;
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        private PreferencesUser preferences;
        private readonly IConfigSettings configSettings;
        private readonly IDialogService dialogService;

        private Language selectedLanguage;
        private Region selectedCatalog;
        private GroupAddressScheme selectedGrpAddressScheme;
        /// <summary>
        /// Filled once per view model, unlike Languages and GroupAddressSchemes, which call their
        /// factories on every get. SelectedCatalog is always looked up in this list so the
        /// selection is one of its items.
        /// </summary>
        private readonly List<Region> _catalogs = Region.GetCatalogRegions();

        private bool advancedParametersEnabled;

        // Company name
        private string companyName;

        private int spares;

        #region commands

        private ICommand upSpares;
        private ICommand downSpares;
        private ICommand defaultPreviousPreferences;
        private ICommand exportLogs;

        /// <summary>
        /// Commands are created on first access and cached, so bindings always get the same
        /// instance.
        /// </summary>
        public ICommand DefaultPreviousPreferences => defaultPreviousPreferences ?? (defaultPreviousPreferences = new DelegateCommand(DefaultPreviousPreferencesExecute));
        public ICommand ExportLogs => exportLogs ?? (exportLogs = new DelegateCommand(ExportLogsExecute));
        #endregion

        public PreferencesUser PreferencesVM
        {
            get => preferences;
            set
            {
                preferences = value;
                OnPropertyChanged("PreferencesVM");
            }
        }

        public int Spares
        {
            get => spares;
            set
            {
                spares = value;
                OnPropertyChanged("Spares");
            }
        }

        public List<Language> Languages => Language.GetLanguages();

        public Language SelectedLanguage
        {
            get => selectedLanguage;
            set
            {
                selectedLanguage = value;
                OnPropertyChanged("SelectedLanguage");
            }
        }

        public List<Region> Catalogs => _catalogs;

        public Region SelectedCatalog
        {
            get => selectedCatalog;
            set
            {
                // Raises PropertyChanged only when a different value is assigned, so re-selecting
                // the same catalog does not run the save handler.
                if (selectedCatalog != value)
                {
                    selectedCatalog = value;
                    OnPropertyChanged("SelectedCatalog");
                }
            }
        }

        public List<GroupAddressScheme> GroupAddressSchemes => GroupAddressScheme.GetGroupAddressSchemes();

        public GroupAddressScheme SelectedGrpAddressScheme
        {
            get => selectedGrpAddressScheme;
            set
            {
                selectedGrpAddressScheme = value;
                OnPropertyChanged("SelectedGrpAddressScheme");
            }
        }

        public bool AdvancedParametersEnabled
        {
            get => advancedParametersEnabled;
            set
            {
                advancedParametersEnabled = value;
                OnPropertyChanged("AdvancedParametersEnabled");
            }
        }

        public string CompanyName
        {
            get => companyName;
            set
            {
                companyName = value;
                OnPropertyChanged("CompanyName");
            }
        }

        #region operations

        public ICommand UpSpares => upSpares ?? (upSpares = new DelegateCommand(UpSparesExecute));
        public ICommand DownSpares => downSpares ?? (downSpares = new DelegateCommand(DownSparesExecute));

        #endregion

        #region Tracking (Integrator and Expert version)
        /// <summary>
        /// Hard-wired to false. The IsTrackingEnabled setter below writes straight to
        /// configSettings and raises no PropertyChanged.
        /// </summary>
        public bool IsTrackingFeatureEnabled => false;
        public bool IsTrackingEnabled
        {
            get => configSettings.IsTrackingEnabled;
            set => configSettings.IsTrackingEnabled = value;
        }

        #endregion

        #region Standalone (Integrator and Expert version)
        /// <summary>
        /// Always Visible; nothing in this class changes it.
        /// </summary>
        public Visibility StandaloneVisibility => System.Windows.Visibility.Visible;
        #endregion

        public bool IsIntegratorVersion => configSettings.IsIntegratorVersion;

        public PreferencesViewModel(ISaveLogHelper saveLogHelper)
        {
            var currentPreferencesUser = Preferences.Instance.Infos;

            this.saveLogHelper = saveLogHelper;

            configSettings = DIHelper.GetRequiredService<IConfigSettings>() as IConfigSettings;

            dialogService = DIHelper.GetRequiredService<IDialogService>() as IDialogService;

            Spares = currentPreferencesUser.Spares;

            // A non-empty SelectedGrpAddressScheme string wins over the GroupAddressScheme enum.
            // The handler clears the string whenever it writes the enum, so after any change the
            // next load uses the enum.
            SelectedGrpAddressScheme = string.IsNullOrEmpty(currentPreferencesUser.SelectedGrpAddressScheme) ? GroupAddressScheme.GetGroupAddressSchemeFromEnum(currentPreferencesUser.GroupAddressScheme) : GroupAddressScheme.GetGroupAddressSchemeFromEnum(currentPreferencesUser.SelectedGrpAddressScheme);
            SelectedLanguage = Language.GetLanguageFromCulture(currentPreferencesUser.Language);
            CompanyName = currentPreferencesUser.CompanyName;
            var currentCatalog = Region.GetRegionByCode(currentPreferencesUser.Catalog);
            // Matched by AsRegionCode so the selection is the instance held in Catalogs. If no
            // entry matches, FirstOrDefault yields the default value.
            SelectedCatalog = Catalogs.FirstOrDefault(c => c.AsRegionCode == currentCatalog.AsRegionCode);

            // Integrator versions always start with advanced parameters on, whatever was stored.
            AdvancedParametersEnabled = configSettings.IsIntegratorVersion || currentPreferencesUser.AdvancedParametersEnabled;

            // Subscribed only after the values above are set, so those assignments run no handler
            // while PreferencesVM, which the handler dereferences, is still unset.
            PropertyChanged += PreferencesViewModel_PropertyChanged;
            // Must stay last. Its setter raises PropertyChanged, so the handler runs once against
            // the loaded object and saves anything adjusted on load, such as the advanced flag
            // forced on for integrator versions.
            PreferencesVM = currentPreferencesUser;
        }

        /// <summary>
        /// Ignores e.PropertyName and compares all six values on every notification, so one handler
        /// serves every property. It writes to PreferencesVM's members rather than through this
        /// object's setters, so it raises no further notification here. Every selected value must
        /// be non-null because each comparison dereferences it.
        /// </summary>
        private void PreferencesViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var changed = false;

            if (PreferencesVM.Language != SelectedLanguage.ToCulture())
            {
                // The thread cultures are switched and the notice shown before the stored language
                // is updated.
                SetApplicationLanguage(SelectedLanguage.ToCulture());

                dialogService.ShowDialog(Resources_Preferences.MsgLanguagesChanged, true, Resources_Preferences.TitleLanguagesChanged, DialogServiceButtons.Ok, DialogServiceIcon.Information);

                PreferencesVM.Language = SelectedLanguage.ToCulture();
                changed = true;
            }

            if (PreferencesVM.Catalog != SelectedCatalog.AsRegionCode.ToString())
            {
                PreferencesVM.Catalog = SelectedCatalog.AsRegionCode.ToString();
                changed = true;
            }

            if (PreferencesVM.Spares != Spares)
            {
                PreferencesVM.Spares = Spares;
                changed = true;
            }

            if (PreferencesVM.GroupAddressScheme != SelectedGrpAddressScheme.ToEnum())
            {
                PreferencesVM.GroupAddressScheme = SelectedGrpAddressScheme.ToEnum();
                // Clearing the string makes the constructor fall back to the enum on the next
                // load.
                PreferencesVM.SelectedGrpAddressScheme = null;
                changed = true;
            }

            if (PreferencesVM.CompanyName != CompanyName)
            {
                PreferencesVM.CompanyName = CompanyName;
                changed = true;
            }

            if (PreferencesVM.AdvancedParametersEnabled != AdvancedParametersEnabled)
            {
                PreferencesVM.AdvancedParametersEnabled = advancedParametersEnabled;
                changed = true;
            }

            // Only a real difference saves. Spares, for example, raises PropertyChanged even when
            // set to its current value, but then nothing differs and nothing is written.
            if (changed)
            {
                Preferences.Instance.Save();
            }
        }

        /// <summary>
        /// Sets both formatting and UI culture for the calling thread only. An unknown culture name
        /// makes the CultureInfo constructor throw.
        /// </summary>
        private void SetApplicationLanguage(string lang)
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo(lang);
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(lang);
        }

        #region commands

        private void UpSparesExecute()
        {
            // Steps by 5 below a ceiling: 90 becomes 95, and at 95 the guard stops, so multiples
            // of 5 stay within 0 to 95.
            if (Spares < 95)
            {
                Spares += 5;
            }
        }

        private void DownSparesExecute()
        {
            // Mirror of UpSparesExecute: 5 becomes 0, and at 0 nothing happens.
            if (Spares > 0)
            {
                Spares -= 5;
            }
        }

        /// <summary>
        /// Each assignment goes through a setter, so the handler may save after every step. A
        /// language that differs also shows the language-changed notice.
        /// </summary>
        private void DefaultPreviousPreferencesExecute()
        {
            Spares = 0;
            // Uses InstalledUICulture, the operating system's installed culture, not the thread's
            // current culture, for both language and catalog.
            SelectedLanguage = Language.GetLanguageFromCulture(CultureInfo.InstalledUICulture.ToString());
            var currentCatalog = Region.GetRegionFromCulture(CultureInfo.InstalledUICulture.ToString());
            SelectedCatalog = Catalogs.FirstOrDefault(c => c.AsRegionCode == currentCatalog.AsRegionCode);
            CompanyName = Resources_Preferences.txtDefaultCompanyName;
            SelectedGrpAddressScheme = GroupAddressScheme.Incremental;
            AdvancedParametersEnabled = configSettings.IsIntegratorVersion;
        }

        private void ExportLogsExecute()
        {
            string tempArchiveFile = null;

            try
            {
                // The wait cursor covers archive building and the save dialog, and is disposed
                // when the block ends, even on exception.
                using (new WaitCursor())
                {
                    // The archive is built before a destination is asked for, so it exists even if
                    // the user cancels; the finally block removes it in every case.
                    tempArchiveFile = saveLogHelper.ExportLogs();

                    // Produces ExportLogs_dd_MM_yyyy.zip from today's date. The invariant culture
                    // keeps the format unaffected by the chosen language.
                    string defaultFileName = "ExportLogs" + DateTime.Today.ToString("_dd_MM_yyyy", CultureInfo.InvariantCulture) + ".zip";
                    var dialog = new SaveFileDialog()
                    {
                        FileName = defaultFileName,
                        AddExtension = true,
                        CheckFileExists = false,
                        Filter = "Zip file|*.zip",
                        Title = Resources_Preferences.titleExportLogs,
                        DefaultExt = ".zip"
                    };

                    // ShowDialog returns bool?, so both false (cancel) and null mean nothing is
                    // copied.
                    if (dialog.ShowDialog() == true)
                    {
                        // Overwrite is true, so choosing an existing file replaces it.
                        File.Copy(tempArchiveFile, dialog.FileName, true);
                        _logger.Info($"Log files were successfully exported to: {dialog.FileName}");
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure, whether building or copying the archive, is logged and shown in a
                // modal dialog instead of reaching the command caller.
                _logger.Error(e, "Error while exporting log files: {0}", e);
                var msg = Resources_Preferences.msgErrorExportLogs;
                dialogService.ShowDialog(msg, true, Resources.Resources_ProjectManagement.errorModalTitle);
            }
            finally
            {
                // tempArchiveFile stays null if ExportLogs threw, so only a created archive is
                // deleted; a failed delete is just logged.
                if ((tempArchiveFile != null) && File.Exists(tempArchiveFile))
                {
                    try
                    {
                        File.Delete(tempArchiveFile);
                    }
                    catch (Exception e)
                    {
                        _logger.Error(e, "Unable to detele temporarty zip file: " + tempArchiveFile, e);
                    }
                }
            }
        }

        #endregion
    }
}
