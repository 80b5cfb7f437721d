/*
 * Exposes a door or window contact sensor as a HAP device node with one required state
 * characteristic and four optional status characteristics. OnCreate instantiates the five
 * references and assigns their Iids. OnStart appends them to the inherited ReferenceList.
 * GetAccessoryData returns null until the state reference is set, then adds one service built from
 * that list to the base accessory.
 */
using BOSCommon.Node.Attributes;
using ZalraNor.Devices.Base;
using ZalraNor.HAP;
using ZalraNor.HAP.Service;
using ZalraNor.References;

namespace ZalraNor.Devices
{
    /// <summary>
    /// Serializable, with the SerializationInfo constructor below, for restoration through the base
    /// class; NodeInfo lists its allowed parent node types and its icon.
    /// </summary>
    [Serializable]
    [NodeInfo(Parents = "ZalraNor.Endpoints, ZalraNor; ZalraNor.EndpointsFolder, ZalraNor",
        DisplayName = "Contact Sensor", Icon = "ContactSensor.svg")]
    public class ContactSensor : HAPDevice
    {
        public ContactSensor() { }

        public ContactSensor(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext ctxt) : base(info, ctxt)
        { }

        /// <summary>
        /// The only required setting, and the only one GetAccessoryData checks before building
        /// output.
        /// </summary>
        [NodeSetting(DisplayName = "Contact Sensor State", Category = "	Required", Description = "This characteristic describes the state of a door/window contact sensor. A value of 0 indicates that the contact is detected. A value of 1 indicates that the contact is not detected. Minimum value is 0, maximum value is 1. Meaning of values:\r\n0 - Contact is detected\r\n1 - Contact is not detected")]
        public ContactSensorState ContactSensorStateReference { get; set; }

        [NodeSetting(DisplayName = "Status Active", Category = "Optional", Description = "This characteristic describes an accessoryʼs current working status. A value of true indicates that the accessory is active and is functioning without any errors.")]
        public StatusActive StatusActiveReference { get; set; }

        [NodeSetting(DisplayName = "Status Fault", Category = "Optional", Description = "This characteristic describes an accessory which has a fault. A non-zero value indicates that the accessory has experienced a fault that may be interfering with its intended functionality. A value of 0 indicates that there is no fault. Minimum value is 0, maximum value is 1. Meaning of values:\r\n0 - No Fault\r\n1 - General Fault")]
        public StatusFault StatusFaultReference { get; set; }

        [NodeSetting(DisplayName = "Status Tampered", Category = "Optional", Description = "This characteristic describes an accessory which has been tampered with. A status of 1 indicates that the accessory has been tampered with. Value should return to 0 when the accessory has been reset to a non-tampered state. Minimum value is 0, maximum value is 1. Meaning of values:\r\n0 - Accessory is not tampered\r\n1 - Accessory is tampered with")]
        public StatusTampered StatusTamperedReference { get; set; }

        [NodeSetting(DisplayName = "Status Low Battery", Category = "Optional", Description = "This characteristic describes an accessory's battery status. A status of 1 indicates that the battery level of the accessory is low. Value should return to 0 when the battery charges to a level thats above the low threshold. Minimum value is 0, maximum value is 1. Meaning of values:\r\n0 - Battery level is normal\r\n1 - Battery level is low")]
        public StatusLowBattery StatusLowBatteryReference { get; set; }

        /// <summary>
        /// Every reference property gets a new object here. GetAccessoryData reads the state
        /// reference without a null check, and OnStart adds all five properties to the list.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();

            ContactSensorStateReference = new ContactSensorState();
            StatusActiveReference = new StatusActive();
            StatusFaultReference = new StatusFault();
            StatusTamperedReference = new StatusTampered();
            StatusLowBatteryReference = new StatusLowBattery();

            // Iids 9 to 13 are distinct per reference in declaration order, and none overlaps the
            // 8 passed to the service.
            ContactSensorStateReference.Iid = 9;
            StatusActiveReference.Iid = 10;
            StatusFaultReference.Iid = 11;
            StatusTamperedReference.Iid = 12;
            StatusLowBatteryReference.Iid = 13;
        }

        /// <summary>
        /// base.OnStart runs first, then the five references are appended in the same order their
        /// Iids were given.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();

            ReferenceList.Add(ContactSensorStateReference);
            ReferenceList.Add(StatusActiveReference);
            ReferenceList.Add(StatusFaultReference);
            ReferenceList.Add(StatusTamperedReference);
            ReferenceList.Add(StatusLowBatteryReference);
        }

        public override Accessory? GetAccessoryData()
        {
            // Without a contact state, the method returns null even if all four status references
            // are set.
            if (!ContactSensorStateReference.IsSet())
            {
                return null;
            }

            // The base class may also return null, in which case no service is added.
            var accessory = base.GetAccessoryData();

            if (accessory == null)
            {
                return null;
            }

            // The service takes the full ReferenceList, so unset optional status references remain
            // in it.
            var service = new HAPService("80", 8, ReferenceList);
            accessory.Services.Add(service);

            return accessory;
        }
    }
}
