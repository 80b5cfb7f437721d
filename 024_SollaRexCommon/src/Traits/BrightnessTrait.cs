/*
 * Exposes one integer reference as the Brightness trait of the smart-home service. The trait is
 * declared and its brightness state reported only while the reference is bound, and a
 * BrightnessAbsolute command writes the requested level straight to the reference. OnStart and
 * OnStop pair up to attach and detach the change handler.
 */
using SollaRex.Common.Data;
using SollaRex.Common.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SollaRex.Common.Traits
{
    /// <summary>
    /// Control the brightness level of a device.
    /// Name: Brightness
    /// Command: BrightnessAbsolute
    /// Attributes:
    /// States: brightness: The current state of the brightness level of a device, between 0 and 100 inclusively
    /// </summary>
    [Serializable]
    public class BrightnessTrait : TraitBase
    {
        /// <summary>
        /// 
        /// </summary>
        public BrightnessTrait()
        {
            // Starts unbound, so IsSet is false and the trait stays hidden until a source is
            // assigned.
            BrightnessReference = new References.GoogleValueInteger();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="info"></param>
        /// <param name="contex"></param>
        public BrightnessTrait(SerializationInfo info, StreamingContext contex)
            : base(info, contex)
        {
        }

        /// <summary>
        /// 
        /// </summary>
        [BOSCommon.Object.Attributes.SettingInfo(DisplayName = "Brightness", Description = "Control the brightness level of a device.", ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib; System.Double, System.Private.CoreLib")]
        public References.GoogleValueInteger BrightnessReference { get; set; }

        /// <summary>
        /// 
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            // Routes changes of the bound value to the inherited PropertyChanged handler.
            BrightnessReference.PropertyChanged += PropertyChanged;
        }

        /// <summary>
        /// 
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();
            // Removes the handler added in OnStart; a second OnStart without this call would
            // attach it twice.
            BrightnessReference.PropertyChanged -= PropertyChanged;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="device"></param>
        public override void GetAttributes(GoogleDevice device)
        {
            if (!IsSet())
            {
                return;
            }

            // No attributes are added; the trait name alone declares support.
            device.Traits.Add("action.devices.traits.Brightness");
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="jStates"></param>
        public override void GetStates(Newtonsoft.Json.Linq.JObject jStates)
        {
            if (!IsSet())
            {
                return;
            }
            // The current value is cast to int before being reported; the class summary gives 0 to
            // 100 as the range, and no clamping happens here.
            AddState(jStates, "brightness", (int)BrightnessReference.GetValue());
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public override bool IsSet()
        {
            // Binding the reference is the only requirement.
            if (BrightnessReference.Empty)
                return false;
            return true;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="command"></param>
        /// <param name="jStates"></param>
        /// <returns></returns>
        protected override ExecuteStateEnum FulfillCommand(RequestExecution command, Newtonsoft.Json.Linq.JObject jStates)
        {
            if (command.Command == "action.devices.commands.BrightnessAbsolute")
            {
                int iVal = command.Params["brightness"].ToObject<int>();
                // The requested number is passed on unchanged and the reference's own result
                // becomes the command result, so a failed write is reported back.
                return BrightnessReference.SetReferenceValue(iVal);
            }
            // Commands other than BrightnessAbsolute fall through as success without touching the
            // reference.
            return ExecuteStateEnum.SUCCESS;
        }

        /// <summary>
        /// 
        /// </summary>
        protected override List<string> SupportedCommands
        {
            get
            {
                return new List<string>
                {
                    "action.devices.commands.BrightnessAbsolute",
                };
            }
        }

    }
}
