/*
 * Exposes a fan to the assistant's FanSpeed trait through a named-speed enum reference, a
 * percentage reference, or both. GetAttributes turns the enum's status values into the list of
 * available speeds and flags percentage support. GetStates reports the current setting and
 * percent, and FulfillCommand writes incoming speeds back to the matching reference or runs the
 * reverse function. IsSet gates the description and states, requiring at least one of the two
 * speed references, and OnStart and OnStop pair the base PropertyChanged subscription on both
 * speed references.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BOSCommon.Helpers;
using BOSCommon.Object.Attributes;
using SollaRex.Common.Enums;
using SollaRex.Common.Data;
using BOSCommon.ValueTypes;
using SollaRex.Common.Attributes;
using System.Runtime.Serialization;
using SollaRex.Common.References;
using BOSCommon.References;
using Newtonsoft.Json.Linq;

namespace SollaRex.Common.Traits
{
    [Serializable()]
    public class FanSpeedTrait : TraitBase
    {
        /// <summary>
        /// Starts with unlinked but non-null references, so the Empty checks and OnStart wiring
        /// never see null. The language defaults to English, reversing and command-only mode are
        /// off, and FanSpeedsOrdered is left at false.
        /// </summary>
        public FanSpeedTrait() : base()
        {
            FanSpeedReference = new GoogleValueBOSEnum();
            FanSpeedPercentageReference = new GoogleValueInteger();
            FanSpeedLanguageEnum = LanguageEnum.English;
            Reversible = false;
            CommandOnlyFanSpeed = false;
            ReverseFanReference = new FunctionReference();
        }

        /// <summary>
        /// Serialization constructor. It hands info and context to the base without assigning
        /// defaults here.
        /// </summary>
        public FanSpeedTrait(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        /// <summary>
        /// Set fan speed from 0 to 100.
        /// This or 'Fan Speed' (or both) reference must be set.
        /// </summary>
        [SettingInfo(DisplayName = "Fan Speed Percentage", Description = "Set fan speed from 0 to 100. This or 'Fan Speed' (or both) reference must be set.", ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib; System.Double, System.Private.CoreLib")]
        public GoogleValueInteger FanSpeedPercentageReference { get; set; }

        /// <summary>
        /// Set fan speed modes.
        /// This or 'Fan Speed Percentage' (or both) reference must be set.
        /// </summary>
        [SettingInfo(DisplayName = "Fan Speed", Description = "Set fan speed modes. This or 'Fan Speed Percentage' (or both) reference must be set.", ObjectReferenceTypeFilter = "BOSCommon.ValueTypes.BOSEnum, BOSCommon")]
        public GoogleValueBOSEnum FanSpeedReference { get; set; }

        /// <summary>
        /// Language in which synonyms are.
        /// </summary>
        [SettingInfo(DisplayName = "Language", Description = "Language in which synonyms are.")]
        public LanguageEnum FanSpeedLanguageEnum { get; set; }

        /// <summary>
        /// If set to true, additional grammar for increase or decrease
        /// logic will apply, in the order (increasing) of the speeds array.
        /// </summary>
        [SettingInfo(DisplayName = "Ordered", Description = "If set to true, additional grammar for increase or decrease logic will apply, in the order (increasing) of the speeds array.")]
        public bool FanSpeedsOrdered { get; set; }

        /// <summary>
        /// Indicates if the device supports using one-way (true)
        /// or two-way (false) communication.
        /// </summary>
        [SettingInfo(DisplayName = "Command Only Fan Speed", Description = "Indicates if the device supports using one-way (true) or two-way (false) communication.")]
        public bool CommandOnlyFanSpeed { get; set; }

        /// <summary>
        /// If set to true, this device supports blowing the fan in
        /// both directions and can accept the command to reverse fan direction.
        /// </summary>
        [SettingInfo(DisplayName = "Reversible", Category = "Reversible", Description = "If set to true, this device supports blowing the fan in both directions and can accept the command to reverse fan direction.")]
        public bool Reversible { get; set; }

        /// <summary>
        /// Reference to a function which reverses a fan.
        /// </summary>
        [SettingInfo(DisplayName = "Reverse Fan Reference", Category = "Reversible", Description = "Reference to a function which reverses a fan.", FilterPropertyName = "Reversible", FilterPropertyValue = true)]
        public FunctionReference ReverseFanReference { get; set; }

        /// <summary>
        /// Only the two speed references are observed. ReverseFanReference is a function to run,
        /// not a value to watch.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            FanSpeedReference.PropertyChanged += PropertyChanged;
            FanSpeedPercentageReference.PropertyChanged += PropertyChanged;
        }

        /// <summary>
        /// Must detach the same handlers OnStart attached, so a stopped trait keeps no
        /// subscription.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();
            FanSpeedReference.PropertyChanged -= PropertyChanged;
            FanSpeedPercentageReference.PropertyChanged -= PropertyChanged;
        }

        #region Google
        /// <summary>
        /// Adds nothing unless IsSet holds. Once the trait is set, reversible and
        /// commandOnlyFanSpeed are always sent.
        /// </summary>
        public override void GetAttributes(GoogleDevice device)
        {
            if (!IsSet())
                return;

            device.Traits.Add("action.devices.traits.FanSpeed");

            if (!FanSpeedReference.Empty)
            {
                // Reads the linked enum object itself rather than its current value, so that its
                // full list of status values can be offered as speeds.
                BOSEnum norsavanEnum = (BOSEnum)FanSpeedReference.Value;

                FanSpeeds speeds = new FanSpeeds()
                {
                    Ordered = FanSpeedsOrdered
                };

                string language = FanSpeedLanguageEnum.GetEnumDescription();

                // Each enum item becomes one speed whose name and only synonym are the item's
                // text, kept in the enum's order, which is the order Ordered refers to. For
                // example, items Low and High give two speeds, Low then High, each with a single
                // synonym in the chosen language.
                foreach (EnumItem item in norsavanEnum.StatusValues)
                {
                    FanSpeed fanSpeed = new FanSpeed()
                    {
                        SpeedName = item.Text
                    };

                    FanSpeedValue value = new FanSpeedValue();
                    value.SpeedSynonym.Add(item.Text);
                    value.Language = language;

                    fanSpeed.SpeedValues.Add(value);

                    speeds.Speeds.Add(fanSpeed);
                }

                device.Attributes.Add("availableFanSpeeds", JToken.FromObject(speeds));
            }

            // Percentage support is advertised only when the percentage reference is linked;
            // otherwise the key is omitted rather than sent as false.
            if (!FanSpeedPercentageReference.Empty)
            {
                device.Attributes.Add("supportsFanSpeedPercent", true);
            }

            device.Attributes.Add("reversible", Reversible);
            device.Attributes.Add("commandOnlyFanSpeed", CommandOnlyFanSpeed);
        }

        /// <summary>
        /// Each state is added only for a linked reference. The speed is sent as the text of the
        /// enum value, and the percent as an int.
        /// </summary>
        public override void GetStates(JObject jStates)
        {
            if (!IsSet())
                return;

            if (!FanSpeedReference.Empty)
                AddState(jStates, "currentFanSpeedSetting", FanSpeedReference.GetValue().ToString());

            if (!FanSpeedPercentageReference.Empty)
                AddState(jStates, "currentFanSpeedPercent", (int)FanSpeedPercentageReference.GetValue());
        }

        /// <summary>
        /// At least one of the two speed references must be linked; either one alone is enough.
        /// </summary>
        public override bool IsSet()
        {
            if (FanSpeedReference.Empty && FanSpeedPercentageReference.Empty)
                return false;

            return true;
        }

        /// <summary>
        /// SetFanSpeed prefers fanSpeed: when both fanSpeed and fanSpeedPercent are present, only
        /// the named speed is written, and when neither is present nothing is written but SUCCESS
        /// is still returned. Reverse returns ERROR only when no reverse function is linked;
        /// otherwise it starts the function and returns SUCCESS straight away.
        /// </summary>
        protected override ExecuteStateEnum FulfillCommand(RequestExecution command, JObject jStates)
        {
            if (command.Command == "action.devices.commands.SetFanSpeed")
            {
                if (command.Params.ContainsKey("fanSpeed"))
                {
                    string fanSpeed = command.Params["fanSpeed"].ToObject<string>();
                    FanSpeedReference.SetReferenceValue(fanSpeed);
                }
                else if (command.Params.ContainsKey("fanSpeedPercent"))
                {
                    int fanSpeedPercentage = command.Params["fanSpeedPercent"].ToObject<int>();
                    FanSpeedPercentageReference.SetReferenceValue(fanSpeedPercentage);
                }
            }
            else if (command.Command == "action.devices.commands.Reverse")
            {
                if (ReverseFanReference.Empty)
                    return ExecuteStateEnum.ERROR;

                ReverseFanReference.ExecuteFunctionNewThread();
            }

            return ExecuteStateEnum.SUCCESS;
        }

        /// <summary>
        /// A fresh list is built on each read. Its strings must match the comparisons in
        /// FulfillCommand.
        /// </summary>
        protected override List<string> SupportedCommands
        {
            get
            {
                return new List<string>
                {
                    "action.devices.commands.SetFanSpeed",
                    "action.devices.commands.Reverse"
                };
            }
        }
        #endregion
    }
}
