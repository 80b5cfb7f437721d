/*
 * Publishes a humidifier-dehumidifier as a HAP accessory with ten characteristic references, four
 * of them required. OnCreate creates the references and numbers their Iids consecutively. OnStart
 * adds them in the same order to the base-owned ReferenceList, so OnCreate has to run first or
 * nulls would be listed. GetAccessoryData publishes only when all four required references report
 * IsSet and the base class returns an accessory. It then attaches one service wrapping the full
 * list, with unset optional references still included.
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
    [NodeInfo(DisplayName = "Humidifier Dehumidifier", Icon = "Humidifier.svg", Parents = "ZalraNor.Endpoints, ZalraNor; ZalraNor.EndpointsFolder, ZalraNor")]
    public class HumidifierDehumidifier : HAPDevice
    {
        public HumidifierDehumidifier()
        {
        }

        /// <summary>
        /// Hands deserialization to HAPDevice; this class restores nothing from info.
        /// </summary>
        public HumidifierDehumidifier(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        /// <summary>
        /// Required, as are Current Relative Humidity and both humidifier-dehumidifier state
        /// references below; all four are tested in GetAccessoryData.
        /// </summary>
        [NodeSetting(DisplayName = "Active", Category = "\tRequired", Description = "The Active characteristic indicates whether the service is currently active. Minimum value is 0, maximum value is 1. Meaning of values:" +
            "\r\n0 - Inactive" +
            "\r\n1 - Active")]
        public Active ActiveReference { get; set; }

        /// <summary>
        /// Required; its description gives the value as a 0 to 100 percentage.
        /// </summary>
        [NodeSetting(DisplayName = "Current Relative Humidity", Category = "\tRequired", Description = "This characteristic describes the current relative humidity of the accessoryʼs environment. The value is expressed as a percentage(%). Minimum value is 0, maximum value is 100.")]
        public CurrentRelativeHumidity CurrentRelativeHumidityReference { get; set; }

        [NodeSetting(DisplayName = "Current Humidifier Dehumidifier State", Category = "\tRequired",
            Description = "This characteristic describes the current state of a humidifier or/and a dehumidifier. Minimum value is 0, maximum value is 3. Meaning of values:" +
            "\r\n0 - Inactive" +
            "\r\n1 - Idle" +
            "\r\n2 - Humidifying" +
            "\r\n3 - Dehumidifying")]
        public CurrentHumidifierDehumidifierState CurrentHumidifierDehumidifierStateReference { get; set; }

        /// <summary>
        /// Fourth and last required reference; an unset value here ends the gate with null.
        /// </summary>
        [NodeSetting(DisplayName = "Target Humidifier Dehumidifier State", Category = "\tRequired",
            Description = "This characteristic describes the target state of a humidifier or/and a dehumidifier. Minimum value is 0, maximum value is 2. Meaning of values:" +
            "\r\n0 - Humidifier or Dehumidifier" +
            "\r\n1 - Humidifier" +
            "\r\n2 - Dehumidifier")]
        public TargetHumidifierDehumidifierState TargetHumidifierDehumidifierStateReference { get; set; }

        /// <summary>
        /// Optional. The dehumidifier threshold is described as a maximum to be reached and the
        /// humidifier threshold below as a minimum; this class compares neither against the other.
        /// </summary>
        [NodeSetting(DisplayName = "Relative Humidity Dehumidifier Threshold", Category = "Optional",
            Description = "This characteristic describes the relative humidity dehumidifier threshold. " +
            "The value of this characteristic represents the maximum relative humidity that must be reached before dehumidifier is turned on. Minimum value is 0, maximum value is 100.")]
        public RelativeHumidityDehumidifierThreshold RelativeHumidityDehumidifierThresholdReference { get; set; }

        [NodeSetting(DisplayName = "Relative Humidity Humidifier Threshold", Category = "Optional",
            Description = "This characteristic describes the relative humidity humidifier threshold. " +
            "The value of this characteristic represents the minimum relative humidity that must be reached before humidifier is turned on. Minimum value is 0, maximum value is 100.")]
        public RelativeHumidityHumidifierThreshold RelativeHumidityHumidifierThresholdReference { get; set; }

        /// <summary>
        /// Optional from here on: Rotation Speed, Swing Mode, Water Level and Lock Physical
        /// Controls never block publishing.
        /// </summary>
        [NodeSetting(DisplayName = "Rotation Speed", Category = "Optional", Description = "This characteristic describes the rotation speed of a fan. Minimum value is 0, maximum value is 100.")]
        public RotationSpeed RotationSpeedReference { get; set; }

        [NodeSetting(DisplayName = "Swing Mode", Category = "Optional",
            Description = "This characteristic describes if swing mode is enabled. Minimum value is 0, maximum value is 1. Meaning of values:" +
            "\r\n0 - Swing Disabled" +
            "\r\n1 - Swing Enabled\r\n")]
        public SwingMode SwingModeReference { get; set; }

        [NodeSetting(DisplayName = "Water Level", Category = "Optional", Description = "This characteristic describes the current water level in percentage. Minimum value is 0, maximum value is 100.")]
        public WaterLevel WaterLevelReference { get; set; }

        [NodeSetting(DisplayName = "Lock Physical Controls", Category = "Optional",
            Description = "This characteristic describes a way to lock a set of physical controls on an accessory (eg. child lock). Minimum value is 0, maximum value is 1. Meaning of values:" +
            "\r\n0 - Control Lock Disabled" +
            "\r\n1 - Control Lock Enabled\r\n")]
        public LockPhysicalControls LockPhysicalControlsReference { get; set; }

        #region Nodes Methods

        /// <summary>
        /// base.OnCreate first, then ten fresh references replace the properties, discarding any
        /// earlier instances.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();

            ActiveReference = new Active();
            CurrentRelativeHumidityReference = new CurrentRelativeHumidity();
            CurrentHumidifierDehumidifierStateReference = new CurrentHumidifierDehumidifierState();
            TargetHumidifierDehumidifierStateReference = new TargetHumidifierDehumidifierState();
            RelativeHumidityDehumidifierThresholdReference = new RelativeHumidityDehumidifierThreshold();
            RelativeHumidityHumidifierThresholdReference = new RelativeHumidityHumidifierThreshold();
            RotationSpeedReference = new RotationSpeed();
            SwingModeReference = new SwingMode();
            WaterLevelReference = new WaterLevel();
            LockPhysicalControlsReference = new LockPhysicalControls();

            // Iids 9 to 18 follow declaration order, each used once; an added characteristic would
            // take 19.
            ActiveReference.Iid = 9;
            CurrentRelativeHumidityReference.Iid = 10;
            CurrentHumidifierDehumidifierStateReference.Iid = 11;
            TargetHumidifierDehumidifierStateReference.Iid = 12;
            RelativeHumidityDehumidifierThresholdReference.Iid = 13;
            RelativeHumidityHumidifierThresholdReference.Iid = 14;
            RotationSpeedReference.Iid = 15;
            SwingModeReference.Iid = 16;
            WaterLevelReference.Iid = 17;
            LockPhysicalControlsReference.Iid = 18;
        }

        /// <summary>
        /// Adds each reference after base.OnStart, in the same order as the Iids above.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();

            ReferenceList.Add(ActiveReference);
            ReferenceList.Add(CurrentRelativeHumidityReference);
            ReferenceList.Add(CurrentHumidifierDehumidifierStateReference);
            ReferenceList.Add(TargetHumidifierDehumidifierStateReference);
            ReferenceList.Add(RelativeHumidityDehumidifierThresholdReference);
            ReferenceList.Add(RelativeHumidityHumidifierThresholdReference);
            ReferenceList.Add(RotationSpeedReference);
            ReferenceList.Add(SwingModeReference);
            ReferenceList.Add(WaterLevelReference);
            ReferenceList.Add(LockPhysicalControlsReference);
        }

        #endregion

        /// <summary>
        /// Yields null when any required reference is unset or the base returns null; otherwise the
        /// base accessory gains one service.
        /// </summary>
        public override HAP.Accessory GetAccessoryData()
        {
            // Short-circuited left to right. If only Current Relative Humidity is unset, the
            // second test fails and the base is never called.
            if (ActiveReference.IsSet() == false || CurrentRelativeHumidityReference.IsSet() == false || CurrentHumidifierDehumidifierStateReference.IsSet() == false ||
                TargetHumidifierDehumidifierStateReference.IsSet() == false)
            {
                return null;
            }

            // Reached only with all four required references set.
            HAP.Accessory accessory = base.GetAccessoryData();

            // Passes on a null from the base instead of building a service for it.
            if (accessory == null)
            {
                return null;
            }

            // The type code and 0x08 go in unchanged with the ReferenceList filled in OnStart, so
            // all ten references, optional ones included, reach the service.
            HAPService service = new HAPService("BD", 0x08, ReferenceList);
            accessory.Services.Add(service);

            return accessory;
        }
    }
}
