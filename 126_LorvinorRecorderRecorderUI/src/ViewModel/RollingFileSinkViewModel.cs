/*
 * Exposes a rolling-file sink configuration to a property grid, reading and writing straight
 * through to the wrapped object, so edits need no separate save step. Each setter changes the
 * configuration only when the value differs, then raises a change notification. Choosing a file
 * format rewrites the file pattern's extension. The pattern itself lives inside a
 * roll-by-event-data strategy that is replaced on each edit. The text-layout properties show tabs
 * as "$t" and copy the shared default layout before the first edit, so other sinks keep seeing it
 * unchanged.
 */
using System.ComponentModel;

using Lorvinor.Recorder.Core.Serialization;
using Lorvinor.Recorder.Engine.Sinks;

using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;

namespace Lorvinor.Recorder.RecorderUI.ViewModel;

public class RollingFileSinkViewModel(RollingFileSinkConfiguration sink) : SinkViewModel(sink)
{
    /// <summary>
    /// Hides the base property with a typed view; the cast holds because the constructor only
    /// accepts a RollingFileSinkConfiguration.
    /// </summary>
    protected new RollingFileSinkConfiguration Sink => (RollingFileSinkConfiguration)base.Sink;

    public override string Type => Properties.Resources.SinkType_File;

    [LocalizedDisplayName("PropName_Sink_BaseDir")]
    [LocalizedDescription("PropDesc_Sink_BaseDir")]
    [LocalizedCategory("Category_Sink")]
    public string BaseDir
    {
        get => Sink.BaseDir;
        set
        {
            if (value != BaseDir)
            {
                // A null from the grid is stored as an empty string, so this setter never leaves
                // the base directory null.
                Sink.BaseDir = value ?? "";
                OnPropertyChanged();
            }
        }
    }

    [LocalizedDisplayName("PropName_Sink_FileFormat")]
    [LocalizedDescription("PropDesc_Sink_FileFormat")]
    [LocalizedCategory("Category_Sink")]
    [ItemsSource(typeof(LocalizedEnumItemsSource<FileFormat>))]
    public FileFormat FileFormat
    {
        get => Sink.FileFormat;
        set
        {
            if (value != FileFormat)
            {
                Sink.FileFormat = value;
                OnPropertyChanged();
                // The extension follows the format only when a pattern exists and the format is
                // known. For example, pattern "bus.txt" switched to Binary becomes "bus.bin",
                // while formats outside the three listed leave the pattern untouched. Assigning
                // FilePattern goes through its setter, which replaces the rolling strategy and
                // raises its own notification.
                if (!string.IsNullOrEmpty(FilePattern) && FileFormat != FileFormat.Unknown)
                {
                    var ext = FileFormat switch
                    {
                        FileFormat.Binary => ".bin",
                        FileFormat.Text => ".txt",
                        FileFormat.Xml => ".xml",
                        _ => null
                    };
                    if (ext != null)
                        FilePattern = Path.ChangeExtension(FilePattern, ext);
                }
            }
        }
    }

    [LocalizedDisplayName("PropName_Sink_FilePattern")]
    [LocalizedDescription("PropDesc_Sink_FilePattern")]
    [LocalizedCategory("Category_Sink")]
    public string? FilePattern
    {
        // Only a roll-by-event-data strategy carries a pattern; any other strategy, or none, reads
        // as null.
        get => (Sink.RollingStrategy as RollByEventDataConfiguration)?.FilePattern;
        set
        {
            if (value != FilePattern)
            {
                // The strategy is rebuilt rather than edited, so anything else set on the previous
                // strategy is dropped. An empty or null value leaves the new strategy's pattern at
                // its own default.
                Sink.RollingStrategy = string.IsNullOrEmpty(value)
                    ? new RollByEventDataConfiguration()
                    : new RollByEventDataConfiguration { FilePattern = value };
                OnPropertyChanged();
            }
        }
    }

    [LocalizedDisplayName("PropName_Sink_FlushPeriod")]
    [LocalizedDescription("PropDesc_Sink_FlushPeriod")]
    [LocalizedCategory("Category_Sink")]
    public TimeSpan FlushPeriod
    {
        get => Sink.FlushPeriod;
        set
        {
            if (value != FlushPeriod)
            {
                Sink.FlushPeriod = value;
                OnPropertyChanged();
            }
        }
    }

    [LocalizedDisplayName("PropName_Sink_IsRemovableDrive")]
    [LocalizedDescription("PropDesc_Sink_IsRemovableDrive")]
    [LocalizedCategory("Category_Sink")]
    public bool IsRemovableDrive
    {
        get => Sink.IsRemovableDrive;
        set
        {
            if (value != IsRemovableDrive)
            {
                Sink.IsRemovableDrive = value;
                OnPropertyChanged();
            }
        }
    }

