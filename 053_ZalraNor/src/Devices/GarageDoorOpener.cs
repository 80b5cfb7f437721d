/*
 * Publishes a garage door opener as a HAP accessory with three required and two optional
 * characteristic references. OnCreate creates the references and assigns consecutive Iids, and
 * OnStart appends them, in that same order, to the ReferenceList owned by HAPDevice.
 * GetAccessoryData refuses to build anything until all three required references report IsSet. It
 * then lets the base class build the accessory and attaches one service holding the whole list.
 * Both lock references ride along whether configured or not.
 */
using BOSCommon.Node.Attributes;
using ZalraNor.Devices.Base;
using ZalraNor.HAP.Service;
using ZalraNor.References;
using System;
using System.Runtime.Serialization;

namespace ZalraNor.Devices
{
    [Serializable]
    [NodeInfo(DisplayName = "Garage Door Opener", Icon = "GarageDoor.svg", Parents = "ZalraNor.Endpoints, ZalraNor; ZalraNor.EndpointsFolder, ZalraNor")]
    public class GarageDoorOpener : HAPDevice
    {
        public GarageDoorOpener()
        {
        }

        /// <summary>
        /// Deserialization is handed entirely to HAPDevice.
        /// </summary>
        public GarageDoorOpener(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        /// <summary>
        /// First of three required references; any one of them unset makes GetAccessoryData return
        /// null.
        /// </summary>
        [NodeSetting(DisplayName = "Current Door State", Category = "\tRequired",
            Description = "This characteristic describes the current state of a door. Minimum value is 0, maximum value is 4. Meaning of values:" +
            "\r\n0 - Open. The door is fully open." +
            "\r\n1 - Closed. The door is fully closed." +
            "\r\n2 - Opening. The door is actively opening." +
            "\r\n3 - Closing. The door is actively closing." +
            "\r\n4 - Stopped. The door is not moving, and it is not fully open nor fully closed.")]
        public CurrentDoorState CurrentDoorStateReference { get; set; }

        [NodeSetting(DisplayName = "Target Door State", Category = "\tRequired",
            Description = "This characteristic describes the target state of a door. Minimum value is 0, maximum value is 1. Meaning of values:" +
            "\r\n0 - Open" +
            "\r\n1 - Closed")]
        public TargetDoorState TargetDoorStateReference { get; set; }

        /// <summary>
        /// Also required. Unlike the other states it is described as a true/false flag rather than
        /// a numbered range.
        /// </summary>
        [NodeSetting(DisplayName = "Obstruction Detected", Category = "\tRequired", Description = "This characteristic describes the current state of an obstruction sensor, such as one that is used in a garage door. If the state is true then there is an obstruction detected.")]
        public ObstructionDetected ObstructionDetectedReference { get; set; }

        /// <summary>
        /// Optional, together with Lock Target State below; neither takes part in the gate.
        /// </summary>
        [NodeSetting(DisplayName = "Lock Current State", Category = "Optional",
            Description = "The current state of the physical security mechanism. Minimum value is 0, maximum value is 3. Meaning of values:" +
            "\r\n0 - Unsecured" +
            "\r\n1 - Secured" +
            "\r\n2 - Jammed" +
            "\r\n3 - Unknown")]
        public LockCurrentState LockCurrentStateReference { get; set; }

        [NodeSetting(DisplayName = "Lock Target State", Category = "Optional",
            Description = "The target state of the physical security mechanism. Minimum value is 0, maximum value is 1. Meaning of values:" +
            "\r\n0 - Unsecured" +
            "\r\n1 - Secured")]
        public LockTargetState LockTargetStateReference { get; set; }

        #region Nodes Methods

        /// <summary>
        /// base.OnCreate first, then five fresh references overwrite the properties.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();

            CurrentDoorStateReference = new CurrentDoorState();
            TargetDoorStateReference = new TargetDoorState();
            ObstructionDetectedReference = new ObstructionDetected();
            LockCurrentStateReference = new LockCurrentState();
            LockTargetStateReference = new LockTargetState();

            // Iids 9 to 13 follow declaration order and stay distinct; a sixth characteristic
            // would take 14.
            CurrentDoorStateReference.Iid = 9;
            TargetDoorStateReference.Iid = 10;
            ObstructionDetectedReference.Iid = 11;
            LockCurrentStateReference.Iid = 12;
            LockTargetStateReference.Iid = 13;
        }

        /// <summary>
        /// Appends the references in the same order as their Iids; each must already be non-null
        /// from OnCreate.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();

            ReferenceList.Add(CurrentDoorStateReference);
            ReferenceList.Add(TargetDoorStateReference);
            ReferenceList.Add(ObstructionDetectedReference);
            ReferenceList.Add(LockCurrentStateReference);
            ReferenceList.Add(LockTargetStateReference);
        }

        #endregion

        /// <summary>
        /// Builds the accessory only for a fully configured door, and returns null otherwise or
        /// when the base declines.
        /// </summary>
        public override HAP.Accessory GetAccessoryData()
        {
            // The || chain stops at the first unset reference. For example, with door states set
            // but Obstruction Detected unset, the third test fails and null is returned without
            // calling the base.
            if (CurrentDoorStateReference.IsSet() == false || TargetDoorStateReference.IsSet() == false || ObstructionDetectedReference.IsSet() == false)
            {
                return null;
            }

            HAP.Accessory accessory = base.GetAccessoryData();

            // Propagates a null from the base so no orphan service is created.
            if (accessory == null)
            {
                return null;
            }

            // Type code and 0x08 are passed unchanged; the service carries all five references,
            // optional ones included.
            HAPService service = new HAPService("41", 0x08, ReferenceList);
            accessory.Services.Add(service);

            return accessory;
        }
    }
}
