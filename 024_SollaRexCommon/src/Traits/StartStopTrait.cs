/*
 * Links a start/stop flag, and optionally a pause flag, to the smart-home StartStop trait. OnStart
 * attaches the shared PropertyChanged handler to both references and OnStop detaches it, so the
 * two calls go in pairs. GetAttributes and GetStates add nothing until a start reference is
 * linked. FulfillCommand writes incoming start or pause values straight to the linked references.
 */
using BOSCommon.Object.Attributes;
using BOSCommon.Object.Interfaces;
using BOSCommon.References;
using SollaRex.Common.Data;
using SollaRex.Common.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SollaRex.Common.Traits
{
    [System.Serializable]
    public class StartStopTrait : TraitBase, IConfigurable, ISerializable
    {
        /// <summary>
        /// Both references start unlinked and pausing is off, so IsSet stays false until a start
        /// reference is configured.
        /// </summary>
        public StartStopTrait() : base()
        {
            StartReference = new References.GoogleValueBoolean();
            Pausable = false;
            PauseReference = new References.GoogleValueBoolean();
        }
        public StartStopTrait(SerializationInfo info, StreamingContext contex) : base(info, contex) { }

        #region SETTINGS
        [SettingInfo(DisplayName = "Start/Stop",
            Description = "Starting and stopping a device serves a similar function to turning it on and off. " +
            "Devices that inherit this trait function differently when turned on and when started. Certain washing machines, for instance, are able to be turned on and have their settings modified before actually starting operation.",
            ObjectReferenceTypeFilter = "System.Boolean, System.Private.CoreLib")]
        public References.GoogleValueBoolean StartReference { get; set; }

        [SettingInfo(DisplayName = "Pausable", Description = "Boolean indicating whether the device can be paused during operation.")]
        public bool Pausable { get; set; }

        /// <summary>
        /// The filter properties tie this setting to Pausable being true.
        /// </summary>
        [SettingInfo(DisplayName = "Pause/Unpause", Description = "Unlike devices that simply have an on and off state, some devices that can start and stop are also able to pause while performing an operation." +
            " Devices that can pause will cease operation, but upon resume will continue in the same state as when they were paused.",
            FilterPropertyName = nameof(Pausable), FilterPropertyValue = true, ObjectReferenceTypeFilter = "System.Boolean, System.Private.CoreLib")]
        public References.GoogleValueBoolean PauseReference { get; set; }
        #endregion SETTINGS

        protected override void OnStart()
        {
            base.OnStart();
            // Both handlers are attached even when the pause reference is unlinked, and OnStop
            // detaches the same pair.
            StartReference.PropertyChanged += PropertyChanged;
            PauseReference.PropertyChanged += PropertyChanged;
        }

        protected override void OnStop()
        {
            base.OnStop();
            StartReference.PropertyChanged -= PropertyChanged;
            PauseReference.PropertyChanged -= PropertyChanged;
        }

        public override void GetAttributes(GoogleDevice device)
        {
            if (!IsSet())
                return;

            device.Traits.Add("action.devices.traits.StartStop");
            // Pausable is sent as configured, whether or not a pause reference is linked.
            device.Attributes.Add("pausable", JToken.FromObject(Pausable));
        }
        public override void GetStates(JObject jStates)
        {
            if (!IsSet())
                return;

            // The linked value is cast straight to bool, and the setting's type filter limits the
            // source to System.Boolean.
            AddState(jStates, "isRunning", JToken.FromObject((bool)StartReference.GetValue()));

            // isPaused is reported only when a pause value is linked, so a device without one
            // sends isRunning alone.
            if (!PauseReference.Empty)
                AddState(jStates, "isPaused", JToken.FromObject((bool)PauseReference.GetValue()));
        }

        public override bool IsSet()
        {
            return !(StartReference.Empty);
        }

        protected override ExecuteStateEnum FulfillCommand(RequestExecution command, JObject jStates)
        {
            if (command.Command == "action.devices.commands.StartStop")
            {
                // The start value is written as received, without comparing it to the current
                // state.
                bool start = command.Params["start"].ToObject<bool>();
                StartReference.SetReferenceValue(start);
            }
            else if (command.Command == "action.devices.commands.PauseUnpause")
            {
                bool pause = command.Params["pause"].ToObject<bool>();
                // A pause request with no linked pause value returns ERROR instead of being
                // ignored.
                if (PauseReference.Empty)
                    return ExecuteStateEnum.ERROR;

                PauseReference.SetReferenceValue(pause);
            }
            // Commands that match neither branch also end here with SUCCESS.
            return ExecuteStateEnum.SUCCESS;
        }

        protected override List<string> SupportedCommands => new List<string>()
        {
            "action.devices.commands.StartStop",
            "action.devices.commands.PauseUnpause"
        };
    }
}
