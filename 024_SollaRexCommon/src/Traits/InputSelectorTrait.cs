/*
 * Adds an input-selector capability to a device, backed by one linked enum value whose items are
 * the selectable inputs. GetAttributes lists every enum item as an input whose key and single
 * synonym are the item text. GetStates reports the current value as text. FulfillCommand writes
 * either the named input or the next or previous item back through the same reference. OnStart and
 * OnStop attach and detach the base PropertyChanged handler, so changes to the linked value are
 * only forwarded between those two calls.
 */
using BOSCommon.Object.Attributes;
using BOSCommon.References;
using BOSCommon.References.Common;
using BOSCommon.ValueTypes;
using SollaRex.Common.Attributes;
using SollaRex.Common.Data;
using SollaRex.Common.Enums;
using SollaRex.Common.References;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SollaRex.Common.Traits
{
    [Serializable]
    public class InputSelectorTrait : TraitBase
    {
        public InputSelectorTrait()
            : base()
        {
            InputsReference = new GoogleValueBOSEnum();
            SynonymsLanguageEnum = LanguageEnum.English;
            InputsOrdered = false;
            CommandOnly = false;
        }

        /// <summary>
        /// Creates no references and sets no defaults; the setting properties hold whatever
        /// base(info, contex) restores.
        /// </summary>
        public InputSelectorTrait(SerializationInfo info, StreamingContext contex)
            : base(info, contex)
        {
        }

        [SettingInfo(DisplayName = "Inputs", Description = "List of audio or video inputs.", ObjectReferenceTypeFilter = "BOSCommon.ValueTypes.BOSEnum, BOSCommon")]
        public GoogleValueBOSEnum InputsReference { get; set; }

        [SettingInfo(DisplayName = "Language", Description = "Language code.")]
        public LanguageEnum SynonymsLanguageEnum { get; set; }

        [SettingInfo(DisplayName = "Ordered Inputs", Description = "True if the list of output is ordered. This also indicates that the 'next' and 'previous' functionality is available.")]
        public bool InputsOrdered { get; set; }

        [SettingInfo(DisplayName = "Command Only", Description = "Indicates if the device supports using one-way (true) or two-way (false) communication.")]
        public bool CommandOnly { get; set; }

        protected override void OnStart()
        {
            base.OnStart();

            InputsReference.PropertyChanged += PropertyChanged;
        }

        protected override void OnStop()
        {
            base.OnStop();

            InputsReference.PropertyChanged -= PropertyChanged;
        }

        public override void GetAttributes(GoogleDevice device)
        {
            // Without a linked enum the device gets neither this trait nor any input attributes.
            if (!IsSet())
            {
                return;
            }

            device.Traits.Add("action.devices.traits.InputSelector");

            BOSEnum list = (BOSEnum)InputsReference.Value;
            if (list != null)
            {
                // Each enum item becomes one input with key and synonym both equal to item.Text;
                // for items "HDMI1" and "TV", the list holds two entries with those two keys.
                List<KeyValue> inputs = new List<KeyValue>();
                foreach (EnumItem item in list.StatusValues)
                {
                    KeyValue kv = new KeyValue()
                    {
                        Key = item.Text
                    };

                    NameValue nv = new NameValue(SynonymsLanguageEnum);
                    nv.NameSynonym.Add(item.Text);

                    kv.NameValues.Add(nv);
                    inputs.Add(kv);
                }

                device.Attributes.Add("availableInputs", JToken.FromObject(inputs));
            }

            // The two flags add their attributes only when true, so a false value is never sent.
            if (InputsOrdered)
            {
                device.Attributes.Add("orderedInputs", JToken.FromObject(true));
            }
            if (CommandOnly)
            {
                device.Attributes.Add("commandOnlyInputSelector", JToken.FromObject(true));
            }
        }

        public override void GetStates(JObject jStates)
        {
            if (!IsSet())
            {
                return;
            }

            // The state is the text of the current value, which should match one of the keys
            // listed in GetAttributes.
            AddState(jStates, "currentInput", InputsReference.GetValue().ToString());
        }

        public override bool IsSet()
        {
            return !InputsReference.Empty;
        }

        protected override ExecuteStateEnum FulfillCommand(RequestExecution command, JObject jStates)
        {
            if (command.Command == "action.devices.commands.SetInput")
            {
                string newInput = command.Params["newInput"].ToObject<string>();
                // The incoming key is one of the item texts sent in availableInputs, so it is
                // written back as text.
                InputsReference.SetReferenceValue(newInput);
            }
            else if (command.Command == "action.devices.commands.NextInput" || command.Command == "action.devices.commands.PreviousInput")
            {
                BOSEnum input = (BOSEnum)InputsReference.GetValue();
                BOSEnum list = (BOSEnum)InputsReference.Value;
                if (list == null)
                    return ExecuteStateEnum.SUCCESS;

                // The current item is located by comparing each item's Value with the current
                // Mode; if none matches, index is -1, so NextInput selects the first item and
                // PreviousInput is clamped to the first.
                int index = list.StatusValues.FindIndex(x => x.Value == input.Mode);
                if (command.Command == "action.devices.commands.NextInput")
                {
                    index += 1;
                }
                else
                {
                    index -= 1;
                }

                // Clamping keeps the ends fixed instead of wrapping: with items A, B, C and C
                // current, NextInput gives 3, which is cut to 2, so C stays selected.
                if (index < 0)
                {
                    index = 0;
                }
                if (index > (list.StatusValues.Count - 1))
                {
                    index = list.StatusValues.Count - 1;
                }

                InputsReference.SetReferenceValue(list.StatusValues[index].Text);
            }

            // Returns SUCCESS for every command, whatever the outcome of the write.
            return ExecuteStateEnum.SUCCESS;
        }

        protected override List<string> SupportedCommands => new List<string>()
        {
            "action.devices.commands.SetInput",
            "action.devices.commands.NextInput",
            "action.devices.commands.PreviousInput"
        };
    }
}
