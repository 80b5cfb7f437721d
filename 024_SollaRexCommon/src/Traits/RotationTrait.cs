/*
 * Adds a rotation capability backed by one linked integer whose unit, percent or degrees, is
 * chosen by RotationUnitsType. That single choice decides which unit flags GetAttributes sends,
 * whether a degree range goes with them, and under which state key GetStates reports the value.
 * FulfillCommand writes an absolute rotation taken from either parameter without converting it.
 * OnStart and OnStop attach and detach the base PropertyChanged handler.
 */
using BOSCommon.Object.Attributes;
using BOSCommon.References.Common;
using SollaRex.Common.Attributes;
using SollaRex.Common.Data;
using SollaRex.Common.Enums;
using SollaRex.Common.References;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SollaRex.Common.Traits
{
    [Serializable]
    public class RotationTrait : TraitBase
    {
        public RotationTrait()
            : base()
        {
            RotationReference = new GoogleValueInteger();
            // The default degree range is 0 to 360; it is sent only when the unit is Degrees.
            RotationDegreesMin = 0;
            RotationDegreesMax = 360;
            SupportsContinuousRotation = false;
        }

        public RotationTrait(SerializationInfo info, StreamingContext contex)
            : base(info, contex)
        {
        }

        [SettingInfo(DisplayName = "Rotation", Description = "The rotation can be specified in either percent or degrees.", ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib; System.Double, System.Private.CoreLib")]
        public GoogleValueInteger RotationReference { get; set; }

        [SettingInfo(DisplayName = "Rotation Units")]
        public RotationUnits RotationUnitsType { get; set; }

        /// <summary>
        /// Min and max are shown as settings only while RotationUnitsType is Degrees.
        /// </summary>
        [SettingInfo(DisplayName = "Rotation Degrees Min", FilterPropertyName = "RotationUnitsType", FilterPropertyValue = RotationUnits.Degrees)]
        public int RotationDegreesMin { get; set; }

        [SettingInfo(DisplayName = "Rotation Degrees Max", FilterPropertyName = "RotationUnitsType", FilterPropertyValue = RotationUnits.Degrees)]
        public int RotationDegreesMax { get; set; }

        [SettingInfo(DisplayName = "Supports Continuous Rotation", Description = "Set to true if the device allows continuous rotation. When given a relative query, it will wrap around the supported rotation range.")]
        public bool SupportsContinuousRotation { get; set; }

        protected override void OnStart()
        {
            base.OnStart();

            RotationReference.PropertyChanged += PropertyChanged;
        }

        protected override void OnStop()
        {
            base.OnStop();

            RotationReference.PropertyChanged -= PropertyChanged;
        }

        public override void GetAttributes(GoogleDevice device)
        {
            if (!IsSet())
            {
                return;
            }

            device.Traits.Add("action.devices.traits.Rotation");

            // Both flags start false and come from the same enum, so at most one of them becomes
            // true.
            bool supportsDegrees = false;
            bool supportsPercent = false;

            if (RotationUnitsType == RotationUnits.Degrees)
            {
                supportsDegrees = true;
            }
            if (RotationUnitsType == RotationUnits.Percent)
            {
                supportsPercent = true;
            }

            // Both flags are always sent, including the false one.
            device.Attributes.Add("supportsDegrees", supportsDegrees);
            device.Attributes.Add("supportsPercent", supportsPercent);

            // The range goes out only for degrees, for example {0, 360} with the defaults.
            if (supportsDegrees == true)
            {
                device.Attributes.Add("rotationDegreesRange", JToken.FromObject(new RotationDegreesRange(RotationDegreesMin, RotationDegreesMax)));
            }

            // Continuous rotation is sent only when true, and independently of the unit.
            if (SupportsContinuousRotation == true)
            {
                device.Attributes.Add("supportsContinuousRotation", JToken.FromObject(true));
            }
        }

        public override void GetStates(JObject jStates)
        {
            if (!IsSet())
            {
                return;
            }

            // The state key follows the configured unit; the value itself is passed through
            // unchanged, so the linked integer must already be in that unit.
            if (RotationUnitsType == RotationUnits.Percent)
            {
                AddState(jStates, "rotationPercent", (int)RotationReference.GetValue());
            }
            else if (RotationUnitsType == RotationUnits.Degrees)
            {
                AddState(jStates, "rotationDegrees", (int)RotationReference.GetValue());
            }
        }

        public override bool IsSet()
        {
            return !RotationReference.Empty;
        }

        protected override ExecuteStateEnum FulfillCommand(RequestExecution command, JObject jStates)
        {
            if (command.Command == "action.devices.commands.RotateAbsolute")
            {
                int value = 0;

                // rotationPercent is checked first, so if both keys are present the percent value
                // wins.
                if (command.Params.ContainsKey("rotationPercent"))
                {
                    value = command.Params["rotationPercent"].ToObject<int>();
                }
                else if (command.Params.ContainsKey("rotationDegrees"))
                {
                    value = command.Params["rotationDegrees"].ToObject<int>();
                }

                // The number is written as received, whether it arrived as percent or degrees, and
                // the write's own result becomes the command status.
                return RotationReference.SetReferenceValue(value);
            }

            // Other commands leave the value untouched and report SUCCESS.
            return ExecuteStateEnum.SUCCESS;
        }

        protected override List<string> SupportedCommands => new List<string>()
        {
            "action.devices.commands.RotateAbsolute"
        };
    }
}
