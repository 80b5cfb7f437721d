/*
 * Maps an enum reference whose status values form the channel list to the Channel trait.
 * GetAttributes turns each status value into an available channel. FulfillCommand selects a
 * channel by code or number, steps through the list by a relative offset, and refuses a return to
 * the previous channel. No state is reported, since GetStates adds nothing, and OnStart and OnStop
 * attach and detach the change handler in pairs.
 */
using BOSCommon.ValueTypes;
using SollaRex.Common.Attributes;
using SollaRex.Common.Data;
using SollaRex.Common.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SollaRex.Common.Traits
{
    /// <summary>
    /// Applies to devices that are capable of setting a channel, like a TV.
    /// GoogleHome Name: Channel
    /// Command: selectChannel, relativeChannel, returnChannel
    /// Attributes: availableChannels
    /// States:
    /// </summary>
    [Serializable]
    public class ChannelTrait : TraitBase
    {
        /// <summary>
        /// 
        /// </summary>
        public ChannelTrait()
        {
            ChannelsReference = new References.GoogleValueBOSEnum();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="info"></param>
        /// <param name="contex"></param>
        public ChannelTrait(SerializationInfo info, StreamingContext contex)
            : base(info, contex)
        {
        }

        /// <summary>
        /// 
        /// </summary>
        [BOSCommon.Object.Attributes.SettingInfo(DisplayName = "Channels", Description = "List of channels.", ObjectReferenceTypeFilter = "BOSCommon.ValueTypes.BOSEnum, BOSCommon")]
        public References.GoogleValueBOSEnum ChannelsReference { get; set; }

        /// <summary>
        /// 
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            ChannelsReference.PropertyChanged += PropertyChanged;
        }

        /// <summary>
        /// 
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();
            ChannelsReference.PropertyChanged -= PropertyChanged;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="device"></param>
        public override void GetAttributes(GoogleDevice device)
        {
            if (!IsSet())
            {
                return;
            }
            device.Traits.Add("action.devices.traits.Channel");
            // The bound enum's StatusValues form the channel list; when Value is null the trait is
            // still declared, only without availableChannels.
            BOSEnum cChannels = (BOSEnum)ChannelsReference.Value;

            if(cChannels != null)
            {
                List<Channel> lChannels = new List<Channel>();
                foreach(var item in cChannels.StatusValues)
                {
                    // Key and the only name are the status text, while Number is the status value
                    // as a string; status value 7 with text "News" becomes key "News", names
                    // ["News"], number "7".
                    var channel = new Channel
                    {
                        Key = item.Text,
                        Names = new List<string> { item.Text },
                        Number = item.Value.ToString()
                    };
                    lChannels.Add(channel);
                }
                device.Attributes.Add("availableChannels", Newtonsoft.Json.Linq.JToken.FromObject(lChannels));
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="jStates"></param>
        public override void GetStates(Newtonsoft.Json.Linq.JObject jStates)
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public override bool IsSet()
        {
            if (ChannelsReference.Empty)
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
            if(command.Command == "action.devices.commands.selectChannel")
            {
                // channelCode wins when both keys are present. A code is matched against the channel
                // texts; a number selects the status whose value GetAttributes lists as its number,
                // else it is matched against the texts too. The write's result is answered, and a
                // request with neither changes nothing yet still returns success.
                if (command.Params.ContainsKey("channelCode"))
                {
                    string sChannelCode = command.Params["channelCode"].ToObject<string>();
                    return ChannelsReference.SetReferenceValue(sChannelCode);
                }
                else if (command.Params.ContainsKey("channelNumber"))
                {
                    string sChannelNumber = command.Params["channelNumber"].ToObject<string>();
                    var channel = ((BOSEnum)ChannelsReference.GetValue()).StatusValues.Find(x => x.Value.ToString() == sChannelNumber);
                    return ChannelsReference.SetReferenceValue(channel != null ? channel.Text : sChannelNumber);
                }
            }
            else if(command.Command == "action.devices.commands.relativeChannel")
            {
                int iRelativeChannelChange = command.Params["relativeChannelChange"].ToObject<int>();
                // GetValue gives the current selection, whose Mode is compared with each status
                // value to find its position in the list.
                var currentChannel = (BOSEnum)ChannelsReference.GetValue();
                var allChannels = (BOSEnum)ChannelsReference.Value;
                if (allChannels == null)
                    return ExecuteStateEnum.SUCCESS;
                // When the current mode is not in the list FindIndex gives -1, so a change of +1
                // lands on the first channel.
                int iChannel = allChannels.StatusValues.FindIndex(x => x.Value == currentChannel.Mode);
                iChannel += iRelativeChannelChange;
                // The new position is clamped to the list bounds rather than wrapping: with five
                // channels, index 3 plus 4 gives 7 and becomes 4, and index 1 minus 3 gives -2 and
                // becomes 0.
                if (iChannel < 0)
                    iChannel = 0;
                if (iChannel > allChannels.StatusValues.Count - 1)
                    iChannel = allChannels.StatusValues.Count - 1;
                // The target is selected by its text, not by its number.
                ChannelsReference.SetReferenceValue(allChannels.StatusValues[iChannel].Text);
            }
            else if(command.Command == "action.devices.commands.returnChannel")
            {
                // No previous channel is recorded, so returnChannel is always answered with an
                // error.
                return ExecuteStateEnum.ERROR;
            }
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
                    "action.devices.commands.selectChannel",
                    "action.devices.commands.relativeChannel",
                    "action.devices.commands.returnChannel",
                };
            }
        }

    }
}
