/*
 * Exposes a door as a HAP device node with three required position characteristics and two
 * optional ones for hold and obstruction. OnCreate builds the five references and numbers them.
 * OnStart adds them to the inherited ReferenceList. GetAccessoryData returns a base accessory
 * extended with one service from that list, but only when all three required references are set.
 */
using BOSCommon.Node.Attributes;
using ZalraNor.Devices.Base;
using ZalraNor.HAP;
using ZalraNor.HAP.Service;
using ZalraNor.References;

namespace ZalraNor.Devices
{
    /// <summary>
    /// Serializable, with the SerializationInfo constructor below, so the base class can rebuild
    /// it; NodeInfo sets its parent node types and its icon.
    /// </summary>
    [Serializable]
    [NodeInfo(Parents = "ZalraNor.Endpoints, ZalraNor; ZalraNor.EndpointsFolder, ZalraNor",
        DisplayName = "Door", Icon = "Door.svg")]
    public class Door : HAPDevice
    {
        public Door() { }

        public Door(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext ctxt) : base(info, ctxt) { }

        [NodeSetting(DisplayName = "Current Position", Category = "	Required", Description = "This characteristic describes the current position. A value of 0 indicates that a door is fully closed while a value of 100 indicates a fully open position. Minimum value is 0, maximum value is 100.")]
        public CurrentPosition CurrentPositionReference { get; set; }

        [NodeSetting(DisplayName = "Target Position", Category = "	Required", Description = "This characteristic describes the target position. A value of 0 indicates that a door is fully closed while a value of 100 indicates a fully open position. Minimum value is 0, maximum value is 100.")]
        public TargetPosition TargetPositionReference { get; set; }

        [NodeSetting(DisplayName = "Position State", Category = "	Required", Description = "This characteristic describes the state of the door position. Minimum value is 0, maximum value is 2. Meaning of values:\r\n0 - Going to the minimum value\r\n1 - Going to the maximum value\r\n2 - Stopped")]
        public PositionState PositionStateReference { get; set; }

        /// <summary>
        /// Optional. The hold behaviour in the description is not enforced in this class, which
        /// only stores the reference and lists it.
        /// </summary>
        [NodeSetting(DisplayName = "Hold Position", Category = "Optional", Description = "This characteristic causes the door to stop at its current position. A value of true must hold the state of the accessory. For e.g, the window must stop moving when this characteristic is written a value of true. A value false should be ignored. A write to 'Target Position' must release the hold.")]
        public HoldPosition HoldPositionReference { get; set; }

        [NodeSetting(DisplayName = "Obstruction Detected", Category = "Optional", Description = "This characteristic describes the current state of an obstruction sensor, such as one that is used in a garage door. If the state is true then there is an obstruction detected.")]
        public ObstructionDetected ObstructionDetectedReference { get; set; }

        /// <summary>
        /// Assigns all five references. GetAccessoryData dereferences the three required ones
        /// without null checks, so they must exist by then.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();

            CurrentPositionReference = new CurrentPosition();
            TargetPositionReference = new TargetPosition();
            PositionStateReference = new PositionState();
            HoldPositionReference = new HoldPosition();
            ObstructionDetectedReference = new ObstructionDetected();

            // Iids 9 to 13 go one per reference in declaration order, distinct from each other and
            // from the 8 passed to the service.
            CurrentPositionReference.Iid = 9;
            TargetPositionReference.Iid = 10;
            PositionStateReference.Iid = 11;
            HoldPositionReference.Iid = 12;
            ObstructionDetectedReference.Iid = 13;
        }

        protected override void OnStart()
        {
            // base.OnStart runs before the five references are appended in Iid order.
            base.OnStart();

            ReferenceList.Add(CurrentPositionReference);
            ReferenceList.Add(TargetPositionReference);
            ReferenceList.Add(PositionStateReference);
            ReferenceList.Add(HoldPositionReference);
            ReferenceList.Add(ObstructionDetectedReference);
        }

        public override Accessory? GetAccessoryData()
        {
            // All three required references must be set. For example, target position set while
            // current position is unset returns null.
            if (!CurrentPositionReference.IsSet() ||
                !TargetPositionReference.IsSet() ||
                !PositionStateReference.IsSet())
            {
                return null;
            }

            // A null from the base accessory also ends the call with no service built.
            var accessory = base.GetAccessoryData();

            if (accessory == null)
            {
                return null;
            }

            // The whole ReferenceList, including the optional hold and obstruction references,
            // goes into the service.
            var service = new HAPService("81", 8, ReferenceList);
            accessory.Services.Add(service);

            return accessory;
        }
    }
}
