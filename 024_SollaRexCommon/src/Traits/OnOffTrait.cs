/*
 * Adds an on and off capability backed by one linked boolean value. GetStates reports it as "on",
 * and an OnOff command writes the requested value and returns the write's own status. OnStart and
 * OnStop attach and detach the base PropertyChanged handler, so changes to the value are only
 * forwarded between those calls.
 */
using BOSCommon.Object.Attributes;
using BOSCommon.References.Common;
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
    public class OnOffTrait : TraitBase
    {
        public OnOffTrait()
            : base()
        {
            OnOffReference = new GoogleValueBoolean();
        }

        public OnOffTrait(SerializationInfo info, StreamingContext contex)
            : base(info, contex)
        {
        }

        [SettingInfo(DisplayName = "On/Off", Description = "The basic on and off functionality for any device that has binary on and off.", ObjectReferenceTypeFilter = "System.Boolean, System.Private.CoreLib")]
        public GoogleValueBoolean OnOffReference { get; set; }

        protected override void OnStart()
        {
            base.OnStart();

            OnOffReference.PropertyChanged += PropertyChanged;
        }

        protected override void OnStop()
        {
            base.OnStop();

            OnOffReference.PropertyChanged -= PropertyChanged;
        }

        public override void GetAttributes(GoogleDevice device)
        {
            if (!IsSet())
            {
                return;
            }

            device.Traits.Add("action.devices.traits.OnOff");
        }

        public override void GetStates(JObject jStates)
        {
            if (!IsSet())
            {
                return;
            }

            // The linked value is cast straight to bool, so a value of another type throws here.
            AddState(jStates, "on", (bool)OnOffReference.GetValue());
        }

        public override bool IsSet()
        {
            return !OnOffReference.Empty;
        }

        protected override ExecuteStateEnum FulfillCommand(RequestExecution command, JObject jStates)
        {
            if (command.Command == "action.devices.commands.OnOff")
            {
                bool on = command.Params["on"].ToObject<bool>();
                // Unlike the commands that always return SUCCESS, this reports whatever the write
                // returns, so a failed write shows up in the result.
                return OnOffReference.SetReferenceValue(on);
            }

            // Other commands leave the value untouched and report SUCCESS.
            return ExecuteStateEnum.SUCCESS;
        }

        protected override List<string> SupportedCommands => new List<string>()
        {
            "action.devices.commands.OnOff"
        };
    }
}
