/*
 * Drives the main window. It builds the four panel view models over a shared service provider,
 * restores and saves the selected panel, and tracks two license flags for the demo notice. It also
 * exposes commands for localized help and for opening update links. Selecting a page clears
 * IsActive on the old page, sets it on the new one and saves the new page's name. UpdateInfo is
 * set from outside, and the flags derived from it gate the release-notes and download commands.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Lorvinor.Recorder.Core;
using Lorvinor.Recorder.Core.Utilities;
using Lorvinor.Recorder.RecorderUI.Properties;
using Lorvinor.Recorder.RecorderUI.Service;
using Lorvinor.Recorder.RecorderUI.View;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Win32;
using Serilog;
using Lorvinor.Recorder.RecorderUI.Startup;
using Microsoft.Extensions.Configuration;

using Lorvinor.Recorder.RecorderUI.Startup.Updates;

namespace Lorvinor.Recorder.RecorderUI.ViewModel;

public partial class MainWindowViewModel : ObservableObject, IActivePanelService
{
    /// <summary>
    /// Setting this also raises change notifications for the three update flags, which are computed
    /// from it.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsUpdateAvailable), nameof(IsUpdateReleaseNotesAvailable), nameof(IsUpdateDownloadAvailable))]
    [NotifyCanExecuteChangedFor(nameof(ShowReleaseNotesCommand), nameof(DownloadUpdateCommand))]
    private UpdateInfo _updateInfo;
        

    private readonly IServiceProvider _serviceProvider;
    private readonly RecorderOptionsViewModel _options;
    private readonly RecordPanelViewModel _recordPanelViewModel;
    private readonly ConvertPanelViewModel _convertPanelViewModel;
    private readonly AnalyzePanelViewModel _analyzePanelViewModel;
    private readonly InfoPanelViewModel _infoPanelViewModel;
    private bool _uiDemoMode;
    private bool _runDemoMode;

    public MainWindowViewModel(IServiceProvider serviceProvider)
    {
        // Local registrations come first, so this window and its panels resolve to these exact
        // instances. The lambdas read the fields when resolved, so resolving a panel before it is
        // assigned below yields null.
        _serviceProvider = new CombinedServiceProvider(
            [
                new ServiceCollection()
                    .AddTransient<MainWindowViewModel>(_ => this)
                    .AddTransient<IActivePanelService>(_ => this)
                    .AddTransient<RecordPanelViewModel>(_ => _recordPanelViewModel)
                    .AddTransient<ConvertPanelViewModel>( _ => _convertPanelViewModel)
                    .AddTransient<AnalyzePanelViewModel>(_ => _analyzePanelViewModel)
                    .AddTransient<RecorderOptionsViewModel>(sp => new RecorderOptionsViewModel(sp))
                .BuildServiceProvider(),
                serviceProvider
            ]);


        // Panels are built in this order, so a panel that resolves a later panel in its own
        // constructor gets null.
        _recordPanelViewModel = new RecordPanelViewModel(_serviceProvider);
        _convertPanelViewModel = new ConvertPanelViewModel(_serviceProvider);
        _analyzePanelViewModel = new AnalyzePanelViewModel(_serviceProvider);
        _infoPanelViewModel = new InfoPanelViewModel(_serviceProvider);

        Pages = [_recordPanelViewModel, _convertPanelViewModel, _analyzePanelViewModel, _infoPanelViewModel];

        // With no saved name, or a name matching no page, the selection falls back to the record
        // panel, which is first in Pages.
        var activePanelSetting = Settings.Default.ActivePanel;
        PageViewModel activePanel = null;
        if(activePanelSetting != null)
            activePanel = Pages.FirstOrDefault(p => p.Name == activePanelSetting);
        // Assigning runs OnSelectedPageChanging, which activates the page and writes its name back
        // to the setting.
        SelectedPage = activePanel ?? Pages.First();

        // This is separate from the transient registration above, which creates a new instance
        // each time it is resolved.
        _options = new RecorderOptionsViewModel(_serviceProvider);


        _uiDemoMode = !Licensing.IsComponentLicensed("RECORDER");
        _runDemoMode = !Licensing.IsComponentLicensed("RECORDER-RUN");

        // The handler is attached only when some component was unlicensed at construction, so a
        // fully licensed start never re-reads the flags.
        if (_uiDemoMode || _runDemoMode)
        {
            Licensing.LicenseChanged += (_, _) =>
            {
                _uiDemoMode = !Licensing.IsComponentLicensed("RECORDER");
                _runDemoMode = !Licensing.IsComponentLicensed("RECORDER-RUN");
                OnPropertyChanged(nameof(IsDemoMode));
                OnPropertyChanged(nameof(DemoText));
            };
        }
    }



    public PageViewModel[] Pages { get; }

    public string ActivePanelName
    {
        get => SelectedPage?.Name;
        set
        {
            // Unknown names are ignored, and the current page stays selected.
            var panel = Pages.FirstOrDefault(p => p.Name == value);
            if(panel != null)
            {
                SelectedPage = panel;
            }
        }
    }

    [ObservableProperty]
    private PageViewModel _selectedPage;
    public InfoPanelViewModel InfoPanelViewModel => _infoPanelViewModel;
    /// <summary>
    /// Runs before the new value is stored. A null new value leaves the saved setting unchanged.
    /// </summary>
    partial void OnSelectedPageChanging(PageViewModel oldValue, PageViewModel newValue)
    {
        if(oldValue != null)
            oldValue.IsActive = false;

        if (newValue != null)
        {
            newValue.IsActive = true;
            Settings.Default.ActivePanel = newValue.Name;
        }
    }

    public bool IsUpdateAvailable => UpdateInfo != null;

    public bool IsUpdateReleaseNotesAvailable => UpdateInfo != null && !string.IsNullOrEmpty(UpdateInfo.ReleaseNotesUrl);
    public bool IsUpdateDownloadAvailable => UpdateInfo != null && !string.IsNullOrEmpty(UpdateInfo.Url);
    /// <summary>
    /// Only the UI flag decides whether the notice shows, while DemoText picks its wording from
    /// both flags.
    /// </summary>
    public bool IsDemoMode => _uiDemoMode;
    public string DemoText
    {
        get
        {
            // If both components are unlicensed, this gives Demo_Text. If only RECORDER-RUN is
            // unlicensed, it gives RunDemo_Text. If both are licensed, it gives an empty string.
            if(_runDemoMode && _uiDemoMode)
                return Resources.Demo_Text;
            if(_uiDemoMode)
                return Resources.UIDemo_Text;
            if(_runDemoMode)
                return Resources.RunDemo_Text;
            return "";
        }
    }

    /// <summary>
    /// First throws if Licensing.MachineIds is empty.
    /// </summary>
    public string MachineID => Licensing.MachineIds.First();

    public string Title => $"{Resources.MainWindow_Title} v{Assembly.GetExecutingAssembly().GetName().Version}";

    /// <summary>
    /// Evaluated once. Any UI culture starting with de, such as de-AT, uses the de folder, and all
    /// others use en. A missing file yields null, and a file added later is not picked up.
    /// </summary>
    private readonly Lazy<string> _helpFile = new(() =>
    {
        var culture = "en";
        if (System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("de", StringComparison.OrdinalIgnoreCase))
        {
            culture = "de";
        }


        var path = Path.Combine(AppContext.BaseDirectory, culture, "Recorder.chm");
        if(File.Exists(path))
            return path;
        return null;
    });

    [RelayCommand(CanExecute = nameof(CanShowHelp))]
    private void ShowHelp()
    {
        if (_helpFile.Value == null)
            return;

        System.Windows.Forms.Help.ShowHelpIndex(null, _helpFile.Value);
        
    }
    /// <summary>
    /// Reading Value here runs the culture and file check on the first CanExecute query.
    /// </summary>
    private bool CanShowHelp() => _helpFile.Value != null;

    [RelayCommand(CanExecute = nameof(CanShowReleaseNotes))]
    private void ShowReleaseNotes()
    {
        // UseShellExecute is needed so the URL opens through the shell, because .NET 8 defaults it
        // to false.
        if (UpdateInfo?.ReleaseNotesUrl != null)
            Process.Start(new ProcessStartInfo(UpdateInfo.ReleaseNotesUrl) { UseShellExecute = true });
    }
    private bool CanShowReleaseNotes() => IsUpdateReleaseNotesAvailable;

    [RelayCommand(CanExecute = nameof(CanDownloadUpdate))]
    private void DownloadUpdate()
    {
        if (UpdateInfo?.Url != null)
            Process.Start(new ProcessStartInfo(UpdateInfo.Url) { UseShellExecute = true });
    }

    private bool CanDownloadUpdate() => IsUpdateDownloadAvailable;

}
