/*
 * Exposes an irrigation system as a HAP device node with three required and two optional
 * characteristic references. OnCreate creates the five references and gives them Iids 9 to 13.
 * OnStart, which needs those instances, appends them to the inherited ReferenceList.
 * GetAccessoryData builds the accessory only when all three required references are set and the
 * base class supplies an accessory. It then adds one service that carries the whole ReferenceList.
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
    /// A HAP device that represents a Irrigation System.
    /// </summary>
    /// <remarks>
    /// This class is intended to define an Irrigation System following the HAP standard.
    /// </remarks>
    [Serializable]
    [NodeInfo(DisplayName = "Irrigation System", Icon = "IrrigationSystem.svg", Parents = "ZalraNor.Endpoints, ZalraNor; ZalraNor.EndpointsFolder, ZalraNor")]
    public class IrrigationSystem : HAPDevice
    {
        /// <summary>
        /// Constructs an instance of the IrrigationSystem class.
        /// </summary>
        public IrrigationSystem()
        {

        }

        /// <summary>
        /// Constructs an instance of the IrrigationSystem class with serialization and streaming context.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="ctxt">The streaming context.</param>
        public IrrigationSystem(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt) : base(info, ctxt)
        {}

        /// <summary>
        /// Active, Program Mode and In Use are the "\tRequired" references. Exactly these three are
        /// tested together with IsSet in GetAccessoryData.
        /// </summary>
        [NodeSetting(DisplayName = "Active", Category = "\tRequired", Description = "The Active characteristic indicates whether the service is currently active. Minimum value is 0, maximum value is 1. Meaning of values:\r\n0 - Inactive\r\n1 - Active")]
        public Active ActiveReference { get; set; }

        [NodeSetting(DisplayName = "Program Mode", Category = "\tRequired", Description = "This characteristic describes if there are programs scheduled on the accessory. If there are Programs scheduled on the accessory and the accessory is used for manual operation, the value of this characteristic must be Program Scheduled, currently overridden to manual mode. Minimum value is 0, maximum value is 2. Meaning of values:\r\n0 - No Programs Scheduled\r\n1 - Program Scheduled\r\n2 - Program Scheduled, currently overriden to manual mode")]
        public ProgramMode ProgramModeReference { get; set; }

        /// <summary>
        /// The rule in this description, that the service must be Active before In Use is set, is
        /// not checked by this class. GetAccessoryData tests only whether each required reference
        /// is set, not how their values relate.
        /// </summary>
        [NodeSetting(DisplayName = "In Use", Category = "\tRequired", Description = "This characteristic describes if the service is in use. The service must be Active before the value of this characteristic can be set to in use. Minimum value is 0, maximum value is 1. Meaning of values:\r\n0 - Not in use\r\n1 - In use\r\n")]
        public InUse InUseReference { get; set; }

        /// <summary>
        /// Remaining Duration and Status Fault are optional. They get no IsSet test, so an unset
        /// optional reference never stops the accessory from being built.
        /// </summary>
        [NodeSetting(DisplayName = "RemainingDuration", Category = "Optional", Description = "This characteristic describes the remaining duration on the accessory. Minimum value is 0, maximum value is 3600.")]
        public RemainingDuration RemainingDurationReference { get; set; }

        [NodeSetting(DisplayName = "Status Fault", Category = "Optional", Description = "This characteristic describes an accessory which has a fault. A non-zero value indicates that the accessory has experienced a fault that may be interfering with its intended functionality. A value of 0 indicates that there is no fault.\r\n0 - No Fault\r\n1 - General Fault")]
        public StatusFault StatusFaultReference { get; set; }

        /// <summary>
        /// Runs base.OnCreate before anything else, then overwrites all five properties with new
        /// instances, discarding any earlier values.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();

            ActiveReference = new();
            ProgramModeReference = new();
            InUseReference = new();
            RemainingDurationReference = new();
            StatusFaultReference = new();

            // The Iids follow property order from 9 for Active to 13 for Status Fault, one
            // distinct value per reference.
            ActiveReference.Iid = 9;
            ProgramModeReference.Iid = 10;
            InUseReference.Iid = 11;
            RemainingDurationReference.Iid = 12;
            StatusFaultReference.Iid = 13;
        }

        /// <summary>
        /// Appends the current property values after base.OnStart. The references must already
        /// exist, as OnCreate ensures, or null entries would be added.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();

            // ReferenceList receives the references in this order: Active, Program Mode, In Use,
            // Remaining Duration, Status Fault. The service built later takes the list as it
            // stands.
            ReferenceList.Add(ActiveReference);
            ReferenceList.Add(ProgramModeReference);
            ReferenceList.Add(InUseReference);
            ReferenceList.Add(RemainingDurationReference);
            ReferenceList.Add(StatusFaultReference);
        }

        public override ZalraNor.HAP.Accessory GetAccessoryData()
        {
            // Returns null as soon as any required reference is unset. For example, with Active
            // and Program Mode set but In Use unset, the third test fails and nothing is built.
            // All three must pass before base.GetAccessoryData is called.
            if (!ActiveReference.IsSet() || !ProgramModeReference.IsSet() || !InUseReference.IsSet()) return null;

            // Get base accessory.
            var acc = base.GetAccessoryData();
            // A missing base accessory also ends the method with null, so the service is only ever
            // added to an accessory that exists.
            if (acc is null) return null;

            // Create service.
            var cs = new HAPService("CF", 8, ReferenceList);

            // Add service to the accessory.
            acc.Services.Add(cs);

            // Return the accessory.
            return acc;
        }
    }
}
