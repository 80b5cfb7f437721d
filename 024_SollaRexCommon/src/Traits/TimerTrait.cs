/*
 * Drives a device timer for the smart-home Timer trait. It uses one linked integer holding the
 * seconds left and four linked functions for start, pause, resume and cancel. The trait counts as
 * set only when all five are linked. Commands update the seconds value where needed and then run
 * the matching function on a new thread, so the command returns without waiting for the function.
 * A pause also adds timerPaused to the returned state.
 */
using BOSCommon.Object.Attributes;
using BOSCommon.Object.Interfaces;
using BOSCommon.References;
using SollaRex.Common.Data;
using SollaRex.Common.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Threading;

namespace SollaRex.Common.Traits
{
    [System.Serializable]
    public class TimerTrait : TraitBase, IConfigurable, ISerializable
    {
        /// <summary>
        /// The default limit of 7200 seconds is two hours. All references start unlinked.
        /// </summary>
        public TimerTrait() : base()
        {
            TimerValueReference = new References.GoogleValueInteger();
            MaxTimerLimitSec = 7200;
            StartTimerFunctionReference = new FunctionReference();
            PauseTimerFunctionReference = new FunctionReference();
            ResumeTimerFunctionReference = new FunctionReference();
            CancelTimerFunctionReference = new FunctionReference();
        }
        public TimerTrait(SerializationInfo info, StreamingContext contex) : base(info, contex) { }

        #region SETTINGS
        [SettingInfo(DisplayName = "Timer Value in Seconds", ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib;")]
        public References.GoogleValueInteger TimerValueReference { get; set; }

        [SettingInfo(DisplayName = "Max Timer Limit in Seconds", Description = "Indicates the longest timer setting in seconds available on the device.")]
        public int MaxTimerLimitSec { get; set; }

        [SettingInfo(DisplayName = "Start Timer", Category = "Functions")]
        public FunctionReference StartTimerFunctionReference { get; set; }

        [SettingInfo(DisplayName = "Pause Timer", Category = "Functions")]
        public FunctionReference PauseTimerFunctionReference { get; set; }

        [SettingInfo(DisplayName = "Resume Timer", Category = "Functions")]
        public FunctionReference ResumeTimerFunctionReference { get; set; }

        [SettingInfo(DisplayName = "Cancel Timer", Category = "Functions")]
        public FunctionReference CancelTimerFunctionReference { get; set; }
        #endregion SETTINGS

        protected override void OnStart()
        {
            base.OnStart();
            // Only the seconds value is subscribed to the shared handler; the function references
            // are not.
            TimerValueReference.PropertyChanged += PropertyChanged;
        }

        protected override void OnStop()
        {
            base.OnStop();
            TimerValueReference.PropertyChanged -= PropertyChanged;
        }

        public override void GetAttributes(GoogleDevice device)
        {
            if (!IsSet())
                return;

            device.Traits.Add("action.devices.traits.Timer");
            // The limit is sent as a plain int.
            device.Attributes.Add("maxTimerLimitSec", MaxTimerLimitSec);
        }

        public override void GetStates(JObject jStates)
        {
            if (!IsSet())
                return;

            // The remaining seconds are read straight from the linked integer, cast to int.
            AddState(jStates, "timerRemainingSec", (int)TimerValueReference.GetValue());
        }

        public override bool IsSet()
        {
            // A single unlinked function makes the whole trait count as unset, the same as an
            // unlinked seconds value.
            if (TimerValueReference.Empty || StartTimerFunctionReference.Empty || PauseTimerFunctionReference.Empty || ResumeTimerFunctionReference.Empty || CancelTimerFunctionReference.Empty)
                return false;
            return true;
        }

        protected override ExecuteStateEnum FulfillCommand(RequestExecution command, JObject jStates)
        {
            if (command.Command == "action.devices.commands.TimerStart")
            {
                // The duration is written before the start function is launched, so it is already
                // in place. For example, 300 stores 300 and then starts the timer.
                int timerTimeSec = command.Params["timerTimeSec"].ToObject<int>();
                TimerValueReference.SetReferenceValue(timerTimeSec);
                StartTimerFunctionReference.ExecuteFunctionNewThread();
            }
            else if(command.Command == "action.devices.commands.TimerAdjust")
            {
                // TimerAdjust adds a signed delta to the current value and runs no function. With
                // 120 seconds left, a delta of -30 gives 90.
                int timerTimeSec = command.Params["timerTimeSec"].ToObject<int>();
                int newTimerValue = (int)TimerValueReference.GetValue();
                newTimerValue += timerTimeSec;
                // The result is held at zero from below: 120 left with a delta of -200 gives -80,
                // which becomes 0.
                if (newTimerValue < 0)
                    newTimerValue = 0;
                TimerValueReference.SetReferenceValue(newTimerValue);
            }
            else if(command.Command == "action.devices.commands.TimerPause")
            {
                PauseTimerFunctionReference.ExecuteFunctionNewThread();
                // timerPaused is set to true in the returned state right away, while the pause
                // function is still running on its own thread.
                AddState(jStates, "timerPaused", true);
            }
            else if(command.Command == "action.devices.commands.TimerResume")
            {
                ResumeTimerFunctionReference.ExecuteFunctionNewThread();
            }
            else if(command.Command == "action.devices.commands.TimerCancel")
            {
                // Cancel sets the seconds to zero before it launches the cancel function.
                TimerValueReference.SetReferenceValue(0);
                CancelTimerFunctionReference.ExecuteFunctionNewThread();
            }
            // Every branch, and any command that matches none, reports SUCCESS.
            return ExecuteStateEnum.SUCCESS;
        }

        protected override List<string> SupportedCommands => new List<string>()
        {
            "action.devices.commands.TimerStart",
            "action.devices.commands.TimerAdjust",
            "action.devices.commands.TimerPause",
            "action.devices.commands.TimerResume",
            "action.devices.commands.TimerCancel"
        };

    }
}
