using BOSCommon.Node.Attributes;
using ZalraNor.Devices.Base;
using ZalraNor.HAP;
using ZalraNor.HAP.Service;
using ZalraNor.References;
using ZalraNor.References.Base;

namespace ZalraNor.Devices
{
    /// <summary>
    /// A HAP device that represents a lock mechanism.
    /// </summary>
    /// <remarks>
    /// This class is intended to define a lock mechanism following the HAP standard.
    /// </remarks>
    [Serializable]
    [NodeInfo(DisplayName = "Lock Mechanism", Icon = "LockMechanism.svg", Parents = "ZalraNor.Endpoints, ZalraNor; ZalraNor.EndpointsFolder, ZalraNor")]
    public class LockMechanism : HAPDevice
    {
        /// <summary>
        /// Constructs an instance of the LockMechanism class.
        /// </summary>
        public LockMechanism()
        {

        }

        /// <summary>
        /// Constructs an instance of the LockMechanism class with serialization and streaming context.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="ctxt">The streaming context.</param>
        public LockMechanism(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt) : base(info, ctxt)
        {}

        /// <summary>
        /// Both lock data points are required; the accessory is withheld until the current and
        /// target state are both set.
        /// </summary>
        [NodeSetting(DisplayName = "Lock Current State", Category = "\tRequired", Description = "The current state of the physical security mechanism. Minimum value is 0, maximum value is 3. Meaning of values:\r\n0 - Unsecured\r\n1 - Secured\r\n2 - Jammed\r\n3 - Unknown")]
        public LockCurrentState LockCurrentStateReference { get; set; }

        [NodeSetting(DisplayName = "Lock Target State", Category = "\tRequired", Description = "The target state of the physical security mechanism. Minimum value is 0, maximum value is 1. Meaning of values:\r\n0 - Unsecured\r\n1 - Secured")]
        public LockTargetState LockTargetStateReference { get; set; }

        /// <summary>
        /// Creates the two data points with fixed instance ids 9 and 10. Controllers address
        /// current and target state by these ids, so they must not be swapped.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();

            LockCurrentStateReference = new();
            LockTargetStateReference = new();

            LockCurrentStateReference.Iid = 9;
            LockTargetStateReference.Iid = 10;
        }

        /// <summary>
        /// Registers both data points in id order; the service takes the whole list.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();

            ReferenceList.Add(LockCurrentStateReference);
            ReferenceList.Add(LockTargetStateReference);
        }

        /// <summary>
        /// Returns null unless both lock states are set and the base accessory exists; callers read
        /// null as not ready.
        /// </summary>
        public override ZalraNor.HAP.Accessory GetAccessoryData()
        {
            // Either state being unset is enough to skip the lock entirely.
            if (!LockCurrentStateReference.IsSet() || !LockTargetStateReference.IsSet()) return null;

            // Get base accessory.
            var acc = base.GetAccessoryData();
            if (acc is null) return null;

            // Create service.
            var cs = new HAPService("45", 8, ReferenceList);

            // Add service to the accessory.
            acc.Services.Add(cs);

            // Return the accessory.
            return acc;
        }
    }
}
