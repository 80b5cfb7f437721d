/*
 * Exposes a humidifier's setpoint and ambient humidity to the assistant's HumiditySetting trait,
 * which counts as configured when either reference is linked. GetAttributes derives query-only or
 * command-only mode from which of the two references is linked, GetStates reports each linked
 * value as a percent, and FulfillCommand writes absolute or relative setpoints. OnStart and OnStop
 * pair the base PropertyChanged subscription on both references.
 */
using System;
using System.Collections.Generic;
using BOSCommon.Helpers;
using SollaRex.Common.Enums;
using SollaRex.Common.Data;
using BOSCommon.Object.Attributes;
using System.Runtime.Serialization;
using SollaRex.Common.References;
using Newtonsoft.Json.Linq;

namespace SollaRex.Common.Traits
{
    [Serializable()]
    public class HumiditySettingTrait : TraitBase
    {
        /// <summary>
        /// Both references start unlinked but non-null, so the Empty checks and OnStart wiring work
        /// before configuration.
        /// </summary>
        public HumiditySettingTrait() : base()
        {
            HumiditySetpointReference = new GoogleValueInteger();
            AmbientHumidityReference = new GoogleValueInteger();
        }

        /// <summary>
        /// Serialization constructor. It passes info and context to the base and sets no defaults.
        /// </summary>
        public HumiditySettingTrait(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        /// <summary>
        /// The humidity setpoint of the humidifier in percent units representing relative humidity.
        /// </summary>
        [SettingInfo(DisplayName = "Humidity Setpoint", ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib; System.Double, System.Private.CoreLib")]
        public GoogleValueInteger HumiditySetpointReference { get; set; }

        /// <summary>
        ///  The current humidity in percent units representing relative humidity.
        /// </summary>
        [SettingInfo(DisplayName = "Ambient Humidity", ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib; System.Double, System.Private.CoreLib")]
        public GoogleValueInteger AmbientHumidityReference { get; set; }

        protected override void OnStart()
        {
            base.OnStart();
            HumiditySetpointReference.PropertyChanged += PropertyChanged;
            AmbientHumidityReference.PropertyChanged += PropertyChanged;
        }

        /// <summary>
        /// Removes the handlers OnStart added; the two lists must match.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();
            HumiditySetpointReference.PropertyChanged -= PropertyChanged;
            AmbientHumidityReference.PropertyChanged -= PropertyChanged;
        }

        #region Google
        /// <summary>
        /// Linking only ambient humidity sends queryOnlyHumiditySetting, and linking only the
        /// setpoint sends commandOnlyHumiditySetting. Linking both sends neither flag, so the
        /// device can be both queried and commanded.
        /// </summary>
        public override void GetAttributes(GoogleDevice device)
        {
            if (!IsSet())
                return;

            device.Traits.Add("action.devices.traits.HumiditySetting");

            if (HumiditySetpointReference.Empty && !AmbientHumidityReference.Empty)
            {
                device.Attributes.Add("queryOnlyHumiditySetting", true);
            }
            else if (!HumiditySetpointReference.Empty && AmbientHumidityReference.Empty)
            {
                device.Attributes.Add("commandOnlyHumiditySetting", true);
            }
        }

        public override void GetStates(JObject jStates)
        {
            if (!IsSet())
                return;

            if (!HumiditySetpointReference.Empty)
                AddState(jStates, "humiditySetpointPercent", (int)HumiditySetpointReference.GetValue());

            if (!AmbientHumidityReference.Empty)
                AddState(jStates, "humidityAmbientPercent", (int)AmbientHumidityReference.GetValue());
        }

        public override bool IsSet()
        {
            if (HumiditySetpointReference.Empty && AmbientHumidityReference.Empty)
                return false;

            return true;
        }

        /// <summary>
        /// Every command, including unrecognised ones, returns ERROR when no setpoint reference is
        /// linked, since both handled commands write to it.
        /// </summary>
        protected override ExecuteStateEnum FulfillCommand(RequestExecution command, JObject jStates)
        {
            if (HumiditySetpointReference.Empty)
                return ExecuteStateEnum.ERROR;

            if (command.Command == "action.devices.commands.SetHumidity")
            {
                int humiditySetpoint = command.Params["humidity"].ToObject<int>();

                HumiditySetpointReference.SetReferenceValue(humiditySetpoint);
            }
            else if (command.Command == "action.devices.commands.HumidityRelative")
            {
                // A relative command adds to the current setpoint. If both parameters are present,
                // the weight, read second, wins; if neither is present, the setpoint is rewritten
                // unchanged. For example, a setpoint of 40 with humidityRelativePercent 5 writes
                // 45, and no range limit is applied to the sum here.
                int amount = 0;
                //the humidity increment, represented in percentage 
                if (command.Params.ContainsKey("humidityRelativePercent"))
                {
                    amount = command.Params["humidityRelativePercent"].ToObject<int>();
                }
                //the humidity increment, represented in humidity steps reported by the device
                if (command.Params.ContainsKey("humidityRelativeWeight"))
                {
                    amount = command.Params["humidityRelativeWeight"].ToObject<int>();
                }

                int humiditySetpoint = (int)HumiditySetpointReference.GetValue();
                HumiditySetpointReference.SetReferenceValue(humiditySetpoint + amount);
            }

            return ExecuteStateEnum.SUCCESS;
        }

        /// <summary>
        /// A new list is built on each read. Its entries must match the command strings compared in
        /// FulfillCommand.
        /// </summary>
        protected override List<string> SupportedCommands
        {
            get
            {
                return new List<string>
                {
                    "action.devices.commands.SetHumidity",
                    "action.devices.commands.HumidityRelative"
                };
            }
        }
        #endregion
    }
}
