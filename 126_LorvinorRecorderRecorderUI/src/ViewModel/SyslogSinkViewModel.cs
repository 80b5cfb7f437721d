/*
 * Exposes a syslog sink's connection and message settings to a property grid, writing each edit
 * straight into the wrapped configuration. Setters change the configuration only on a real change
 * and then notify. Layout edits copy the shared default layout before the first change. Unlike the
 * file sink, the layout strings are stored exactly as typed, without tab escaping.
 */
using System.ComponentModel;

using Lorvinor.Recorder.Engine.Sinks;

using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;

namespace Lorvinor.Recorder.RecorderUI.ViewModel;

public class SyslogSinkViewModel(SyslogSinkConfiguration sink) : SinkViewModel(sink)
{
    /// <summary>
    /// Typed view of the base configuration; the cast cannot fail, since the constructor takes only
    /// a SyslogSinkConfiguration.
    /// </summary>
    protected new SyslogSinkConfiguration Sink => (SyslogSinkConfiguration)base.Sink;

    public override string Type => Properties.Resources.SinkType_Syslog;

    /// <summary>
    /// The grid's drop-down choices come from LocalizedEnumItemsSource over SyslogTransport.
    /// </summary>
    [LocalizedDisplayName("PropName_Sink_SyslogTransport")]
    [LocalizedDescription("PropDesc_Sink_SyslogTransport")]
    [TypeConverter(typeof(LocalizedEnumConverter))]
    [ItemsSource(typeof(LocalizedEnumItemsSource<SyslogTransport>))]
    public SyslogTransport Transport
    {
        get => Sink.Transport;
        set
        {
            if (value != Transport)
            {
                Sink.Transport = value;
                OnPropertyChanged();
            }
        }
    }

    [LocalizedDisplayName("PropName_Sink_SyslogServer")]
    [LocalizedDescription("PropDesc_Sink_SyslogServer")]
    public string? SyslogServer
    {
        // The server is stored as given, including null or empty; no address check happens here.
        get => Sink.SyslogServer;
        set
        {
            if (value != SyslogServer)
            {
                Sink.SyslogServer = value;
                OnPropertyChanged();
            }
        }
    }

    /// <summary>
    /// 514 is the standard syslog port, given to the grid as the default.
    /// </summary>
    [LocalizedDisplayName("PropName_Sink_SyslogPort")]
    [LocalizedDescription("PropDesc_Sink_SyslogPort")]
    [System.ComponentModel.DefaultValue(514)]
    public int SyslogPort
    {
        get => Sink.SyslogPort;
        set
        {
            if (value != SyslogPort)
            {
                Sink.SyslogPort = value;
                OnPropertyChanged();
            }
        }
    }

    /// <summary>
    /// Serializer choices likewise come from LocalizedEnumItemsSource over SyslogSerializer.
    /// </summary>
    [LocalizedDisplayName("PropName_Sink_SyslogSerializer")]
    [LocalizedDescription("PropDesc_Sink_SyslogSerializer")]
    [TypeConverter(typeof(LocalizedEnumConverter))]
    [ItemsSource(typeof(LocalizedEnumItemsSource<SyslogSerializer>))]
    public SyslogSerializer Serializer
    {
        get => Sink.Serializer;
        set
        {
            if (value != Serializer)
            {
                Sink.Serializer = value;
                OnPropertyChanged();
            }
        }
    }

    [LocalizedDisplayName("PropName_Sink_SyslogAppName")]
    [LocalizedDescription("PropDesc_Sink_SyslogAppName")]
    [System.ComponentModel.DefaultValue("Recorder")]
    public string? AppName
    {
        get => Sink.AppName;
        set
        {
            if (value != AppName)
            {
                // Typing the default name "Recorder" stores null instead, so the configuration
                // keeps no explicit name for the default. Any other value, including null, is
                // stored unchanged.
                if (value == "Recorder")
                    Sink.AppName = null;
                else
                    Sink.AppName = value;
                OnPropertyChanged();
            }
        }
    }

    [LocalizedDisplayName("PropName_Sink_FrameEventFormat")]
    [LocalizedDescription("PropDesc_Sink_FrameEventFormat")]
    [LocalizedCategory("Category_Format")]
    [System.ComponentModel.DefaultValue("{D}")]
    public string? FrameEventFormat
    {
        // Reads from EvaluatedConfig while writes go to Config. Values pass through without the
        // "$t" tab mapping the file sink uses.
        get => Sink.EvaluatedConfig.FrameEventFormat;
        set
        {
            if (value != FrameEventFormat)
            {
                // Cloning the shared DefaultConfig first keeps this edit from changing the default
                // layout object. Once Config is its own copy, later edits skip the clone.
                if (Sink.Config == null || Sink.Config == SyslogSinkConfiguration.DefaultConfig)
                    Sink.Config = SyslogSinkConfiguration.DefaultConfig.Clone();
                Sink.Config.FrameEventFormat = value;
                OnPropertyChanged();
            }
        }
    }

    [LocalizedDisplayName("PropName_Sink_MetaEventFormat")]
    [LocalizedDescription("PropDesc_Sink_MetaEventFormat")]
    [LocalizedCategory("Category_Format")]
    [System.ComponentModel.DefaultValue("{D}")]
    public string? MetaEventFormat
    {
        get => Sink.EvaluatedConfig.MetaEventFormat;
        set
        {
            if (value != MetaEventFormat)
            {
                if (Sink.Config == null || Sink.Config == SyslogSinkConfiguration.DefaultConfig)
                    Sink.Config = SyslogSinkConfiguration.DefaultConfig.Clone();
                Sink.Config.MetaEventFormat = value;
                OnPropertyChanged();
            }
        }
    }

    [LocalizedDisplayName("PropName_Sink_BusloadEventFormat")]
    [LocalizedDescription("PropDesc_Sink_BusloadEventFormat")]
    [LocalizedCategory("Category_Format")]
    [System.ComponentModel.DefaultValue("{D}")]
    public string? BusloadEventFormat
    {
        get => Sink.EvaluatedConfig.BusloadEventFormat;
        set
        {
            if (value != BusloadEventFormat)
            {
                if (Sink.Config == null || Sink.Config == SyslogSinkConfiguration.DefaultConfig)
                    Sink.Config = SyslogSinkConfiguration.DefaultConfig.Clone();
                Sink.Config.BusloadEventFormat = value;
                OnPropertyChanged();
            }
        }
    }
}
