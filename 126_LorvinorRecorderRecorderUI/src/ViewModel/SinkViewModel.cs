/*
 * Wraps a sink configuration for a property grid and picks the matching derived view model for
 * each sink type. Setters write through to the shared configuration object and notify only on real
 * changes. Escape and Unescape give derived classes a tab-to-"$t" mapping for editable text.
 */
using System.ComponentModel;

using CommunityToolkit.Mvvm.ComponentModel;

using Lorvinor.Recorder.Engine.Sinks;

namespace Lorvinor.Recorder.RecorderUI.ViewModel;

public partial class SinkViewModel : ObservableObject
{
    [Browsable(false)]
    internal SinkConfiguration Sink { get; }

    protected SinkViewModel(SinkConfiguration sink)
    {
        Sink = sink;
    }

    public static SinkViewModel Create(SinkConfiguration sink)
    {
        // Type tests run in order, and any unmatched configuration gets this base class, which
        // exposes only the general properties.
        if (sink is RollingFileSinkConfiguration fileSink)
            return new RollingFileSinkViewModel(fileSink);

        if (sink is ConsoleSinkConfiguration consoleSink)
            return new ConsoleSinkViewModel(consoleSink);

        if (sink is SyslogSinkConfiguration syslogSink)
            return new SyslogSinkViewModel(syslogSink);

        if (sink is DatabaseSinkConfiguration databaseSink)
            return new DatabaseSinkViewModel(databaseSink);

        return new SinkViewModel(sink);
    }

    [LocalizedDisplayName("PropName_Sink_IsEnabled")]
    [LocalizedDescription("PropDesc_Sink_IsEnabled")]
    [LocalizedCategory("Category_General")]
    public bool IsEnabled
    {
        get => Sink.IsEnabled;
        set
        {
            if (value != IsEnabled)
            {
                Sink.IsEnabled = value;
                OnPropertyChanged();
            }
        }
    }

    [LocalizedDisplayName("PropName_Sink_Type")]
    [LocalizedDescription("PropDesc_Sink_Type")]
    [LocalizedCategory("Category_General")]
    public virtual string Type
    {
        get
        {
            // A type name ending in "Configuration" and then "Sink" loses those suffixes, so
            // "FooSinkConfiguration" looks up resource "SinkType_Foo". Without such a resource,
            // the stripped name is shown as is.
            var name = Sink.GetType().Name;
            if (name.EndsWith("Configuration"))
                name = name[..^"Configuration".Length];
            if (name.EndsWith(nameof(Sink)))
                name = name[..^nameof(Sink).Length];
            return Properties.Resources.ResourceManager.GetString("SinkType_"+name) ?? name;
        }
    }

    [LocalizedDisplayName("PropName_Sink_Interfaces")]
    [LocalizedDescription("PropDesc_Sink_Interfaces")]
    [LocalizedCategory("Category_General")]
    public string? Interfaces
    {
        get => Sink.Sources;
        set
        {
            if (value != Interfaces)
            {
                Sink.Sources = value;
                OnPropertyChanged();
            }
        }
    }

    protected static string Escape(string str) => str.Replace("\t", "$t");
    protected static string Unescape(string str) => str.Replace("$t", "\t");

    /// <summary>
    /// The toolkit generates an observable IsSelected property; Browsable(false) keeps it out of
    /// the grid.
    /// </summary>
    [ObservableProperty]
    [property: Browsable(false)]
    private bool _isSelected;
}
