/*
 * Defines the JSON data model for smart home messages exchanged with Alexa, with Newtonsoft.Json
 * attributes mapping each property to its wire field name. AlexaMessage holds the header,
 * endpoint, context and payload sections shared by directives and events. AlexaRequest wraps an
 * incoming directive, while AlexaResponse and AlexaChangeReport wrap outgoing events.
 * AlexaCapability and its nested configuration types describe what an endpoint supports.
 * Constructors pre-create the nested objects a caller usually fills in, so those can be set
 * without null checks, while optional sections stay null until assigned.
 */
using Newtonsoft.Json;

namespace ObdaLio.Common
{
    #region AlexaMessage

    /// <summary>
    /// Cannot be instantiated itself; each subclass's constructor decides which of the four
    /// sections start non-null. Under default Newtonsoft.Json settings, a section left null is
    /// still written as a null field.
    /// </summary>
    public abstract class AlexaMessage
    {
        [JsonProperty("header")]
        public AlexaHeader? Header { get; set; }

        [JsonProperty("endpoint")]
        public AlexaEndpoint? Endpoint { get; set; }

        [JsonProperty("context")]
        public AlexaContext? Context { get; set; }

        [JsonProperty("payload")]
        public AlexaPayload? Payload { get; set; }
    }

    #endregion AlexaMessage

    #region AlexaDirective

    /// <summary>
    /// Pre-creates header, endpoint and payload but not context, so Context stays null until
    /// assigned; AlexaRequest and AlexaResponse both use this type for their directive and event.
    /// </summary>
    public class AlexaDirective : AlexaMessage
    {
        public AlexaDirective()
        {
            Header = new AlexaHeader();
            Endpoint = new AlexaEndpoint();
            Payload = new AlexaPayload();
        }
    }

    #endregion AlexaDirective

    #region AlexaAction

    public class AlexaActionMapping
    {
        [JsonProperty("@type")]
        public string? Type { get; set; }

        [JsonProperty("actions")]
        public List<string>? Actions { get; set; }

        [JsonProperty("directive")]
        public AlexaActionMappingDirective? Directive { get; set; }
    }

    public class AlexaActionMappingDirective
    {
        [JsonProperty("name")]
        public string? Name { get; set; }

        [JsonProperty("payload")]
        public AlexaPayload? Payload { get; set; }
    }

    #endregion AlexaAction

    #region AlexaCapability

    /// <summary>
    /// One class carries the optional fields of every interface kind (modes, ranges, equalizer,
    /// inputs, semantics), so only the members assigned for a given interface are meaningful; there
    /// is no parameterless constructor.
    /// </summary>
    public class AlexaCapability
    {
        [JsonProperty("type")]
        public string? Type { get; set; }

        [JsonProperty("interface")]
        public string? Interface { get; set; }

        [JsonProperty("instance")]
        public string? Instance { get; set; }

        [JsonProperty("version")]
        public string? Version { get; set; }

        [JsonProperty("properties")]
        public AlexaProperties? Properties { get; set; }

        [JsonProperty("supportedOperations")]
        public List<string>? SupportedOperations { get; set; }

        [JsonProperty("supportsDeactivation")]
        public bool? SupportsDeactivation { get; set; }

        [JsonProperty("inputs")]
        public List<AlexaSupportedProperty>? Inputs { get; set; }

        /// <summary>
        /// Configurations (plural key: equalizer bands and modes) and Configuration (singular key:
        /// modes, range, presets) map to different JSON keys and are set independently of each
        /// other.
        /// </summary>
        [JsonProperty("configurations")]
        public AlexaConfigurations? Configurations { get; set; }

        [JsonProperty("configuration")]
        public AlexaConfiguration? Configuration { get; set; }

        [JsonProperty("proactivelyReported")]
        public bool? ProactivelyReported { get; set; }

        [JsonProperty("capabilityResources")]
        public AlexaCapabilityResources? CapabilityResources { get; set; }

