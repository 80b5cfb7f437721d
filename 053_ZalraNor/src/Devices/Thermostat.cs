/*
 * Exposes a thermostat as a HAP device node holding nine characteristic references: five in the
 * Required category and four Optional. OnCreate builds each reference and gives it a fixed Iid.
 * OnStart then appends them all to the inherited ReferenceList. GetAccessoryData later wraps that
 * list in a single service on the accessory the base class returns. The order matters because
 * GetAccessoryData calls IsSet on the required references without null checks, so OnCreate must
 * have assigned them first.
 */
using BOSCommon;
using BOSCommon.Node.Attributes;
using ZalraNor.Devices.Base;
using ZalraNor.HAP.Service;
using ZalraNor.References;
using System;
using System.Runtime.Serialization;

namespace ZalraNor.Devices
{
    [Serializable]
    [NodeInfo(DisplayName = "Thermostat", Icon = "GeneralThermostat.svg", Parents = "ZalraNor.Endpoints, ZalraNor; ZalraNor.EndpointsFolder, ZalraNor")]
    public class Thermostat : HAPDevice
    {
        public Thermostat()
        {

        }

        /// <summary>
        /// Deserialization constructor: all restoring is left to the HAPDevice constructor it
        /// chains to, and nothing here touches the reference properties.
        /// </summary>
        public Thermostat(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {

        }

        /// <summary>
        /// The five settings in the tab-prefixed Required category are exactly the references
        /// GetAccessoryData checks with IsSet; the Optional ones below are never checked there.
        /// </summary>
        [NodeSetting(DisplayName = "Current Heating Cooling State", Category = "\tRequired", Description = "This characteristic describes the current mode of an accessory that supports cooling or heating its environment. Minimum value is 0, maximum value is 2. Meaning of values:\r\n0 - Off.\r\n1 - Heat. The Heater is currently on.\r\n2 - Cool. Cooler is currently on.")]
        public CurrentHeatingCoolingState CurrentHeatingCoolingStateReference { get; set; }
        [NodeSetting(DisplayName = "Target Heating Cooling", Category = "\tRequired", Description = "This characteristic describes the target mode of an accessory that supports heating/cooling. Minimum value is 0, maximum value is 3. Meaning of values:\r\n0 - Off.\r\n1 - Heat. If the current temperature is below the target temperature then turn on heating.\r\n2 - Cool. If the current temperature is above the target temperature then turn on cooling.\r\n3 - Auto. Turn on heating or cooling to maintain temperature within the heating and cooling threshold of the target temperature.")]
        public TargetHeatingCoolingState TargetHeatingCoolingReference { get; set; }
        [NodeSetting(DisplayName = "Current Temperature", Category = "\tRequired", Description = "This characteristic describes the current temperature of the environment in Celsius irrespective of display units chosen. Minimum value is 0, maximum value is 100.")]
        public CurrentTemperature CurrentTemperatureReference { get; set; }
        [NodeSetting(DisplayName = "Target Temperature", Category = "\tRequired", Description = "This characteristic describes the target temperature in Celsius that the accessory is actively attempting to reach. Minimum value is 10.0, maximum value is 38.0.")]
        public TargetTemperature TargetTemperatureReference { get; set; }
        [NodeSetting(DisplayName = "Temperature Display Units", Category = "\tRequired", Description = "This characteristic describes units of temperature used for presentation purposes. Minimum value is 0, maximum value is 1. Meaning of values:\r\n0 - Celsius\r\n1 - Fahrenheit\r\n")]
        public TemperatureDisplayUnits TemperatureDisplayUnitsReference { get; set; }

        [NodeSetting(DisplayName = "Cooling Threshold Temperature", Category = "Optional", Description = "This characteristic describes the cooling threshold in Celsius for accessories that support simultaneous heating and cooling." +
            "The value of this characteristic represents the maximum temperature that must be reached before cooling is turned on. Minimum value is 10, maximum value is 35.")]
        public CoolingThresholdTemperature CoolingThresholdTemperatureReference { get; set; }
        [NodeSetting(DisplayName = "Current Relative Humidity", Category = "Optional", Description = "This characteristic describes the current relative humidity of the accessoryʼs environment. The value is expressed as a percentage(%). " +
            "Minimum value is 0, maximum value is 100.")]
        public CurrentRelativeHumidity CurrentRelativeHumidityReference { get; set; }
        [NodeSetting(DisplayName = "Heating Threshold Temperature", Category = "Optional", Description = "This characteristic describes the heating threshold in Celsius for accessories that support simultaneous heating and cooling. " +
            "The value of this characteristic represents the minimum temperature that must be reached before heating is turned on. Minimum value is 0, maximum value is 25.")]
        public HeatingThresholdTemperature HeatingThresholdTemperatureReference { get; set; }
        [NodeSetting(DisplayName = "Target Relative Humidity", Category = "Optional", Description = "This characteristic describes the target relative humidity that the accessory is actively attempting to reach. The value is expressed as a percentage(%)." +
            " Minimum value is 0, maximum value is 100.")]
        public TargetRelativeHumidity TargetRelativeHumidityReference { get; set; }

        protected override void OnCreate()
        {
            // The base setup runs first; then every reference property is overwritten with a fresh
            // instance, so any reference objects the node held before are replaced.
            base.OnCreate();
            CurrentHeatingCoolingStateReference = new CurrentHeatingCoolingState();
            TargetHeatingCoolingReference = new TargetHeatingCoolingState();
            CurrentTemperatureReference = new CurrentTemperature();
            TargetTemperatureReference = new TargetTemperature();
            TemperatureDisplayUnitsReference = new TemperatureDisplayUnits();
            CoolingThresholdTemperatureReference = new CoolingThresholdTemperature();
            CurrentRelativeHumidityReference = new CurrentRelativeHumidity();
            HeatingThresholdTemperatureReference = new HeatingThresholdTemperature();
            TargetRelativeHumidityReference = new TargetRelativeHumidity();

            // Iids run consecutively from 9 to 17 in declaration order, so each characteristic in
            // this device carries a distinct one; a further characteristic would take 18 to keep
            // them distinct.
            CurrentHeatingCoolingStateReference.Iid = 9;
            TargetHeatingCoolingReference.Iid = 10;
            CurrentTemperatureReference.Iid = 11;
            TargetTemperatureReference.Iid = 12;
            TemperatureDisplayUnitsReference.Iid = 13;
            CoolingThresholdTemperatureReference.Iid = 14;
            CurrentRelativeHumidityReference.Iid = 15;
            HeatingThresholdTemperatureReference.Iid = 16;
            TargetRelativeHumidityReference.Iid = 17;
        }

        protected override void OnStart()
        {
            // Base start-up runs before the references are appended, so anything the base places
            // in ReferenceList comes first. All nine references are added whether or not they are
            // set, and this add order is the order HAPService receives them in.
            base.OnStart();
            ReferenceList.Add(CurrentHeatingCoolingStateReference);
            ReferenceList.Add(TargetHeatingCoolingReference);
            ReferenceList.Add(CurrentTemperatureReference);
            ReferenceList.Add(TargetTemperatureReference);
            ReferenceList.Add(TemperatureDisplayUnitsReference);
            ReferenceList.Add(CoolingThresholdTemperatureReference);
            ReferenceList.Add(CurrentRelativeHumidityReference);
            ReferenceList.Add(HeatingThresholdTemperatureReference);
            ReferenceList.Add(TargetRelativeHumidityReference);
        }

        public override HAP.Accessory GetAccessoryData()
        {
            // Returns null unless all five required references report IsSet; for example, with
            // only the target temperature unset, no accessory is built even though every other
            // value is present. The optional references are not consulted.
            if (!CurrentHeatingCoolingStateReference.IsSet() || !TargetHeatingCoolingReference.IsSet() || !CurrentTemperatureReference.IsSet() || !TargetTemperatureReference.IsSet() || !TemperatureDisplayUnitsReference.IsSet())
            {
                return null;
            }

            // The base builds the accessory only after the required check passes, and a null from
            // it is passed on unchanged, so no service is added in that case.
            HAP.Accessory accessory = base.GetAccessoryData();

            if (accessory == null)
                return null;

            // One service is built from the full ReferenceList, so the optional characteristics go
            // in alongside the required ones; the type string and the 0x8 argument are passed as
            // they stand.
            HAPService service = new HAPService("4A", 0x8, ReferenceList);
            accessory.Services.Add(service);

            return accessory;
        }
    }
}
