/*
 * Exposes a leak sensor as a HAP device node with one required reference, Leak Detected, and four
 * optional status references. OnCreate instantiates them and numbers them 9 to 13. OnStart, which
 * depends on those instances, adds them to the inherited ReferenceList. GetAccessoryData produces
 * an accessory only when Leak Detected is set and the base class returns one. In that case it
 * attaches a single service built from that list.
 */
using BOSCommon.Node.Attributes;
using ZalraNor.Devices.Base;
using ZalraNor.HAP;
using ZalraNor.HAP.Service;
using ZalraNor.References;
using ZalraNor.References.Base;

namespace ZalraNor.Devices
{
    /// <summary>
    /// A HAP device that represents a leak sensor.
    /// </summary>
    /// <remarks>
    /// This class is intended to define a leak sensor following the HAP standard.
    /// </remarks>
    [Serializable]
    [NodeInfo(DisplayName = "Leak Sensor", Icon = "LeakSensor.svg", Parents = "ZalraNor.Endpoints, ZalraNor; ZalraNor.EndpointsFolder, ZalraNor")]
    public class LeakSensor : HAPDevice
    {
        /// <summary>
        /// Constructs an instance of the LeakSensor class.
        /// </summary>
        public LeakSensor()
        {

        }

        /// <summary>
        /// Constructs an instance of the LeakSensor class with serialization and streaming context.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="ctxt">The streaming context.</param>
        public LeakSensor(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt) : base(info, ctxt)
        {}

        /// <summary>
        /// The only "\tRequired" reference. Its IsSet result alone decides whether GetAccessoryData
        /// goes on to build an accessory.
        /// </summary>
        [NodeSetting(DisplayName = "Leak Detected", Category = "\tRequired", Description = "This characteristic indicates if a sensor detected a leak (e.g. water leak, gas leak). A value of 1 indicates that a leak is detected. Value should return to 0 when leak stops. Meaning of values:\r\n0 - Leak is not detected\r\n1 - Leak is detected")]
        public LeakDetected LeakDetectedReference { get; set; }

        /// <summary>
        /// Status Active, Fault, Tampered and Low Battery are optional. Each is created, numbered
        /// and listed like Leak Detected, but an unset one does not prevent the accessory from
        /// being produced.
        /// </summary>
        [NodeSetting(DisplayName = "Status Active", Category = "Optional", Description = "This characteristic describes an accessoryʼs current working status. A value of true indicates that the accessory is active and is functioning without any errors.")]
        public StatusActive StatusActiveReference { get; set; }

        [NodeSetting(DisplayName = "Status Fault", Category = "Optional", Description = "This characteristic describes an accessory which has a fault. A non-zero value indicates that the accessory has experienced a fault that may be interfering with its intended functionality. A value of 0 indicates that there is no fault.\r\n0 - No Fault\r\n1 - General Fault")]
        public StatusFault StatusFaultReference { get; set; }

        [NodeSetting(DisplayName = "Status Tampered", Category = "Optional", Description = "This characteristic describes an accessory which has been tampered with. A status of 1 indicates that the accessory has been tampered with. Value should return to 0 when the accessory has been reset to a non - tampered state.\r\n0 - Accessory is not tampered\r\n1 - Accessory is tampered with")]
        public StatusTampered StatusTamperedReference { get; set; }

        [NodeSetting(DisplayName = "Status Low Battery", Category = "Optional", Description = "This characteristic describes an accessoryʼs battery status. A status of 1 indicates that the battery level of the accessory is low. Value should return to 0 when the battery charges to a level thats above the low threshold.\r\n0 - Battery level is normal\r\n1 - Battery level is low")]
        public StatusLowBattery StatusLowBatteryReference { get; set; }

        /// <summary>
        /// base.OnCreate runs first. Afterwards each reference property is replaced by a new
        /// instance, so earlier values do not survive this call.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();

            LeakDetectedReference = new();
            StatusActiveReference = new();
            StatusFaultReference = new();
            StatusTamperedReference = new();
            StatusLowBatteryReference = new();

            // One Iid per reference in declaration order, from 9 for Leak Detected to 13 for
            // Status Low Battery, with no value repeated.
            LeakDetectedReference.Iid = 9;
            StatusActiveReference.Iid = 10;
            StatusFaultReference.Iid = 11;
            StatusTamperedReference.Iid = 12;
            StatusLowBatteryReference.Iid = 13;
        }

        /// <summary>
        /// Adds the properties' current objects after base.OnStart. OnCreate must have run first,
        /// or the entries added would be null.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();

            // Leak Detected goes in first and the status references follow in declaration order.
            // The service gets ReferenceList in this order.
            ReferenceList.Add(LeakDetectedReference);
            ReferenceList.Add(StatusActiveReference);
            ReferenceList.Add(StatusFaultReference);
            ReferenceList.Add(StatusTamperedReference);
            ReferenceList.Add(StatusLowBatteryReference);
        }

        public override ZalraNor.HAP.Accessory GetAccessoryData()
        {
            // Example: if Leak Detected has never been set, the method returns null here and the
            // base class is not consulted. Once it is set, the outcome depends on the base
            // accessory.
            if (!LeakDetectedReference.IsSet()) return null;

            // Get base accessory.
            var acc = base.GetAccessoryData();
            // Passes through a null base accessory unchanged. Callers cannot tell this case apart
            // from an unset Leak Detected reference.
            if (acc is null) return null;

            // Create service.
            var cs = new HAPService("83", 8, ReferenceList);

            // Add service to the accessory.
            acc.Services.Add(cs);

            // Return the accessory.
            return acc;
        }
    }
}
