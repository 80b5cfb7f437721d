/*
 * Adapts a boolean arm reference and an optional enum arm-level reference to the ArmDisarm trait
 * of the smart-home service. GetAttributes publishes every status value of the level enum as a
 * named level. GetStates reports the armed flag and, when a level is bound, the current level and
 * exit allowance. FulfillCommand writes incoming arm, cancel and level parameters back to the
 * references. The trait counts as configured only when the arm reference is bound, and OnStart and
 * OnStop attach and detach its change handler in pairs.
 */
using BOSCommon.Helpers;
using BOSCommon.ValueTypes;
using SollaRex.Common.Attributes;
using SollaRex.Common.Data;
using SollaRex.Common.Enums;
using SollaRex.Common.States;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SollaRex.Common.Traits
{
    /// <summary>
    /// Arm, disarm and specifiy arm levels.
    /// GoogleHome name: ArmDisarm
    /// Commands: ArmDisarm
    /// Attributes: availableArmLevels: The available security levels supported by the device
    /// States: isArmed: true if device is currently armed; currentArmLevel: The current armed security level
    /// </summary>
    [Serializable]
    public class ArmDisarmTrait : TraitBase
    {
        /// <summary>
        /// 
        /// </summary>
        public ArmDisarmTrait()
        {
            // The arm reference is the only required binding; the level reference, language,
            // ordering flag and exit allowance are optional, and the zero exit allowance keeps
            // exitAllowance out of the reported state.
            ArmDisarmReference = new References.GoogleValueBoolean();
            CurrentArmLevelReference = new References.GoogleValueBOSEnum();
            SynonymsLanguageEnum = Enums.LanguageEnum.English;
            ArmLevelsOrdered = false;
            ExitAllowance = 0;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="info"></param>
        /// <param name="contex"></param>
        public ArmDisarmTrait(SerializationInfo info, StreamingContext contex)
            : base(info, contex)
        {
        }


        /// <summary>
        /// True if device is currently armed.
        /// </summary>
        [BOSCommon.Object.Attributes.SettingInfo(DisplayName = "Arm/Disarm", Description = "True if device is currently armed.", ObjectReferenceTypeFilter = "System.Boolean, System.Private.CoreLib")]
        public References.GoogleValueBoolean ArmDisarmReference { get; set; }
        /// <summary>
        /// [Optional] Supported security levels of the device. If not set, the device only supports one level.
        /// </summary>
        [BOSCommon.Object.Attributes.SettingInfo(DisplayName = "Arm Levels", Category = "Arm Levels", Description = "[Optional] Supported security levels of the device. If not set, the device only supports one level.", ObjectReferenceTypeFilter = "BOSCommon.ValueTypes.BOSEnum, BOSCommon")]
        public References.GoogleValueBOSEnum CurrentArmLevelReference { get; set; }
        /// <summary>
        /// [Optional] Language in which synonyms for arm levels are. 
        /// </summary>
        [BOSCommon.Object.Attributes.SettingInfo(DisplayName = "Arm Levels Language", Category = "Arm Levels", Description = "[Optional] Language in which synonyms for arm levels are.")]
        public LanguageEnum SynonymsLanguageEnum { get; set; }
        /// <summary>
        /// [Optional] If set to true, additional grammar for increase/decrease logic applies, in the order of the levels array. For example: Hey Google, increase my security level by 1.
        /// </summary>
        [BOSCommon.Object.Attributes.SettingInfo(DisplayName = "Ordered", Category = "Arm Levels", Description = "[Optional] If set to true, additional grammar for increase/decrease logic applies, in the order of the levels array. For example: Hey Google, increase my security level by 1.")]
        public bool ArmLevelsOrdered { get; set; }
        /// <summary>
        /// [Optional] Indicates the time, in seconds, the user has to leave before current arm level takes effect.
        /// </summary>
        [BOSCommon.Object.Attributes.SettingInfo(DisplayName = "Exit Allowance", Category = "Arm Levels", Description = "[Optional] Indicates the time, in seconds, the user has to leave before current arm level takes effect.")]
        public int ExitAllowance { get; set; }

        /// <summary>
        /// 
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            // Only changes to the arm reference reach the inherited PropertyChanged handler; a
            // change of the arm level alone raises no notification from this trait.
            ArmDisarmReference.PropertyChanged += PropertyChanged;
        }

        /// <summary>
        /// 
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();
            // Unsubscribes the same handler; C# event subscriptions add up, so two OnStart calls
            // without OnStop would attach it twice.
            ArmDisarmReference.PropertyChanged -= PropertyChanged;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="device"></param>
        public override void GetAttributes(GoogleDevice device)
        {
            // Without a bound arm reference the device gets neither the trait name nor any level
            // attribute.
            if (!IsSet())
            {
                return;
            }

            device.Traits.Add("action.devices.traits.ArmDisarm");
            // Value is the bound enum itself, whose StatusValues list the possible levels; when it
            // is null the trait is still declared but availableArmLevels is left out.
            BOSEnum cPetMode = (BOSEnum)CurrentArmLevelReference.Value;

            //set attribute with available arm levels
            if(cPetMode != null)
            {
                AvailableLevels aLevels = new AvailableLevels
                {
                    Ordered = ArmLevelsOrdered
                };
                // Every synonym list is tagged with the description of the chosen language value,
                // so all levels share one language.
                string sTemp = EnumHelper.GetEnumDescription(SynonymsLanguageEnum);

                // Each status value becomes one level whose name and only synonym are both its
                // Text, kept in enum order, which is the order Ordered refers to; status values
                // "Home" and "Away" yield two levels with one-entry synonym lists.
                foreach(var item in cPetMode.StatusValues)
                {
                    var level = new AvailableLevel{ LevelName = item.Text };
                    var synonyms = new AvailableLevelValue { Language = sTemp };
                    synonyms.LevelSynonym.Add(item.Text);
                    level.LevelValues.Add(synonyms);
                    aLevels.Levels.Add(level);
                }

                device.Attributes.Add("availableArmLevels", Newtonsoft.Json.Linq.JToken.FromObject(aLevels));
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

            // isArmed is always sent once the trait is set; GetValue is cast to bool, so the bound
            // source must yield a boolean.
            AddState(jStates, "isArmed", (bool)ArmDisarmReference.GetValue());
            //set state only if current level is set
            if (!CurrentArmLevelReference.Empty)
            {
                // The current level goes out as the string form of the level reference's value,
                // and exitAllowance in seconds is added only together with a level and only when
                // above zero.
                AddState(jStates, "currentArmLevel", CurrentArmLevelReference.GetValue().ToString());
                if(ExitAllowance > 0)
                    AddState(jStates, "exitAllowance", ExitAllowance);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public override bool IsSet()
        {
            // Only the arm reference decides, so an unbound level reference leaves the trait
            // usable as plain arm/disarm.
            if (ArmDisarmReference.Empty)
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
            if (command.Command == "action.devices.commands.ArmDisarm")
            {
                bool bArm = command.Params["arm"].ToObject<bool>();
                bool bCancel = false;
                if (command.Params.ContainsKey("cancel"))
                    bCancel = command.Params["cancel"].ToObject<bool>();
                // A cancel request always ends disarmed: arm=true together with cancel=true writes
                // false.
                if (bCancel)
                    bArm = false;
                ArmDisarmReference.SetReferenceValue(bArm);
                if (command.Params.ContainsKey("armLevel"))
                {
                    string sArmLevel = command.Params["armLevel"].ToObject<string>();
                    // The level name from the request is written as a string to the enum
                    // reference; with no armLevel the stored level is left as it is.
                    CurrentArmLevelReference.SetReferenceValue(sArmLevel);
                }
            }
            
            // Success is reported for every command, including unmatched ones, whatever the
            // reference writes return.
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
                    "action.devices.commands.ArmDisarm",
                };
            }
        }

    }
}
