/*
 * Exposes a battery as a HAP device node with three characteristic references, all required before
 * any accessory data is produced. OnCreate builds and numbers the references, OnStart appends them
 * to the inherited ReferenceList, and GetAccessoryData wraps that list in one service added to the
 * base accessory. GetAccessoryData dereferences all three properties, so they must already hold
 * objects when it runs.
 */
using BOSCommon.Node.Attributes;
using ZalraNor.Devices.Base;
using ZalraNor.HAP;
using ZalraNor.HAP.Service;
using ZalraNor.References;

namespace ZalraNor.Devices
{
    /// <summary>
    /// Serializable, with the SerializationInfo constructor below, so the base class can rebuild it
    /// from serialized state; NodeInfo names its allowed parent node types and its icon.
    /// </summary>
    [Serializable]
    [NodeInfo(Parents = "ZalraNor.Endpoints, ZalraNor; ZalraNor.EndpointsFolder, ZalraNor",
        DisplayName = "Battery", Icon = "Battery.svg")]
    public class Battery : HAPDevice
    {
        public Battery() { }

        public Battery(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext ctxt) : base(info, ctxt)
        {
        }

        [NodeSetting(DisplayName = "Battery Level", Category = "	Required", Description = "This characteristic describes the current level of the battery. Minimum value is 0, maximum value is 100.")]
        public BatteryLevel BatteryLevelReference { get; set; }

        [NodeSetting(DisplayName = "Charging State", Category = "	Required", Description = "This characteristic describes the charging state of a battery. Minimum value is 0, maximum value is 2. Meaning of values:\r\n0 - Not Charging\r\n1 - Charging\r\n2 - Not Chargeable")]
        public ChargingState ChargingStateReference { get; set; }

        [NodeSetting(DisplayName = "Status Low Battery", Category = "	Required", Description = "This characteristic describes battery status. Minimum value is 0, maximum value is 1. Meaning of values:\r\n0 - Battery level is normal\r\n1 - Battery level is low")]
        public StatusLowBattery StatusLowBatteryReference { get; set; }

        protected override void OnCreate()
        {
            base.OnCreate();

            BatteryLevelReference = new BatteryLevel();
            ChargingStateReference = new ChargingState();
            StatusLowBatteryReference = new StatusLowBattery();

            // Each reference gets its own Iid, 9 to 11, and none reuses the 8 passed to the
            // service below.
            BatteryLevelReference.Iid = 9;
            ChargingStateReference.Iid = 10;
            StatusLowBatteryReference.Iid = 11;
        }

        protected override void OnStart()
        {
            base.OnStart();

            ReferenceList.Add(BatteryLevelReference);
            ReferenceList.Add(ChargingStateReference);
            ReferenceList.Add(StatusLowBatteryReference);
        }

        public override Accessory? GetAccessoryData()
        {
            // All three must be set. For example, with only the battery level set, the method
            // returns null.
            if (!BatteryLevelReference.IsSet() ||
                !ChargingStateReference.IsSet() ||
                !StatusLowBatteryReference.IsSet())
            {
                return null;
            }

            var accessory = base.GetAccessoryData();

            if (accessory == null)
            {
                return null;
            }

            // The whole ReferenceList is handed to the service in the order OnStart built it.
            var service = new HAPService("96", 8, ReferenceList);
            accessory.Services.Add(service);

            return accessory;
        }
    }
}
