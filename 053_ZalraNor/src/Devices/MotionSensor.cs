/*
 * Exposes a motion sensor as a HAP device node with a required Motion Detected reference and four
 * optional status references. OnCreate instantiates them with Iids 9 to 13. OnStart, which relies
 * on those instances, adds them to the inherited ReferenceList. GetAccessoryData returns an
 * accessory only when Motion Detected is set and the base class returns one. It then appends a
 * single service built from the list.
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
    /// A HAP device that represents a motion sensor.
    /// </summary>
    /// <remarks>
    /// This class is intended to define a motion sensor following the HAP standard.
    /// </remarks>
    [Serializable]
    [NodeInfo(DisplayName = "Motion Sensor", Icon = "MotionSensor.svg", Parents = "ZalraNor.Endpoints, ZalraNor; ZalraNor.EndpointsFolder, ZalraNor")]
    public class MotionSensor : HAPDevice
    {
        /// <summary>
        /// Constructs an instance of the MotionSensor class.
        /// </summary>
        public MotionSensor()
        {

        }

        /// <summary>
        /// Constructs an instance of the MotionSensor class with serialization and streaming context.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="ctxt">The streaming context.</param>
        public MotionSensor(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt) : base(info, ctxt)
        {}

        /// <summary>
        /// The only "\tRequired" reference. GetAccessoryData tests only this one with IsSet before
        /// building the accessory.
        /// </summary>
        [NodeSetting(DisplayName = "Motion Detected", Category = "\tRequired", Description = "This characteristic indicates if motion (e.g. a person moving) was detected.")]
        public MotionDetected MotionDetectedReference { get; set; }

        /// <summary>
        /// Status Active and the three status references after it are optional. They are created,
        /// numbered and registered, but leaving them unset does not stop the accessory from being
        /// built.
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
        /// base.OnCreate runs first. Then each property receives a new instance, so any values from
        /// before this call are dropped.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();

            MotionDetectedReference = new();
            StatusActiveReference = new();
            StatusFaultReference = new();
            StatusTamperedReference = new();
            StatusLowBatteryReference = new();

            // Iids go in declaration order from 9 for Motion Detected to 13 for low battery, with
            // no two references sharing a value.
            MotionDetectedReference.Iid = 9;
            StatusActiveReference.Iid = 10;
            StatusFaultReference.Iid = 11;
            StatusTamperedReference.Iid = 12;
            StatusLowBatteryReference.Iid = 13;
        }

        /// <summary>
        /// Adds the properties' current objects after base.OnStart. OnCreate must have run first so
        /// that none of them is null.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();

            // Motion Detected is listed first and the status references follow in declaration
            // order. That is the order handed to the service.
            ReferenceList.Add(MotionDetectedReference);
            ReferenceList.Add(StatusActiveReference);
            ReferenceList.Add(StatusFaultReference);
            ReferenceList.Add(StatusTamperedReference);
            ReferenceList.Add(StatusLowBatteryReference);
        }

        public override ZalraNor.HAP.Accessory GetAccessoryData()
        {
            // Example: an unset Motion Detected returns null here, even when every status
            // reference is set. The base accessory is only requested once this check passes.
            if (!MotionDetectedReference.IsSet()) return null;

            // Get base accessory.
            var acc = base.GetAccessoryData();
            // A null from the base ends the method with null, so no service is added and callers
            // get the same result as for an unset Motion Detected.
            if (acc is null) return null;

            // Create service.
            var cs = new HAPService("85", 8, ReferenceList);

            // Add service to the accessory.
            acc.Services.Add(cs);

            // Return the accessory.
            return acc;
        }
    }
}
