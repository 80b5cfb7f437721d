using BOSCommon.Object.Attributes;
using BOSCommon.References;
using SollaRex.Common.Data;
using SollaRex.Common.Enums;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SollaRex.Common.Traits
{
    /// <summary>
    /// Adds a reboot capability whose only behaviour is one linked function. The trait is
    /// advertised only when that function is linked, reports no state, and a Reboot command starts
    /// the function and returns.
    /// </summary>
    [Serializable]
    public class RebootTrait : TraitBase
    {
        public RebootTrait()
            : base()
        {
            RebootFunctionReference = new FunctionReference();
        }

        public RebootTrait(SerializationInfo info, StreamingContext contex)
            : base(info, contex)
        {
        }

        [SettingInfo(DisplayName = "Reboot")]
        public FunctionReference RebootFunctionReference { get; set; }

        public override void GetAttributes(GoogleDevice device)
        {
            if (!IsSet())
            {
                return;
            }

            device.Traits.Add("action.devices.traits.Reboot");
        }

        public override void GetStates(JObject jStates)
        {
        }

        public override bool IsSet()
        {
            return !RebootFunctionReference.Empty;
        }

        protected override ExecuteStateEnum FulfillCommand(RequestExecution command, JObject jStates)
        {
            if (command.Command == "action.devices.commands.Reboot")
            {
                // The function is started on a new thread, and the command returns SUCCESS
                // whatever that function later does.
                RebootFunctionReference.ExecuteFunctionNewThread();
            }

            return ExecuteStateEnum.SUCCESS;
        }

        protected override List<string> SupportedCommands => new List<string>()
        {
            "action.devices.commands.Reboot"
        };
    }
}