        [JsonProperty("semantics")]
        public AlexaSemantics? Semantics { get; set; }

        /// <summary>
        /// Fixes Type to "AlexaInterface" and Version to "3" and gives Properties an empty
        /// Supported list; everything else stays null. For example, new
        /// AlexaCapability("Alexa.PowerController") serializes with those fixed values plus the
        /// given interface.
        /// </summary>
        public AlexaCapability(string alexaInterface)
        {
            Type = "AlexaInterface";
            Version = "3";
            Interface = alexaInterface;
            Properties = new AlexaProperties();
        }
    }

    public class AlexaCapabilityResources
    {
        /// <summary>
        /// Starts with an empty list so friendly names can be appended directly.
        /// </summary>
        public AlexaCapabilityResources()
        {
            FriendlyNames = new List<AlexaFriendlyName>();
        }

        [JsonProperty("friendlyNames")]
        public List<AlexaFriendlyName> FriendlyNames { get; set; }
    }

    #endregion AlexaCapability

    #region AlexaCause

    public class AlexaCause
    {
        [JsonProperty("type")]
        public string? Type { get; set; }
    }

    #endregion AlexaCause

    #region AlexaChange

    /// <summary>
    /// Both members start non-null: an empty property list and a cause whose Type is still null, so
    /// a caller only fills them in.
    /// </summary>
    public class AlexaChange
    {
        [JsonProperty("cause")]
        public AlexaCause Cause { get; set; }

        [JsonProperty("properties")]
        public List<AlexaProperty> Properties { get; set; }

        public AlexaChange()
        {
            Properties = new List<AlexaProperty>();
            Cause = new AlexaCause();
        }
    }

    #endregion AlexaChange

    #region AlexaChangeReport

    /// <summary>
    /// The single "event" key holds a fully pre-built AlexaChangeReportEvent, so a new report is
    /// ready to fill in without further allocation.
    /// </summary>
    public class AlexaChangeReport
    {
        [JsonProperty("event")]
        public AlexaChangeReportEvent Event { get; set; }

        public AlexaChangeReport()
        {
            Event = new AlexaChangeReportEvent();
        }
    }

    /// <summary>
    /// Unlike AlexaDirective, this creates all four sections, context included. The context's own
    /// Properties list is still null, so it must be assigned before properties are added.
    /// </summary>
    public class AlexaChangeReportEvent : AlexaMessage
    {
        public AlexaChangeReportEvent()
        {
            Header = new AlexaHeader();
            Endpoint = new AlexaEndpoint();
            Context = new AlexaContext();
            Payload = new AlexaPayload();
        }
    }

    /// <summary>
    /// None of these members has a JsonProperty attribute, so Newtonsoft.Json writes them under
    /// their C# names (ChangeReport, AccessId, GroupName, Email) rather than camel-case keys.
    /// </summary>
    public class AlexaChangeReportNORSAVANToCloud
    {
        public AlexaChangeReport? ChangeReport { get; set; }

        // The user ID or extracted ID from the NORSAVAN token/userID given to this hub bridge during pairing
        public string? AccessId { get; set; }

        // Not used
        public string? GroupName { get; set; }

        // Email associated with the acceessID.
        public string? Email { get; set; }
    }

    #endregion AlexaChangeReport

    #region AlexaChannel

    /// <summary>
    /// Both number and call sign are strings, and either may be left null.
    /// </summary>
    public class AlexaChannel
    {
        [JsonProperty("number")]
        public string? Number { get; set; }

        [JsonProperty("callSign")]
        public string? CallSign { get; set; }
    }

    #endregion AlexaChannel

    #region AlexaColor

    /// <summary>
    /// Plain doubles with no range checks here; AlexaColorProperty fills them from an RGB-to-HSB
    /// conversion.
    /// </summary>
    public class AlexaColor
    {
        [JsonProperty("hue")]
        public double Hue { get; set; }

