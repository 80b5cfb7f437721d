/*
 * The analysis panel: opens a recording, shows its events, filters them with a filter expression
 * (the events the filter takes are Data and FilteredData), remembers filters and searches, and runs
 * the analysis and UI plug-ins found in the program's Plugins folder.
 */
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Lorvinor.Recorder.Core.Events;
using Lorvinor.Recorder.Core.Serialization;
using Lorvinor.Recorder.Evaluation.Analysis;
using Lorvinor.Recorder.Evaluation.Expressions;
using Lorvinor.Recorder.UIPlugin;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace Lorvinor.Recorder.RecorderUI.ViewModel;

public partial class AnalyzePanelViewModel : PageViewModel
{
    private readonly IServiceProvider _serviceProvider;
    private readonly ILogger<AnalyzePanelViewModel> _logger;
    private readonly MruList _mruFilters = new(s => s.MruFilters, (s, v) => s.MruFilters = v);
    private readonly MruList _mruSearches = new(s => s.MruSearches, (s, v) => s.MruSearches = v);
    private List<LoggerEventViewModel> _events = new();

    [ObservableProperty]
    private ObservableCollection<LoggerEventViewModel> _data;

    [ObservableProperty]
    private string _fileName;

    [ObservableProperty]
    private string _filterText;

    [ObservableProperty]
    private string _errorText;

    [ObservableProperty]
    private Control _pluginControl;

    public AnalyzePanelViewModel(IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
        _logger = serviceProvider.GetRequiredService<ILogger<AnalyzePanelViewModel>>();
        var plugins = LoadPlugins();
        AnalysisPlugins = plugins.OfType<IAnalysisPlugin>().Select(p => new AnalysisPluginViewModel(p)).ToArray();
        UIPlugins = plugins.OfType<IUIPlugin>().Select(p => new UIPluginViewModel(p,
            () => FilteredData.Select(e => e.Event), () => FilteredData.Where(e => e.IsSelected).Select(e => e.Event),
            control => PluginControl = control, serviceProvider)).ToArray();
    }

    public override string Name => "AnalyzePanel";

    public override ImageSource Icon => new BitmapImage(new Uri("/Resources/Analyze32x32.png", UriKind.RelativeOrAbsolute));

    public override string Title => Properties.Resources.AnalyzePanel_Title;

    /// <summary>The events shown: those the filter takes.</summary>
    public IEnumerable<LoggerEventViewModel> FilteredData => Data ?? Enumerable.Empty<LoggerEventViewModel>();

    public AnalysisPluginViewModel[] AnalysisPlugins { get; }

    public UIPluginViewModel[] UIPlugins { get; }

    public IEnumerable<string> MruFilters => _mruFilters;

    public IEnumerable<string> MruSearches => _mruSearches;

    public async Task Open(string fileName)
    {
        var events = await Task.Run(() =>
        {
            using var reader = RecorderStreamReader.Create(fileName, _serviceProvider);
            return reader.Read().ToList();
        });
        _events = events.Select(e => new LoggerEventViewModel(e)).ToList();
        FileName = fileName;
        ApplyFilter();
    }

    /// <summary>Applies FilterText; a filter that does not parse leaves the view as it is and shows why.</summary>
    [RelayCommand]
    private void ApplyFilter()
    {
        Func<LoggerEvent, bool> filter = null;
        if (!string.IsNullOrWhiteSpace(FilterText))
        {
            try
            {
                filter = FilterExpression.Parse(FilterText);
            }
            catch (Exception ex) when (ex is FormatException or ArgumentException)
            {
                ErrorText = ex.Message;
                return;
            }
            if (_mruFilters.Add(FilterText))
                OnPropertyChanged(nameof(MruFilters));
        }
        ErrorText = null;
        foreach (var ev in _events)
            ev.FilterMatch = filter == null ? FilterMatch.None : filter(ev.Event) ? FilterMatch.Match : FilterMatch.NoMatch;
        Data = new ObservableCollection<LoggerEventViewModel>(_events.Where(e => e.FilterMatch != FilterMatch.NoMatch));
        OnPropertyChanged(nameof(FilteredData));
    }

    public void AddMruSearch(string searchText)
    {
        if (_mruSearches.Add(searchText))
            OnPropertyChanged(nameof(MruSearches));
    }

    /// <summary>Runs the selected analysis plug-ins over the events shown; they tag what they find.</summary>
    [RelayCommand]
    private void RunAnalysis()
    {
        var events = FilteredData.Select(e => e.Event).ToList();
        foreach (var plugin in AnalysisPlugins.Where(p => p.IsSelected))
        {
            try
            {
                plugin.Plugin.Analyze(events, _serviceProvider);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Analysis {0} failed", plugin.Text);
                ErrorText = ex.Message;
            }
        }
        foreach (var ev in FilteredData)
            ev.OnTagsChanged();
    }

    private List<object> LoadPlugins()
    {
        var plugins = new List<object>();
        string folder = Path.Combine(AppContext.BaseDirectory, "Plugins");
        if (!Directory.Exists(folder))
            return plugins;
        foreach (string file in Directory.GetFiles(folder, "*.dll"))
        {
            try
            {
                foreach (var type in Assembly.LoadFrom(file).GetExportedTypes().Where(t => !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null
                             && (typeof(IAnalysisPlugin).IsAssignableFrom(t) || typeof(IUIPlugin).IsAssignableFrom(t))))
                    plugins.Add(Activator.CreateInstance(type));
            }
            catch (Exception ex) when (ex is BadImageFormatException or FileLoadException or ReflectionTypeLoadException or TargetInvocationException)
            {
                _logger.LogWarning("Plug-in {0} not loaded: {1}", file, ex.Message);
            }
        }
        return plugins;
    }
}
