/*
 * Exposes a carbon dioxide sensor as a HAP device node with one required detection characteristic
 * and six optional status and level characteristics. OnCreate builds all seven references and
 * gives each a fixed Iid. OnStart appends them to the inherited ReferenceList in the same order.
 * GetAccessoryData turns that list into a single service on the base accessory. Only the detection
 * reference decides whether any accessory is returned; the optional ones have no effect on that
 * outcome.
 */
using BOSCommon.Node.Attributes;
using ZalraNor.Devices.Base;
using ZalraNor.HAP;
using ZalraNor.HAP.Service;
using ZalraNor.References;

namespace ZalraNor.Devices
{
    /// <summary>
    /// Serializable, with the SerializationInfo constructor below, so the node can be rebuilt
    /// through the base class; NodeInfo gives its allowed parent node types and its icon.
    /// </summary>
    [Serializable]
    [NodeInfo(Parents = "ZalraNor.Endpoints, ZalraNor; ZalraNor.EndpointsFolder, ZalraNor",
        DisplayName = "Carbon Dioxide Sensor", Icon = "CarbonDioxide.svg")]
    public class CarbonDioxideSensor : HAPDevice
    {
        public CarbonDioxideSensor() { }

        public CarbonDioxideSensor(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext ctxt) : base(info, ctxt)
        { }

        /// <summary>
        /// This is the only setting GetAccessoryData checks. Its Category marks it as required,
        /// while the six settings below are optional.
        /// </summary>
        [NodeSetting(DisplayName = "Carbon Dioxide Detected", Category = "	Required", Description = "This characteristic indicates if a sensor detects abnormal levels of Carbon Dioxide. Value should revert to 0 after the Carbon Dioxide levels drop to normal levels. Minimum value is 0, maximum value is 1. Meaning of values:\r\n0 - Carbon Dioxide levels are normal\r\n1 - Carbon Dioxide levels are abnormal")]
        public CarbonDioxideDetected CarbonDioxideDetectedReference { get; set; }

        [NodeSetting(DisplayName = "Status Active", Category = "Optional", Description = "This characteristic describes an accessoryʼs current working status. A value of true indicates that the accessory is active and is functioning without any errors.")]
        public StatusActive StatusActiveReference { get; set; }

        [NodeSetting(DisplayName = "Status Fault", Category = "Optional", Description = "This characteristic describes an accessory which has a fault. A non-zero value indicates that the accessory has experienced a fault that may be interfering with its intended functionality. A value of 0 indicates that there is no fault. Minimum value is 0, maximum value is 1. Meaning of values:\r\n0 - No Fault\r\n1 - General Fault")]
        public StatusFault StatusFaultReference { get; set; }

        [NodeSetting(DisplayName = "Status Tampered", Category = "Optional", Description = "This characteristic describes an accessory which has been tampered with. A status of 1 indicates that the accessory has been tampered with. Value should return to 0 when the accessory has been reset to a non-tampered state. Minimum value is 0, maximum value is 1. Meaning of values:\r\n0 - Accessory is not tampered\r\n1 - Accessory is tampered with")]
        public StatusTampered StatusTamperedReference { get; set; }

        [NodeSetting(DisplayName = "Status Low Battery", Category = "Optional", Description = "This characteristic describes an accessory's battery status. A status of 1 indicates that the battery level of the accessory is low. Value should return to 0 when the battery charges to a level thats above the low threshold. Minimum value is 0, maximum value is 1. Meaning of values:\r\n0 - Battery level is normal\r\n1 - Battery level is low")]
        public StatusLowBattery StatusLowBatteryReference { get; set; }

        [NodeSetting(DisplayName = "Carbon Dioxide Level", Category = "Optional", Description = "This characteristic indicates the detected level of Carbon Dioxide in parts per million (ppm). Minimum value is 0, maximum value is 100000.")]
        public CarbonDioxideLevel CarbonDioxideLevelReference { get; set; }

        [NodeSetting(DisplayName = "Carbon Dioxide Peak Level", Category = "Optional", Description = "This characteristic indicates the highest detected level (ppm) of carbon dioxide detected by a sensor. Minimum value is 0, maximum value is 100000.")]
        public CarbonDioxidePeakLevel CarbonDioxidePeakLevelReference { get; set; }

        /// <summary>
        /// Assigns every reference property. GetAccessoryData calls IsSet on the detection
        /// reference without a null check, so that property must hold an object by then.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();

            CarbonDioxideDetectedReference = new CarbonDioxideDetected();
            StatusActiveReference = new StatusActive();
            StatusFaultReference = new StatusFault();
            StatusTamperedReference = new StatusTampered();
            StatusLowBatteryReference = new StatusLowBattery();
            CarbonDioxideLevelReference = new CarbonDioxideLevel();
            CarbonDioxidePeakLevelReference = new CarbonDioxidePeakLevel();

            // Each reference gets a distinct Iid, 9 to 15 in declaration order, so no two
            // characteristics of this device share a number, and none uses the 8 passed to the
            // service.
            CarbonDioxideDetectedReference.Iid = 9;
            StatusActiveReference.Iid = 10;
            StatusFaultReference.Iid = 11;
            StatusTamperedReference.Iid = 12;
            StatusLowBatteryReference.Iid = 13;
            CarbonDioxideLevelReference.Iid = 14;
            CarbonDioxidePeakLevelReference.Iid = 15;
        }

        /// <summary>
        /// base.OnStart runs first, so anything it places in ReferenceList comes before these seven
        /// entries. The entries are appended in the same order their Iids were assigned.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();

            ReferenceList.Add(CarbonDioxideDetectedReference);
            ReferenceList.Add(StatusActiveReference);
            ReferenceList.Add(StatusFaultReference);
            ReferenceList.Add(StatusTamperedReference);
            ReferenceList.Add(StatusLowBatteryReference);
            ReferenceList.Add(CarbonDioxideLevelReference);
            ReferenceList.Add(CarbonDioxidePeakLevelReference);
        }

        public override Accessory? GetAccessoryData()
        {
            // If the detection value is unset, the method returns null, even when the level, peak
            // level and every status reference are set.
            if (!CarbonDioxideDetectedReference.IsSet())
            {
                return null;
            }

            // The base class can also decline to build an accessory. In that case no service is
            // created and null passes straight through.
            var accessory = base.GetAccessoryData();

            if (accessory == null)
            {
                return null;
            }

            // The service is built from the complete ReferenceList, and nothing here leaves out
            // optional references that are unset.
            var service = new HAPService("97", 8, ReferenceList);
            accessory.Services.Add(service);

            return accessory;
        }
    }
}
