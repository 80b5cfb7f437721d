/*
 * Adds an open and close capability backed by one linked integer percentage. InvertValue flips the
 * scale in both directions: GetStates turns the stored value into the reported one, and
 * FulfillCommand turns requested values back into stored ones. GetAttributes advertises
 * discrete-only mode and at most one of command-only or query-only. OnStart and OnStop attach and
 * detach the base PropertyChanged handler.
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
    public class OpenCloseTrait : TraitBase
    {
        public OpenCloseTrait()
            : base()
        {
            OpenPercentReference = new GoogleValueInteger();
            DiscreteOnly = false;
        }

        public OpenCloseTrait(SerializationInfo info, StreamingContext contex)
            : base(info, contex)
        {
        }

        [SettingInfo(DisplayName = "Discrete Only", Description = "When set to true, this indicates that the device must either be fully open or fully closed (that is, it does not support values between 0% and 100%).")]
        public bool DiscreteOnly { get; set; }

        [SettingInfo(DisplayName = "Open Percent", Description = "Indicates the percentage that a device is opened where 0 is closed and 100 is fully open.", ObjectReferenceTypeFilter = "System.Int32, System.Private.CoreLib; System.Double, System.Private.CoreLib")]
        public GoogleValueInteger OpenPercentReference { get; set; }

        [SettingInfo(DisplayName = "Invert Value", Description = "When set to true, value 0 is fully open, and value 100 is closed.")]
        public bool InvertValue { get; set; }

        [SettingInfo(DisplayName = "Command Or Query Only")]
        public CommandOrQueryOnly CommandOrQuery { get; set; }

        protected override void OnStart()
        {
            base.OnStart();

            OpenPercentReference.PropertyChanged += PropertyChanged;
        }

        protected override void OnStop()
        {
            base.OnStop();

            OpenPercentReference.PropertyChanged -= PropertyChanged;
        }

        public override void GetAttributes(GoogleDevice device)
        {
            if (!IsSet())
            {
                return;
            }

            device.AddTrait("action.devices.traits.OpenClose");

            // Unlike the other flags, discreteOnlyOpenClose is always sent, whether true or false.
            device.AddAttribute("discreteOnlyOpenClose", DiscreteOnly);

            // The two options exclude each other, so at most one of commandOnlyOpenClose and
            // queryOnlyOpenClose is added, and neither is added for any other value.
            if (CommandOrQuery == CommandOrQueryOnly.CommandOnly)
            {
                device.AddAttribute("commandOnlyOpenClose", true);
            }
            else if (CommandOrQuery == CommandOrQueryOnly.QueryOnly)
            {
                device.AddAttribute("queryOnlyOpenClose", true);
            }
        }

        public override void GetStates(JObject jStates)
        {
            if (!IsSet())
            {
                return;
            }

            int openPercent = (int)OpenPercentReference.GetValue();
            // With inversion a stored 30 is reported as 70 open.
            if (InvertValue == true)
            {
                openPercent = 100 - openPercent;
            }

            AddState(jStates, "openPercent", openPercent);
        }

        public override bool IsSet()
        {
            return !OpenPercentReference.Empty;
        }

        protected override ExecuteStateEnum FulfillCommand(RequestExecution command, JObject jStates)
        {
            if (command.Command == "action.devices.commands.OpenClose")
            {
                int openPercent = command.Params["openPercent"].ToObject<int>();
                // The same mapping runs backwards: a request for 70 open stores 30 when inverted.
                if (InvertValue == true)
                {
                    openPercent = 100 - openPercent;
                }
                OpenPercentReference.SetReferenceValue(openPercent);
            }
            else if (command.Command == "action.devices.commands.OpenCloseRelative")
            {
                int openRelativePercent = command.Params["openRelativePercent"].ToObject<int>();
                if(InvertValue == true)
                {
                    // A relative step only changes sign under inversion: +20 becomes -20, applied
                    // to the stored value.
                    openRelativePercent *= -1;
                }

                // The step is added to the stored value, not the reported one, which is why its
                // sign is flipped above.
                int openPercent = (int)OpenPercentReference.GetValue();
                OpenPercentReference.SetReferenceValue(openPercent + openRelativePercent);
            }

            return ExecuteStateEnum.SUCCESS;
        }

        protected override List<string> SupportedCommands => new List<string>()
        {
            "action.devices.commands.OpenClose"
        };
    }
}
