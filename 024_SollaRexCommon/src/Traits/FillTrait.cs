/*
 * Exposes a fillable or drainable device to the assistant's Fill trait. The Filled boolean
 * reference is required, while a percentage reference and a fill-level enum reference are
 * optional. GetAttributes advertises the levels taken from the enum's status values and flags
 * percentage support. GetStates reports the filled flag plus any linked level and percent,
 * FulfillCommand writes the command's values to the same references, and OnStart and OnStop attach
 * and detach the base PropertyChanged handler on all three references.
 */
using System;
using System.Collections.Generic;
using BOSCommon.Helpers;
using BOSCommon.Object.Attributes;
using SollaRex.Common.Enums;
using SollaRex.Common.Data;
using BOSCommon.ValueTypes;
using SollaRex.Common.Attributes;
using System.Runtime.Serialization;
using SollaRex.Common.References;
using Newtonsoft.Json.Linq;

namespace SollaRex.Common.Traits
{
    [Serializable()]
    public class FillTrait : TraitBase
    {
        /// <summary>
        /// All references start unlinked but non-null, so OnStart can subscribe to them. The
        /// language defaults to English and Ordered to false.
        /// </summary>
        public FillTrait() : base()
        {
            FilledReference = new GoogleValueBoolean();
            FillPercentageReference = new GoogleValueInteger();
            FillLevelsReference = new GoogleValueBOSEnum();
            FillModesLanguageEnum = LanguageEnum.English;
            Ordered = false;
        }

        /// <summary>
        /// Serialization constructor. It passes info and context to the base and sets no defaults.
        /// </summary>
        public FillTrait(SerializationInfo info, StreamingContext contex) : base(info, contex)
        {
        }

        /// <summary>
        /// True when command is to fill, false to drain.
        /// </summary>
        [SettingInfo(DisplayName = "Filled", Description = "True when command is to fill, false to drain.", ObjectReferenceTypeFilter = "System.Boolean, System.Private.CoreLib")]
        public GoogleValueBoolean FilledReference { get; set; }

        [SettingInfo(DisplayName = "Fill Percentage", ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib; System.Double, System.Private.CoreLib")]
        public GoogleValueInteger FillPercentageReference { get; set; }

        [SettingInfo(DisplayName = "Fill Levels", Description = "[Optional]", Category = "Fill Levels", ObjectReferenceTypeFilter = "BOSCommon.ValueTypes.BOSEnum, BOSCommon")]
        public GoogleValueBOSEnum FillLevelsReference { get; set; }

        [SettingInfo(DisplayName = "Language", Description = "Language of fill levels.", Category = "Fill Levels")]
        public LanguageEnum FillModesLanguageEnum { get; set; }

        [SettingInfo(DisplayName = "Ordered", Category = "Fill Levels", Description = "If true, the device handles additional grammar for increase or decrease logic, as represented by the levels array")]
        public bool Ordered { get; set; }

        protected override void OnStart()
        {
            base.OnStart();
            FilledReference.PropertyChanged += PropertyChanged;
            FillPercentageReference.PropertyChanged += PropertyChanged;
            FillLevelsReference.PropertyChanged += PropertyChanged;
        }

        /// <summary>
        /// Detaches the handlers OnStart added, so both methods must list the same references.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();
            FilledReference.PropertyChanged -= PropertyChanged;
            FillPercentageReference.PropertyChanged -= PropertyChanged;
            FillLevelsReference.PropertyChanged -= PropertyChanged;
        }

        #region Google
        public override void GetAttributes(GoogleDevice device)
        {
            if (!IsSet())
                return;

            device.Traits.Add("action.devices.traits.Fill");

            // Uses the linked enum object itself so every level can be listed. When the
            // reference's Value is null, no availableFillLevels attribute is sent.
            BOSEnum avalaibleFill = (BOSEnum)FillLevelsReference.Value;
            if (avalaibleFill != null)
            {
                AvailableLevels availableLevels = new AvailableLevels()
                {
                    Ordered = Ordered
                };

                string language = FillModesLanguageEnum.GetEnumDescription();

                // Creates one level per enum item, named by the item's text, with that text as its
                // only synonym in the chosen language. The levels keep the enum's order, which is
                // what Ordered describes.
                foreach (EnumItem item in avalaibleFill.StatusValues)
                {
                    AvailableLevel level = new AvailableLevel()
                    {
                        LevelName = item.Text
                    };

                    AvailableLevelValue value = new AvailableLevelValue()
                    {
                        Language = language
                    };
                    value.LevelSynonym.Add(item.Text);
                    level.LevelValues.Add(value);

                    availableLevels.Levels.Add(level);
                }

                device.Attributes.Add("availableFillLevels", JToken.FromObject(availableLevels));
            }

            if (!FillPercentageReference.Empty)
            {
                device.Attributes.Add("supportsFillPercent", JToken.FromObject(true));
            }
        }

        /// <summary>
        /// isFilled is always reported, because IsSet requires FilledReference. Level and percent
        /// appear only when their references are linked.
        /// </summary>
        public override void GetStates(JObject jStates)
        {
            if (!IsSet())
                return;

            AddState(jStates, "isFilled", (bool)FilledReference.GetValue());

            if (!FillLevelsReference.Empty)
                AddState(jStates, "currentFillLevel", FillLevelsReference.GetValue().ToString());

            if (!FillPercentageReference.Empty)
                AddState(jStates, "currentFillPercent", (int)FillPercentageReference.GetValue());
        }

        /// <summary>
        /// Only FilledReference decides; a percentage or level reference on its own does not make
        /// the trait active.
        /// </summary>
        public override bool IsSet()
        {
            if (FilledReference.Empty)
                return false;

            return true;
        }

        protected override ExecuteStateEnum FulfillCommand(RequestExecution command, JObject jStates)
        {
            // The fill flag is always written. fillLevel and fillPercent are applied only when the
            // parameter is present and its reference is linked, and are otherwise dropped without
            // an error. For example, fill true with fillPercent 50 but no percentage reference
            // writes only true to FilledReference and still returns SUCCESS.
            if (command.Command == "action.devices.commands.Fill")
            {
                bool fill = command.Params["fill"].ToObject<bool>();
                FilledReference.SetReferenceValue(fill);

                if (command.Params.ContainsKey("fillLevel") && !FillLevelsReference.Empty)
                {
                    FillLevelsReference.SetReferenceValue(command.Params["fillLevel"].ToObject<string>());
                }

                if (command.Params.ContainsKey("fillPercent") && !FillPercentageReference.Empty)
                {
                    FillPercentageReference.SetReferenceValue(command.Params["fillPercent"].ToObject<int>());
                }
            }

            return ExecuteStateEnum.SUCCESS;
        }

        protected override List<string> SupportedCommands
        {
            get
            {
                return new List<string>
                {
                    "action.devices.commands.Fill"
                };
            }
        }
        #endregion
    }
}
