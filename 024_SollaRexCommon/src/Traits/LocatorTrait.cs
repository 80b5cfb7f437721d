/*
 * Adds a locate capability whose behaviour comes entirely from two linked functions. The trait is
 * advertised only when the Locate function is linked. A Locate command runs either that function
 * or, when asked for silence, the Stop Locating function. The trait reports no state.
 */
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
    [Serializable]
    public class LocatorTrait : TraitBase
    {
        public LocatorTrait()
            : base()
        {
            LocateFunctionReference = new FunctionReference();
            StopLocatingFunctionReference = new FunctionReference();
        }

        public LocatorTrait(SerializationInfo info, StreamingContext contex)
            : base(info, contex)
        {
        }

        [SettingInfo(DisplayName = "Locate")]
        public FunctionReference LocateFunctionReference { get; set; }

        [SettingInfo(DisplayName = "Stop Locating",Description ="[Optional]")]
        public FunctionReference StopLocatingFunctionReference { get; set; }

        public override void GetAttributes(GoogleDevice device)
        {
            if (!IsSet())
            {
                return;
            }

            device.Traits.Add("action.devices.traits.Locator");
        }

        public override void GetStates(JObject jStates)
        {
        }

        /// <summary>
        /// Only the Locate function decides whether the trait is set; Stop Locating is optional.
        /// </summary>
        public override bool IsSet()
        {
            return !LocateFunctionReference.Empty;
        }

        protected override ExecuteStateEnum FulfillCommand(RequestExecution command, JObject jStates)
        {
            if (command.Command == "action.devices.commands.Locate")
            {
                // Silence is honoured only when the key is present and true; a missing key or
                // false falls through to the Locate function.
                if (command.Params.ContainsKey("silence"))
                {
                    if (command.Params["silence"].ToObject<bool>())
                    {
                        // Returns at once so that Locate is not also started after Stop Locating.
                        StopLocatingFunctionReference.ExecuteFunctionNewThread();
                        return ExecuteStateEnum.SUCCESS;
                    }
                }

                LocateFunctionReference.ExecuteFunctionNewThread();
            }

            // The result does not depend on how the started function turns out.
            return ExecuteStateEnum.SUCCESS;
        }

        protected override List<string> SupportedCommands => new List<string>()
        {
            "action.devices.commands.Locate"
        };
    }
}
