/*
 * Presents one linked boolean as a single named toggle in the smart-home Toggles trait. The
 * toggle's name is the name of the referenced host object. That same name is the key in the
 * available-toggles attribute, in the reported current settings and in incoming SetToggles
 * updates. OnStart and OnStop attach and detach the shared PropertyChanged handler.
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
    public class TogglesTrait : TraitBase, IConfigurable, ISerializable
    {
        /// <summary>
        /// The toggle starts unlinked, and English is the default language for its name.
        /// </summary>
        public TogglesTrait() : base()
        {
            ToggleReference = new References.GoogleValueBoolean();
            Language = LanguageEnum.English;
        }
        public TogglesTrait(SerializationInfo info, StreamingContext contex) : base(info, contex) { }

        #region SETTINGS
        [SettingInfo(DisplayName = "Toggle", ObjectReferenceTypeFilter = "System.Boolean, System.Private.CoreLib")]
        public References.GoogleValueBoolean ToggleReference { get; set; }

        [SettingInfo(DisplayName = "Language", Description = "Language in which toggle name is.")]
        public LanguageEnum Language { get; set; }
        #endregion SETTINGS

        protected override void OnStart()
        {
            base.OnStart();
            ToggleReference.PropertyChanged += PropertyChanged;
        }

        protected override void OnStop()
        {
            base.OnStop();
            ToggleReference.PropertyChanged -= PropertyChanged;
        }

        public override void GetAttributes(GoogleDevice device)
        {
            if (!IsSet())
                return;

            device.Traits.Add("action.devices.traits.Toggles");

            //availableToggles
            Attributes.AvailableToggle[] availableToggles = new Attributes.AvailableToggle[]
            {
                new Attributes.AvailableToggle(ToggleReference.ReferencedHost.Name, Language)
            };
            // The array always holds exactly one entry, named after the referenced host and tagged
            // with the configured language.
            device.Attributes.Add("availableToggles", JToken.FromObject(availableToggles));
        }

        public override void GetStates(JObject jStates)
        {
            if (!IsSet())
                return;

            // The state maps the host name to the current value. For example, a host named Light
            // that is on gives currentToggleSettings {"Light": true}.
            Dictionary<string, bool> currentToggleSettings = new Dictionary<string, bool>();
            currentToggleSettings.Add(ToggleReference.ReferencedHost.Name, (bool)ToggleReference.GetValue());
            AddState(jStates, "currentToggleSettings", JToken.FromObject(currentToggleSettings));
        }

        public override bool IsSet()
        {
            return !(ToggleReference.Empty);
        }

        protected override ExecuteStateEnum FulfillCommand(RequestExecution command, JObject jStates)
        {
            if(command.Command == "action.devices.commands.SetToggles")
            {
                // The update dictionary is matched by exact key against the host name. A request
                // without that key returns ERROR, and any other keys are ignored.
                var updateToggleSettings = command.Params["updateToggleSettings"].ToObject<Dictionary<string, bool>>();
                if (updateToggleSettings.ContainsKey(ToggleReference.ReferencedHost.Name))
                    ToggleReference.SetReferenceValue(updateToggleSettings[ToggleReference.ReferencedHost.Name]);
                else
                    return ExecuteStateEnum.ERROR;
            }
            // Commands other than SetToggles return SUCCESS without changes.
            return ExecuteStateEnum.SUCCESS;
        }

        protected override List<string> SupportedCommands => new List<string>()
        {
            "action.devices.commands.SetToggles"
        };
    }
}
