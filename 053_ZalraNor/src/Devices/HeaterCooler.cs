/*
 * Publishes a heater-cooler as a HAP accessory with ten characteristic references, four of them
 * required. OnCreate creates every reference and numbers their Iids consecutively. OnStart appends
 * them in that same order to the ReferenceList inherited from HAPDevice. GetAccessoryData checks
 * that the four required references are set, asks the base class for an accessory and adds one
 * service wrapping the whole list. Both steps read the same properties, so OnCreate must run
 * before OnStart. The six optional references are carried in the list regardless of whether they
 * have been set.
 */
using BOSCommon.Node.Attributes;
using ZalraNor.Devices.Base;
using ZalraNor.HAP.Service;
using ZalraNor.References;
using System;
using System.Runtime.Serialization;

namespace ZalraNor.Devices
{
    [Serializable]
    [NodeInfo(DisplayName = "Heater Cooler", Icon = "HeaterCooler.svg", Parents = "ZalraNor.Endpoints, ZalraNor; ZalraNor.EndpointsFolder, ZalraNor")]
    public class HeaterCooler : HAPDevice
    {
        public HeaterCooler()
        {
        }

        /// <summary>
        /// Only forwards to the HAPDevice deserialization constructor; nothing is restored here.
        /// </summary>
        public HeaterCooler(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        /// <summary>
        /// Required: Active, Current Temperature, Current Heater Cooler State and Target Heater
        /// Cooler State together form the gate in GetAccessoryData.
        /// </summary>
        [NodeSetting(DisplayName = "Active", Category = "\tRequired", Description = "The Active characteristic indicates whether the service is currently active. Minimum value is 0, maximum value is 1. Meaning of values:" +
            "\r\n0 - Inactive" +
            "\r\n1 - Active")]
        public Active ActiveReference { get; set; }

        /// <summary>
        /// Required; its description states the value is Celsius regardless of the chosen display
        /// units.
        /// </summary>
        [NodeSetting(DisplayName = "Current Temperature", Category = "\tRequired", Description = "This characteristic describes the current temperature of the environment in Celsius irrespective of display units chosen. Minimum value is 0, maximum value is 100.")]
        public CurrentTemperature CurrentTemperatureReference { get; set; }

        [NodeSetting(DisplayName = "Current Heater Cooler State", Category = "\tRequired",
            Description = "This characteristic describes the current state of a heater cooler. Minimum value is 0, maximum value is 3. Meaning of values:" +
            "\r\n0 - Inactive" +
            "\r\n1 - Idle" +
            "\r\n2 - Heating" +
            "\r\n3 - Cooling")]
        public CurrentHeaterCoolerState CurrentHeaterCoolerStateReference { get; set; }

        /// <summary>
        /// Last of the four required references.
        /// </summary>
        [NodeSetting(DisplayName = "Target Heater Cooler State", Category = "\tRequired",
            Description = "This characteristic describes the target state of a heater cooler. Minimum value is 0, maximum value is 2. Meaning of values:" +
            "\r\n0 - Auto" +
            "\r\n1 - Heat" +
            "\r\n2 - Cool")]
        public TargetHeaterCoolerState TargetHeaterCoolerStateReference { get; set; }

        /// <summary>
        /// First optional reference; from here down, an unset value never stops the accessory from
        /// being built.
        /// </summary>
        [NodeSetting(DisplayName = "Rotation Speed", Category = "Optional", Description = "This characteristic describes the rotation speed of a fan. Minimum value is 0, maximum value is 100.")]
        public RotationSpeed RotationSpeedReference { get; set; }

        [NodeSetting(DisplayName = "Temperature Display Units", Category = "Optional",
            Description = "This characteristic describes units of temperature used for presentation purposes. Minimum value is 0, maximum value is 1. Meaning of values:" +
            "\r\n0 - Celsius" +
            "\r\n1 - Fahrenheit\r\n")]
        public TemperatureDisplayUnits TemperatureDisplayUnitsReference { get; set; }

        [NodeSetting(DisplayName = "Swing Mode", Category = "Optional",
            Description = "This characteristic describes if swing mode is enabled. Minimum value is 0, maximum value is 1. Meaning of values:" +
            "\r\n0 - Swing Disabled" +
            "\r\n1 - Swing Enabled\r\n")]
        public SwingMode SwingModeReference { get; set; }

        /// <summary>
        /// The threshold ranges differ: cooling spans 10 to 35 while heating, below, spans 0 to 25,
        /// so the two overlap from 10 to 25. Neither range is enforced in this class.
        /// </summary>
        [NodeSetting(DisplayName = "Cooling Threshold Temperature", Category = "Optional",
            Description = "This characteristic describes the cooling threshold in Celsius for accessories that support simultaneous heating and cooling." +
            "The value of this characteristic represents the maximum temperature that must be reached before cooling is turned on. Minimum value is 10, maximum value is 35.")]
        public CoolingThresholdTemperature CoolingThresholdTemperatureReference { get; set; }

        [NodeSetting(DisplayName = "Heating Threshold Temperature", Category = "Optional",
            Description = "This characteristic describes the heating threshold in Celsius for accessories that support simultaneous heating and cooling. " +
            "The value of this characteristic represents the minimum temperature that must be reached before heating is turned on. Minimum value is 0, maximum value is 25.")]
        public HeatingThresholdTemperature HeatingThresholdTemperatureReference { get; set; }

        [NodeSetting(DisplayName = "Lock Physical Controls", Category = "Optional",
            Description = "This characteristic describes a way to lock a set of physical controls on an accessory (eg. child lock). Minimum value is 0, maximum value is 1. Meaning of values:" +
            "\r\n0 - Control Lock Disabled" +
            "\r\n1 - Control Lock Enabled\r\n")]
        public LockPhysicalControls LockPhysicalControlsReference { get; set; }

        #region Nodes Methods

        /// <summary>
        /// The base runs first; then ten new references replace the current property values.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();

            ActiveReference = new Active();
            CurrentTemperatureReference = new CurrentTemperature();
            CurrentHeaterCoolerStateReference = new CurrentHeaterCoolerState();
            TargetHeaterCoolerStateReference = new TargetHeaterCoolerState();
            RotationSpeedReference = new RotationSpeed();
            TemperatureDisplayUnitsReference = new TemperatureDisplayUnits();
            SwingModeReference = new SwingMode();
            CoolingThresholdTemperatureReference = new CoolingThresholdTemperature();
            HeatingThresholdTemperatureReference = new HeatingThresholdTemperature();
            LockPhysicalControlsReference = new LockPhysicalControls();

            // Iids run 9 to 18 in declaration order with no gaps or repeats; an eleventh
            // characteristic would take 19.
            ActiveReference.Iid = 9;
            CurrentTemperatureReference.Iid = 10;
            CurrentHeaterCoolerStateReference.Iid = 11;
            TargetHeaterCoolerStateReference.Iid = 12;
            RotationSpeedReference.Iid = 13;
            TemperatureDisplayUnitsReference.Iid = 14;
            SwingModeReference.Iid = 15;
            CoolingThresholdTemperatureReference.Iid = 16;
            HeatingThresholdTemperatureReference.Iid = 17;
            LockPhysicalControlsReference.Iid = 18;
        }

