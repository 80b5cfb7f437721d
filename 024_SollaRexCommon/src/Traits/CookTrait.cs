/*
 * Maps an enum reference holding the cooking modes, plus an optional start/stop boolean, to the
 * Cook trait. GetAttributes lists the enum's status texts as supported modes, GetStates reports
 * the current mode, and FulfillCommand writes the start flag and an optional mode from the
 * request. Only the mode reference decides whether the trait is set, and only its changes are
 * hooked up in OnStart and OnStop.
 */
using BOSCommon.ValueTypes;
using SollaRex.Common.Attributes;
using SollaRex.Common.Data;
using SollaRex.Common.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SollaRex.Common.Traits
{
    /// <summary>
    /// Used for devices that have cooking capabilities, like an oven or air fryer.
    /// GoogleHome Name: Cook
    /// Command: Cook
    /// Attributes: supportedCookingModes
    /// States: currentCookingMode
    /// </summary>
    [Serializable]
    public class CookTrait : TraitBase
    {
        /// <summary>
        /// 
        /// </summary>
        public CookTrait()
        {
            CookingModesReference = new References.GoogleValueBOSEnum();
            // The start/stop reference is optional; when it is unbound a Cook command still sets
            // the mode but ignores start.
            StartStopReference = new References.GoogleValueBoolean();
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="info"></param>
        /// <param name="contex"></param>
        public CookTrait(SerializationInfo info, StreamingContext contex)
            : base(info, contex)
        {
        }

        /// <summary>
        /// Cooking modes supported by this device. Supported values: UNKNOWN_COOKING_MODE, BAKE, BEAT, BLEND, BOIL, BREW, BROIL, CONVECTION_BAKE, COOK, DEFROST, DEHYDRATE, FERMENT, FRY, GRILL, KNEAD, MICROWAVE, MIX, PRESSURE_COOK, PUREE, ROAST, SAUTE, SLOW_COOK, SOUS_VIDE, STEAM, STEW, STIR, WARM, WHIP
        /// </summary>
        [BOSCommon.Object.Attributes.SettingInfo(DisplayName = "Cooking Modes", Description = "Cooking modes supported by this device. Supported values: UNKNOWN_COOKING_MODE, BAKE, BEAT, BLEND, BOIL, BREW, BROIL, CONVECTION_BAKE, COOK, DEFROST, DEHYDRATE, FERMENT, FRY, GRILL, KNEAD, MICROWAVE, MIX, PRESSURE_COOK, PUREE, ROAST, SAUTE, SLOW_COOK, SOUS_VIDE, STEAM, STEW, STIR, WARM, WHIP", ObjectReferenceTypeFilter = "BOSCommon.ValueTypes.BOSEnum, BOSCommon")]
        public References.GoogleValueBOSEnum CookingModesReference { get; set; }
        /// <summary>
        /// True for start.
        /// </summary>
        [BOSCommon.Object.Attributes.SettingInfo(DisplayName = "Start/stop", Description = "True for start.", ObjectReferenceTypeFilter = "System.Boolean, System.Private.CoreLib")]
        public References.GoogleValueBoolean StartStopReference { get; set; }

        /// <summary>
        /// 
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            // The start/stop reference is not subscribed, so only a mode change reaches the
            // inherited handler.
            CookingModesReference.PropertyChanged += PropertyChanged;
        }

        /// <summary>
        /// 
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();
            CookingModesReference.PropertyChanged -= PropertyChanged;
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

            device.Traits.Add("action.devices.traits.Cook");
            // Value is the bound enum whose StatusValues are the modes; when it is null the trait
            // is declared without supportedCookingModes.
            BOSEnum cCookingModes = (BOSEnum)CookingModesReference.Value;

            if(cCookingModes != null)
            {
                List<string> lModes = new List<string>();
                foreach (var item in cCookingModes.StatusValues)
                {
                    // The texts are sent unchanged, so they are the mode names the service
                    // receives, such as BAKE or STEAM from the property's list.
                    lModes.Add(item.Text);
                }
                device.Attributes.Add("supportedCookingModes", Newtonsoft.Json.Linq.JToken.FromObject(lModes));
            }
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
            //currentCookingMode: the cooking mode currently activated
            AddState(jStates, "currentCookingMode", CookingModesReference.GetValue().ToString());
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public override bool IsSet()
        {
            if (CookingModesReference.Empty)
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
            if (command.Command == "action.devices.commands.Cook")
            {
                // start is only written when a start/stop source is bound.
                if (!StartStopReference.IsEmpty())
                {
                    // Unlike the other writes this uses SetValue, and the start parameter goes
                    // through Convert.ToBoolean.
                    StartStopReference.SetValue(Convert.ToBoolean(command.Params["start"]));
                }

                //the cooking mode is optional here; for when we specify cooking mode to start the cook traits with
                if(command.Params.ContainsKey("cookingMode"))
                {
                    string sPetMode = command.Params["cookingMode"].ToObject<string>();
                    // The mode name from the request is written as a string to the enum reference;
                    // without cookingMode the mode stays as it was, so a plain start keeps the
                    // last mode.
                    CookingModesReference.SetReferenceValue(sPetMode);
                }
            }
            // Success is reported for every command, including unmatched ones.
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
                    "action.devices.commands.Cook",
                };
            }
        }
    }
}
