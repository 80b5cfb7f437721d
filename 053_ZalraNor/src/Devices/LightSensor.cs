/*
 * Exposes a light sensor as a HAP device node with a required ambient light level reference and
 * four optional status references. OnCreate builds the five references and numbers them 9 to 13.
 * OnStart, which depends on them existing, appends them to the inherited ReferenceList.
 * GetAccessoryData returns null unless the light level is set and the base class gives an
 * accessory. Otherwise it adds one service holding that list.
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
    /// A HAP device that represents a light sensor.
    /// </summary>
    /// <remarks>
    /// This class is intended to define a light sensor following the HAP standard.
    /// </remarks>
    [Serializable]
    [NodeInfo(DisplayName = "Light Sensor", Icon = "LightSensor.svg", Parents = "ZalraNor.Endpoints, ZalraNor; ZalraNor.EndpointsFolder, ZalraNor")]
    public class LightSensor : HAPDevice
    {
        /// <summary>
        /// Constructs an instance of the LightSensor class.
        /// </summary>
        public LightSensor()
        {

        }

        /// <summary>
        /// Constructs an instance of the LightSensor class with serialization and streaming context.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="ctxt">The streaming context.</param>
        public LightSensor(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt) : base(info, ctxt)
        {}

        /// <summary>
        /// The only "\tRequired" reference. GetAccessoryData builds nothing until IsSet reports it
        /// as set. The lux range given in the description is not enforced by this class.
        /// </summary>
        [NodeSetting(DisplayName = "Current Ambient Light Level", Category = "\tRequired", Description = "This characteristic indicates the current light level. The value is expressed in Lux units (lumens/m2). Minimum value is 0,0001, maximum value is 100000.")]
        public CurrentAmbientLightLevel CurrentAmbientLightLevelReference { get; set; }

        /// <summary>
        /// This and the following three status references are optional. They are numbered and
        /// listed like the light level reference but are not tested with IsSet.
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
        /// Runs base.OnCreate before replacing each reference property with a new object, so prior
        /// values are lost on each call.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();

            CurrentAmbientLightLevelReference = new();
            StatusActiveReference = new();
            StatusFaultReference = new();
            StatusTamperedReference = new();
            StatusLowBatteryReference = new();

            // Iids follow declaration order from 9 for the light level to 13 for low battery, one
            // distinct value each.
            CurrentAmbientLightLevelReference.Iid = 9;
            StatusActiveReference.Iid = 10;
            StatusFaultReference.Iid = 11;
            StatusTamperedReference.Iid = 12;
            StatusLowBatteryReference.Iid = 13;
        }

        /// <summary>
        /// Adds the references after base.OnStart, reading the properties that OnCreate must
        /// already have filled.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();

            // The light level comes first, then Status Active, Fault, Tampered and Low Battery.
            // The service sees ReferenceList in this order.
            ReferenceList.Add(CurrentAmbientLightLevelReference);
            ReferenceList.Add(StatusActiveReference);
            ReferenceList.Add(StatusFaultReference);
            ReferenceList.Add(StatusTamperedReference);
            ReferenceList.Add(StatusLowBatteryReference);
        }

        /// <summary>
        /// Trace: with the light level unset, the method returns null at the first check. With it
        /// set and the base returning an accessory, that accessory comes back with one extra
        /// service appended.
        /// </summary>
        public override ZalraNor.HAP.Accessory GetAccessoryData()
        {
            if (!CurrentAmbientLightLevelReference.IsSet()) return null;

            // Get base accessory.
            var acc = base.GetAccessoryData();
            // When the base yields no accessory, the method returns null and skips creating the
            // service entirely.
            if (acc is null) return null;

            // Create service.
            var cs = new HAPService("84", 8, ReferenceList);

            // Add service to the accessory.
            acc.Services.Add(cs);

            // Return the accessory.
            return acc;
        }
    }
}
