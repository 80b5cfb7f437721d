/*
 * Exposes a carbon monoxide sensor as a HAP device node with a required detection characteristic
 * and six optional ones for status, level and peak level. OnCreate creates the seven references
 * and numbers them. OnStart adds them to the inherited ReferenceList. GetAccessoryData, once the
 * detection reference is set and the base accessory exists, attaches one service built from that
 * list. The optional references are carried in the list but never gate the result.
 */
using BOSCommon.Node.Attributes;
using ZalraNor.Devices.Base;
using ZalraNor.HAP;
using ZalraNor.HAP.Service;
using ZalraNor.References;

namespace ZalraNor.Devices
{
    /// <summary>
    /// Serializable, with the SerializationInfo constructor below, so the base class can restore
    /// it; NodeInfo gives the parent node types it may sit under and its icon.
    /// </summary>
    [Serializable]
    [NodeInfo(Parents = "ZalraNor.Endpoints, ZalraNor; ZalraNor.EndpointsFolder, ZalraNor",
        DisplayName = "Carbon Monoxide Sensor", Icon = "CarbonMonoxide.svg")]
    public class CarbonMonoxideSensor : HAPDevice
    {
        public CarbonMonoxideSensor() { }

        public CarbonMonoxideSensor(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext ctxt) : base(info, ctxt)
        { }

        /// <summary>
        /// The single required setting. Its IsSet state alone decides whether GetAccessoryData
        /// produces anything.
        /// </summary>
        [NodeSetting(DisplayName = "Carbon Monoxide Detected", Category = "	Required", Description = "This characteristic indicates if a sensor detects abnormal levels of Carbon Monoxide. Value should revert to 0 after the Carbon Monoxide levels drop to normal levels. Minimum value is 0, maximum value is 1. Meaning of values:\r\n0 - Carbon Monoxide levels are normal\r\n1 - Carbon Monoxide levels are abnormal")]
        public CarbonMonoxideDetected CarbonMonoxideDetectedReference { get; set; }

        [NodeSetting(DisplayName = "Status Active", Category = "Optional", Description = "This characteristic describes an accessoryʼs current working status. A value of true indicates that the accessory is active and is functioning without any errors.")]
        public StatusActive StatusActiveReference { get; set; }

        [NodeSetting(DisplayName = "Status Fault", Category = "Optional", Description = "This characteristic describes an accessory which has a fault. A non-zero value indicates that the accessory has experienced a fault that may be interfering with its intended functionality. A value of 0 indicates that there is no fault. Minimum value is 0, maximum value is 1. Meaning of values:\r\n0 - No Fault\r\n1 - General Fault")]
        public StatusFault StatusFaultReference { get; set; }

        [NodeSetting(DisplayName = "Status Tampered", Category = "Optional", Description = "This characteristic describes an accessory which has been tampered with. A status of 1 indicates that the accessory has been tampered with. Value should return to 0 when the accessory has been reset to a non-tampered state. Minimum value is 0, maximum value is 1. Meaning of values:\r\n0 - Accessory is not tampered\r\n1 - Accessory is tampered with")]
        public StatusTampered StatusTamperedReference { get; set; }

        [NodeSetting(DisplayName = "Status Low Battery", Category = "Optional", Description = "This characteristic describes an accessory's battery status. A status of 1 indicates that the battery level of the accessory is low. Value should return to 0 when the battery charges to a level thats above the low threshold. Minimum value is 0, maximum value is 1. Meaning of values:\r\n0 - Battery level is normal\r\n1 - Battery level is low")]
        public StatusLowBattery StatusLowBatteryReference { get; set; }

        /// <summary>
        /// The level and peak level settings state a range of 0 to 100 in their descriptions. This
        /// class does not check values against those ranges.
        /// </summary>
        [NodeSetting(DisplayName = "Carbon Monoxide Level", Category = "Optional", Description = "This characteristic indicates the Carbon Monoxide levels detected in parts per million (ppm). Minimum value is 0, maximum value is 100.")]
        public CarbonMonoxideLevel CarbonMonoxideLevelReference { get; set; }

        [NodeSetting(DisplayName = "Carbon Monoxide Peak Level", Category = "Optional", Description = "This characteristic indicates the highest detected level (ppm) of carbon monoxide detected by a sensor. Minimum value is 0, maximum value is 100.")]
        public CarbonMonoxidePeakLevel CarbonMonoxidePeakLevelReference { get; set; }

        /// <summary>
        /// Creates fresh objects for every reference property. GetAccessoryData later dereferences
        /// the detection reference unguarded, so it must not be null.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();

            CarbonMonoxideDetectedReference = new CarbonMonoxideDetected();
            StatusActiveReference = new StatusActive();
            StatusFaultReference = new StatusFault();
            StatusTamperedReference = new StatusTampered();
            StatusLowBatteryReference = new StatusLowBattery();
            CarbonMonoxideLevelReference = new CarbonMonoxideLevel();
            CarbonMonoxidePeakLevelReference = new CarbonMonoxidePeakLevel();

            // Iids 9 through 15 follow declaration order, one per reference, and are distinct
            // within this device, apart from the 8 given to the service.
            CarbonMonoxideDetectedReference.Iid = 9;
            StatusActiveReference.Iid = 10;
            StatusFaultReference.Iid = 11;
            StatusTamperedReference.Iid = 12;
            StatusLowBatteryReference.Iid = 13;
            CarbonMonoxideLevelReference.Iid = 14;
            CarbonMonoxidePeakLevelReference.Iid = 15;
        }

        /// <summary>
        /// Calls base.OnStart before appending, so entries the base adds, if any, precede these.
        /// The seven references then follow in Iid order.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();

            ReferenceList.Add(CarbonMonoxideDetectedReference);
            ReferenceList.Add(StatusActiveReference);
            ReferenceList.Add(StatusFaultReference);
            ReferenceList.Add(StatusTamperedReference);
            ReferenceList.Add(StatusLowBatteryReference);
            ReferenceList.Add(CarbonMonoxideLevelReference);
            ReferenceList.Add(CarbonMonoxidePeakLevelReference);
        }

        public override Accessory? GetAccessoryData()
        {
            // For example, a sensor reporting a level of 40 ppm but no detection value yields
            // null.
            if (!CarbonMonoxideDetectedReference.IsSet())
            {
                return null;
            }

            // A null from the base class is passed on unchanged, with no service attached.
            var accessory = base.GetAccessoryData();

            if (accessory == null)
            {
                return null;
            }

            // Every entry in ReferenceList, set or not, is passed to the service together with the
            // fixed 8.
            var service = new HAPService("7F", 8, ReferenceList);
            accessory.Services.Add(service);

            return accessory;
        }
    }
}