        [JsonProperty("saturation")]
        public double Saturation { get; set; }

        [JsonProperty("brightness")]
        public double Brightness { get; set; }
    }

    #endregion AlexaColor

    #region AlexaConfiguration

    /// <summary>
    /// Ordered is non-nullable, so it is always written, as false unless set, even when every other
    /// member is null.
    /// </summary>
    public class AlexaConfiguration
    {
        [JsonProperty("ordered")]
        public bool Ordered { get; set; }

        [JsonProperty("supportedModes")]
        public List<AlexaSupportedMode>? SupportedModes { get; set; }

        [JsonProperty("supportedRange")]
        public AlexaSupportedRange? SupportedRange { get; set; }

        [JsonProperty("presets")]
        public List<AlexaPreset>? Presets { get; set; }
    }

    public class AlexaConfigurations
    {
        [JsonProperty("bands")]
        public AlexaEqualizerBands? Bands { get; set; }

        [JsonProperty("modes")]
        public AlexaEqualizerModes? Modes { get; set; }
    }

    #endregion AlexaConfiguration

    #region AlexaContext

    /// <summary>
    /// There is no constructor, so Properties starts null; this also holds for the contexts that
    /// AlexaChangeReportEvent and AlexaResponse pre-create.
    /// </summary>
    public class AlexaContext
    {
        [JsonProperty("properties")]
        public List<AlexaProperty>? Properties { get; set; }
    }

    #endregion AlexaContext

    #region AlexaEndpoint

    /// <summary>
    /// Scope carries the access token and user details described in AlexaScope; Cookie is passed
    /// through as string pairs.
    /// </summary>
    public class AlexaEndpoint
    {
        [JsonProperty("endpointId")]
        public string? EndpointId { get; set; }

        // Indicates one or more opaque values that are scoped to control a single endpoint.
        [JsonProperty("cookie")]
        public Dictionary<string, string>? Cookie { get; set; }

        [JsonProperty("scope")]
        public AlexaScope? Scope { get; set; }
    }

    #endregion AlexaEndpoint

    #region AlexaEqualizerController

    /// <summary>
    /// Value and Level are non-nullable ints, so they are always serialized and read as 0 when
    /// absent, whereas LevelDelta and LevelDirection can stay null.
    /// </summary>
    public class AlexaEqualizerBand
    {
        [JsonProperty("name")]
        public string? Name { get; set; }

        // OBSOLETE
        [JsonProperty("value")]
        public int Value { get; set; }

        // Required if the band does not support the value parameter.
        [JsonProperty("level")]
        public int Level { get; set; }

        // Required if the "levelDirection" parameter is not specified.
        // Either the "levelDelta" parameter or the "levelDirection" parameter is required if the band supports the "level" parameter.
        [JsonProperty("levelDelta")]
        public int? LevelDelta { get; set; }

        // Required if the band supports the "level" parameter.
        // Either the "levelDelta" parameter or the "levelDirection" parameter is required if the band supports the "level" parameter.
        [JsonProperty("levelDirection")]
        public string? LevelDirection { get; set; }
    }

    public class AlexaEqualizerBands
    {
        /// <summary>
        /// Stores the level limits without checking their order and starts with no bands. For
        /// example, (-6, 6) yields the range {minimum:-6, maximum:6} and an empty supported list.
        /// </summary>
        public AlexaEqualizerBands(int minimum, int maximum)
        {
            Supported = new List<AlexaSupportedProperty>();
            Range = new AlexaRange(minimum, maximum);
        }

        /// <summary>
        /// Stores the enum member's name exactly as spelled in the enum; adding the same band twice
        /// produces two identical entries.
        /// </summary>
        public void AddBand(Enums.AlexaSupportedEqualizerBands band)
        {
            Supported.Add(new AlexaSupportedProperty { Name = band.ToString() });
        }

