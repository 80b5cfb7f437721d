/*
 * Exposes a valve as a HAP device node with six characteristic references: three in the Required
 * category and three Optional. OnCreate creates them and assigns Iids, OnStart registers them in
 * ReferenceList, and GetAccessoryData turns that list into a single service once the required
 * values are set. GetAccessoryData calls IsSet on the references directly, so OnCreate must have
 * assigned them first.
 */
using BOSCommon;
using BOSCommon.Node.Attributes;
using ZalraNor.Devices.Base;
using ZalraNor.HAP.Service;
using ZalraNor.References;
using System;
using System.Runtime.Serialization;

namespace ZalraNor.Devices
{
    [Serializable]
    [NodeInfo(DisplayName = "Valve", Icon = "Valve.svg", Parents = "ZalraNor.Endpoints, ZalraNor; ZalraNor.EndpointsFolder, ZalraNor")]
    public class Valve : HAPDevice
    {
        public Valve()
        {

        }

        /// <summary>
        /// Deserialization constructor that defers entirely to HAPDevice; it does not recreate or
        /// renumber the references.
        /// </summary>
        public Valve(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {

        }

        [NodeSetting(DisplayName = "Active", Category = "\tRequired", Description = "The Active characteristic indicates whether the service is currently active. Minimum value is 0, maximum value is 1. Meaning of values:\r\n0 - Inactive\r\n1 - Active")]
        public Active ActiveReference { get; set; }
        [NodeSetting(DisplayName = "In Use", Category = "\tRequired", Description = "This characteristic describes if the service is in use. The service must be Active before the value of this characteristic can be set to in use. Minimum value is 0, maximum value is 1. Meaning of values:\r\n0 - Not in use\r\n1 - In use\r\n")]
        public InUse InUseReference { get; set; }
        /// <summary>
        /// Set Duration and Remaining Duration stay in the Optional category for every Valve Type
        /// value; nothing in this class reads the valve type to require them.
        /// </summary>
        [NodeSetting(DisplayName = "Valve Type", Category = "\tRequired", Description = "This characteristic describes the type of valve. Minimum value is 0, maximum value is 3. Meaning of values:\r\n0 - Generic valve\r\n1 - Irrigation (if set to this value, 'Set Duration' and 'Remaining Duration' are required)\r\n2 - Shower head\r\n3 - Water faucet")]
        public ValveType ValveTypeReference { get; set; }
        [NodeSetting(DisplayName = "Set Duration", Category = "Optional", Description = "This characteristic describes the set duration in seconds. It is required if 'Valve Type' is set to 'Irrigation'. Minimum value is 0, maximum value is 3600.")]
        public SetDuration SetDurationReference { get; set; }
        [NodeSetting(DisplayName = "Remaining Duration", Category = "Optional", Description = "This characteristic describes the remaining duration on the accessory in seconds. It is required if 'Valve Type' is set to 'Irrigation'. Minimum value is 0, maximum value is 3600.")]
        public RemainingDuration RemainingDurationReference { get; set; }
        [NodeSetting(DisplayName = "Status Fault", Category = "Optional", Description = "This characteristic describes an accessory which has a fault. A non-zero value indicates that the accessory has experienced a fault that may be interfering with its intended functionality. A value of 0 indicates that there is no fault.\r\n0 - No Fault\r\n1 - General Fault")]
        public StatusFault StatusFaultReference { get; set; }

        protected override void OnCreate()
        {
            base.OnCreate();
            ActiveReference = new Active();
            InUseReference = new InUse();
            ValveTypeReference = new ValveType();
            SetDurationReference = new SetDuration();
            RemainingDurationReference = new RemainingDuration();
            StatusFaultReference = new StatusFault();

            // Iids run from 9 to 14 in declaration order, matching the order in which OnStart adds
            // the references to ReferenceList.
            ActiveReference.Iid = 9;
            InUseReference.Iid = 10;
            ValveTypeReference.Iid = 11;
            SetDurationReference.Iid = 12;
            RemainingDurationReference.Iid = 13;
            StatusFaultReference.Iid = 14;
        }

        protected override void OnStart()
        {
            // All six references are added after the base start-up, including optional ones that
            // were never set.
            base.OnStart();
            ReferenceList.Add(ActiveReference);
            ReferenceList.Add(InUseReference);
            ReferenceList.Add(ValveTypeReference);
            ReferenceList.Add(SetDurationReference);
            ReferenceList.Add(RemainingDurationReference);
            ReferenceList.Add(StatusFaultReference);
        }

        public override HAP.Accessory GetAccessoryData()
        {
            // Null comes back unless Active, In Use and Valve Type are all set. The check is the
            // same whatever valve type is chosen, and the optional values play no part.
            if (!ActiveReference.IsSet() || !InUseReference.IsSet() || !ValveTypeReference.IsSet())
            {
                return null;
            }

            HAP.Accessory accessory = base.GetAccessoryData();

            if (accessory == null)
                return null;

            // The single service carries every reference in ReferenceList, set or not, and is
            // appended to the accessory built by the base class.
            HAPService service = new HAPService("D0", 0x8, ReferenceList);
            accessory.Services.Add(service);

            return accessory;
        }
    }
}
