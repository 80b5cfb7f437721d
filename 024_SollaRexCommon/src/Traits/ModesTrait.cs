/*
 * Adds a modes capability backed by one linked enum, exposed as a single mode named after the host
 * of the reference. GetAttributes offers every enum item text as a setting of that mode. GetStates
 * reports the current value under the same name. SetModes writes the value sent for that name. The
 * host name is the shared key across all three, so attributes, state and commands must agree on
 * it. OnStart and OnStop attach and detach the base PropertyChanged handler.
 */
using BOSCommon.Object.Attributes;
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
    public class ModesTrait : TraitBase
    {
        public ModesTrait()
            : base()
        {
            ModesReference = new GoogleValueBOSEnum();
            Language = LanguageEnum.English;
            Ordered = false;
        }

        public ModesTrait(SerializationInfo info, StreamingContext contex)
            : base(info, contex)
        {
        }

        [SettingInfo(DisplayName = "Modes Enum", ObjectReferenceTypeFilter = "BOSCommon.ValueTypes.BOSEnum, BOSCommon")]
        public GoogleValueBOSEnum ModesReference { get; set; }

        [SettingInfo(DisplayName = "Language", Description = "Language in which modes are.")]
        public LanguageEnum Language { get; set; }

        [SettingInfo(DisplayName = "Ordered", Description = "If this is set to true, additional grammar for increase/decrease logic will apply, in the order (increasing) of the settings array.")]
        public bool Ordered { get; set; }

        protected override void OnStart()
        {
            base.OnStart();

            ModesReference.PropertyChanged += PropertyChanged;
        }

        protected override void OnStop()
        {
            base.OnStop();

            ModesReference.PropertyChanged -= PropertyChanged;
        }

        public override void GetAttributes(GoogleDevice device)
        {
            if (!IsSet())
            {
                return;
            }

            device.Traits.Add("action.devices.traits.Modes");

            BOSEnum list = (BOSEnum)ModesReference.Value;
            // The mode name is the referenced host's name; Ordered and Language control the
            // grammar for the whole mode, and every setting is added in the same language.
            AvailableMode options = new AvailableMode(ModesReference.ReferencedHost.Name, Ordered, Language);
            // Settings are added in enum order, which is the increasing order used when Ordered is
            // true.
            foreach (EnumItem item in list.StatusValues)
            {
                options.AddSetting(item.Text, Language);
            }

            // The attribute is a list with exactly one mode.
            device.Attributes.Add("availableModes", JToken.FromObject(new List<AvailableMode>(){options}));
        }

        public override void GetStates(JObject jStates)
        {
            if (!IsSet())
            {
                return;
            }

            Dictionary<string, string> settings = new Dictionary<string, string>();
            // For a host named "Fan" whose current value prints as "High", the state becomes
            // {"Fan": "High"}.
            settings.Add(ModesReference.ReferencedHost.Name, ModesReference.GetValue().ToString());

            AddState(jStates, "currentModeSettings", JToken.FromObject(settings));
        }

        public override bool IsSet()
        {
            return !ModesReference.Empty;
        }

        protected override ExecuteStateEnum FulfillCommand(RequestExecution command, JObject jStates)
        {
            if (command.Command == "action.devices.commands.SetModes")
            {
                Dictionary<string, string> modeSettings = command.Params["updateModeSettings"].ToObject<Dictionary<string, string>>();

                // Only the setting for this trait's host name is used; other keys in the request
                // are ignored.
                if (modeSettings.ContainsKey(ModesReference.ReferencedHost.Name))
                {
                    ModesReference.SetReferenceValue(modeSettings[ModesReference.ReferencedHost.Name]);
                }
                else
                {
                    // A request that does not name this host's mode is reported as an error and
                    // writes nothing.
                    return ExecuteStateEnum.ERROR;
                }
            }

            return ExecuteStateEnum.SUCCESS;
        }

        protected override List<string> SupportedCommands => new List<string>()
        {
            "action.devices.commands.SetModes"
        };
    }
}