        // List of the frequency bands supported by the device.
        [JsonProperty("supported")]
        public List<AlexaSupportedProperty> Supported { get; set; }

        [JsonProperty("range")]
        public AlexaRange Range { get; set; }
    }

    /// <summary>
    /// Supported is get-only and created in the constructor, so the list instance cannot be
    /// replaced, only added to.
    /// </summary>
    public class AlexaEqualizerModes
    {
        public AlexaEqualizerModes()
        {
            Supported = new List<AlexaSupportedProperty>();
        }

        /// <summary>
        /// Same pattern as AddBand: the enum member name is stored as is, with no duplicate check.
        /// </summary>
        public void AddMode(Enums.AlexaSupportedEqualizerModes mode)
        {
            Supported.Add(new AlexaSupportedProperty { Name = mode.ToString() });
        }

        // The preset equalizer settings supported by the device. Note: At this time there are not standard equalizer Values required by Alexa.
        [JsonProperty("supported")]
        public List<AlexaSupportedProperty> Supported { get; }
    }

    #endregion AlexaEqualizerController

    #region AlexaEvent

    /// <summary>
    /// Unlike AlexaMessage, the payload here is a discovery payload rather than AlexaPayload.
    /// Header and payload are pre-created, and there is no endpoint or context.
    /// </summary>
    public class AlexaEvent
    {
        [JsonProperty("header")]
        public AlexaHeader? Header { get; set; }

        [JsonProperty("payload")]
        public ObdaLio.Common.Discovery.DiscoveryPayload? Payload { get; set; }

        public AlexaEvent()
        {
            Header = new AlexaHeader();
            Payload = new ObdaLio.Common.Discovery.DiscoveryPayload();
        }
    }

    #endregion AlexaEvent

    #region AlexaFriendlyName

    public class AlexaFriendlyName
    {
        public AlexaFriendlyName()
        {
            Value = new AlexaTextValue();
        }

        [JsonProperty("@type")]
        public string? Type { get; set; }

        [JsonProperty("value")]
        public AlexaTextValue? Value { get; set; }
    }

    #endregion AlexaFriendlyName

    #region AlexaGrant

    /// <summary>
    /// A grant type with its code; AlexaGrantee below pairs a type with a token. Both are carried
    /// in AlexaPayload.
    /// </summary>
    public class AlexaGrant
    {
        [JsonProperty("type")]
        public string? Type { get; set; }

        [JsonProperty("code")]
        public string? Code { get; set; }
    }

    public class AlexaGrantee
    {
        [JsonProperty("type")]
        public string? Type { get; set; }

        [JsonProperty("token")]
        public string? Token { get; set; }
    }

    #endregion AlexaGrant

    #region AlexaHeader

    /// <summary>
    /// ApplianceGroup has no JsonProperty attribute, so it is serialized under its C# name next to
    /// the lowercase standard header keys.
    /// </summary>
    public class AlexaHeader
    {
        [JsonProperty("namespace")]
        public string? Namespace { get; set; }

        [JsonProperty("name")]
        public string? Name { get; set; }

        [JsonProperty("payloadVersion")]
        public string? PayloadVersion { get; set; }

        [JsonProperty("messageId")]
        public string? MessageId { get; set; }

        [JsonProperty("correlationToken")]
        public string? CorrelationToken { get; set; }

        // EvdeVia specific
        public string? ApplianceGroup { get; set; }
    }

    #endregion AlexaHeader

    #region AlexaModeResources

    public class AlexaModeResources
    {
        public AlexaModeResources()
        {
            FriendlyNames = new List<AlexaFriendlyName>();
        }

        [JsonProperty("friendlyNames")]
        public List<AlexaFriendlyName> FriendlyNames { get; set; }
    }

    #endregion AlexaModeResources

    #region AlexaPayload