        /// <summary>
        /// Appends the references in Iid order after base.OnStart; any property left null would be
        /// appended as null.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();

            ReferenceList.Add(ActiveReference);
            ReferenceList.Add(CurrentTemperatureReference);
            ReferenceList.Add(CurrentHeaterCoolerStateReference);
            ReferenceList.Add(TargetHeaterCoolerStateReference);
            ReferenceList.Add(RotationSpeedReference);
            ReferenceList.Add(TemperatureDisplayUnitsReference);
            ReferenceList.Add(SwingModeReference);
            ReferenceList.Add(CoolingThresholdTemperatureReference);
            ReferenceList.Add(HeatingThresholdTemperatureReference);
            ReferenceList.Add(LockPhysicalControlsReference);
        }

        #endregion

        /// <summary>
        /// Returns null unless all four required references are set and the base supplies an
        /// accessory; on success exactly one service is added.
        /// </summary>
        public override HAP.Accessory GetAccessoryData()
        {
            // Evaluated left to right and short-circuited. With Active, Current Temperature and
            // Current Heater Cooler State set but Target Heater Cooler State unset, the fourth
            // test fails and null is returned.
            if (ActiveReference.IsSet() == false || CurrentTemperatureReference.IsSet() == false || CurrentHeaterCoolerStateReference.IsSet() == false ||
                TargetHeaterCoolerStateReference.IsSet() == false)
            {
                return null;
            }

            // Called only after the gate passes; its null result is handled next.
            HAP.Accessory accessory = base.GetAccessoryData();

            // No service is built when the base gives no accessory.
            if (accessory == null)
            {
                return null;
            }

            // The type code and 0x08 are passed as written; all ten references, optional ones
            // included, go to the service.
            HAPService service = new HAPService("BC", 0x08, ReferenceList);
            accessory.Services.Add(service);

            return accessory;
        }
    }
}