    [LocalizedDisplayName("PropName_Sink_DeleteAfterDays")]
    [LocalizedDescription("PropDesc_Sink_DeleteAfterDays")]
    [LocalizedCategory("Category_Tasks")]
    public int DeleteAfterDays
    {
        get => Sink.DeleteAfterDays;
        set
        {
            if (value != DeleteAfterDays)
            {
                Sink.DeleteAfterDays = value;
                OnPropertyChanged();
            }
        }
    }

    [LocalizedDisplayName("PropName_Sink_SynchronizeTo")]
    [LocalizedDescription("PropDesc_Sink_SynchronizeTo")]
    [LocalizedCategory("Category_Tasks")]
    public string? SynchronizeTo
    {
        get => Sink.SynchronizeTo;
        set
        {
            if (value != SynchronizeTo)
            {
                Sink.SynchronizeTo = value;
                OnPropertyChanged();
            }
        }
    }

    [LocalizedDisplayName("PropName_Sink_Prolog")]
    [LocalizedDescription("PropDesc_Sink_Prolog")]
    [LocalizedCategory("Category_Format")]
    [System.ComponentModel.DefaultValue("")]
    public string Prolog
    {
        // Reads from EvaluatedConfig but writes to Config. A stored tab is shown as "$t", so
        // "A<tab>B" appears as "A$tB". Unescape reverses this on write, which also turns any "$t"
        // the user types into a tab.
        get => Escape(Sink.EvaluatedConfig.Prolog ?? "");
        set
        {
            if (value != Prolog)
            {
                // Config is cloned from the shared DefaultConfig before the first edit, so
                // changing this sink's layout does not alter the default object that other sinks
                // may refer to.
                if (Sink.Config == null || Sink.Config == RollingFileSinkConfiguration.DefaultConfig)
                    Sink.Config = RollingFileSinkConfiguration.DefaultConfig.Clone();
                Sink.Config.Prolog = Unescape(value);
                OnPropertyChanged();
            }
        }
    }

    /// <summary>
    /// The DefaultValue strings are in escaped "$t" form because the grid compares them with the
    /// getter's escaped output.
    /// </summary>
    [LocalizedDisplayName("PropName_Sink_FrameEventFormat")]
    [LocalizedDescription("PropDesc_Sink_FrameEventFormat")]
    [LocalizedCategory("Category_Format")]
    [System.ComponentModel.DefaultValue("T$t{L:yyyy\\-MM\\-dd\\THH\\:mm\\:ss\\.fffK}$t{D}$t{I}")]
    public string FrameEventFormat
    {
        get => Escape(Sink.EvaluatedConfig.FrameEventFormat ?? "");
        set
        {
            if (value != FrameEventFormat)
            {
                if (Sink.Config == null || Sink.Config == RollingFileSinkConfiguration.DefaultConfig)
                    Sink.Config = RollingFileSinkConfiguration.DefaultConfig.Clone();
                Sink.Config.FrameEventFormat = Unescape(value);
                OnPropertyChanged();
            }
        }
    }

    [LocalizedDisplayName("PropName_Sink_MetaEventFormat")]
    [LocalizedDescription("PropDesc_Sink_MetaEventFormat")]
    [LocalizedCategory("Category_Format")]
    [System.ComponentModel.DefaultValue("M$t{L:yyyy\\-MM\\-dd\\THH\\:mm\\:ss\\.fffK}$t{D}$t{I}")]
    public string MetaEventFormat
    {
        get => Escape(Sink.EvaluatedConfig.MetaEventFormat ?? "");
        set
        {
            if (value != MetaEventFormat)
            {
                if (Sink.Config == null || Sink.Config == RollingFileSinkConfiguration.DefaultConfig)
                    Sink.Config = RollingFileSinkConfiguration.DefaultConfig.Clone();
                Sink.Config.MetaEventFormat = Unescape(value);
                OnPropertyChanged();
            }
        }
    }

    [LocalizedDisplayName("PropName_Sink_BusloadEventFormat")]
    [LocalizedDescription("PropDesc_Sink_BusloadEventFormat")]
    [LocalizedCategory("Category_Format")]
    [System.ComponentModel.DefaultValue("L$t{L:yyyy\\-MM\\-dd\\THH\\:mm\\:ss\\.fffK}$t{D}$t{I}")]
    public string BusloadEventFormat
    {
        get => Escape(Sink.EvaluatedConfig.BusloadEventFormat ?? "");
        set
        {
            if (value != BusloadEventFormat)
            {
                if (Sink.Config == null || Sink.Config == RollingFileSinkConfiguration.DefaultConfig)
                    Sink.Config = RollingFileSinkConfiguration.DefaultConfig.Clone();
                Sink.Config.BusloadEventFormat = Unescape(value);
                OnPropertyChanged();
            }
        }
    }
}
