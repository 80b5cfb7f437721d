/*
 * Exposes one boolean reference as the Dock trait: isDocked is reported from it, and a Dock
 * command writes true to the same reference. The trait is declared only while the reference is
 * bound, and OnStart and OnStop attach and detach its change handler in pairs.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SollaRex.Common.Data;
using SollaRex.Common.Enums;

namespace SollaRex.Common.Traits
{
    /// <summary>
    /// This trait is designed for self-mobile devices that can be commanded to return for charging. By and large, these are currently robotic vacuum cleaners, but this would also apply to some drones, delivery robots, and other future devices.
    /// GoogleHome Name: Dock
    /// Command: Dock
    /// Attributes:
    /// State: isDocked: true if the device is currently docked
    /// </summary>
    [Serializable]
    public class DockTrait : TraitBase
    {
        /// <summary>
        /// 
        /// </summary>
        public DockTrait()
        {
            // Starts unbound, which keeps the trait hidden until a source is assigned.
            DockReference = new References.GoogleValueBoolean();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="info"></param>
        /// <param name="contex"></param>
        public DockTrait(SerializationInfo info, StreamingContext contex)
            : base(info, contex)
        {
        }

        /// <summary>
        /// This trait is designed for self-mobile devices that can be commanded to return for charging. By and large, these are currently robotic vacuum cleaners, but this would also apply to some drones, delivery robots, and other future devices.
        /// </summary>
        [BOSCommon.Object.Attributes.SettingInfo(DisplayName = "Dock", Description = "This trait is designed for self-mobile devices that can be commanded to return for charging. By and large, these are currently robotic vacuum cleaners, but this would also apply to some drones, delivery robots, and other future devices.", ObjectReferenceTypeFilter = "System.Boolean, System.Private.CoreLib")]
        public References.GoogleValueBoolean DockReference { get; set; }

        /// <summary>
        /// 
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            // Routes changes of the docking flag to the inherited PropertyChanged handler.
            DockReference.PropertyChanged += PropertyChanged;
        }

        /// <summary>
        /// 
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();
            // Removes the handler added in OnStart; a second OnStart without this call would
            // attach it twice.
            DockReference.PropertyChanged -= PropertyChanged;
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
            device.Traits.Add("action.devices.traits.Dock");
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
            // The bound value is cast to bool, so its source must yield a boolean, which the
            // property's type filter limits it to.
            AddState(jStates, "isDocked", (bool)DockReference.GetValue());
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public override bool IsSet()
        {
            // Binding the reference is the only requirement.
            if (DockReference.Empty)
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
            if (command.Command == "action.devices.commands.Dock")
            {
                // The same reference serves as state and command target: writing true requests
                // docking, and the write's result becomes the command result; no command here
                // writes false.
                return DockReference.SetReferenceValue(true);
            }
            // Any other command returns success without a write.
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
                    "action.devices.commands.Dock",
                };
            }
        }

    }
}
