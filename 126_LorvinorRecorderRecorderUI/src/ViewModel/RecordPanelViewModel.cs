/*
 * Backs the recording page: it holds one RecorderConfiguration, exposes its sources and sinks as
 * lazily built observable view-model lists, and marks the page dirty on edits. Commands create,
 * open and save the configuration file, add, scan and delete sources and sinks, and start
 * Recorder.exe as a console process or install it as a Windows service, passing the saved file
 * name. Start and install both save first and stop if there is still no file name or edits remain
 * unsaved. While the page is active, a one-second timer polls the registry for the service key and
 * refreshes the install and uninstall commands when its presence changes.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net.Mime;
using System.Security.AccessControl;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Lorvinor.Recorder.Core.Utilities;
using Lorvinor.Recorder.Engine;
using Lorvinor.Recorder.Engine.Sinks;
using Lorvinor.Recorder.Engine.Sources;
using Lorvinor.Recorder.RecorderConsole;
using Lorvinor.Recorder.RecorderUI.Service;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Win32;

namespace Lorvinor.Recorder.RecorderUI.ViewModel;

public class RecordPanelViewModel : PageViewModel
{
    /// <summary>
    /// Used both as the registry subkey whose presence means "installed" and as the name passed to
    /// the install and uninstall helpers, so the two always agree.
    /// </summary>
    private const string ServiceName = "Recorder";

    private readonly IServiceProvider? _serviceProvider;
    private readonly ILogger<RecordPanelViewModel> _logger;

    private RecorderConfiguration _configuration;
    private string? _configFileName;
    private ObservableCollection<SourceViewModel>? _sources;
    private ObservableCollection<SinkViewModel>? _sinks;
    private bool _isDirty;
    private object? _selectedObject;

    /// <summary>
    /// Non-null only between a successful start and the process's Exited event; CanStart reads it
    /// to block a second start.
    /// </summary>
    private System.Diagnostics.Process? _runningRecorder;
    private bool _serviceIsInstalled;
    /// <summary>
    /// Opened in OnActivated and disposed in OnDeactivated; UpdateServiceInstallationState does
    /// nothing while it is null, so a failed open leaves the install state at its last value.
    /// </summary>
    private RegistryKey? _servicesKey;
    private DispatcherTimer? _queryRegistryTimer;

    public RecordPanelViewModel()
        : this(null)
    { }

    public RecordPanelViewModel(IServiceProvider? serviceProvider)
    {
        _serviceProvider = serviceProvider;
        // With no provider or no registered logger, a NullLogger is used, so logging calls never
        // need a null check.
        _logger = serviceProvider?.GetService<ILogger<RecordPanelViewModel>>() ?? new Microsoft.Extensions.Logging.Abstractions.NullLogger<RecordPanelViewModel>();
        // NewConfig assigns _configuration, which lets the non-nullable field be left unset here.
        NewConfig();
    }

    public override string Name
        => "RecordPanel";

    public override ImageSource Icon
        => new BitmapImage(new Uri("/Resources/Record32x32.png", UriKind.RelativeOrAbsolute));

    public override string Title
        => Properties.Resources.RecordPanel_Title;

    protected override void OnActivated()
    {
        base.OnActivated();
        if (OperatingSystem.IsWindows())
        {
            // Only enumerate rights are requested; opening fails to null rather than throwing when
            // the key is absent, and then no timer is created.
            _servicesKey = Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Services", RegistryRights.EnumerateSubKeys);
            if (_servicesKey is not null)
            {
                _queryRegistryTimer = new DispatcherTimer(
                    interval: TimeSpan.FromMilliseconds(1000),
                    priority: DispatcherPriority.Normal,
                    callback: (_, _) =>
                    {
                        UpdateServiceInstallationState();
                    },
                    dispatcher: Dispatcher.CurrentDispatcher);
                // Called once before starting the timer so the commands reflect the real state at
                // once instead of after the first one-second tick.
                UpdateServiceInstallationState();
                _queryRegistryTimer.Start();
            }
        }
    }

    protected override void OnDeactivated()
    {
        // The timer is stopped before the key it reads is disposed, so no tick runs against a
        // disposed key.
        if (_queryRegistryTimer is not null)
        {
            _queryRegistryTimer.Stop();
            _queryRegistryTimer = null;
        }

        if (OperatingSystem.IsWindows() && _servicesKey is not null)
        {
            _servicesKey.Dispose();
            _servicesKey = null;
        }
        base.OnDeactivated();
    }

    private void UpdateServiceInstallationState()
    {
        if (OperatingSystem.IsWindows() && _servicesKey is not null)
        {
            bool isInstalled = false;
            // A non-null result means a subkey named ServiceName exists; it is disposed right away
            // because only its presence matters.
            var serviceKey = _servicesKey.OpenSubKey(ServiceName);
            if (serviceKey is not null)
            {
                isInstalled = true;
                serviceKey.Dispose();
            }

            // Commands are notified only when the state flips, so the one-second poll causes no
            // re-evaluation while nothing changes.
            if (isInstalled != _serviceIsInstalled)
            {
                _serviceIsInstalled = isInstalled;
                _installServiceCommand?.NotifyCanExecuteChanged();
                _uninstallServiceCommand?.NotifyCanExecuteChanged();
            }
        }
    }

    public ObservableCollection<SourceViewModel> Sources
    {
        get
        {
            // Built on first read from _configuration; NewConfig and OpenConfigAsync reset the
            // field to null and raise PropertyChanged, so the next read rebuilds it from the new
            // configuration.
            if (_sources is null)
            {
                _sources = new ObservableCollection<SourceViewModel>(_configuration.Sources.Select(CreateSourceViewModel));
                // The list may be created after the commands, so their CanExecute is re-queried
                // now that sources are visible.
                _startCommand?.NotifyCanExecuteChanged();
                _installServiceCommand?.NotifyCanExecuteChanged();

                _sources.CollectionChanged += (_, args) =>
                    {
                        // Only removals are pushed back into the configuration. Adds go through
                        // AddSource/AddCytezaSource/ScanSourcesAsync, which update
                        // _configuration.Sources themselves before adding the view model.
                        if (args.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
                        {
                            foreach (var removedSource in args.OldItems!.Cast<SourceViewModel>())
                            {
                                _configuration.Sources.Remove(removedSource.Source);
                            }
                            IsDirty = true;
                        }
                        _startCommand?.NotifyCanExecuteChanged();
                        _installServiceCommand?.NotifyCanExecuteChanged();
                    };
            }
            return _sources;
        }
    }

    private SourceViewModel CreateSourceViewModel(SourceConfiguration source)
    {
        var sourceViewModel = SourceViewModel.Create(source);
        sourceViewModel.PropertyChanged += (_, args) =>
            {
                // Selection changes only affect whether delete is enabled and are not edits; any
                // other property change marks the configuration dirty.
                if (args.PropertyName == nameof(SourceViewModel.IsSelected))
                {
                    _deleteSourceCommand?.NotifyCanExecuteChanged();
                }
                else
                {
                    IsDirty = true;
                }
            };
        return sourceViewModel;
    }

    public ObservableCollection<SinkViewModel> Sinks
    {
        get
        {
            if (_sinks is null)
            {
                // Same lazy build and reset rule as Sources, applied to the sink list.
                _sinks = new ObservableCollection<SinkViewModel>(_configuration.Sinks.Select(CreateSinkViewModel));
                _startCommand?.NotifyCanExecuteChanged();
                _installServiceCommand?.NotifyCanExecuteChanged();

                _sinks.CollectionChanged += (_, args) =>
                    {
                        // As with sources, only removals are written back to the configuration;
                        // the add paths update _configuration.Sinks before adding the view model.
                        if (args.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
                        {
                            foreach (var removedSink in args.OldItems!.Cast<SinkViewModel>())
                            {
                                _configuration.Sinks.Remove(removedSink.Sink);
                            }
                            IsDirty = true;
                        }
                        _startCommand?.NotifyCanExecuteChanged();
                        _installServiceCommand?.NotifyCanExecuteChanged();
                    };
            }
            return _sinks;
        }
    }

    private SinkViewModel CreateSinkViewModel(SinkConfiguration sink)
    {
        var sinkViewModel = SinkViewModel.Create(sink);
        sinkViewModel.PropertyChanged += (_, args) =>
        {
            if (args.PropertyName == nameof(SinkViewModel.IsSelected))
            {
                _deleteSinkCommand?.NotifyCanExecuteChanged();
            }
            else
            {
                IsDirty = true;
            }
        };
        return sinkViewModel;
    }

    public object? SelectedObject
    {
        get => _selectedObject;
        set => SetProperty(ref _selectedObject, value);
    }

    public bool IsDirty
    {
        get => _isDirty;
        set => SetProperty(ref _isDirty, value);
    }

    public string? MetaData
    {
        get => _configuration.MetaData;
        set
        {
            var oldValue = _configuration.MetaData;
            // SetProperty runs on a local copy so the comparison and the MetaData change
            // notification come from the toolkit; only a real change is written to the
            // configuration and marks it dirty.
            if (SetProperty(ref oldValue, value))
            {
                _configuration.MetaData = oldValue;
                IsDirty = true;
            }
        }
    }

    // NewConfigCommand

     public IRelayCommand NewConfigCommand
        => _newConfigCommand ??= new RelayCommand(NewConfig);
    /// <summary>
    /// Each command is created on first access, so the ?. notifications elsewhere are no-ops until
    /// the view has read the command.
    /// </summary>
    private IRelayCommand? _newConfigCommand;

    // OpenConfigCommand

    public IRelayCommand OpenConfigCommand
        => _openConfigCommand ??= new AsyncRelayCommand<string?>(OpenConfigAsync);
    private IRelayCommand? _openConfigCommand;

    // SaveConfigCommand

    public IRelayCommand SaveConfigCommand
        => _saveConfigCommand ??= new AsyncRelayCommand<string?>(SaveConfigAsync);
    private IRelayCommand? _saveConfigCommand;

    // AddSourceCommand

    public IRelayCommand AddSourceCommand
        => _addSourceCommand ??= new RelayCommand<Type>(AddSource);
    private IRelayCommand? _addSourceCommand;

    // AddCytezaSourceCommand

    public IRelayCommand AddCytezaSourceCommand
        => _addCytezaSourceCommand ??= new RelayCommand<string>(AddCytezaSource);
    private IRelayCommand? _addCytezaSourceCommand;

    // DeleteSourceCommand

    public IRelayCommand DeleteSourceCommand
        => _deleteSourceCommand ??= new RelayCommand(DeleteSource, () => Sources.Any(s => s.IsSelected));
    private IRelayCommand? _deleteSourceCommand;

    // AddSinkCommand

    public IRelayCommand AddSinkCommand
        => _addSinkCommand ??= new RelayCommand<Type>(AddSink);
    private IRelayCommand? _addSinkCommand;

    // DeleteSinkCommand

    public IRelayCommand DeleteSinkCommand
        => _deleteSinkCommand ??= new RelayCommand(DeleteSink, () => Sinks.Any(s => s.IsSelected));
    private IRelayCommand? _deleteSinkCommand;

    // ScanSourcesCommand

    public IAsyncRelayCommand ScanSourcesCommand
        => _scanSourcesCommand ??= new AsyncRelayCommand(ScanSourcesAsync);
    private IAsyncRelayCommand? _scanSourcesCommand;

    // StartCommand

    public IRelayCommand StartCommand
        => _startCommand ??= new AsyncRelayCommand(StartAsync, CanStart);
    private IRelayCommand? _startCommand;

    // InstallServiceCommand

    public IRelayCommand InstallServiceCommand
        => _installServiceCommand ??= new AsyncRelayCommand(InstallServiceAsync, CanInstallService);
    private IRelayCommand? _installServiceCommand;

    // UninstallServiceCommand

    public IRelayCommand UninstallServiceCommand
        => _uninstallServiceCommand ??= new AsyncRelayCommand(UninstallServiceAsync, () => _serviceIsInstalled);
    private IRelayCommand? _uninstallServiceCommand;

    [MemberNotNull(nameof(_configuration))]
    private void NewConfig()
    {
        // Replaces the whole configuration; the old source and sink view models are dropped with
        // it.
        _configuration = new RecorderConfiguration();

        _sources = null;
        _sinks = null;

        _configFileName = null;
        SelectedObject = null;
        IsDirty = false;

        OnPropertyChanged(nameof(Sources));
        OnPropertyChanged(nameof(Sinks));
        OnPropertyChanged(nameof(MetaData));
    }

    private async Task OpenConfigAsync(string? fileName)
    {
        // An explicit file name skips the dialog; without a provider or dialog service the name
        // stays null and nothing is loaded.
        fileName ??= _serviceProvider?.GetService<IDialogService>()?.ShowOpenFileDialog(Properties.Resources.FileFilter_ConfigFiles, ".json");

        if (fileName is null)
        {
            return;
        }

        try
        {
            // _configuration is replaced only after a successful load, so a failure leaves the
            // current configuration and file name untouched while the exception is logged and
            // rethrown.
            _configuration = await RecorderConfiguration.LoadAsync(fileName);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to load {0}", fileName);
            throw;
        }

        _sources = null;
        _sinks = null;

        _configFileName = fileName;
        SelectedObject = null;
        IsDirty = false;

        OnPropertyChanged(nameof(Sources));
        OnPropertyChanged(nameof(Sinks));
        OnPropertyChanged(nameof(MetaData));
    }

    private async Task SaveConfigAsync(string? fileName)
    {
        // Name precedence: the argument, then the last opened or saved file, then a save dialog
        // suggesting "recorderconfig.json".
        fileName ??= _configFileName;
        fileName ??= _serviceProvider?.GetService<IDialogService>()?.ShowSaveFileDialog(Properties.Resources.FileFilter_ConfigFiles, "recorderconfig.json");
        if (fileName is null)
        {
            return;
        }

        // If saving throws, _configFileName and IsDirty keep their old values, which makes
        // StartAsync and InstallServiceAsync return without acting.
        await _configuration.SaveAsync(fileName);

        _configFileName = fileName;
        IsDirty = false;
    }

    private void AddSource(Type type)
    {
        // Only SourceConfiguration types are accepted; the type also needs a public parameterless
        // constructor for Activator.CreateInstance.
        if (!typeof(SourceConfiguration).IsAssignableFrom(type))
        {
            throw new ArgumentException();
        }

        var source = (SourceConfiguration)Activator.CreateInstance(type)!;
        // The Id prefix comes from the type name, e.g. "CytezaSource" gives "Cyteza", so the first one
        // becomes "Cyteza1".
        source.Id = ConstructUniqueInterfaceId(type.Name.Replace("SourceConfiguration", "").Replace("Source", ""));
        _configuration.Sources.Add(source);

        // When the list has not been built yet, nothing is added here; the later lazy build picks
        // up the new source from the configuration.
        _sources?.Add(CreateSourceViewModel(source));

        IsDirty = true;
    }

    private void AddCytezaSource(string? connectionString)
    {
        var source = new CytezaSourceConfiguration()
        {
            Id = ConstructUniqueInterfaceId("CYTEZA"),
            ConnectionString = connectionString
        };
        _configuration.Sources.Add(source);

        _sources?.Add(CreateSourceViewModel(source));

        IsDirty = true;
    }

    private void DeleteSource()
    {
        // The selection is copied to an array first because removing from Sources while
        // enumerating it would invalidate the enumeration; the collection handler's own removal
        // then finds nothing left to remove.
        foreach (var source in Sources.Where(b => b.IsSelected).ToArray())
        {
            _configuration.Sources.Remove(source.Source);
            Sources.Remove(source);
            IsDirty = true;
        }
    }

    private void DeleteSink()
    {
        foreach (var sink in Sinks.Where(b => b.IsSelected).ToArray())
        {
            _configuration.Sinks.Remove(sink.Sink);
            Sinks.Remove(sink);
            IsDirty = true;
        }
    }

    private void AddSink(Type type)
    {
        if (!typeof(SinkConfiguration).IsAssignableFrom(type))
        {
            throw new ArgumentException();
        }

        var sink = (SinkConfiguration)Activator.CreateInstance(type)!;
        _configuration.Sinks.Add(sink);

        _sinks?.Add(CreateSinkViewModel(sink));

        IsDirty = true;
    }

    private async Task ScanSourcesAsync()
    {
        // An interface whose connection string is already configured is skipped; the check
        // includes sources added earlier in this loop, so one scan adds each connection string at
        // most once.
        var cytezaInterfaces = await CytezaSource.ScanInterfacesAsync();
        for (var n = 0; n < cytezaInterfaces.Length; n++)
        {
            var foundInterface = cytezaInterfaces[n];
            if (!_configuration.Sources.OfType<CytezaSourceConfiguration>().Any(b => b.ConnectionString == foundInterface.ConnectionString))
            {
                var newSource = new CytezaSourceConfiguration()
                {
                    Id = ConstructUniqueInterfaceId("Cyteza", foundInterface.Id),
                    ConnectionString = foundInterface.ConnectionString
                };

                _configuration.Sources.Add(newSource);

                _sources?.Add(CreateSourceViewModel(newSource));

                IsDirty = true;
            }
        }
    }

    private string ConstructUniqueInterfaceId(string baseName, string? suggestedName = null)
    {
        // The suggested name is used only when no source already has that Id. Otherwise the first
        // free numbered name is used, e.g. "Cyteza1", "Cyteza2", and so on. The loop always ends,
        // because a finite list cannot hold every number.
        if (suggestedName is not null && !_configuration.Sources.Any(b => b.Id == suggestedName))
        {
            return suggestedName;
        }

        // Numbering starts at 1 and gaps are reused: with "X1" and "X3" taken, n=1 is taken, n=2
        // is free, so "X2" is returned.
        for (var n = 1; ; n++)
        {
            var candidate = baseName + n.ToString();
            if (!_configuration.Sources.Any(b => b.Id == candidate))
            {
                return candidate;
            }
        }
    }

    private async Task StartAsync()
    {
        // The console reads the configuration from disk, so it must be saved first; if the dialog
        // was cancelled or saving left it dirty, nothing starts.
        if (_configFileName is null || IsDirty)
        {
            await SaveConfigAsync(_configFileName);
            if (_configFileName is null || IsDirty)
            {
                return;
            }
        }

        // The configuration file name is the only command-line argument.
        _runningRecorder = StartRecorderConsole(_configFileName);
        if (_runningRecorder is not null)
        {
            _startCommand?.NotifyCanExecuteChanged();
            _runningRecorder.EnableRaisingEvents = true;
            // Exited is raised off the UI thread, so the reset and the command notification are
            // marshalled to the application dispatcher.
            _runningRecorder.Exited += (_, _) =>
                {
                    Application.Current.Dispatcher.Invoke(() =>
                        {
                            _runningRecorder = null;
                            _startCommand?.NotifyCanExecuteChanged();
                        });
                };
        }
    }

    private static string GetRecorderConsolePath()
    {
        // Trailing separators are removed so GetDirectoryName returns the parent folder rather
        // than the folder itself.
        string basePath = AppContext.BaseDirectory.TrimEnd('\\', '/');
        string recorderExe = System.IO.Path.Combine(basePath, "Recorder.exe");
        // Example: a base of "bin\app-windows\x64" without Recorder.exe has parent
        // "bin\app-windows", which ends with "-windows", so the path becomes
        // "bin\app\Recorder.exe".
        if (!System.IO.File.Exists(recorderExe) && System.IO.Path.GetDirectoryName(basePath)!.EndsWith("-windows", StringComparison.InvariantCultureIgnoreCase))
        {
            // wir liegen im unterordner %PLATTFORM%-win, die Konsolen-Anwendung liegt eins drüber
            var parent = System.IO.Path.GetDirectoryName(basePath)!;
            basePath = parent[..^"-windows".Length];
            recorderExe = System.IO.Path.Combine(basePath, "Recorder.exe");
        }

        return recorderExe;
    }

    private System.Diagnostics.Process? StartRecorderConsole(params string?[] arguments)
    {
        string recorderExe = GetRecorderConsolePath();
        
        try
        {
            var process = new System.Diagnostics.Process();
            process.StartInfo.FileName = recorderExe;
            foreach (var argument in arguments)
            {
                // ArgumentList passes each argument as one item, so a file name containing spaces
                // is not split.
                process.StartInfo.ArgumentList.Add(argument!);
            }
            process.Start();
            return process;
        }
        catch (Exception ex)
        {
            // Start failures are logged and reported as null, which leaves _runningRecorder null
            // and the start command enabled.
            _logger.LogError(ex, "Failed to start {0}", recorderExe);
            return null;
        }
    }

    private bool CanStart()
    {
        if (_runningRecorder is not null)
        {
            return false;
        }
        // At least one source and one sink are needed; either list being empty disables the start.
        if (_configuration.Sources.Any() && _configuration.Sinks.Any())
        {
            return true;
        }
        return false;
    }

    private async Task InstallServiceAsync()
    {
        // Without the licensed component only a message box is shown, and nothing is saved or
        // installed.
        if (!Licensing.IsComponentLicensed("RECORDER-RUN"))
        {
            _serviceProvider?.GetService<IDialogService>()?.ShowMessageBox(Properties.Resources.Demo_NoService, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK);
            return;
        }

        // Same save-first rule as StartAsync, since the service is registered with the
        // configuration's file path.
        if (_configFileName is null || IsDirty)
        {
            await SaveConfigAsync(_configFileName);
            if (_configFileName is null || IsDirty)
            {
                return;
            }
        }

        await ServiceInstallHelperWindows.InstallServiceAsync(null, GetRecorderConsolePath(), null, _configFileName, ServiceName, _logger);
        // Re-queried at once so the install and uninstall commands update without waiting for the
        // next timer tick.
        UpdateServiceInstallationState();
    }

    private bool CanInstallService()
    {
        // Install is disabled while the service key exists, and otherwise follows the same source
        // and sink rule as CanStart.
        if (_serviceIsInstalled)
        {
            return false;
        }
        if (_configuration.Sources.Any() && _configuration.Sinks.Any())
        {
            return true;
        }
        return false;
    }

    private async Task UninstallServiceAsync()
    {
        // This command is only enabled while _serviceIsInstalled is true; the state is re-read
        // right after so the commands swap without waiting for the timer.
        await ServiceInstallHelperWindows.UninstallServiceAsync(ServiceName, _logger);
        UpdateServiceInstallationState();
    }
}
