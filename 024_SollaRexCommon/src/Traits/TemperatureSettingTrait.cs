/*
 * Maps a thermostat onto the smart-home TemperatureSetting trait. It uses a required mode value
 * plus an optional single setpoint, high and low setpoints, ambient temperature and ambient
 * humidity. Only a linked mode makes the trait count as set, and each other value appears in the
 * state only when its reference is linked. The items of the mode enum supply the list of available
 * modes, lower-cased. Commands write a single setpoint, a high/low pair or a mode string to the
 * matching references and fail when a needed reference is unlinked. OnStart and OnStop attach and
 * detach the shared PropertyChanged handler on every reference.
 */
using BOSCommon.Object.Attributes;
using BOSCommon.Object.Interfaces;
using BOSCommon.References;
using BOSCommon.ValueTypes;
using SollaRex.Common.Data;
using SollaRex.Common.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SollaRex.Common.Traits
{
    [System.Serializable]
    public class TemperatureSettingTrait : TraitBase, IConfigurable, ISerializable
    {
        /// <summary>
        /// Every reference starts unlinked and the unit defaults to Celsius, so nothing is reported
        /// until a mode is linked.
        /// </summary>
        public TemperatureSettingTrait() : base()
        {
            ThermostatModeReference = new References.GoogleValueBOSEnum();
            ThermostatSetpointReference = new References.GoogleValueDouble();
            ThermostatHighSetpointReference = new References.GoogleValueDouble();
            ThermostatLowSetpointReference = new References.GoogleValueDouble();
            ThermostatAmbientReference = new References.GoogleValueDouble();
            ThermostatHumidityAmbientReference = new References.GoogleValueDouble();
            ThermostatHumidityAmbientReference = new References.GoogleValueDouble();
            ThermostatTemperatureUnit = TemperatureUnitEnum.C;
        }
        public TemperatureSettingTrait(SerializationInfo info, StreamingContext contex) : base(info, contex) { }

        #region SETTINGS
        /// <summary>
        /// The filter allows only BOSEnum sources, and GetAttributes reads their items to
        /// build the list of modes.
        /// </summary>
        [SettingInfo(DisplayName = "Mode", Description = "The only possible modes are: off, heat, cool, on, heatcool, auto, fan-only, purifier, eco, dry. This is required.",
            ObjectReferenceTypeFilter = "BOSCommon.ValueTypes.BOSEnum, BOSCommon")]
        public References.GoogleValueBOSEnum ThermostatModeReference { get; set; }

        [SettingInfo(DisplayName = "Single Setpoint", Description = "[Optional] Current temperature set point (single target), in C.",
            ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib; System.Double, System.Private.CoreLib")]
        public References.GoogleValueDouble ThermostatSetpointReference { get; set; }

        /// <summary>
        /// The high and low setpoints are used as a pair. The SetRange command needs both linked,
        /// while state reports each one on its own.
        /// </summary>
        [SettingInfo(DisplayName = "Setpoint High", Description = "[Optional] Current high point if in heatcool mode, for a range.",
            ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib; System.Double, System.Private.CoreLib")]
        public References.GoogleValueDouble ThermostatHighSetpointReference { get; set; }

        [SettingInfo(DisplayName = "Setpoint Low", Description = "[Optional] Current low point if in heatcool mode, for a range.",
            ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib; System.Double, System.Private.CoreLib")]
        public References.GoogleValueDouble ThermostatLowSetpointReference { get; set; }

        [SettingInfo(DisplayName = "Ambient (current) Temperature", Description = "[Optional] Current observe temperature, in C.",
            ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib; System.Double, System.Private.CoreLib")]
        public References.GoogleValueDouble ThermostatAmbientReference { get; set; }

        [SettingInfo(DisplayName = "Ambient (current) Humidity", Description = "[Optional] Float. 0-100. If available from the device.",
            ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib; System.Double, System.Private.CoreLib")]
        public References.GoogleValueDouble ThermostatHumidityAmbientReference { get; set; }

        /// <summary>
        /// This unit is sent as the enum member's name, so the default sends "C".
        /// </summary>
        [SettingInfo(DisplayName = "Temperature Unit", Description = "C or F. The unit the device is set to by default. The device \"speaks\" using its display unit.")]
        public TemperatureUnitEnum ThermostatTemperatureUnit { get; set; }
        #endregion SETTINGS

        protected override void OnStart()
        {
            base.OnStart();
            ThermostatModeReference.PropertyChanged += PropertyChanged;
            ThermostatSetpointReference.PropertyChanged += PropertyChanged;
            ThermostatHighSetpointReference.PropertyChanged += PropertyChanged;
            ThermostatLowSetpointReference.PropertyChanged += PropertyChanged;
            ThermostatAmbientReference.PropertyChanged += PropertyChanged;
            ThermostatHumidityAmbientReference.PropertyChanged += PropertyChanged;
            ThermostatHumidityAmbientReference.PropertyChanged += PropertyChanged;
        }

        protected override void OnStop()
        {
            base.OnStop();
            ThermostatModeReference.PropertyChanged -= PropertyChanged;
            ThermostatSetpointReference.PropertyChanged -= PropertyChanged;
            ThermostatHighSetpointReference.PropertyChanged -= PropertyChanged;
            ThermostatLowSetpointReference.PropertyChanged -= PropertyChanged;
            ThermostatAmbientReference.PropertyChanged -= PropertyChanged;
            ThermostatHumidityAmbientReference.PropertyChanged -= PropertyChanged;
            ThermostatHumidityAmbientReference.PropertyChanged -= PropertyChanged;
        }

        public override void GetAttributes(GoogleDevice device)
        {
            if (!IsSet())
                return;

            device.Traits.Add("action.devices.traits.TemperatureSetting");
            // The mode list is built only when the linked value is currently a BOSEnum
            // instance. Otherwise availableThermostatModes is left out and only the trait and the
            // unit are sent.
            if(ThermostatModeReference.Value is BOSEnum bEnum)
            {
                List<string> modeStrings = new List<string>();
                // Item texts are lower-cased, so an item with the text Heat is offered as heat.
                foreach(EnumItem item in bEnum.StatusValues)
                    modeStrings.Add(item.Text.ToLower());
                device.Attributes.Add("availableThermostatModes", JToken.FromObject(modeStrings.ToArray()));
            }
            // The unit is always added, as its name, once a mode is linked.
            device.Attributes.Add("thermostatTemperatureUnit", ThermostatTemperatureUnit.ToString());
        }
        public override void GetStates(JObject jStates)
        {
            if (!IsSet())
                return;

            // The mode is always reported, as the string form of the linked value.
            AddState(jStates, "thermostatMode", ThermostatModeReference.GetValue().ToString());

            // Each optional value is added only when its reference is linked. A thermostat with
            // only a mode and an ambient reading reports just thermostatMode and
            // thermostatTemperatureAmbient.
            if(!ThermostatSetpointReference.Empty)
                AddState(jStates, "thermostatTemperatureSetpoint", (double)ThermostatSetpointReference.GetValue());
            if (!ThermostatAmbientReference.Empty)
                AddState(jStates, "thermostatTemperatureAmbient", (double)ThermostatAmbientReference.GetValue());
            if (!ThermostatHighSetpointReference.Empty)
                AddState(jStates, "thermostatTemperatureSetpointHigh", (double)ThermostatHighSetpointReference.GetValue());
            if (!ThermostatLowSetpointReference.Empty)
                AddState(jStates, "thermostatTemperatureSetpointLow", (double)ThermostatLowSetpointReference.GetValue());
            if (!ThermostatHumidityAmbientReference.Empty)
                AddState(jStates, "thermostatHumidityAmbient", (double)ThermostatHumidityAmbientReference.GetValue());
        }

        public override bool IsSet()
        {
            return !(ThermostatModeReference.Empty);
        }

        protected override ExecuteStateEnum FulfillCommand(RequestExecution command, JObject jStates)
        {
            // Each branch reads its parameters first, then returns ERROR if its target reference
            // is unlinked, and only then writes.
            if(command.Command == "action.devices.commands.ThermostatTemperatureSetpoint")
            {
                double thermostatSetpoint = command.Params["thermostatTemperatureSetpoint"].ToObject<double>();
                if (ThermostatSetpointReference.Empty)
                    return ExecuteStateEnum.ERROR;

                ThermostatSetpointReference.SetReferenceValue(thermostatSetpoint);
            }
            else if(command.Command == "action.devices.commands.ThermostatTemperatureSetRange")
            {
                // Both values are read before either link is checked, and the two values are
                // written as received.
                double thermostatSetpointHigh = command.Params["thermostatTemperatureSetpointHigh"].ToObject<double>();
                double thermostatSetpointLow = command.Params["thermostatTemperatureSetpointLow"].ToObject<double>();
                // Either reference being unlinked stops the command before any write, so a
                // half-linked pair never receives only one value.
                if (ThermostatHighSetpointReference.Empty)
                    return ExecuteStateEnum.ERROR;
                if(ThermostatLowSetpointReference.Empty)
                    return ExecuteStateEnum.ERROR;

                // The high value is written first, then the low value.
                ThermostatHighSetpointReference.SetReferenceValue(thermostatSetpointHigh);
                ThermostatLowSetpointReference.SetReferenceValue(thermostatSetpointLow);
            }
            else if(command.Command == "action.devices.commands.ThermostatSetMode")
            {
                // The mode arrives as text and is handed to the enum reference as a string.
                string thermostatMode = command.Params["thermostatMode"].ToObject<string>();
                if (ThermostatModeReference.Empty)
                    return ExecuteStateEnum.ERROR;

                ThermostatModeReference.SetReferenceValue(thermostatMode);
            }
            // Branches that pass their checks, and commands that match none of them, return
            // SUCCESS.
            return ExecuteStateEnum.SUCCESS;
        }

        protected override List<string> SupportedCommands => new List<string>()
        {
            "action.devices.commands.ThermostatTemperatureSetpoint",
            "action.devices.commands.ThermostatTemperatureSetRange",
            "action.devices.commands.ThermostatSetMode"
        };
    }
}
