/*
 * Publishes a fan as a HAP accessory node whose seven characteristic references are edited as node
 * settings. OnCreate builds each reference and gives it an Iid. OnStart appends the references to
 * the ReferenceList inherited from HAPDevice. GetAccessoryData later wraps that same list in one
 * HAPService and adds it to the accessory the base class builds. The references must therefore
 * exist before OnStart runs, and the order of the Add calls is the order the service receives.
 * Only Active gates publication; the six optional references are in the list whether set or not.
 */
using BOSCommon.Node.Attributes;
using ZalraNor.Devices.Base;
using ZalraNor.HAP.Service;
using ZalraNor.References;
using System;
using System.Runtime.Serialization;

namespace ZalraNor.Devices
{
    /// <summary>
    /// Serializable, with a SerializationInfo constructor below. NodeInfo names the two parent node
    /// types under which a Fan may be placed.
    /// </summary>
    [Serializable]
    [NodeInfo(DisplayName = "Fan", Icon = "Fan.svg", Parents = "ZalraNor.Endpoints, ZalraNor; ZalraNor.EndpointsFolder, ZalraNor")]
    public class Fan : HAPDevice
    {
        public Fan()
        {
        }

        /// <summary>
        /// Forwards deserialization to HAPDevice; this class reads nothing from info itself.
        /// </summary>
        public Fan(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        /// <summary>
        /// This is the one characteristic GetAccessoryData insists on: it returns null until IsSet
        /// is true here.
        /// </summary>
        [NodeSetting(DisplayName = "Active", Category = "\tRequired",
            Description = "The Active characteristic indicates whether the service is currently active. Minimum value is 0, maximum value is 1. Meaning of values:" +
            "\r\n0 - Inactive" +
            "\r\n1 - Active")]
        public Active ActiveReference { get; set; }

        /// <summary>
        /// Optional, like every setting below it; leaving it unset never blocks the accessory.
        /// </summary>
        [NodeSetting(DisplayName = "Current Fan State", Category = "Optional",
            Description = "The current state of the fan. Minimum value is 0, maximum value is 2. Meaning of values:" +
            "\r\n0 - Inactive" +
            "\r\n1 - Idle" +
            "\r\n2 - Blowing Air")]
        public CurrentFanState CurrentFanStateReference { get; set; }

        [NodeSetting(DisplayName = "Target Fan State", Category = "Optional",
            Description = "The target state of the fan. Minimum value is 0, maximum value is 1. Meaning of values:" +
            "\r\n0 - Manual" +
            "\r\n1 - Auto")]
        public TargetFanState TargetFanStateReference { get; set; }

        [NodeSetting(DisplayName = "Rotation Direction", Category = "Optional",
            Description = "The direction of rotation of a fan. Minimum value is 0, maximum value is 1. Meaning of values:" +
            "\r\n0 - Clockwise" +
            "\r\n1 - Counter-clockwise")]
        public RotationDirection RotationDirectionReference { get; set; }

        [NodeSetting(DisplayName = "Rotation Speed", Category = "Optional", Description = "This characteristic describes the rotation speed of a fan. Minimum value is 0, maximum value is 100.")]
        public RotationSpeed RotationSpeedReference { get; set; }

        [NodeSetting(DisplayName = "Swing Mode", Category = "Optional",
            Description = "This characteristic describes if swing mode is enabled. Minimum value is 0, maximum value is 1. Meaning of values:" +
            "\r\n0 - Swing Disabled" +
            "\r\n1 - Swing Enabled\r\n")]
        public SwingMode SwingModeReference { get; set; }

        [NodeSetting(DisplayName = "Lock Physical Controls", Category = "Optional",
            Description = "This characteristic describes a way to lock a set of physical controls on an accessory (eg. child lock). Minimum value is 0, maximum value is 1. Meaning of values:" +
            "\r\n0 - Control Lock Disabled" +
            "\r\n1 - Control Lock Enabled\r\n")]
        public LockPhysicalControls LockPhysicalControlsReference { get; set; }

        #region Nodes Methods

        /// <summary>
        /// base.OnCreate runs first, then every reference property is replaced with a fresh
        /// instance, so anything assigned earlier is dropped.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();

            ActiveReference = new Active();
            CurrentFanStateReference = new CurrentFanState();
            TargetFanStateReference = new TargetFanState();
            RotationDirectionReference = new RotationDirection();
            RotationSpeedReference = new RotationSpeed();
            SwingModeReference = new SwingMode();
            LockPhysicalControlsReference = new LockPhysicalControls();

            // Iids are consecutive from 9 to 15 in declaration order, with no two alike; a
            // characteristic added here would follow at 16.
            ActiveReference.Iid = 9;
            CurrentFanStateReference.Iid = 10;
            TargetFanStateReference.Iid = 11;
            RotationDirectionReference.Iid = 12;
            RotationSpeedReference.Iid = 13;
            SwingModeReference.Iid = 14;
            LockPhysicalControlsReference.Iid = 15;
        }

        /// <summary>
        /// After base.OnStart, each reference is appended to the base-owned list; a property still
        /// null at this point would be appended as null, which is why OnCreate must have run first.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();

            ReferenceList.Add(ActiveReference);
            ReferenceList.Add(CurrentFanStateReference);
            ReferenceList.Add(TargetFanStateReference);
            ReferenceList.Add(RotationDirectionReference);
            ReferenceList.Add(RotationSpeedReference);
            ReferenceList.Add(SwingModeReference);
            ReferenceList.Add(LockPhysicalControlsReference);
        }

        #endregion

        /// <summary>
        /// Yields null, so nothing is published, when Active is unset or the base returns no
        /// accessory; otherwise the accessory gains exactly one service.
        /// </summary>
        public override HAP.Accessory GetAccessoryData()
        {
            // Tested before calling the base, so an incomplete device does no base work at all.
            if (ActiveReference.IsSet() == false)
            {
                return null;
            }

            HAP.Accessory accessory = base.GetAccessoryData();

            // A null from the base class is passed straight on rather than building a service with
            // nowhere to go.
            if (accessory == null)
            {
                return null;
            }

            // The service type code and 0x08 are passed as given, together with the ReferenceList
            // filled in OnStart, optional entries included.
            HAPService service = new HAPService("B7", 0x08, ReferenceList);
            accessory.Services.Add(service);

            return accessory;
        }
    }
}
