/*
 * Exposes a window covering as a HAP device node: the same position handling as the Window device,
 * plus optional horizontal and vertical slat tilt characteristics. OnCreate creates nine
 * references, numbers them and clears the invert flag. OnStart appends them to ReferenceList and,
 * if the flag is true, marks target and current position for inversion. GetAccessoryData then
 * wraps the list in one service. Only target position, current position and position state decide
 * whether accessory data is produced, and they are used without null checks, so OnCreate must run
 * first.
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
    [NodeInfo(DisplayName = "Window Covering", Icon = "WindowCovering.svg", Parents = "ZalraNor.Endpoints, ZalraNor; ZalraNor.EndpointsFolder, ZalraNor")]
    public class WindowCovering : HAPDevice
    {
        public WindowCovering()
        {

        }

        /// <summary>
        /// Deserialization constructor: restoring is left to HAPDevice, and nothing here recreates
        /// the references or resets the invert flag.
        /// </summary>
        public WindowCovering(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {

        }

        /// <summary>
        /// Target Position is declared before Current Position here, and OnCreate and OnStart keep
        /// that order, so target gets Iid 9 and current gets Iid 10.
        /// </summary>
        [NodeSetting(DisplayName = "Target Position", Category = "\tRequired", Description = "This characteristic describes the target position. A value of 0 indicates that a window is fully closed while a value of 100 indicates a fully open position. Minimum value is 0, maximum value is 100.")]
        public TargetPosition TargetPositionReference { get; set; }
        [NodeSetting(DisplayName = "Current Position", Category = "\tRequired", Description = "This characteristic describes the current position. A value of 0 indicates that a window is fully closed while a value of 100 indicates a fully open position. Minimum value is 0, maximum value is 100.")]
        public CurrentPosition CurrentPositionReference { get; set; }
        /// <summary>
        /// Read only in OnStart, so changing it takes effect on the next start; it affects target
        /// and current position only, not the tilt angles.
        /// </summary>
        [NodeSetting(DisplayName = "Invert Current And Target Position", Category = "\tRequired", Description = "A value is reverted by formula MaxValue - CurrentValue.")]
        public bool InvertCurrentAndTargetPosition { get; set; }
        [NodeSetting(DisplayName = "Position State", Category = "\tRequired", Description = "This characteristic describes the state of the covering position. Minimum value is 0, maximum value is 2. Meaning of values:\r\n0 - Going to the minimum value\r\n1 - Going to the maximum value\r\n2 - Stopped")]
        public PositionState PositionStateReference { get; set; }

        [NodeSetting(DisplayName = "Hold Position", Category = "Optional", Description = "This characteristic causes the covering to stop at its current position. A value of true must hold the state of the accessory. For e.g, the window must stop moving when this characteristic is written a value of true. A value false should be ignored. A write to 'Target Position' must release the hold.")]
        public HoldPosition HoldPositionReference { get; set; }
        /// <summary>
        /// The four tilt references are Optional; none of them is checked in GetAccessoryData or
        /// touched by the invert flag, so they reach the service in whatever state they hold.
        /// </summary>
        [NodeSetting(DisplayName = "Current Horizontal Tilt Angle", Category = "Optional", Description = "This characteristic describes the current angle of horizontal slats. A value of 0 indicates that the slats are rotated to a fully open position. A value of -90 indicates that the slats are rotated all the way in a direction where the user-facing edge is higher than the window-facing edge. Minimum value is -90, maximum value is 90.")]
        public CurrentHorizontalTiltAngle CurrentHorizontalTiltAngleReference { get; set; }
        [NodeSetting(DisplayName = "Target Horizontal Tilt Angle", Category = "Optional", Description = "This characteristic describes the target angle of horizontal slats. Minimum value is -90, maximum value is 90.")]
        public TargetHorizontalTiltAngle TargetHorizontalTiltAngleReference { get; set; }
        [NodeSetting(DisplayName = "Current Vertical Tilt Angle", Category = "Optional", Description = "This characteristic describes the current angle of vertical slats. value of 0 indicates that the slats are rotated to be fully open. A value of -90 indicates that the slats are rotated all the way in a direction where the user-facing edge is to the left of the window-facing edge. Minimum value is -90, maximum value is 90.")]
        public CurrentVerticalTiltAngle CurrentVerticalTiltAngle { get; set; }
        [NodeSetting(DisplayName = "Target Vertical Tilt Angle", Category = "Optional", Description = "This characteristic describes the target angle of vertical slats. Minimum value is -90, maximum value is 90.")]
        public TargetVerticalTiltAngle TargetVerticalTiltAngleReference { get; set; }
        [NodeSetting(DisplayName = "Obstruction Detected", Category = "Optional", Description = "This characteristic describes the current state of an obstruction sensor, such as one that is used in a garage door. If the state is true then there is an obstruction detected.")]
        public ObstructionDetected ObstructionDetectedReference { get; set; }

        protected override void OnCreate()
        {
            base.OnCreate();
            TargetPositionReference = new TargetPosition();
            CurrentPositionReference = new CurrentPosition();
            PositionStateReference = new PositionState();
            HoldPositionReference = new HoldPosition();
            CurrentHorizontalTiltAngleReference = new CurrentHorizontalTiltAngle();
            TargetHorizontalTiltAngleReference = new TargetHorizontalTiltAngle();
            CurrentVerticalTiltAngle = new CurrentVerticalTiltAngle();
            TargetVerticalTiltAngleReference = new TargetVerticalTiltAngle();
            ObstructionDetectedReference = new ObstructionDetected();

            // Iids 9 to 17 follow declaration order; a further characteristic would take 18 to
            // keep them distinct within this device.
            TargetPositionReference.Iid = 9;
            CurrentPositionReference.Iid = 10;
            PositionStateReference.Iid = 11;
            HoldPositionReference.Iid = 12;
            CurrentHorizontalTiltAngleReference.Iid = 13;
            TargetHorizontalTiltAngleReference.Iid = 14;
            CurrentVerticalTiltAngle.Iid = 15;
            TargetVerticalTiltAngleReference.Iid = 16;
            ObstructionDetectedReference.Iid = 17;
            InvertCurrentAndTargetPosition = false;
        }

        protected override void OnStart()
        {
            // All nine references are appended after the base start-up, set or not, and this
            // append order is the order HAPService receives them in.
            base.OnStart();
            ReferenceList.Add(TargetPositionReference);
            ReferenceList.Add(CurrentPositionReference);
            ReferenceList.Add(PositionStateReference);
            ReferenceList.Add(HoldPositionReference);
            ReferenceList.Add(CurrentHorizontalTiltAngleReference);
            ReferenceList.Add(TargetHorizontalTiltAngleReference);
            ReferenceList.Add(CurrentVerticalTiltAngle);
            ReferenceList.Add(TargetVerticalTiltAngleReference);
            ReferenceList.Add(ObstructionDetectedReference);

            // InvertValue is written only when the flag is true; a false flag leaves each
            // reference's existing InvertValue as it is.
            if (InvertCurrentAndTargetPosition)
            {
                TargetPositionReference.InvertValue = true;
                CurrentPositionReference.InvertValue = true;
            }
        }

        public override HAP.Accessory GetAccessoryData()
        {
            // Returns null unless target position, current position and position state all report
            // IsSet; for example, a covering with only its tilt angles set yields no accessory.
            if (!TargetPositionReference.IsSet() || !CurrentPositionReference.IsSet() || !PositionStateReference.IsSet())
            {
                return null;
            }

            // A null from the base is passed on, so no service is added in that case.
            HAP.Accessory accessory = base.GetAccessoryData();

            if (accessory == null)
                return null;

            // The one service holds the full ReferenceList, including the optional tilt and
            // obstruction references.
            HAPService service = new HAPService("8C", 0x8, ReferenceList);
            accessory.Services.Add(service);

            return accessory;
        }
    }
}
