/*
 * Wraps a single `LoggerEvent` for display. Its getters read from the event on every access, so
 * nothing is cached. Frame-only values return null for busload and meta events.
 * `UpdateOnProjectInformationChanged` only raises change notifications, which makes bindings
 * re-read values that depend on project data. `TagList` is a lazily created observable copy of the
 * event's tags, and its edits are written back to the event. The indexer passes a format string to
 * the event's `Format`.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using Lorvinor.Recorder.Core.Dissector;
using Lorvinor.Recorder.Core.Dissector.AdditionalInfo;
using Lorvinor.Recorder.Core.Events;
using Lorvinor.Recorder.Core.MetaData;

namespace Lorvinor.Recorder.RecorderUI.ViewModel;

/// <summary>
/// Represents a logger event
/// </summary>
public partial class LoggerEventViewModel : ObservableObject
{
    #region Fields, Properties

    /// <summary>
    /// The wrapped event is never reassigned, and every display property reads through it.
    /// </summary>
    private readonly LoggerEvent _loggerEvent;

    [ObservableProperty]
    private bool _isSelected;

    [ObservableProperty]
    private bool _isBookmarked;

    [ObservableProperty]
    private FilterMatch _filterMatch;


    #endregion

    public LoggerEventViewModel(LoggerEvent loggerEvent)
    {
        _loggerEvent = loggerEvent;
    }

    /// <summary>
    /// Because no value is cached, raising `PropertyChanged` is all a refresh needs. Each bound
    /// view re-reads the getter, which recomputes the value from the event.
    /// </summary>
    internal void UpdateOnProjectInformationChanged()
    {
        // These use the project information, so we can update them here
        OnPropertyChanged(nameof(SourceName));
        OnPropertyChanged(nameof(DestinationName));

        // These use project information indirectly
        OnPropertyChanged(nameof(Service)); // Depends on the individual address to determine if the first TL frame the receiver sends is an ack
        OnPropertyChanged(nameof(Data)); // Depends on the group address, which depends in individual address
        OnPropertyChanged(nameof(DatapointType)); // Depends on the group address, which depends in individual address
        OnPropertyChanged(nameof(FormattedValue)); // Depends on the ASDU which depends the group address
    }

    #region Items, that are always available
    public LoggerEvent Event => _loggerEvent;

    public DateTime Timestamp => _loggerEvent.Timestamp;

    public DateTime LocalTimestamp => _loggerEvent.LocalTimestamp;

    public string Interface => _loggerEvent.Interface;

    #endregion

    #region FrameEvent specific properties
    /// <summary>
    /// `Convert.ToHexString` gives uppercase hex with no separators, so bytes 0x29 and 0x00 become
    /// "2900".
    /// </summary>
    public string? RawData
    {
        get
        {
            if (_loggerEvent is FrameEvent frame)
                return Convert.ToHexString(frame.RawData);
            return null;
        }
    }

    public string? SourceAddress
    {
        get
        {
            if (_loggerEvent is FrameEvent frame)
                return frame.SourceAddress.ToString();
            return null;
        }
    }

    public string? SourceName
    {
        get
        {
            if (_loggerEvent is FrameEvent frame)
                return frame.SourceName;
            return null;
        }
    }

    public string? DestinationAddress
    {
        get
        {
            if (_loggerEvent is FrameEvent frame)
                return frame.DestinationAddress.ToString();
            return null;
        }
    }

    public string? DestinationName
    {
        get
        {
            if (_loggerEvent is FrameEvent frame)
                return frame.DestinationName;
            return null;
        }
    }

    public byte? HopCount
    {
        get
        {
            if (_loggerEvent is FrameEvent frame)
                return frame.HopCount;
            return null;
        }
    }

    /// <summary>
    /// The order of checks decides the label. An invalid frame gives "Invalid". A TP
    /// acknowledgement gives its ack value. A transport-layer-only frame gives its `Tpci`, and any
    /// other frame gives its `Apci`. Busload and meta events get fixed labels, and all other events
    /// give null.
    /// </summary>
    public string? Service
    {
        get
        {
            if (_loggerEvent is FrameEvent frame)
            {
                if (frame.IsValidMessage)
                {
                    if (frame.Message is CytezaMessageBusmonTp { IsAck: true } tp)
                        return tp.Ack.ToString();

                    if (frame.Apci == CytezaAppLayerServices.Tpci)
                    {
                        var tpci = frame.Tpci;
                        // The five data `Tpci` values get the sequence number appended, so
                        // `DataConnected` with sequence 3 shows "DataConnected#3". Any other
                        // `Tpci` shows only its name.
                        return tpci switch
                        {
                            // Data PDU with sequence number
                            Tpci.DataBroadcast or
                                Tpci.DataGroup or
                                Tpci.DataTagGroup or
                                Tpci.DataIndividual or
                                Tpci.DataConnected => $"{tpci}#{frame.TlSequenceNumber}",
                            _ => frame.Tpci.ToString()
                        };
                    }
                    else
                        return frame.Apci.ToString();
                }
                return "Invalid";
            }
            if (_loggerEvent is BusloadEvent)
                return "Busload";
            if (_loggerEvent is MetaEvent)
                return "Meta";
            return null;
        }
    }

    public DatapointTypeId? DatapointType
    {
        get
        {
            // Only frames whose message goes to a group address yield a datapoint type.
            // Individually addressed frames and a null `Message` give null.
            if (_loggerEvent is FrameEvent frame && frame.Message is { IsDestinationGroup: true })
                return frame.DatapointType;
            return null;
        }
    }

    public string? Data
    {
        get
        {
            // A frame without an `Asdu` gives null. Busload events show `MeanMaximum`, and meta
            // events show their type name.
            return _loggerEvent switch
            {
                FrameEvent frameEvent => frameEvent.Asdu?.ToString(),
                BusloadEvent busloadEvent => busloadEvent.MeanMaximum,
                MetaEvent metaEvent => metaEvent.Type.ToString(),
                _ => null
            };
        }
    }

    public string? FormattedValue
    {
        get
        {
            // Non-frame events fall back to `Data`, so this column still shows their busload or
            // meta value.
            if (_loggerEvent is FrameEvent frame)
                return frame.FormattedValue;
            return Data;
        }
    }

    public string? RfInfo
    {
        get
        {
            if (_loggerEvent is FrameEvent frame)
            {
                RfMediumInfo? medium = frame.AdditionalInfo.RfMediumInfo;
                // Returns text only when RF medium info is present. The parts are joined by spaces
                // in this order: "AckRep" for RF ack frames, the medium info, the multi info, then
                // the short fast-ack or else the fast-ack info, then the extended multi info.
                // Fast-ack and extended info are used only when multi info exists.
                if (medium != null)
                {
                    List<string> parts = new();
                    if (frame.Message is CytezaMessageBusmonRf { RfFrameType: RfFrameType.Ack })
                        parts.Add("AckRep");
                    parts.Add(medium.ToString());

                    RfMultiInfo? multiInfo = frame.AdditionalInfo.RfMultiInfo;
                    if (multiInfo != null)
                    {
                        parts.Add(multiInfo.ToString());
                        if (frame.AdditionalInfo.RfShortFastAckInfo != null)
                            parts.Add(frame.AdditionalInfo.RfShortFastAckInfo.ToString());
                        else if (frame.AdditionalInfo.RfFastAckInfo != null)
                            parts.Add(frame.AdditionalInfo.RfFastAckInfo.ToString());
                        if (frame.AdditionalInfo.ExtRfMultiInfo != null)
                            parts.Add(frame.AdditionalInfo.ExtRfMultiInfo.ToString());
                    }
                    return string.Join(" ", parts);

                }
            }
            return null;
        }
    }
    #endregion

    #region Tags

    public string Tags => _loggerEvent.Tags;

    /// <summary>
    /// Stays null until `TagList` is first read. Until then, no collection handler is attached.
    /// </summary>
    private ObservableCollection<string> _tagList;
    public ObservableCollection<string> TagList
    {
        get
        {
            if (_tagList == null)
            {
                // The collection is a copy of the event's tags. Edits reach the event only through
                // the handler below.
                _tagList = _loggerEvent.TagList != null ?
                    new(_loggerEvent.TagList) :
                    new();

                // Add and Remove forward each item to the event. Other actions such as Reset or
                // Replace reconcile both sides by set difference. For example, event {a,b} and
                // collection {a,c} lead to removing b and adding c.
                _tagList.CollectionChanged += (_, args) =>
                {
                    switch (args.Action)
                    {
                        case NotifyCollectionChangedAction.Add:
                            foreach (string tag in args.NewItems!.Cast<string>())
                                _loggerEvent.AddTag(tag);
                            break;
                        case NotifyCollectionChangedAction.Remove:
                            foreach (string tag in args.OldItems!.Cast<string>())
                                _loggerEvent.RemoveTag(tag);
                            break;
                        default:
                            if (_loggerEvent.TagList != null)
                            {
                                // `ToList` takes a snapshot first because `Except` enumerates
                                // lazily over the event's list, which `RemoveTag` and `AddTag`
                                // change.
                                foreach (string tag in _loggerEvent.TagList.Except(_tagList).ToList())
                                    _loggerEvent.RemoveTag(tag);
                                foreach (string tag in _tagList.Except(_loggerEvent.TagList).ToList())
                                    _loggerEvent.AddTag(tag);
                            }
                            else
                            {
                                foreach (string tag in _tagList.ToList())
                                    _loggerEvent.AddTag(tag);
                            }
                            break;
                    }

                    // Raised after every change, so views bound to `Tags` re-read it from the
                    // event.
                    OnPropertyChanged("Tags");
                };
            }

            return _tagList;
        }
    }

    /// <summary>
    /// Re-reads the tags after something else, such as an analysis plug-in, changed them on the event.
    /// </summary>
    internal void OnTagsChanged()
    {
        _tagList = null;
        OnPropertyChanged(nameof(TagList));
        OnPropertyChanged(nameof(Tags));
    }

    /// <summary>
    /// Allows the event to be formatted. See <see cref="LoggerEvent.Format(string, Func{string, string}?, IServiceProvider?)"/> for 
    /// how to use this.
    /// Notice that there is no fallback format string here and formats not supported will result in empty strings
    /// </summary>
    public string this[string format]
    {
        // Only the format string is passed to `Format`, so no lookup function or service provider
        // is supplied.
        get => _loggerEvent.Format(format);
    }
    #endregion
}
