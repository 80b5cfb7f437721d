/*
 * Exposes a setpoint and an optional ambient reading, both in Celsius, as the smart-home
 * TemperatureControl trait. The range, step and display unit are fixed settings that go into the
 * device attributes. The two linked values feed the reported state and are watched through the
 * shared PropertyChanged handler between OnStart and OnStop. A SetTemperature command writes the
 * requested value to the setpoint reference and returns that write's result as the command
 * outcome.
 */
using BOSCommon.Object.Attributes;
using BOSCommon.Object.Interfaces;
using BOSCommon.References;
using SollaRex.Common.Data;
using SollaRex.Common.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SollaRex.Common.Traits
{
    [System.Serializable]
    public class TemperatureControlTrait : TraitBase, IConfigurable, ISerializable
    {
        /// <summary>
        /// The defaults give a range of 20 to 300 Celsius, no step and Celsius for the user. Both
        /// references start unlinked, so IsSet is false until a setpoint is linked.
        /// </summary>
        public TemperatureControlTrait() : base()
        {
            MinThresholdCelsius = 20.0;
            MaxThresholdCelsius = 300.0;
            TemperatureStepCelsius = 0;
            TemperatureUnitForUx = TemperatureUnitEnum.C;
            TemperatureSetpointCelsiusReference = new References.GoogleValueDouble();
            TemperatureAmbientCelsiusReference = new References.GoogleValueDouble();
        }
        public TemperatureControlTrait(SerializationInfo info, StreamingContext contex) : base(info, contex) { }

        #region SETTINGS
        [SettingInfo(DisplayName = "Temperature Setpoint", Description = "Required. The current temperature setpoint, in Celsius.",
            ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib; System.Double, System.Private.CoreLib")]
        public References.GoogleValueDouble TemperatureSetpointCelsiusReference { get; set; }


        [SettingInfo(DisplayName = "Temperature Ambient", Description = "Optional. The currently observed temperature, in Celsius.",
            ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib; System.Double, System.Private.CoreLib")]
        public References.GoogleValueDouble TemperatureAmbientCelsiusReference { get; set; }


        [SettingInfo(DisplayName = "Min Treshold Temperature", Description = "Minimum temperature for the range, in Celsius.")]
        public double MinThresholdCelsius { get; set; }


        [SettingInfo(DisplayName = "Max Treshold Temperature", Description = "Maximum temperature for the range, in Celsius.")]
        public double MaxThresholdCelsius { get; set; }


        /// <summary>
        /// A step of zero means that no step attribute is sent.
        /// </summary>
        [SettingInfo(DisplayName = "Temperature Step", Description = "Optional. Specifies the relative temperature step. For example, this might be 5 degrees on an oven or 1 degree on a kettle.")]
        public double TemperatureStepCelsius { get; set; }


        [SettingInfo(DisplayName = "Temperature Unit For User", Description = "This unit will be used in responses to the user.")]
        public TemperatureUnitEnum TemperatureUnitForUx { get; set; }
        #endregion SETTINGS

        protected override void OnStart()
        {
            base.OnStart();
            TemperatureSetpointCelsiusReference.PropertyChanged += PropertyChanged;
            TemperatureAmbientCelsiusReference.PropertyChanged += PropertyChanged;
        }

        protected override void OnStop()
        {
            base.OnStop();
            TemperatureSetpointCelsiusReference.PropertyChanged -= PropertyChanged;
            TemperatureAmbientCelsiusReference.PropertyChanged -= PropertyChanged;
        }

        public override void GetAttributes(GoogleDevice device)
        {
            if (!IsSet())
                return;

            device.Traits.Add("action.devices.traits.TemperatureControl");

            //temperatureRange
            Attributes.TemperatureRange range = new Attributes.TemperatureRange(MinThresholdCelsius, MaxThresholdCelsius);
            // The range is built from the two thresholds as configured, 20 and 300 by default. The
            // step attribute is added only when the step is above zero, so the default of 0 leaves
            // it out, while 5 is sent as temperatureStepCelsius 5.
            device.Attributes.Add("temperatureRange", JToken.FromObject(range));

            //temperatureStepCelsius
            if (TemperatureStepCelsius > 0) 
                device.Attributes.Add("temperatureStepCelsius", JToken.FromObject(TemperatureStepCelsius));

            //temperatureUnitForUX
            device.Attributes.Add("temperatureUnitForUX", JToken.FromObject(TemperatureUnitForUx.ToString()));
        }

        public override void GetStates(JObject jStates)
        {
            if (!IsSet())
                return;

            // Once the setpoint is linked it is always reported. The ambient reading is added only
            // when its own reference is linked.
            AddState(jStates, "temperatureSetpointCelsius", JToken.FromObject((double)TemperatureSetpointCelsiusReference.GetValue()));

            if(!TemperatureAmbientCelsiusReference.Empty)
                AddState(jStates, "temperatureAmbientCelsius", JToken.FromObject((double)TemperatureAmbientCelsiusReference.GetValue()));
        }

        public override bool IsSet()
        {
            return !(TemperatureSetpointCelsiusReference.Empty);
        }

        protected override ExecuteStateEnum FulfillCommand(RequestExecution command, JObject jStates)
        {
            // The temperature is taken as sent, in Celsius, and is not held to the configured
            // range. For example, 350 is written as 350 even with the default maximum of 300.
            if(command.Command == "action.devices.commands.SetTemperature")
            {
                double temperature = command.Params["temperature"].ToObject<double>();
                
                // Unlike the other traits here, this command's outcome comes from
                // SetReferenceValue rather than a fixed SUCCESS.
                return TemperatureSetpointCelsiusReference.SetReferenceValue(temperature);
            }
            // Any other command is reported as SUCCESS and changes nothing.
            return ExecuteStateEnum.SUCCESS;
        }

        protected override List<string> SupportedCommands => new List<string>()
        {
            "action.devices.commands.SetTemperature"
        };
    }
}
