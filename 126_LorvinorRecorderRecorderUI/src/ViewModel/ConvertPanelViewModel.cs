/*
 * Backs a WPF page that converts recorder files. It collects input files and folders, tracks the
 * folder they share, and offers four operations: one output per input, one combined file, a
 * database table, or a temporary file opened in the analysis page. The convert command calls
 * Convert, which gathers the selected columns, an optional project-information service scope and
 * an optional parsed filter, then dispatches on Operation. The file-based paths end in the static
 * MergeToFile, which reads every input through a MergeReader and writes with a format chosen from
 * the output name; the database path uses a writer with its own transaction. Events from the
 * analysis page are merged in while InputDataFromAnalysisPanel is set, and the last three
 * operations clear that flag when they run to their end.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using CommunityToolkit.Mvvm.Input;
using Lorvinor.Recorder.Core.Events;
using Lorvinor.Recorder.Core.MetaData;
using Lorvinor.Recorder.Core.Serialization;
using Lorvinor.Recorder.Core.Utilities;
using Lorvinor.Recorder.Engine.MetaData;
using Lorvinor.Recorder.Evaluation.Expressions;
using Lorvinor.Recorder.Evaluation.Serialization;
using Lorvinor.Recorder.RecorderUI.Service;
using Lorvinor.Recorder.RecorderUI.UI;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Win32;

namespace Lorvinor.Recorder.RecorderUI.ViewModel;

/// <summary>
/// View-model for the convert view-model.
/// </summary>
public class ConvertPanelViewModel : PageViewModel
{
    private readonly ILogger<ConvertPanelViewModel> _logger;
    private readonly IServiceProvider _serviceProvider;

    /// <summary>
    /// Deepest folder that contains every input file; recomputed on each change to InputFiles and
    /// used to mirror subfolders under TargetDir or to resolve a relative TargetFile.
    /// </summary>
    private string _baseInputDir;
    private ObservableCollection<FileInfo> _inputFiles;
    private string _targetDir;
    private string _targetFile;
    /// <summary>
    /// Cached list of providers that could be created; filled on first read of DatabaseProviders.
    /// </summary>
    private DatabaseProviderViewModel[] _databaseProviders;
    private DatabaseProviderViewModel _databaseProvider;
    private string _connectionString;
    /// <summary>
    /// Replaced whenever the provider changes and kept in step with _connectionString in both
    /// directions.
    /// </summary>
    private DbConnectionStringBuilder _connectionStringBuilder;
    /// <summary>
    /// Null until MruConnectionStrings is first read; reset to null when the builder is replaced,
    /// so the next read opens the list for the new provider.
    /// </summary>
    private MruList _mruConnectionStrings;
    private IRelayCommand _setConnectionStringCommand;
    private IAsyncRelayCommand _convertCommand;
    private AsyncProgressInfo _convertProgress;
    private IRelayCommand _cancelConvertCommand;
    private IRelayCommand _addInputFilesCommand;
    private IRelayCommand _addInputFolderCommand;
    private ObservableCollection<ColumnViewModel> _columns;
    /// <summary>
    /// Tab, comma and semicolon entries built in the static constructor; index 0 (tab) is the
    /// default for _separator.
    /// </summary>
    private static readonly SeparatorViewModel[] _separators;
    private string _filterText;
    private ObservableCollection<MetaDataViewModel> _metaDataFiles;
    /// <summary>
    /// When true, the filtered events of the analysis page are merged into the output, and
    /// conversion may run with no input files.
    /// </summary>
    private bool _inputDataFromAnalysisPanel;
    private static readonly ViewModelPropertyDependencies _dependencies;

    /// <summary>
    /// Pairs each FileFormat except Unset with a display name read from the resource key
    /// "EnumName_FileFormat_" plus the member name, falling back to the member name when the
    /// resource is missing.
    /// </summary>
    private Lazy<Tuple<FileFormat, string>[]> _formats = new(() => Enum.GetValues(typeof(FileFormat))
        .Cast<FileFormat>()
        .Where(v => v != FileFormat.Unset)
        .Select(v => Tuple.Create(v, Properties.Resources.ResourceManager.GetString("EnumName_FileFormat_" + v.ToString()) ?? v.ToString()))
        .ToArray());
    private FileFormat _format = FileFormat.Text;
    /// <summary>
    /// Starts at a value outside the named members so that the constructor's assignment of
    /// ConvertIndividual differs from it and goes through SetProperty as a real change.
    /// </summary>
    private ConvertOperation _operation = (ConvertOperation)(-1);
    /// <summary>
    /// Default table name; ExportToDatabase cannot run while it is empty.
    /// </summary>
    private string _databaseTable = "Recorder";
    private SeparatorViewModel _separator = _separators[0];
    /// <summary>
    /// Passed to MergeReader as 1000 when true and 0 when false.
    /// </summary>
    private bool _removeDuplicates = true;

    /// <summary>
    /// Runs before any instance field initializer, so _separators already exists when _separator
    /// reads index 0.
    /// </summary>
    static ConvertPanelViewModel()
    {
        _separators =
        [
            new('\t', "(" + Properties.Resources.Separator_Tab + ")"),
            new(',', ", (" + Properties.Resources.Separator_Comma + ")"),
            new(';', "; (" + Properties.Resources.Separator_Semicolon + ")")
        ];
        _dependencies = new ViewModelPropertyDependencies();
        // Builds the dependency data for this type once from its DependsOn attributes; each
        // instance attaches to it in the constructor.
        _dependencies.AddDependencies(typeof(ConvertPanelViewModel));
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ConvertPanelViewModel"/> class.
    /// </summary>
    /// <param name="serviceProvider">Service provider to use.</param>
    public ConvertPanelViewModel(IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
        _logger = _serviceProvider.GetRequiredService<ILogger<ConvertPanelViewModel>>();
        // Attached before the first property assignments so that their change notifications
        // already reach dependent properties.
        _dependencies.Attach(this);
        Operation = ConvertOperation.ConvertIndividual;
        // First() throws if no provider could be created. The setter also creates the
        // connection-string builder and copies its initial string into ConnectionString.
        DatabaseProvider = DatabaseProviders.First();
    }

    /// <inheritdoc/>
    public override string Name => "ConvertPanel";

    /// <inheritdoc/>
    public override ImageSource Icon => new BitmapImage(new Uri("/Resources/Convert32x32.png", UriKind.RelativeOrAbsolute));

    /// <inheritdoc/>
    public override string Title => Properties.Resources.ConvertPanel_Title;

    /// <summary>
    /// Gets the input files.
    /// </summary>
    public ObservableCollection<FileInfo> InputFiles
    {
        get
        {
            // Created lazily, with the change handler attached exactly once, so every add or
            // remove recomputes BaseInputDir and re-evaluates the convert command.
            if (_inputFiles == null)
            {
                _inputFiles = new ObservableCollection<FileInfo>();
                _inputFiles.CollectionChanged += InputFilesOnCollectionChanged;
            }

            return _inputFiles;
        }
    }

    /// <summary>
    /// Gets the directory configured for the input files.
    /// </summary>
    public string BaseInputDir
    {
        get => _baseInputDir;
        set => SetProperty(ref _baseInputDir, value);
    }

    public bool InputDataFromAnalysisPanel
    {
        get => _inputDataFromAnalysisPanel;
        set => SetProperty(ref _inputDataFromAnalysisPanel, value);
    }

    /// <summary>
    /// Gets or sets the operation that should be performend.
    /// </summary>
    public ConvertOperation Operation
    {
        get => _operation;
        set => SetProperty(ref _operation, value);
    }

    /// <summary>
    /// Gets the formats supported for conversion.
    /// </summary>
    public Tuple<FileFormat, string>[] Formats => _formats.Value;

    /// <summary>
    /// Gets or sets the format to convert the input to.
    /// </summary>
    public FileFormat Format
    {
        get => _format;
        set => SetProperty(ref _format, value);
    }

    /// <summary>
    /// Gets whether the target is a text file.
    /// </summary>
    [DependsOn(nameof(Operation))]
    [DependsOn(nameof(Format))]
    public bool IsTargetText
        => (Operation is ConvertOperation.ConvertIndividual or ConvertOperation.Combine) && Format == FileFormat.Text;

    /// <summary>
    /// Gets whether the operation has configurable columns.
    /// </summary>
    [DependsOn(nameof(Operation))]
    [DependsOn(nameof(IsTargetText))]
    public bool HasTargetConfigurableColumns
        => IsTargetText || Operation == ConvertOperation.ExportToDatabase;

    /// <summary>
    /// Picks text columns when the target is a text file and database columns otherwise, including
    /// for operations where the columns are not shown.
    /// </summary>
    [DependsOn(nameof(Operation))]
    [DependsOn(nameof(IsTargetText))]
    public UI.ColumnsControlTarget ColumnsTarget => IsTargetText ? UI.ColumnsControlTarget.Text : UI.ColumnsControlTarget.Database;

    /// <summary>
    /// Gets or sets the target directory for the operation (used by <see cref="ConvertOperation.ConvertIndividual"/>).
    /// </summary>
    public string TargetDir
    {
        get => _targetDir;
        set => SetProperty(ref _targetDir, value);
    }

    /// <summary>
    /// Gets or sets the name of the target file (used by <see cref="ConvertOperation.Combine"/>).
    /// </summary>
    public string TargetFile
    {
        get => _targetFile;
        set
        {
            // Only a real change to a non-null name sets Format from the extension, ignoring case:
            // "log.XML" gives Xml, "log.csv" or "log.txt" gives Text, and any other or missing
            // extension gives Binary.
            if (SetProperty(ref _targetFile, value) && value != null)
            {
                string ext = Path.GetExtension(value);
                if (string.Equals(ext, ".xml", StringComparison.OrdinalIgnoreCase))
                    Format = FileFormat.Xml;
                else if (string.Equals(ext, ".txt", StringComparison.OrdinalIgnoreCase)
                         || string.Equals(ext, ".csv", StringComparison.OrdinalIgnoreCase))
                    Format = FileFormat.Text;
                else
                    Format = FileFormat.Binary;
            }
        }
    }

    /// <summary>
    /// Gets the database providers supported for conversion.
    /// </summary>
    public DatabaseProviderViewModel[] DatabaseProviders
        => _databaseProviders ??= Enum.GetValues(typeof(DatabaseProvider))
            .Cast<DatabaseProvider>()
            .Except([Core.Serialization.DatabaseProvider.None])
            .Select(v =>
            {
                // Any exception while creating a provider turns it into null, and the Where below
                // drops it; None is excluded before this step.
                try { return new DatabaseProviderViewModel(DbProvider.FromProviderType(v)); }
                catch { return null; }
            })
            .Where(v => v != null)
            .Cast<DatabaseProviderViewModel>()
            .ToArray();

    /// <summary>
    /// Gets or sets the database provider to convert to.
    /// </summary>
    public DatabaseProviderViewModel DatabaseProvider
    {
        get => _databaseProvider;
        set
        {
            if (SetProperty(ref _databaseProvider, value))
            {
                // A null provider leaves no builder and sets ConnectionString to null. Assigning
                // through the ConnectionString setter also writes the string back into the new
                // builder.
                ConnectionStringBuilder = value?.CreateConnectionStringBuilder();
                ConnectionString = _connectionStringBuilder?.ConnectionString;
            }
        }
    }

    /// <summary>
    /// Gets or sets the connectionstring to the database.
    /// </summary>
    public string ConnectionString
    {
        get => _connectionString;
        set
        {
            if (SetProperty(ref _connectionString, value))
            {
                // Pushes the typed text into the builder so its per-key properties show the same
                // values.
                if (_connectionStringBuilder != null)
                    _connectionStringBuilder.ConnectionString = value;
            }
        }
    }

    /// <summary>
    /// Gets the string builder used to configure the connection string.
    /// </summary>
    public DbConnectionStringBuilder ConnectionStringBuilder
    {
        get => _connectionStringBuilder;
        private set
        {
            _connectionStringBuilder = value;
            OnPropertyChanged(nameof(ConnectionStringBuilder));
            // Dropping the list makes MruConnectionStrings open a new one keyed by the current
            // provider on its next read.
            _mruConnectionStrings = null;
            OnPropertyChanged(nameof(MruConnectionStrings));
        }
    }

    /// <summary>
    /// Copies the builder's string back after its properties were edited. It writes the field
    /// directly rather than using the setter, so the value is not assigned back into the builder,
    /// and then raises the change by hand.
    /// </summary>
    internal void ConnectionStringPropertyValueChanged()
    {
        if (ConnectionStringBuilder != null)
        {
            _connectionString = ConnectionStringBuilder.ConnectionString;
            OnPropertyChanged(nameof(ConnectionString));
        }
    }

    /// <summary>
    /// One list per provider key, created on first read; with no provider the list stays null and
    /// an empty sequence is returned.
    /// </summary>
    public IEnumerable<string> MruConnectionStrings
        => _mruConnectionStrings
            ?? (_mruConnectionStrings = DatabaseProvider != null ? new MruList("MruConnectionStrings_" + DatabaseProvider.Key.ToString()) : null)
            ?? Enumerable.Empty<string>();

    private void AddMruConnectionString(string connectionString)
    {
        // A string is remembered only if the list was already opened by reading
        // MruConnectionStrings; otherwise the call does nothing.
        if (_mruConnectionStrings != null)
        {
            if (_mruConnectionStrings.Add(connectionString))
                OnPropertyChanged(nameof(MruConnectionStrings));
        }
    }

    /// <summary>
    /// Gets the command to set the connection string.
    /// </summary>
    public IRelayCommand SetConnectionStringCommand
        => _setConnectionStringCommand ??= new RelayCommand<string>(b => ConnectionString = b);

    /// <summary>
    /// Target table for ExportToDatabase; CanConvert refuses an empty value.
    /// </summary>
    public string DatabaseTable
    {
        get => _databaseTable;
        set => SetProperty(ref _databaseTable, value);
    }


    public ObservableCollection<MetaDataViewModel> MetaDataFiles
    {
        get
        {
            if (_metaDataFiles == null)
            {
                _metaDataFiles = new ObservableCollection<MetaDataViewModel>();
                // Any change to the collection re-raises the summary, which lists the file names
                // joined by ", ".
                _metaDataFiles.CollectionChanged += (_, _) => OnPropertyChanged(nameof(MetaDataFilesSummary));
            }

            return _metaDataFiles;
        }
    }

    public string MetaDataFilesSummary => _metaDataFiles == null ? "" : string.Join(", ", _metaDataFiles.Select(b => b.FileName));

    /// <summary>
    /// Gets or sets whether to remove duplicate lines.
    /// </summary>
    public bool RemoveDuplicates
    {
        get => _removeDuplicates;
        set => SetProperty(ref _removeDuplicates, value);
    }

    /// <summary>
    /// Gets or sets the filter to apply when converting
    /// </summary>
    public string FilterText
    {
        get => _filterText;
        set => SetProperty(ref _filterText, value);
    }

    /// <summary>
    /// Gets the list of filters that are known to work.
    /// </summary>
    public IEnumerable<string> MruFilters => _mruFilterList;
    /// <summary>
    /// Backed by the MruFilters value read and written through the two delegates.
    /// </summary>
    private readonly MruList _mruFilterList = new MruList(s => s.MruFilters, (s, v) => s.MruFilters = v);

    private void AddMruFilter(string filter)
    {
        // Add reports whether the list changed, and only then are bindings told to refresh.
        if (_mruFilterList.Add(filter))
            OnPropertyChanged(nameof(MruFilters));
    }

    /// <summary>
    /// Gets the command to add input files.
    /// </summary>
    public IRelayCommand AddInputFilesCommand
        => _addInputFilesCommand ??= new RelayCommand<IEnumerable<string>>(AddInputFiles);

    /// <summary>
    /// Gets the command to add an input folder.
    /// </summary>
    public IRelayCommand AddInputFolderCommand
        => _addInputFolderCommand ??= new RelayCommand<string>(AddInputFolder);

    /// <summary>
    /// Gets or sets the file currently being converted
    /// </summary>
    public AsyncProgressInfo ConvertProgress
    {
        get => _convertProgress;
        set => SetProperty(ref _convertProgress, value);
    }

    /// <summary>
    /// Gets the command to convert input to output.
    /// </summary>
    [DependsOn(nameof(InputDataFromAnalysisPanel))]
    [DependsOn(nameof(Operation))]
    [DependsOn(nameof(TargetDir))]
    [DependsOn(nameof(TargetFile))]
    [DependsOn(nameof(ConnectionString))]
    [DependsOn(nameof(DatabaseTable))]
    public IAsyncRelayCommand ConvertCommand
        => _convertCommand ??= new AsyncRelayCommand(
            c => Convert(new Progress<AsyncProgressInfo>(i => ConvertProgress = i), c),
            CanConvert
        );

    /// <summary>
    /// Re-evaluated by the command when InputFiles changes (through NotifyCanExecuteChanged) and,
    /// through the DependsOn attributes on ConvertCommand, when the listed properties change.
    /// </summary>
    private bool CanConvert()
    {
        // Input exists either as files or as data taken from the analysis page.
        if (!InputFiles.Any() && !InputDataFromAnalysisPanel)
            return false; // no input

        switch (Operation)
        {
            case ConvertOperation.ConvertIndividual:
                if (String.IsNullOrEmpty(TargetDir))
                    return false; // no target directory
                break;
            case ConvertOperation.Combine:
                if (String.IsNullOrEmpty(TargetFile))
                    return false; // no target file
                break;
            case ConvertOperation.ExportToDatabase:
                if (String.IsNullOrEmpty(ConnectionString) || String.IsNullOrEmpty(DatabaseTable))
                    return false; // no connection string and/or database table
                break;
            // Opening in the analysis page needs no target, only input.
            case ConvertOperation.DisplayInAnalysisPanel:
                break;
        }

        // An Operation value outside the four cases also passes here; Convert then throws
        // ArgumentOutOfRangeException for it.
        return true; // all good
    }

    /// <summary>
    /// Gets the separators supported when converting to a character separated file.
    /// </summary>
    public SeparatorViewModel[] Separators => _separators;

    /// <summary>
    /// Gets or sets the separator to use for converting to a character separated file.
    /// </summary>
    public SeparatorViewModel Separator
    {
        get => _separator;
        set => SetProperty(ref _separator, value);
    }

    /// <summary>
    /// Gets the columns configured to export.
    /// </summary>
    public ObservableCollection<ColumnViewModel> Columns
    {
        get
        {
            if (_columns == null)
            {
                _columns = new ObservableCollection<ColumnViewModel>();
                // Recomputes ColumnsSummary on every collection change and subscribes to added
                // items, so a change to an item's selection or caption also refreshes the summary.
                _columns.CollectionChanged += (_, args) =>
                {
                    if (args.Action == NotifyCollectionChangedAction.Add)
                    {
                        foreach (var item in args.NewItems.Cast<ColumnViewModel>())
                        {
                            item.PropertyChanged += (_, _) => OnPropertyChanged(nameof(ColumnsSummary));
                        }
                    }
                    OnPropertyChanged(nameof(ColumnsSummary));
                };
                {
                    // Seeds four default columns (event type, local time, formatted data,
                    // interface), each added as selected. First() throws if RootsForColumns lacks
                    // the named property.
                    LoggerEventPropertyViewModel property = LoggerEventPropertyViewModel.RootsForColumns.First(b => b.Name == "ShortEventTypeName");
                    _columns.Add(new ColumnViewModel(
                        property,
                        new ColumnSpecification(property.Path, null, Properties.Resources.ConvertPanel_Options_Column_EventType, DbType.String)
                        {
                            MaxLength = property.MaxLength,
                            IsNullable = false
                        }, true));
                }
                {
                    LoggerEventPropertyViewModel property = LoggerEventPropertyViewModel.RootsForColumns.First(b => b.Name == "LocalTimestamp");
                    // The time column carries a format string with millisecond precision and is
                    // not nullable; the other columns take MaxLength from the property.
                    _columns.Add(new ColumnViewModel(
                        property,
                        new ColumnSpecification(property.Path, "yyyy-MM-dd HH:mm:ss.fff", Properties.Resources.ConvertPanel_Options_Column_Time, DbType.DateTime)
                        {
                            IsNullable = false
                        }, true));
                }
                {
                    LoggerEventPropertyViewModel property = LoggerEventPropertyViewModel.RootsForColumns.First(b => b.Name == "FormattedData");
                    _columns.Add(new ColumnViewModel(
                        property,
                        new ColumnSpecification(property.Path, null, Properties.Resources.ConvertPanel_Options_Column_Data, DbType.String)
                        {
                            MaxLength = property.MaxLength
                        }, true));
                }
                {
                    LoggerEventPropertyViewModel property = LoggerEventPropertyViewModel.RootsForColumns.First(b => b.Name == "Interface");
                    _columns.Add(new ColumnViewModel(
                        property,
                        new ColumnSpecification(property.Path, null, Properties.Resources.ConvertPanel_Options_Column_Interface, DbType.String)
                        {
                            MaxLength = property.MaxLength
                        }, true));
                }
            }
            return _columns;
        }
    }

    /// <summary>
    /// Lists the captions of the selected columns only, joined by ", ".
    /// </summary>
    public string ColumnsSummary => _columns == null ? "" : string.Join(", ", _columns.Where(b => b.IsSelected).Select(b => b.Caption));

    public void AddInputFolder(string folder)
    {
        // A null argument opens the folder browser; if there is no dialog service or the user
        // cancels, nothing is added.
        folder ??= _serviceProvider.GetService<IDialogService>()?.ShowFolderBrowserDialog();

        if (folder == null)
            return;

        // The folder is handed on as a one-element list, and AddInputFiles expands it recursively.
        AddInputFiles([folder]);
    }

    public void AddInputFiles(IEnumerable<string> files)
    {
        // A null argument opens a multi-select file dialog whose filter joins four resource
        // entries with "|"; a null result (no service or cancelled) adds nothing.
        files ??= _serviceProvider.GetService<IDialogService>()?.ShowOpenFilesDialog(
            string.Join("|",
                Properties.Resources.FileFilter_AllRecorderFiles,
                Properties.Resources.FileFilter_TextFiles,
                Properties.Resources.FileFilter_XmlFiles,
                Properties.Resources.FileFilter_BinaryFiles
            )
        );

        if (files == null)
            return;

        foreach (var file in files)
        {
            if (Directory.Exists(file))
            {
                // Recurses into all subfolders, keeping only files that IsRecorderFile accepts;
                // the recursive call then sees plain files.
                AddInputFiles(Directory.EnumerateFiles(file, "*.*", SearchOption.AllDirectories).Where(IsRecorderFile));
            }
            else if (File.Exists(file))
            {
                // Skips files that are not recorder files and paths already in the list, compared
                // ignoring case, so adding the same file twice leaves one entry.
                if (IsRecorderFile(file) && !InputFiles.Any(b => b.FullName.Equals(file, StringComparison.OrdinalIgnoreCase)))
                    InputFiles.Add(new FileInfo(file));
            }
        }
    }

    /// <summary>
    /// Walks up each file's folder until it prefixes the running common folder. With C:\a\b\x and
    /// C:\a\c\y: dir starts as C:\a\b; C:\a\c does not match, C:\a does, so BaseInputDir becomes
    /// C:\a. With no common root the walk reaches null and dir becomes null.
    /// </summary>
    private void InputFilesOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        // Re-compute the subfoldername, thats common to all input files.
        string dir = null;
        foreach (var file in InputFiles)
        {
            if (dir == null)
            {
                dir = file.DirectoryName;
                continue;
            }

            string d = file.DirectoryName;
            for (; d != null; d = Path.GetDirectoryName(d))
            {
                // Appending the separator to both sides stops C:\ab from counting as inside C:\a.
                if ((dir + Path.DirectorySeparatorChar).StartsWith(d + Path.DirectorySeparatorChar))
                    break;
            }
            dir = d;
        }
        BaseInputDir = dir;

        // CanConvert depends on the file count, so the command must be re-queried after every
        // change.
        ConvertCommand.NotifyCanExecuteChanged();
    }

    private static bool IsRecorderFile(string path)
    {
        try
        {
            // Any exception while probing, such as an unreadable or locked file, counts as not a
            // recorder file.
            return RecorderStreamReader.GetFileFormat(path) != FileFormat.Unset;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Actually perform the conversion.
    /// </summary>
    private async Task Convert(IProgress<AsyncProgressInfo> progress, CancellationToken cancel)
    {
        // Only the selected column specifications are passed on; ConvertIndividual drops them
        // again for binary and XML output.
        ColumnSpecification[] columns = Columns.Where(b => b.IsSelected).Select(b => b.Column).ToArray();

        IProjectInformation projectInformation = null;
        if (MetaDataFiles.Any())
        {
            // One metadata file supplies its project information directly. Several are wrapped in
            // MultiProjectInformation, with null entries skipped.
            if (MetaDataFiles.Count == 1)
                projectInformation = MetaDataFiles[0].ProjectInformation;
            else
                projectInformation = new MultiProjectInformation(MetaDataFiles.Select(b => b.ProjectInformation).Where(b => b != null).Cast<IProjectInformation>());
        }

        IServiceProvider serviceProvider;
        // With project information, a CombinedServiceProvider puts a one-service provider holding
        // it in front of the page's own provider, so readers and writers can resolve it.
        if (projectInformation == null)
            serviceProvider = _serviceProvider;
        else
            serviceProvider = new CombinedServiceProvider(
                new ServiceCollection().AddSingleton(projectInformation).BuildServiceProvider(),
                _serviceProvider);

        // Setup files to read, parse filter (if any).
        Func<LoggerEvent, bool> filter = null;
        Exception filterException = null;
        // A blank or whitespace filter means no filtering. A filter is remembered in the MRU list
        // only after it parses.
        if (!string.IsNullOrWhiteSpace(FilterText))
        {
            try
            {
                filter = FilterExpression.Parse(FilterText);
                AddMruFilter(FilterText);
            }
            catch (Exception ex)
            {
                filterException = ex;
            }
        }
        // A parse failure is raised here as the awaited task's exception, so the command fails
        // before any file or table is touched.
        if (filterException != null)
            await Task.FromException(filterException);

        switch (Operation)
        {
            case ConvertOperation.ConvertIndividual:
                await ConvertIndividual(columns, filter, serviceProvider, progress, cancel);
                break;
            case ConvertOperation.Combine:
                await MergeToFile(columns, filter, serviceProvider, progress, cancel);
                break;
            case ConvertOperation.ExportToDatabase:
                await ExportToDatabase(columns, filter, serviceProvider, progress, cancel);
                break;
            case ConvertOperation.DisplayInAnalysisPanel:
                await DisplayInAnalysisPanel(columns, filter, serviceProvider, progress, cancel);
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Converts all input files to output files individually.
    /// </summary>
    private async Task ConvertIndividual(ColumnSpecification[] columns, Func<LoggerEvent, bool> filter, IServiceProvider serviceProvider, IProgress<AsyncProgressInfo> progress, CancellationToken cancel)
    {
        // Obtain conversion configuration or abort if it isn't complete.
        string baseInputDir = BaseInputDir;
        string targetDir = TargetDir;
        // With no common input folder or no target folder, the operation ends silently without
        // output.
        if (baseInputDir == null || targetDir == null)
            return;
        string ext;
        // Binary and XML output ignore columns, so they are set to null. Every other format,
        // including Text, gets ".txt" and keeps the columns.
        switch (Format)
        {
            case FileFormat.Binary:
                ext = ".bin";
                columns = null;
                break;
            default:
                ext = ".txt";
                break;
            case FileFormat.Xml:
                ext = ".xml";
                columns = null;
                break;
        }

        // Any data from the analysis panel should be added in.
        List<LoggerEvent> additionalData = null;
        if (InputDataFromAnalysisPanel)
        {
            var analyzePanelViewModel = _serviceProvider.GetService<AnalyzePanelViewModel>();
            // This list is passed to each per-file merge below, so these events end up in every
            // output file. The merges run in parallel without progress reports, and if any one is
            // stopped by the output limit, the method fails with the restriction message after all
            // have finished.
            if (analyzePanelViewModel?.FilteredData != null && analyzePanelViewModel.FilteredData.Any())
                additionalData = analyzePanelViewModel.FilteredData.Select(v => v.Event).ToList();
        }

        // Perfom conversion
        var results = await Task.WhenAll(
            InputFiles.Select(inputFile => MergeToFile(
                [inputFile.FullName],
                additionalData,
                ConstructOutputFile(inputFile.FullName, baseInputDir, targetDir, ext),
                serviceProvider,
                filter,
                _removeDuplicates,
                columns,
                _separator.Separator,
                null,
                cancel
            ))
        ).ConfigureAwait(false);

        // Notify for partial output in restricted version
        if (!results.All(b => b))
            await Task.FromException(new Exception(Properties.Resources.Demo_ConvertOutputRestriction));
    }

    /// <summary>
    /// Merges all input files into one output file.
    /// </summary>
    private async Task MergeToFile(ColumnSpecification[] columns, Func<LoggerEvent, bool> filter, IServiceProvider serviceProvider, IProgress<AsyncProgressInfo> progress, CancellationToken cancel)
    {
        // Obtain target file or abort if it isn't available.
        string[] inputFiles = InputFiles.Select(b => b.FullName).ToArray();
        string targetFile = TargetFile;
        // A null target file ends the operation silently.
        if (targetFile == null)
            return;

        // Resolve target file, if generated path.
        if (!Path.IsPathRooted(targetFile))
        {
            // A relative name is placed in the common input folder; if there is none, it stays
            // relative to the process's current folder.
            string baseDir = BaseInputDir;
            if (baseDir != null)
                targetFile = Path.Combine(baseDir, targetFile);
        }

        // Check whether target file exists, if yes prompt for confirmation for overwrite.
        if (File.Exists(targetFile))
        {
            // Cancelling the overwrite prompt ends the operation. With no dialog service the
            // result is null, not Cancel, so the file is overwritten without asking.
            if (_serviceProvider.GetService<IDialogService>()?.ShowMessageBox(string.Format(Properties.Resources.Message_FileExists, targetFile), MessageBoxButton.OKCancel, MessageBoxImage.Warning, MessageBoxResult.Cancel) == MessageBoxResult.Cancel)
                return;
            // The existing file is deleted after confirmation because the writer is created with
            // FileMode.CreateNew; an input file is kept, since the merge replaces it afterwards.
            if (!inputFiles.Any(f => f.Equals(targetFile, StringComparison.OrdinalIgnoreCase)))
                File.Delete(targetFile);
        }

        // Any data from the analysis panel should be added in.
        List<LoggerEvent> additionalData = null;
        if (InputDataFromAnalysisPanel)
        {
            var analyzePanelViewModel = _serviceProvider.GetService<AnalyzePanelViewModel>();
            if (analyzePanelViewModel?.FilteredData != null && analyzePanelViewModel.FilteredData.Any())
                additionalData = analyzePanelViewModel.FilteredData.Select(v => v.Event).ToList();
        }

        // Perfom merge.
        bool result = await MergeToFile(inputFiles, additionalData, targetFile, serviceProvider, filter, _removeDuplicates, columns, _separator.Separator, progress, cancel);

        // Notify for partial output in restricted version
        if (!result)
            await Task.FromException(new Exception(Properties.Resources.Demo_ConvertOutputRestriction));

        // Reached only when the merge ran without throwing; early returns above leave the flag
        // set.
        InputDataFromAnalysisPanel = false;
    }

    /// <summary>
    /// Exports all input files to a database.
    /// </summary>
    private async Task ExportToDatabase(ColumnSpecification[] columns, Func<LoggerEvent, bool> filter, IServiceProvider serviceProvider, IProgress<AsyncProgressInfo> progress, CancellationToken cancel)
    {
        // Without a selected provider the export fails with NotSupportedException.
        DbProvider provider = DatabaseProvider?.Provider ?? throw new NotSupportedException();
        // The string is remembered before the export runs, so it enters the MRU list even if the
        // export then fails.
        if (ConnectionString != null)
            AddMruConnectionString(ConnectionString);
        string[] inputFiles = InputFiles.Select(b => b.FullName).ToArray();

        // Any data from the analysis panel should be added in.
        List<LoggerEvent> additionalData = null;
        if (InputDataFromAnalysisPanel)
        {
            var analyzePanelViewModel = _serviceProvider.GetService<AnalyzePanelViewModel>();
            if (analyzePanelViewModel?.FilteredData != null && analyzePanelViewModel.FilteredData.Any())
                additionalData = analyzePanelViewModel.FilteredData.Select(v => v.Event).ToList();
        }

        // The blocking export runs on the thread pool; the token also cancels it before it starts.
        await Task.Run(() => ExportToDatabase(inputFiles, additionalData, provider, columns, filter, serviceProvider, progress, cancel), cancel);

        InputDataFromAnalysisPanel = false;
    }

    /// <summary>
    /// Exports all input files to a database.
    /// </summary>
    private void ExportToDatabase(string[] inputFiles, List<LoggerEvent> additionalData, DbProvider provider, ColumnSpecification[] columns, Func<LoggerEvent, bool> filter, IServiceProvider serviceProvider, IProgress<AsyncProgressInfo> progress, CancellationToken cancel)
    {
        if (ConnectionString == null) throw new ArgumentNullException(nameof(ConnectionString));
        // Convert always passes an array here, possibly empty.
        if (columns == null) throw new ArgumentNullException(nameof(columns));

        // Open connection with optional password.
        using (var writer = new ConfigurableColumnsDatabaseWriter(provider, ConnectionString, DatabaseTable, columns, filter, _serviceProvider))
        {
            // GetDatabasePassword is passed as a callback rather than called here, so the password
            // dialog is left to the writer.
            writer.Open(GetDatabasePassword);

            // Perfom copy
            bool limited = false;
            // All rows are written within this one transaction.
            using (var transaction = writer.BeginWrite())
            {
                // Calculates the sum of all file lengths.
                long totalSize = 0;
                if (progress != null)
                    totalSize = inputFiles.Sum(f => new FileInfo(f).Length);

                // Open all inputs.
                var readers = new List<IRecorderReader>();
                // If opening any file fails, the readers already opened are disposed before the
                // exception propagates.
                try
                {
                    foreach (string file in inputFiles)
                        // Creating a stream reader will open the input file for reading.
                        readers.Add(RecorderStreamReader.Create(file, serviceProvider));
                }
                catch
                {
                    foreach (var reader in readers)
                        reader.Dispose();
                    throw;
                }
                if (additionalData != null)
                    readers.Add(new RecorderObjectReader(additionalData));

                // Copy all input events to the output.
                using (var reader = new MergeReader(readers, null, RemoveDuplicates ? 1000 : 0))
                {
                    long records = 0;
                    double progressPercent = -1;
                    if (progress != null)
                    {
                        string progressText = string.Format(Properties.Resources.ConvertPanel_ProcessingProgress, records);
                        progressPercent = 0;
                        progress.Report(new AsyncProgressInfo(progressText, progressPercent));
                    }
                    foreach (LoggerEvent ev in reader.Read())
                    {
                        // Report progress, but not for every record
                        if (progress != null && records % 1000 == 0)
                        {
                            string progressText = string.Format(Properties.Resources.ConvertPanel_ProcessingProgress, records);
                            // The percentage sums the positions of the file readers only, not the
                            // in-memory reader. For example, readers at 300 and 200 bytes of a
                            // 2000-byte total give 25%. Reports happen at records 0, 1000, 2000
                            // and so on.
                            long position = readers.OfType<RecorderStreamReader>().Sum(r => r.Position);
                            if (position >= 0)
                                progressPercent = 100.0 * position / totalSize;
                            progress.Report(new AsyncProgressInfo(progressText, progressPercent));
                        }

                        // Abort if requested
                        cancel.ThrowIfCancellationRequested();

                        // Perform conversion.
                        try
                        {
                            writer.Write(transaction, ev);
                        }
                        catch (NotLicensedException)
                        {
                            // A write refused with NotLicensedException ends the loop early; the
                            // exception is raised again after the reader is disposed.
                            limited = true;
                            break;
                        }
                        records++;
                    }

                    // Finished.
                    if (progress != null)
                    {
                        string progressText = string.Format(Properties.Resources.ConvertPanel_ProcessingProgress, records);
                        progressPercent = 100;
                        progress.Report(new AsyncProgressInfo(progressText, progressPercent));
                    }
                }

                // Thrown inside the transaction's using block with the restriction message, after
                // the events before the refusal were written.
                if (limited)
                    throw new NotLicensedException(Properties.Resources.Demo_ConvertOutputRestriction);
            }
        }
    }

    /// <summary>
    /// Asks the user for a password and converts it to a non-secure string.
    /// </summary>
    /// <returns>The password entered by the user.</returns>
    private string GetDatabasePassword()
    {
        var dialogService = _serviceProvider.GetService<IDialogService>();
        var passwordModel = new PasswordDialogViewModel();
        // Returns null when there is no dialog service, the dialog is not confirmed, or no
        // password was set.
        if (dialogService?.ShowDialog(passwordModel, typeof(PasswordDialog)) ?? false)
        {
            if (passwordModel.Password != null)
            {
                // Copies the SecureString into an unmanaged Unicode buffer, reads it into a
                // managed string, then zeroes and frees the buffer.
                nint unmanagedString = System.Security.SecureStringMarshal.SecureStringToGlobalAllocUnicode(passwordModel.Password);
                string password = System.Runtime.InteropServices.Marshal.PtrToStringUni(unmanagedString);
                System.Runtime.InteropServices.Marshal.ZeroFreeGlobalAllocUnicode(unmanagedString);
                return password;
            }
        }
        return null;
    }

    private async Task DisplayInAnalysisPanel(ColumnSpecification[] columns, Func<LoggerEvent, bool> filter, IServiceProvider serviceProvider, IProgress<AsyncProgressInfo> progress, CancellationToken cancel)
    {
        var analyzePanelViewModel = _serviceProvider.GetService<AnalyzePanelViewModel>();
        // Without an analysis page registered, nothing happens.
        if (analyzePanelViewModel == null)
            return;

        string[] inputFiles = InputFiles.Select(b => b.FullName).ToArray();

        // Any data from the analysis panel should be added in.
        List<LoggerEvent> additionalData = null;
        if (InputDataFromAnalysisPanel && analyzePanelViewModel.FilteredData != null && analyzePanelViewModel.FilteredData.Any())
            additionalData = analyzePanelViewModel.FilteredData.Select(v => v.Event).ToList();

        // With no files and no analysis data there is nothing to show.
        if (inputFiles.Length == 0 && additionalData == null)
            return;

        // No filtering, single input file -> directly open input file.
        if (inputFiles.Length == 1 && additionalData == null && filter == null && !_removeDuplicates)
        {
            // With one file, no extra data, no filter and no duplicate removal, the file is opened
            // as it is, without a copy.
            await analyzePanelViewModel.Open(inputFiles[0]);
            return;
        }

        // Process input files into temporary output file.
        string targetFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".bin");
        // The temporary file is deleted in every case, including failure and cancellation, once
        // Open has been awaited.
        try
        {
            // Perfom merge.
            bool result = await MergeToFile(inputFiles, additionalData, targetFile, serviceProvider, filter, _removeDuplicates, columns, _separator.Separator, progress, cancel);

            // Notify for partial output in restricted version
            if (!result)
                await Task.FromException(new Exception(Properties.Resources.Demo_ConvertOutputRestriction));

            // Open file (and switch to the AnalyzePanel).
            await analyzePanelViewModel.Open(targetFile);
            // Switches the visible page to the analysis panel if the panel service is available.
            var activePanelService = _serviceProvider.GetService<IActivePanelService>();
            if (activePanelService != null)
                activePanelService.ActivePanelName = "AnalyzePanel";
        }
        finally
        {
            // Remove temporary output file.
            if (File.Exists(targetFile))
                File.Delete(targetFile);
        }

        // Reached only after a successful open; failures propagate before this point.
        InputDataFromAnalysisPanel = false;
    }

    private static RecorderStreamWriter CreateWriter(string path, IServiceProvider serviceProvider, FileFormat fileFormat)
    {
        // Text output uses the configurable-columns writer; every other format comes from the
        // factory. Both use FileMode.CreateNew, so the path must not exist yet, which is why
        // callers delete or rename first.
        return fileFormat == FileFormat.Text
            ? new ConfigurableColumnsTextWriter(path, serviceProvider, FileMode.CreateNew)
            : RecorderStreamWriter.Create(path, serviceProvider, fileFormat, FileMode.CreateNew);
    }

    private static Task<bool> MergeToFile(string[] inputFiles, List<LoggerEvent> additionalData, string outputFile, IServiceProvider serviceProvider, Func<LoggerEvent, bool> filter, bool removeDuplicates, ColumnSpecification[] columns, char separator, IProgress<AsyncProgressInfo> progress, CancellationToken cancel)
    {
        return Task.Run(() =>
        {
            // Check for restriction status.
            bool isLicensed = Core.Utilities.Licensing.IsComponentLicensed("RECORDER");
            // Set when the unlicensed output limit cuts the copy short; the method then returns
            // false.
            bool isLimited = false;
            bool outputCreated = false;

            // filename handling
            string uniqueFileName = null;
            // Writing straight over an input while reading it cannot work, so the output goes to a
            // fresh temporary name. The temp file that GetTempFileName creates is deleted at once
            // so that CreateNew can create it again.
            if (inputFiles.Any(f => f.Equals(outputFile, StringComparison.OrdinalIgnoreCase)))
            {
                uniqueFileName = Path.GetTempFileName();
                File.Delete(uniqueFileName);
            }

            try
            {
                // open writer
                using (RecorderStreamWriter writer = CreateWriter(uniqueFileName ?? outputFile, serviceProvider, RecorderStreamWriter.FileFormatFromFileName(outputFile)))
                {
                    // Set only after CreateNew has made the file, so the catch below deletes a
                    // partial output only when this run created it and wrote to outputFile
                    // directly rather than to a temporary name.
                    outputCreated = true;

                    // configure text export
                    switch (writer)
                    {
                        // Only the text writer takes columns and a separator; other writers ignore
                        // both.
                        case ConfigurableColumnsTextWriter txt:
                            txt.Columns = columns;
                            txt.Separator = separator;
                            break;
                    }

                    // Notify writer that it should start.
                    writer.OnOpen();

                    // Calculates the sum of all file lengths.
                    long totalSize = 0;
                    if (progress != null)
                        totalSize = inputFiles.Sum(f => new FileInfo(f).Length);

                    // open readers
                    var readers = new List<IRecorderReader>();
                    try
                    {
                        foreach (string file in inputFiles)
                            // Creating a stream reader will open the input file for reading.
                            readers.Add(RecorderStreamReader.Create(file, serviceProvider));
                    }
                    catch (Exception)
                    {
                        foreach (var reader in readers)
                            reader.Dispose();
                        throw;
                    }
                    if (additionalData != null)
                        readers.Add(new RecorderObjectReader(additionalData));

                    // Copy all input events to the output.
                    using (var reader = new MergeReader(readers, null, removeDuplicates ? 1000 : 0))
                    {
                        // count counts events that passed the filter and were written; records
                        // counts every event read, and it drives the progress text and the
                        // 1000-event reporting interval.
                        long count = 0;
                        long records = 0;
                        double progressPercent = -1;
                        if (progress != null)
                        {
                            string progressText = string.Format(Properties.Resources.ConvertPanel_ProcessingProgress, count);
                            progressPercent = 0;
                            progress.Report(new AsyncProgressInfo(progressText, progressPercent));
                        }
                        foreach (LoggerEvent ev in reader.Read())
                        {
                            // Each event gets the scoped service provider before the filter and
                            // writer see it, so both can resolve the project information.
                            ev.ServiceProvider = serviceProvider;

                            // Report progress, but not for every record
                            if (progress != null && records % 1000 == 0)
                            {
                                string progressText = string.Format(Properties.Resources.ConvertPanel_ProcessingProgress, records);
                                long position = readers.OfType<RecorderStreamReader>().Sum(r => r.Position);
                                if (position >= 0)
                                    progressPercent = 100.0 * position / totalSize;
                                progress.Report(new AsyncProgressInfo(progressText, progressPercent));
                            }

                            // Abort if requested
                            cancel.ThrowIfCancellationRequested();

                            // Filter events if requested
                            if (filter == null || filter(ev))
                            {
                                // Check number of output events for restriction in the demo version.
                                if (!isLicensed && count > 10000)
                                {
                                    // The check runs before writing and only for events that pass
                                    // the filter, so an unlicensed run writes at most 10001 events
                                    // (count 0 through 10000) before stopping.
                                    isLimited = true;
                                    break;
                                }

                                // Perform conversion.
                                writer.Write(ev);
                                count++;
                            }

                            // Counted whether or not the event passed the filter.
                            records++;
                        }

                        // Finished.
                        if (progress != null)
                        {
                            string progressText = string.Format(Properties.Resources.ConvertPanel_ProcessingProgress, records);
                            progressPercent = 100;
                            progress.Report(new AsyncProgressInfo(progressText, progressPercent));
                        }
                    }

                    // Notify the writer to close
                    writer.OnClose();
                }

                // After the writer is closed, the temporary output replaces the input that shared
                // its name.
                if (uniqueFileName is not null)
                {
                    File.Delete(outputFile);
                    File.Move(uniqueFileName, outputFile);
                }

                // False means the output was cut off by the limit; callers turn that into the
                // restriction message.
                return !isLimited;
            }
            catch (Exception)
            {
                // Delete the partially written output file.
                if (outputCreated && uniqueFileName is null && File.Exists(outputFile))
                    File.Delete(outputFile);

                // Rethrow
                throw;
            }
            finally
            {
                // remove unique temporary file
                if (uniqueFileName is not null && File.Exists(uniqueFileName))
                {
                    // On any exit, the temporary name is removed if it still exists; after a
                    // successful move it is already gone.
                    File.Delete(uniqueFileName);
                }
            }
        }, cancel);
    }

    /// <summary>
    /// Mirrors the input's path below baseInputDir under targetDir. For example, C:\in\sub\a.rec
    /// with base C:\in, target D:\out and ".txt" gives D:\out\sub\a.txt. An input outside the base
    /// keeps its own folder and only gets the new extension.
    /// </summary>
    private static string ConstructOutputFile(string inputFile, string baseInputDir, string targetDir, string ext)
    {
        string outputFile = inputFile;
        if (inputFile.StartsWith(baseInputDir + Path.DirectorySeparatorChar))
            outputFile = Path.Combine(targetDir, inputFile[(baseInputDir + Path.DirectorySeparatorChar).Length..]);
        outputFile = Path.ChangeExtension(outputFile, ext);
        // Creates any missing folders of the mirrored path before the writer opens the file.
        Directory.CreateDirectory(Path.GetDirectoryName(outputFile));
        return outputFile;
    }

    private bool CanCancelConvert()
    {
        // Reports whether the convert command's running operation accepts cancellation.
        return ConvertCommand.CanBeCanceled;
    }
}
