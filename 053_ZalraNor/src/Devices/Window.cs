/*
 * Exposes a window as a HAP device node whose position characteristics can optionally be inverted.
 * OnCreate creates five references with Iids and clears the invert flag. OnStart registers them in
 * ReferenceList and applies the flag. GetAccessoryData then builds one service from that list when
 * the three required position references are set. The invert flag is a plain bool setting, not a
 * characteristic, so it has no Iid and is never added to the list.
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
    [NodeInfo(DisplayName = "Window", Icon = "Window.svg", Parents = "ZalraNor.Endpoints, ZalraNor; ZalraNor.EndpointsFolder, ZalraNor")]
    public class Window : HAPDevice
    {
        public Window()
        {

        }

        public Window(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {

        }

        [NodeSetting(DisplayName = "Current Position", Category = "\tRequired", Description = "This characteristic describes the current position. A value of 0 indicates that a window is fully closed while a value of 100 indicates a fully open position. Minimum value is 0, maximum value is 100.")]
        public CurrentPosition CurrentPositionReference { get; set; }
        [NodeSetting(DisplayName = "Target Position", Category = "\tRequired", Description = "This characteristic describes the target position. A value of 0 indicates that a window is fully closed while a value of 100 indicates a fully open position. Minimum value is 0, maximum value is 100.")]
        public TargetPosition TargetPositionReference { get; set; }
        /// <summary>
        /// Read only in OnStart, so a change takes effect on the next start. When true, it marks
        /// just the current and target position for inversion, leaving Position State and the
        /// optional references as they are.
        /// </summary>
        [NodeSetting(DisplayName = "Invert Current And Target Position", Category = "\tRequired", Description = "A value is reverted by formula MaxValue - CurrentValue.")]
        public bool InvertCurrentAndTargetPosition { get; set; }
        [NodeSetting(DisplayName = "Position State", Category = "\tRequired", Description = "This characteristic describes the state of the window position. Minimum value is 0, maximum value is 2. Meaning of values:\r\n0 - Going to the minimum value\r\n1 - Going to the maximum value\r\n2 - Stopped")]
        public PositionState PositionStateReference { get; set; }

        [NodeSetting(DisplayName = "Hold Position", Category = "Optional", Description = "This characteristic causes the window to stop at its current position. A value of true must hold the state of the accessory. For e.g, the window must stop moving when this characteristic is written a value of true. A value false should be ignored. A write to 'Target Position' must release the hold.")]
        public HoldPosition HoldPositionReference { get; set; }
        [NodeSetting(DisplayName = "Obstruction Detected", Category = "Optional", Description = "This characteristic describes the current state of an obstruction sensor, such as one that is used in a garage door. If the state is true then there is an obstruction detected.")]
        public ObstructionDetected ObstructionDetectedReference { get; set; }

        protected override void OnCreate()
        {
            base.OnCreate();
            CurrentPositionReference = new CurrentPosition();
            TargetPositionReference = new TargetPosition();
            PositionStateReference = new PositionState();
            HoldPositionReference = new HoldPosition();
            ObstructionDetectedReference = new ObstructionDetected();

            // Iids 9 to 13 follow declaration order, and the invert flag is reset to false here,
            // so a newly created window starts uninverted.
            CurrentPositionReference.Iid = 9;
            TargetPositionReference.Iid = 10;
            PositionStateReference.Iid = 11;
            HoldPositionReference.Iid = 12;
            ObstructionDetectedReference.Iid = 13;
            InvertCurrentAndTargetPosition = false;
        }

        protected override void OnStart()
        {
            base.OnStart();
            ReferenceList.Add(CurrentPositionReference);
            ReferenceList.Add(TargetPositionReference);
            ReferenceList.Add(PositionStateReference);
            ReferenceList.Add(HoldPositionReference);
            ReferenceList.Add(ObstructionDetectedReference);

            // Only the true case writes InvertValue; when the flag is false, the existing
            // InvertValue on each reference is left unchanged rather than cleared.
            if (InvertCurrentAndTargetPosition)
            {
                TargetPositionReference.InvertValue = true;
                CurrentPositionReference.InvertValue = true;
            }
        }

        public override HAP.Accessory GetAccessoryData()
        {
            // Null comes back unless current position, target position and position state are all
            // set; neither the invert flag nor the optional references are checked.
            if (!CurrentPositionReference.IsSet() || !TargetPositionReference.IsSet() || !PositionStateReference.IsSet())
            {
                return null;
            }

            HAP.Accessory accessory = base.GetAccessoryData();

            if (accessory == null)
                return null;

            // Hold Position and Obstruction Detected travel in the same service as the required
            // references, because the whole ReferenceList is passed.
            HAPService service = new HAPService("8B", 0x8, ReferenceList);
            accessory.Services.Add(service);

            return accessory;
        }
    }
}