    /// <summary>
    /// Every member is nullable so that one type can be deserialized from payloads of many
    /// different shapes, with the fields a given message lacks left null.
    /// </summary>
    public class AlexaPayload
    {
        [JsonProperty("brightnessDelta")]
        public int? BrightnessDelta { get; set; }

        [JsonProperty("brightness")]
        public int? Brightness { get; set; }

        [JsonProperty("percentage")]
        public int? Percentage { get; set; }

        [JsonProperty("percentageDelta")]
        public int? PercentageDelta { get; set; }

        [JsonProperty("powerLevel")]
        public int? PowerLevel { get; set; }

        [JsonProperty("powerLevelDelta")]
        public int? PowerLevelDelta { get; set; }

        [JsonProperty("volume")]
        public int? Volume { get; set; }

        [JsonProperty("mute")]
        public bool? Mute { get; set; }

        [JsonProperty("input")]
        public string? Input { get; set; }

        [JsonProperty("color")]
        public AlexaColor? Color { get; set; }

        /// <summary>
        /// Color temperature is a whole number of kelvins, separate from the
        /// hue/saturation/brightness Color object.
        /// </summary>
        [JsonProperty("colorTemperatureInKelvin")]
        public int? ColorTemperatureInKelvin { get; set; }

        /// <summary>
        /// Setpoints, including the delta form, are AlexaTemperatureValue objects carrying a value
        /// and a scale rather than bare numbers.
        /// </summary>
        [JsonProperty("targetSetpoint")]
        public AlexaTemperatureValue? TargetSetpoint { get; set; }

        [JsonProperty("lowerSetpoint")]
        public AlexaTemperatureValue? LowerSetpoint { get; set; }

        [JsonProperty("upperSetpoint")]
        public AlexaTemperatureValue? UpperSetpoint { get; set; }

        [JsonProperty("targetSetpointDelta")]
        public AlexaTemperatureValue? TargetSetpointDelta { get; set; }

        /// <summary>
        /// Thermostat mode arrives wrapped in an object of the form {"value": ...} rather than as a
        /// bare string.
        /// </summary>
        [JsonProperty("thermostatMode")]
        public AlexaValue? ThermostatMode { get; set; }

        [JsonProperty("timestamp")]
        public string? Timestamp { get; set; }

        [JsonProperty("change")]
        public AlexaChange? Change { get; set; }

        [JsonProperty("grant")]
        public AlexaGrant? Grant { get; set; }

        [JsonProperty("grantee")]
        public AlexaGrantee? Grantee { get; set; }

        [JsonProperty("cause")]
        public AlexaCause? Cause { get; set; }

        [JsonProperty("type")]
        public string? Type { get; set; }

        [JsonProperty("message")]
        public string? Message { get; set; }

        [JsonProperty("channel")]
        public AlexaChannel? Channel { get; set; }

        [JsonProperty("channelCount")]
        public int? ChannelCount { get; set; }

        /// <summary>
        /// Each band carries its own name plus an absolute level or a delta/direction pair; see
        /// AlexaEqualizerBand.
        /// </summary>
        [JsonProperty("bands")]
        public List<AlexaEqualizerBand>? Bands { get; set; }

        // The preset mode to set, which is a preset of the Values of each of the supported equalizer bands.
        // This parameter is required if the setBands directive is not used.
        [JsonProperty("mode")]
        public string? Mode { get; set; }

        // The increment of the preset mode to change how the equalizer operates by using the provided preset equalizer settings.
        // Either the mode parameter or the modeDelta parameter is required if the setBands directive is not used.
        [JsonProperty("modeDelta")]
        public int? ModeDelta { get; set; }

        // A decimal value representing the fraction of ranges that should be set.
        [JsonProperty("rangeValue")]
        public double? RangeValue { get; set; }

        /// <summary>
        /// The delta is a double like RangeValue, so fractional steps are kept.
        /// </summary>
        [JsonProperty("rangeValueDelta")]
        public double? RangeValueDelta { get; set; }

