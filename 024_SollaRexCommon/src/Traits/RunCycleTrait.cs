/*
 * Reports an appliance's run cycle to the assistant: the current cycle name is required, while the
 * next cycle and the two remaining-time counts are sent only when their references are configured.
 * IsSet checks the current-cycle reference, and both discovery and state reporting depend on it,
 * so if it is empty the device gets neither the trait nor any run-cycle state. OnStart and OnStop
 * attach and detach one handler on all four references while the trait runs. No commands are
 * accepted: the supported list is empty and FulfillCommand returns ERROR.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using BOSCommon.Object.Attributes;
using SollaRex.Common.Data;
using SollaRex.Common.Enums;
using SollaRex.Common.Helpers;
using SollaRex.Common.References;
using Newtonsoft.Json.Linq;

namespace SollaRex.Common.Traits
{
    [Serializable]
    public class RunCycleTrait : TraitBase
    {
        #region Constructors

        /// <summary>
        /// Each reference starts as an empty value object, so the properties are not null on this
        /// path and IsSet stays false until a current cycle is configured. The language defaults to
        /// English.
        /// </summary>
        public RunCycleTrait()
        {
            CurrentCycleReference = new GoogleValueString();
            NextCycleReference = new GoogleValueString();
            RunCycleLanguageEnum = LanguageEnum.English;
            CurrentTotalRemainingTimeReference = new GoogleValueInteger();
            CurrentCycleRemainingTimeReference = new GoogleValueInteger();
        }

        /// <summary>
        /// Unlike the parameterless constructor, this one assigns no property itself.
        /// </summary>
        public RunCycleTrait(SerializationInfo info, StreamingContext contex)
            : base(info, contex)
        {

        }

        #endregion

        #region Public Properties
        [SettingInfo(
            DisplayName = "Current Cycle",
            Description = "Current cycle being performed; object of strings, keyed by language.",
            ObjectReferenceTypeFilter = "System.String, System.Private.CoreLib;"
        )]
        public GoogleValueString CurrentCycleReference { get; set; }

        [SettingInfo(
            DisplayName = "Next Cycle",
            Description = "Optional. Next cycle to perform; object of strings, keyed by language.",
            ObjectReferenceTypeFilter = "System.String, System.Private.CoreLib;"
        )]
        public GoogleValueString NextCycleReference { get; set; }

        [SettingInfo(
            DisplayName = "Language",
            Description = "Language for the cycles above."
        )]
        public LanguageEnum RunCycleLanguageEnum { get; set; }
        
        [SettingInfo(
            DisplayName = "Current Total Remaining Time",
            Description = "Integer representing time remaining on operation, in seconds.",
            ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib; System.Double, System.Private.CoreLib"
        )]
        public GoogleValueInteger CurrentTotalRemainingTimeReference { get; set; }

        [SettingInfo(
            DisplayName = "Current Cycle Remaining Time",
            Description = "Integer representing time remaining on current cycle, in seconds.",
            ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib; System.Double, System.Private.CoreLib"
        )]
        public GoogleValueInteger CurrentCycleRemainingTimeReference { get; set; }

        #endregion

        protected override void OnStart()
        {
            base.OnStart();

            // The handler is attached here and removed in OnStop, so it is attached only while the
            // trait runs. These four lines must stay matched with the four lines in OnStop.
            CurrentCycleReference.PropertyChanged += PropertyChanged;
            NextCycleReference.PropertyChanged += PropertyChanged;
            CurrentTotalRemainingTimeReference.PropertyChanged += PropertyChanged;
            CurrentCycleRemainingTimeReference.PropertyChanged += PropertyChanged;
        }

        protected override void OnStop()
        {
            base.OnStop();

            // The handler is removed from whatever objects the properties hold at this point. If a
            // reference were replaced while the trait was started, the old object would keep the
            // handler.
            CurrentCycleReference.PropertyChanged -= PropertyChanged;
            NextCycleReference.PropertyChanged -= PropertyChanged;
            CurrentTotalRemainingTimeReference.PropertyChanged -= PropertyChanged;
            CurrentCycleRemainingTimeReference.PropertyChanged -= PropertyChanged;
        }
        
        /// <summary>
        /// Populates the device attributes based on this trait.
        /// </summary>
        /// <param name="device"></param>
        public override void GetAttributes(GoogleDevice device)
        {
            //Ensure trait is set.
            if (!IsSet()) return;

            device.Traits.Add("action.devices.traits.RunCycle");
        }

        public override void GetStates(JObject jStates)
        {
            if (!IsSet()) return;

            // The current cycle and the language always go into one currentRunCycle object. The
            // next cycle is added only when configured, so with no next reference the object holds
            // just the current cycle and lang.
            var runCycleState = new Common.States.RunCycle();

            runCycleState.CurrentCycle = (string)CurrentCycleReference.GetValue();
            runCycleState.Lang = RunCycleLanguageEnum.ToString();

            if (!NextCycleReference.Empty)
            {
                runCycleState.NextCycle = (string)NextCycleReference.GetValue();
            }

            AddState(jStates, "currentRunCycle", JObjectConvert.GetJObject(runCycleState));

            // Each remaining time is a separate top-level state and is left out when its reference
            // is empty. For example, a total of 900 seconds with no cycle time gives
            // currentTotalRemainingTime 900 and no currentCycleRemainingTime.
            if (!CurrentTotalRemainingTimeReference.Empty)
            {
                AddState(jStates, "currentTotalRemainingTime", (int)CurrentTotalRemainingTimeReference.GetValue());
            }

            if (!CurrentCycleRemainingTimeReference.Empty)
            {
                AddState(jStates, "currentCycleRemainingTime", (int)CurrentCycleRemainingTimeReference.GetValue());
            }
        }

        /// <summary>
        /// The current cycle is the only required reference, so this single check controls both
        /// GetAttributes and GetStates.
        /// </summary>
        public override bool IsSet()
        {
            //This must be set for this trait to be used.
            if (CurrentCycleReference.Empty )
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Every command returns ERROR here, matching the empty SupportedCommands list.
        /// </summary>
        protected override ExecuteStateEnum FulfillCommand(RequestExecution command, JObject jStates)
        {
            return ExecuteStateEnum.ERROR;
        }

        protected override List<string> SupportedCommands => new List<string>();
    }
}
