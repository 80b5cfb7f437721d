/*
 * Exposes a configured enumeration as a mode capability on an endpoint. The text of each enum item
 * becomes an advertised supported mode, and SetMode or AdjustMode directives change the enum's
 * current numeric Mode. IsSet requires both a friendly name and a non-empty enum before the
 * capability is advertised or any directive is acted on. GetProperties reads the current mode back
 * through ModesEnum, and that result is used for directive responses and for change reports pushed
 * to Endpoint between OnStart and OnStop. The capability and the reported property both carry the
 * Instance tag, which is the host's name.
 */
using ObdaLio.Common.Common;
using BOSCommon.Object.Attributes;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using BOSCommon.References.Common;
using ObdaLio.Helpers;
using ObdaLio.Common.Properties;
using ObdaLio.Common.Enums;
using BOSCommon.ValueTypes;

namespace ObdaLio.Common.Interfaces
{
    /// <summary>
    /// https://developer.amazon.com/en-US/docs/alexa/device-apis/alexa-modecontroller.html
    /// </summary>
    [Serializable]
    public class AlexaModeController : AlexaCapabilityInterface
    {
        /// <summary>
        /// The defaults leave the controller unset, because IsSet returns false for an empty
        /// friendly name until one is configured.
        /// </summary>
        public AlexaModeController() : base()
        {
            FriendlyName = "";
            ModesEnum = new AlexaBOSEnumProperty();
            Ordered = false;
        }

        /// <summary>
        /// ctor used for deserialization
        /// </summary>
        /// <param name="info"></param>
        /// <param name="contex"></param>
        public AlexaModeController(SerializationInfo info, StreamingContext contex) : base(info, contex) { }

        public override string InterfaceName
        {
            get { return "Alexa.ModeController"; }
        }

        [SettingInfo(DisplayName = "Friendly Name")]
        public string FriendlyName { get; set; }

        [SettingInfo(DisplayName = "Modes Enum", ObjectReferenceTypeFilter = "BOSCommon.ValueTypes.BOSEnum, BOSCommon")]
        public AlexaBOSEnumProperty ModesEnum { get; set; }

        [SettingInfo(DisplayName = "Ordered")]
        public bool Ordered { get; set; }

        /// <summary>
        /// This is null when there is no Host, because the null-conditional operator returns null
        /// instead of throwing.
        /// </summary>
        private string Instance { get { return Host?.Name; } }

        #region Overrides

        /// <summary>
        /// Each OnStart subscription must be paired with the OnStop removal; otherwise the handler
        /// runs more than once and sends duplicate change reports.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            ModesEnum.PropertyChanged += ModesEnum_PropertyChanged;
        }

        protected override void OnStop()
        {
            base.OnStop();
            ModesEnum.PropertyChanged -= ModesEnum_PropertyChanged;
        }

        /// <summary>
        /// Returns null instead of a partial capability when IsSet fails. Each string from
        /// GetEnumList becomes one supported mode, whose Value and en-US friendly name are both
        /// that text. For example, a list "Low", "High" yields two modes with values "Low" and
        /// "High".
        /// </summary>
        public override AlexaCapability GetCapability()
        {
            if (!IsSet())
                return null;

            AlexaCapability RetVal = new AlexaCapability(InterfaceName);
            RetVal.Properties.Supported.Add(new AlexaSupportedProperty { Name = "mode" });
            RetVal.Properties.ProactivelyReported = ProactivelyReported;
            RetVal.Properties.Retrievable = true;
            RetVal.CapabilityResources = new AlexaCapabilityResources();
            AlexaFriendlyName FriendlyNameAlexa = new AlexaFriendlyName() { Type = "text", Value = { Locale = "en-US", Text = FriendlyName } };
            RetVal.CapabilityResources.FriendlyNames.Add(FriendlyNameAlexa);
            RetVal.Configuration = new AlexaConfiguration();
            RetVal.Configuration.SupportedModes = new List<AlexaSupportedMode>();
            foreach (string Item in ModesEnum.GetEnumList())
            {
                AlexaFriendlyName SupportedModesFriendlyName = new AlexaFriendlyName() { Type = "text", Value = { Locale = "en-US", Text = Item } };
                AlexaSupportedMode SupportedMode = new AlexaSupportedMode() { Value = Item };
                SupportedMode.ModeResources.FriendlyNames.Add(SupportedModesFriendlyName);
                RetVal.Configuration.SupportedModes.Add(SupportedMode);
            }
            RetVal.Configuration.Ordered = Ordered;
            RetVal.Instance = Instance;

            return RetVal;
        }

        public override AlexaResponse HandleDirective(AlexaDirective directive)
        {
            if (!IsSet())
                return AlexaErrorResponseHelper.CreateErrorResponse(directive, AlexaErrorResponseEnum.NO_SUCH_ENDPOINT);

            switch (directive.Header.Name)
            {
                case "SetMode":
                    // The requested text is compared case-insensitively with each item's Text, and
                    // the first match's numeric Value is stored. A null or unknown mode leaves
                    // Mode unchanged but still returns a normal response.
                    if (directive.Payload.Mode != null)
                    {
                        BOSEnum Enum = (BOSEnum)ModesEnum.Value;
                        foreach (EnumItem Item in Enum.StatusValues)
                            if (Item.Text.Equals(directive.Payload.Mode, StringComparison.InvariantCultureIgnoreCase))
                            {
                                Enum.Mode = Item.Value;
                                break;
                            }
                    }
                    break;
                case "AdjustMode":
                    if (directive.Payload.ModeDelta != null)
                    {
                        BOSEnum modeValue = (BOSEnum)ModesEnum.Value;
                        // The delta is added to the current numeric Mode, and the result is
                        // applied only if some item has exactly that Value. For example, Mode 2
                        // with delta -1 becomes 1 if an item with value 1 exists, and otherwise
                        // stays 2.
                        int newMode = modeValue.Mode + (int)directive.Payload.ModeDelta;
                        if (modeValue.StatusValues.Exists(new Predicate<EnumItem>(x => { return x.Value == newMode; })))
                            modeValue.Mode = newMode;
                    }
                    break;
            }

            // The response always reports the current mode, whether or not the directive changed
            // it.
            AlexaResponse RetVal = AlexaResponseHelper.CreateAlexaResponse(directive);
            RetVal.Context.Properties = GetProperties();
            return RetVal;
        }

        /// <summary>
        /// Always returns exactly one property, and the change handler depends on this when it
        /// reads index 0.
        /// </summary>
        public override List<AlexaProperty> GetProperties()
        {
            List<AlexaProperty> RetVal = new List<AlexaProperty>();
            AlexaProperty Mode = ModesEnum.GetProperty(InterfaceName, "mode");
            Mode.Instance = Instance;
            RetVal.Add(Mode);
            return RetVal;
        }

        protected override bool IsSet()
        {
            // A friendly name made only of whitespace counts as unset.
            if (string.IsNullOrWhiteSpace(FriendlyName) || ModesEnum.IsEmpty())
                return false;
            return true;
        }

        private void ModesEnum_PropertyChanged(string deviceName, string propertyName, object value)
        {
            List<AlexaProperty> Properties = GetProperties();
            Endpoint.OnValueChanged(Properties[0], this);
        }
        #endregion
    }
}