        // The arming state of the security panel.
        [JsonProperty("armState")]
        public string? ArmState { get; set; }
    }

    #endregion AlexaPayload

    #region AlexaPresetResource

    /// <summary>
    /// RangeValue here is an int, unlike the double RangeValue in AlexaPayload.
    /// </summary>
    public class AlexaPreset
    {
        // Integer that represents the Values of each of the supported equalizer bands.
        [JsonProperty("rangeValue")]
        public int RangeValue { get; set; }

        [JsonProperty("presetResources")]
        public AlexaPresetResources? PresetResources { get; set; }
    }

    public class AlexaPresetResources
    {
        // FriendlyName information for the preset. The FriendlyName can be used by the user to identify a specific mode.
        [JsonProperty("friendlyNames")]
        public List<AlexaFriendlyName>? FriendlyNames { get; set; }
    }

    #endregion AlexaPresetResource

    #region AlexaProperties

    /// <summary>
    /// Supported starts as an empty list. ProactivelyReported and Retrievable are non-nullable, so
    /// they are always written, false unless set.
    /// </summary>
    public class AlexaProperties
    {
        [JsonProperty("supported")]
        public List<AlexaSupportedProperty>? Supported { get; set; }

        [JsonProperty("proactivelyReported")]
        public bool ProactivelyReported { get; set; }

        [JsonProperty("retrievable")]
        public bool Retrievable { get; set; }

        public AlexaProperties()
        {
            Supported = new List<AlexaSupportedProperty>();
        }
    }

    /// <summary>
    /// Value is typed object, so Newtonsoft.Json serializes whatever was stored by its runtime
    /// type: a string, a number, a bool, or a nested object such as AlexaColor or AlexaValue.
    /// </summary>
    public class AlexaProperty
    {
        [JsonProperty("namespace")]
        public string? Namespace { get; set; }

        [JsonProperty("name")]
        public string? Name { get; set; }

        [JsonProperty("instance")]
        public string? Instance { get; set; }

        [JsonProperty("value")]
        public object? Value { get; set; }

        [JsonProperty("timeOfSample")]
        public string? TimeOfSample { get; set; }

        [JsonProperty("uncertaintyInMilliseconds")]
        public int UncertaintyInMilliseconds { get; set; }

        public AlexaProperty()
        {
            // Stamps the UTC time to whole seconds, with T and Z as literal characters, dropping
            // fractional seconds; for example, 14:05:09 UTC gives a time part of T14:05:09Z.
            TimeOfSample = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ");
            UncertaintyInMilliseconds = 3000; // NORSAVAN can take around 3 seconds to get status back from an appliance
        }

        /// <summary>
        /// Replaces the value and restamps TimeOfSample so the sample time follows the latest
        /// update; UncertaintyInMilliseconds keeps its earlier value.
        /// </summary>
        public void UpdateValue(object value)
        {
            Value = value;
            TimeOfSample = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ");
        }
    }

    #endregion AlexaProperties

    #region AlexaRange

    /// <summary>
    /// A plain minimum/maximum pair with no ordering check, used for the equalizer band limits.
    /// </summary>
    public class AlexaRange
    {
        public AlexaRange(int minimum, int maximum)
        {
            Minimum = minimum;
            Maximum = maximum;
        }

        [JsonProperty("minimum")]
        public int Minimum { get; set; }

        [JsonProperty("maximum")]
        public int Maximum { get; set; }
    }

    #endregion AlexaRange

    #region AlexaRequest

    /// <summary>
    /// Directive stays null until it is deserialized or assigned, unlike AlexaResponse, whose Event
    /// is pre-created.
    /// </summary>
    public class AlexaRequest
    {
        [JsonProperty("directive")]
        public AlexaDirective? Directive { get; set; }
    }

    #endregion AlexaRequest

    #region AlexaResponse

