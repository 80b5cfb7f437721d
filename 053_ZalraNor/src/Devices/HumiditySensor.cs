/*
 * Exposes a humidity sensor as a HAP device node with one required and four optional
 * characteristic references. OnCreate builds the five references and numbers them 9 to 13.
 * OnStart, which relies on OnCreate having run, appends them to the inherited ReferenceList.
 * GetAccessoryData then wraps that list in a single service and adds it to the accessory obtained
 * from the base class. If the humidity reference is unset, or the base yields no accessory, the
 * method returns null.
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
    /// A HAP device that represents a humidity sensor.
    /// </summary>
    /// <remarks>
    /// This class is intended to define a humidity sensor following the HAP standard.
    /// </remarks>
    [Serializable]
    [NodeInfo(DisplayName = "Humidity Sensor", Icon = "HumiditySensor.svg", Parents = "ZalraNor.Endpoints, ZalraNor; ZalraNor.EndpointsFolder, ZalraNor")]
    public class HumiditySensor : HAPDevice
    {
        /// <summary>
        /// Constructs an instance of the HumiditySensor class.
        /// </summary>
        public HumiditySensor()
        {

        }

        /// <summary>
        /// Constructs an instance of the HumiditySensor class with serialization and streaming context.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="ctxt">The streaming context.</param>
        public HumiditySensor(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt) : base(info, ctxt)
        {}

        /// <summary>
        /// The only reference in the "\tRequired" category, and the only one GetAccessoryData tests
        /// with IsSet before building anything. The leading tab is part of the category string, so
        /// it differs from a plain "Required".
        /// </summary>
        [NodeSetting(DisplayName = "Current Relative Humidity", Category = "\tRequired", Description = "This characteristic describes the current relative humidity of the accessoryʼs environment. The value is expressed as a percentage(%). Minimum value is 0, maximum value is 100.")]
        public CurrentRelativeHumidity CurrentRelativeHumidityReference { get; set; }

        /// <summary>
        /// This and the three optional status references below are created and registered exactly
        /// like the required one. None of them is checked with IsSet, so an accessory is built
        /// whether or not they hold values.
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
        /// Calls base.OnCreate first, then replaces every reference property with a fresh instance,
        /// so any values the properties held before this call are discarded.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();

            CurrentRelativeHumidityReference = new();
            StatusActiveReference = new();
            StatusFaultReference = new();
            StatusTamperedReference = new();
            StatusLowBatteryReference = new();

            // Iids are assigned in declaration order, one per reference, from 9 to 13 with no two
            // alike. Renumbering here changes the ids carried by the references in the service.
            CurrentRelativeHumidityReference.Iid = 9;
            StatusActiveReference.Iid = 10;
            StatusFaultReference.Iid = 11;
            StatusTamperedReference.Iid = 12;
            StatusLowBatteryReference.Iid = 13;
        }

        /// <summary>
        /// Reads the properties as they stand when it runs, so OnCreate must already have assigned
        /// them; otherwise null values would be added to the list.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();

            // The insertion order here, humidity first and low battery last, is the order in which
            // the service later receives the references through ReferenceList.
            ReferenceList.Add(CurrentRelativeHumidityReference);
            ReferenceList.Add(StatusActiveReference);
            ReferenceList.Add(StatusFaultReference);
            ReferenceList.Add(StatusTamperedReference);
            ReferenceList.Add(StatusLowBatteryReference);
        }

        /// <summary>
        /// Trace: with humidity unset, the method returns null without calling the base. With
        /// humidity set but base.GetAccessoryData returning null, it again returns null. Only when
        /// both checks pass does the accessory gain one more service.
        /// </summary>
        public override ZalraNor.HAP.Accessory GetAccessoryData()
        {
            if (!CurrentRelativeHumidityReference.IsSet()) return null;

            // Get base accessory.
            var acc = base.GetAccessoryData();
            // A null from the base is returned unchanged, so callers see the same null whether the
            // base failed or the required reference was unset.
            if (acc is null) return null;

            // Create service.
            var cs = new HAPService("82", 8, ReferenceList);

            // Add service to the accessory.
            acc.Services.Add(cs);

            // Return the accessory.
            return acc;
        }
    }
}
