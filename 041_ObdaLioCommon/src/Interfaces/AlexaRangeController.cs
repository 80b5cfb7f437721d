/*
 * Exposes a numeric reference as an Alexa range capability. GetCapability describes the allowed
 * range, a text name or asset name, and optional spoken-action mappings. HandleDirective writes
 * new values into the reference, and GetProperties reports its current value. Change notifications
 * from the reference, subscribed in OnStart and removed in OnStop, push that same reported
 * property to the endpoint. IsSet gates both discovery and directive handling, so an unconfigured
 * controller yields no capability and an error response.
 */
using ObdaLio.Common.Common;
using ObdaLio.Common.Enums;
using ObdaLio.Common.Properties;
using ObdaLio.Helpers;
using BOSCommon.Helpers;
using BOSCommon.Object.Attributes;
using BOSCommon.References.Common;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObdaLio.Common.Interfaces
{
    [Serializable]
    public class AlexaRangeController : AlexaCapabilityInterface
    {
        /// <summary>
        /// Defaults give a 0 to 10 range, since MinimumValue keeps its int default of 0. With no
        /// asset and an empty FriendlyName, IsSet stays false until a name or asset is chosen.
        /// </summary>
        public AlexaRangeController() : base()
        {
            RangeReference = new AlexaIntegerProperty();
            AssetSetting = AlexaAssetSettingEnum.None;
            FriendlyName = "";
            SemanticsSetting = SemanticsSettingEnum.None;
            MaximumValue = 10;
        }

        /// <summary>
        /// The body is empty, so restoring the settings is left to the base deserialization
        /// constructor.
        /// </summary>
        public AlexaRangeController(SerializationInfo info, StreamingContext contex) : base(info, contex)
        { }

        #region Required Values

        /// <summary>
        /// The filter lets the reference point at Int32 or Double values, which is why
        /// HandleDirective reads the current value through Convert.ToInt32.
        /// </summary>
        [SettingInfo(DisplayName = "Range Reference", ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib; System.Double, System.Private.CoreLib")]
        public AlexaIntegerProperty RangeReference { get; set; }

        [SettingInfo(DisplayName = "Minimum Value")]
        public int MinimumValue { get; set; }

        [SettingInfo(DisplayName = "Maximum Value")]
        public int MaximumValue { get; set; }

        [SettingInfo(DisplayName = "Asset", Category = "Friendly Name or Asset")]
        public AlexaAssetSettingEnum AssetSetting { get; set; }

        /// <summary>
        /// The name is shown only while AssetSetting is None, matching GetCapability, which uses
        /// this text in that case and the asset id otherwise.
        /// </summary>
        [SettingInfo(DisplayName = "Friendly Name", Category = "Friendly Name or Asset", FilterPropertyName = "AssetSetting", FilterPropertyValue = AlexaAssetSettingEnum.None)]
        public string FriendlyName { get; set; }

        [SettingInfo(DisplayName = "Use Semantics", Category = "Semantics")]
        public SemanticsSettingEnum SemanticsSetting { get; set; }

        /// <summary>
        /// These values become SetRangeValue mappings only when SemanticsSetting is OpenClose;
        /// Raise and Lower work the same way for RaiseLower.
        /// </summary>
        [SettingInfo(DisplayName = "Open Value", Category = "Semantics", FilterPropertyName = "SemanticsSetting", FilterPropertyValue = SemanticsSettingEnum.OpenClose)]
        public int OpenValue { get; set; }

        [SettingInfo(DisplayName = "Close Value", Category = "Semantics", FilterPropertyName = "SemanticsSetting", FilterPropertyValue = SemanticsSettingEnum.OpenClose)]
        public int CloseValue { get; set; }

        [SettingInfo(DisplayName = "Raise Value", Category = "Semantics", FilterPropertyName = "SemanticsSetting", FilterPropertyValue = SemanticsSettingEnum.RaiseLower)]
        public int RaiseValue { get; set; }

        [SettingInfo(DisplayName = "Lower Value", Category = "Semantics", FilterPropertyName = "SemanticsSetting", FilterPropertyValue = SemanticsSettingEnum.RaiseLower)]
        public int LowerValue { get; set; }

        #endregion Required Values

        public override string InterfaceName => "Alexa.RangeController";

        /// <summary>
        /// Null when there is no Host; it is set as the instance on the capability and on every
        /// reported property.
        /// </summary>
        private string Instance => Host?.Name;

        #region Events

        /// <summary>
        /// OnStop removes this same handler, so a stopped controller no longer pushes change
        /// reports.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            RangeReference.PropertyChanged += RangeReference_PropertyChanged;
        }

        protected override void OnStop()
        {
            base.OnStop();
            RangeReference.PropertyChanged -= RangeReference_PropertyChanged;
        }

        #endregion Events

        #region AlexaInterface methods

        public override AlexaCapability GetCapability()
        {
            if (!IsSet())
                return null;

            AlexaCapability cap = new AlexaCapability(InterfaceName);
            // "rangeValue" must match the name GetProperties reports, so the reported state lines
            // up with the advertised property.
            cap.Properties.Supported.Add(new AlexaSupportedProperty() { Name = "rangeValue" });
            cap.Properties.ProactivelyReported = ProactivelyReported;
            cap.Properties.Retrievable = true;
            cap.CapabilityResources = new AlexaCapabilityResources();

            AlexaFriendlyName friendlyName = new AlexaFriendlyName();
            // The text name always uses the fixed en-US locale.
            if (AssetSetting == AlexaAssetSettingEnum.None) // This is text/name setting
            {
                friendlyName.Type = "text";
                friendlyName.Value = new AlexaTextValue()
                {
                    Locale = "en-US",
                    Text = FriendlyName
                };
            }
            else // This is an asset setting
            {
                friendlyName.Type = "asset";
                // The asset id is the enum value's description text, not its name.
                friendlyName.Value = new AlexaTextValue() { AssetId = EnumHelper.GetEnumDescription(this.AssetSetting) };
            }

            cap.CapabilityResources.FriendlyNames.Add(friendlyName);

            cap.Configuration = new AlexaConfiguration();
            cap.Configuration.SupportedRange = new AlexaSupportedRange();
            cap.Configuration.SupportedRange.MaximumValue = this.MaximumValue;
            cap.Configuration.SupportedRange.MinimumValue = this.MinimumValue;
            // Precision 1 with integer bounds means whole steps, so 0 to 10 allows 11 values.
            cap.Configuration.SupportedRange.Precision = 1;

            // With None, Semantics stays unset rather than becoming an empty mapping list.
            if (SemanticsSetting != SemanticsSettingEnum.None)
            {
                cap.Semantics = new AlexaSemantics();
                cap.Semantics.ActionMappings = new List<AlexaActionMapping>();

                // Add open close if the setting is enabled.
                if (SemanticsSetting == SemanticsSettingEnum.OpenClose)
                {
                    cap.Semantics.ActionMappings.Add(GetActionMapping(OpenValue, AlexaSemanticsActionEnum.Open));
                    cap.Semantics.ActionMappings.Add(GetActionMapping(CloseValue, AlexaSemanticsActionEnum.Close));
                }
                else if (SemanticsSetting == SemanticsSettingEnum.RaiseLower)
                {
                    cap.Semantics.ActionMappings.Add(GetActionMapping(RaiseValue, AlexaSemanticsActionEnum.Raise));
                    cap.Semantics.ActionMappings.Add(GetActionMapping(LowerValue, AlexaSemanticsActionEnum.Lower));
                }
            }

            cap.Instance = Instance;

            return cap;
        }

        /// <summary>
        /// Directive names other than the two handled here fall through to a normal response that
        /// carries the current value, with no error.
        /// </summary>
        public override AlexaResponse HandleDirective(AlexaDirective directive)
        {
            if (!IsSet())
                return AlexaErrorResponseHelper.CreateErrorResponse(directive, AlexaErrorResponseEnum.NO_SUCH_ENDPOINT, "Endpoint does not exist.");

            // Get directive type and check to see if we support it.
            string directiveType = directive.Header.Name;

            if (directiveType == "SetRangeValue")
            {
                if (directive.Payload.RangeValue.HasValue)
                {
                    // The requested value is written as given, without the Min/Max clamping that
                    // AdjustRangeValue applies.
                    RangeReference.SetReferenceValue(directive.Payload.RangeValue.Value);
                }
            }
            else if (directiveType == "AdjustRangeValue")
            {
                if (directive.Payload.RangeValueDelta.HasValue)
                {
                    double delta = directive.Payload.RangeValueDelta.Value;

                    int value = Convert.ToInt32(RangeReference.Value);
                    // The cast truncates toward zero: current 8 with delta 3.7 gives 8 + 3 = 11,
                    // which is clamped to a maximum of 10; a delta of -2.9 subtracts only 2.
                    value += (int)delta;

                    if (value < MinimumValue)
                        value = MinimumValue;

                    if (value > MaximumValue)
                        value = MaximumValue;

                    RangeReference.SetReferenceValue(value);
                }
            }

            // The response is built after the write, so GetProperties reads the reference after
            // the change.
            AlexaResponse response = AlexaResponseHelper.CreateAlexaResponse(directive, "Response", "Alexa");

            response.Context.Properties = GetProperties();

            return response;
        }

        public override List<AlexaProperty> GetProperties()
        {
            List<AlexaProperty> results = new List<AlexaProperty>();

            // The property is built from the reference under this interface's namespace. It is the
            // list's single entry.
            var rangeValue = RangeReference.GetProperty(InterfaceName, "rangeValue");
            rangeValue.Instance = Instance;
            results.Add(rangeValue);

            return results;
        }

        /// <summary>
        /// Choosing an asset satisfies the name requirement whatever FriendlyName holds; the
        /// reference must be non-empty in either case.
        /// </summary>
        protected override bool IsSet()
        {
            if ((this.AssetSetting == AlexaAssetSettingEnum.None && string.IsNullOrWhiteSpace(FriendlyName)) || RangeReference.IsEmpty())
                return false;

            return true;
        }

        #endregion AlexaInterface methods

        #region Events

        private void RangeReference_PropertyChanged(string deviceName, string propertyName, object value)
        {
            var properties = GetProperties();
            // Index 0 is safe here because GetProperties always returns exactly one entry, the
            // rangeValue property.
            Endpoint.OnValueChanged(properties[0], this);
        }

        #endregion Events

        /// <summary>
        /// Maps a spoken action to a SetRangeValue directive with a fixed value. For example,
        /// OpenValue 10 makes "Open" set the range to 10. The action string is the enum value's
        /// description.
        /// </summary>
        private AlexaActionMapping GetActionMapping(int mappingValue, AlexaSemanticsActionEnum semanticAction)
        {
            AlexaActionMapping mapping = new AlexaActionMapping();
            mapping.Directive = new AlexaActionMappingDirective();
            mapping.Directive.Name = "SetRangeValue";
            mapping.Directive.Payload = new AlexaPayload();
            mapping.Directive.Payload.RangeValue = mappingValue;
            mapping.Type = "ActionsToDirective";
            mapping.Actions = new List<string>();
            mapping.Actions.Add(EnumHelper.GetEnumDescription(semanticAction));

            return mapping;
        }
    }
}