    /// <summary>
    /// The event is built as an AlexaDirective, so its header, endpoint and payload exist but its
    /// own Context is null. The top-level Context exists, but its Properties list is null.
    /// </summary>
    public class AlexaResponse
    {
        [JsonProperty("context")]
        public AlexaContext Context { get; set; }

        [JsonProperty("event")]
        public AlexaDirective? Event { get; set; }

        public AlexaResponse()
        {
            Context = new AlexaContext();
            Event = new AlexaDirective();
        }
    }

    #endregion AlexaResponse

    #region AlexaScope

    public class AlexaScope
    {
        // Type of access token.
        // "BearerToken"
        [JsonProperty("type")]
        public string? Type { get; set; }

        [JsonProperty("token")]
        public string? Token { get; set; }

        // Partition or zone containing the Endpoint.
        // Optionally provided from Alexa if an Appliance is registered with multiple partitions.
        [JsonProperty("partition")]
        public string? Partition { get; set; }

        // User identifier corresponding to the customer's profile (in Login with Amazon) that has access to the Endpoint.
        [JsonProperty("userId")]
        public string? UserId { get; set; }
    }

    #endregion AlexaScope

    #region AlexaSemantics

    public class AlexaSemantics
    {
        [JsonProperty("actionMappings")]
        public List<AlexaActionMapping>? ActionMappings { get; set; }
    }

    #endregion AlexaSemantics

    #region AlexaSupportedMode

    /// <summary>
    /// Pre-creates ModeResources with an empty friendly name list, so names can be appended to a
    /// new mode directly.
    /// </summary>
    public class AlexaSupportedMode
    {
        public AlexaSupportedMode()
        {
            ModeResources = new AlexaModeResources();
        }

        [JsonProperty("value")]
        public string? Value { get; set; }

        [JsonProperty("modeResources")]
        public AlexaModeResources? ModeResources { get; set; }
    }

    #endregion AlexaSupportedMode

    #region AlexaSupportedProperty

    public class AlexaSupportedProperty
    {
        [JsonProperty("name")]
        public string? Name { get; set; }
    }

    #endregion AlexaSupportedProperty

    #region AlexaSupportedRange

    /// <summary>
    /// Integer bounds and step for a range configuration; all three are non-nullable and so always
    /// written, 0 unless set.
    /// </summary>
    public class AlexaSupportedRange
    {
        [JsonProperty("minimumValue")]
        public int MinimumValue { get; set; }

        [JsonProperty("maximumValue")]
        public int MaximumValue { get; set; }

        [JsonProperty("precision")]
        public int Precision { get; set; }
    }

    #endregion AlexaSupportedRange

    #region AlexaTemperatureValue

    // A value and scale. Both values are required when temperature is used in requests sent to skills.
    public class AlexaTemperatureValue
    {
        /// <summary>
        /// Value is non-nullable and defaults to 0, while Scale may be left null, as
        /// AlexaTemperatureProperty does.
        /// </summary>
        [JsonProperty("value")]
        public double Value { get; set; }

        [JsonProperty("scale")]
        public string? Scale { get; set; }
    }

    #endregion AlexaTemperatureValue

    #region AlexaTextValue

    /// <summary>
    /// Text and locale form a localized label; AssetId can be set instead of or alongside them.
    /// </summary>
    public class AlexaTextValue
    {
        [JsonProperty("text")]
        public string? Text { get; set; }

        [JsonProperty("locale")]
        public string? Locale { get; set; }

        [JsonProperty("assetId")]
        public string? AssetId { get; set; }
    }

    #endregion AlexaTextValue

    #region AlexaValue

    /// <summary>
    /// Wraps one string as {"value": ...}; thermostat mode and the connectivity state use this
    /// shape.
    /// </summary>
    public class AlexaValue
    {
        [JsonProperty("value")]
        public string? Value { get; set; }
    }

    #endregion AlexaValue
}
