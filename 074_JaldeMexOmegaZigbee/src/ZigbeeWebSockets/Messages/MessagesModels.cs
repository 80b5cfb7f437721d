/*
 * Defines the JSON message models for commands exchanged with the gateway. Each model is a
 * CommandCommon subclass whose cmd key has Order 1 and whose payload has a higher order: usually a
 * nested data class under data, sometimes a plain string, and for updateattributes the addr and
 * attrs keys. Classes with a parameterless constructor preset Command to their message name, so a
 * new instance serializes ready to send. On deserialization Newtonsoft runs that constructor and
 * then overwrites Command with the incoming cmd. The announce, init, OTA and ready roots preset
 * nothing, so their Command is null until assigned or read. The permit-join data classes translate
 * their raw addr integer to and from ZigbeeNetworkStates, and the ToString overrides render
 * payloads as comma-separated key = value text for logging.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using JaldeMex.Omega.Zigbee.Devices.Models;
using JaldeMex.Omega.Zigbee.ClassExtensions;
using JaldeMex.Omega.Zigbee.ZigbeeWebSockets.Models;
using System;

namespace JaldeMex.Omega.Zigbee.ZigbeeWebSockets.Messages
{
    #region Common

    /// <summary>
    /// This class represents any received message.
    /// </summary>
    public class CommandCommon : MessageBase
    {
        /// <summary>
        /// This is the command of this message. 
        /// </summary>
        [JsonProperty("cmd", Order = 1)]
        public string Command { get; set; }
    }

    #endregion

    #region Commands (messages sent from the Gateway to the APP)

    /// <summary>
    /// This class represents a received _announceData root message.
    /// </summary>
    public class CommandAnnounceRoot : CommandCommon
    {
        /// <summary>
        /// This is the data root.
        /// </summary>
        [JsonProperty("data", Order = 2)]
        public CommandAnnounceData Data { get; set; }
    }

    /// <summary>
    /// This class represents a received _announceData data message.
    /// </summary>
    public class CommandAnnounceData
    {
        /// <summary>
        /// This is the network address.
        /// </summary>
        [JsonProperty("nwkaddr", Order = 1)]
        public int? NwkAddress { get; set; }

        /// <summary>
        /// This is the IEEE address as a string.
        /// </summary>
        [JsonProperty("ieeeaddr", Order = 2)]
        public string IeeeAddress { get; set; }

        /// <summary>
        /// This method converts to a string object this class.
        /// </summary>
        /// <returns>String with the class final format.</returns>
        public override string ToString()
        {
            // Null values still produce their key. Concatenating a null IeeeAddress gives
            // 'ieeeaddr = ', and a null NwkAddress interpolates as empty. So IeeeAddress A1 with
            // NwkAddress 5 gives 'ieeeaddr = A1, nwkaddr = 5', and an empty object gives 'ieeeaddr
            // = , nwkaddr = '.
            return
                string.Join(", ", new string[] { "ieeeaddr = " + IeeeAddress, $"nwkaddr = {NwkAddress}" });
        }
    }

    /// <summary>
    /// This class represents a 'getgwdata' message.
    /// </summary>
    public class CommandGetGwDataRoot : CommandCommon
    {
        /// <summary>
        /// This class constructor.
        /// </summary>
        public CommandGetGwDataRoot()
        {
            // Only the command name is set, since this class declares no data member.
            Command = "getgwdata";
        }
    }

    /// <summary>
    /// This class represents a received 'getpermitjoin' message.
    /// </summary>
    public class CommandGetPermitJoinRoot : CommandCommon
    {
        /// <summary>
        /// This class constructor.
        /// </summary>
        public CommandGetPermitJoinRoot()
        {
            // Preset so a new request is ready to send; Data stays null unless the caller fills
            // it.
            Command = "getpermitjoin";
        }

        /// <summary>
        /// This is the 'data' part of the message.
        /// </summary>
        [JsonProperty("data", Order = 2)]
        public CommandGetPermitJoinData Data { get; set; }
    }

    /// <summary>
    /// This class represents data in a received 'getpermitjoin' message.
    /// </summary>
    public class CommandGetPermitJoinData
    {
        /// <summary>
        /// This is the permit address.
        /// </summary>
        [JsonProperty("addr", Order = 1)]
        public int? Addr { get; set; }

        /// <summary>
        /// Seconds to allow new nodes to join the network
        /// </summary>
        [JsonProperty("max", Order = 2)]
        public int? Max { get; set; }

        /// <summary>
        /// Gets/Sets the network state as an agnostic <see cref="ZigbeeNetworkStates"/>.
        /// </summary>
        [JsonIgnore]
        public ZigbeeNetworkStates NetworkState
        {
            // Only addr values -1 and 0 map to a state. Null and every other number, for example
            // 60, end at the ArgumentException below, so any addr value outside those two from the
            // gateway makes this getter throw.
            get
            {
                if (Addr != null)
                {
                    // The switch on the nullable value matches only the two constants; any other
                    // value leaves the switch without returning.
                    switch (Addr)
                    {
                        case -1:    // if -1, the network is closed
                            return ZigbeeNetworkStates.Closed;

                        case 0:     // if 0, the network is open
                            return ZigbeeNetworkStates.Open;
                    }
                }

                // Also reached when Addr is null, in which case the message shows an empty value.
                throw new ArgumentException($"Invalid network state value: {Addr}");
            }

            // Setting the state changes only Addr and leaves Max as it was. JsonIgnore keeps
            // NetworkState itself out of the JSON, so the state reaches the gateway only as addr;
            // setting Open, for example, stores 0 and the message carries addr 0.
            set
            {
                switch (value)
                {
                    case ZigbeeNetworkStates.Open:
                        Addr = 0;   // '0' means allow anyone to join
                        break;

                    case ZigbeeNetworkStates.Closed:
                        Addr = -1;   // '-1' means disallow anyone to join
                        break;

                    // Any enum value other than Open and Closed throws before Addr is touched, so
                    // Addr keeps its previous value.
                    default:
                        throw new ArgumentException($"Invalid network state value: {value}");
                }
            }
        }

        /// <summary>
        /// This method converts this class into a string.
        /// </summary>
        /// <returns>This class string format.</returns>
        public override string ToString()
        {
            // Max is printed even though NetworkState never changes it. Addr -1 with Max 60 gives
            // 'addr = -1, max = 60', and null values print as empty.
            return string.Join(", ", new string[] { $"addr = {Addr}", $"max = {Max}" });
        }
    }

    /// <summary>
    /// This class represents a received gwdata root message.
    /// </summary>
    public class CommandGwDataRoot : CommandCommon
    {
        /// <summary>
        /// This is the class constructor.
        /// </summary>
        public CommandGwDataRoot()
        {
            // gwdata is the message whose Data holds the connection mode, IEEE address and
            // firmware details.
            Command = "gwdata";
        }

        /// <summary>
        /// This is the message associated data.
        /// </summary>
        [JsonProperty("data", Order = 2)]
        public CommandGwDataData Data { get; set; }
    }

    /// <summary>
    /// This class represents a received gwdata data message.
    /// </summary>
    public class CommandGwDataData
    {
        /// <summary>
        /// This is the mode.
        /// </summary>
        [JsonProperty("connmode", Order = 1)]
        public string ConnectionMode { get; set; }

        /// <summary>
        /// This is the mac address or ID that can be read with the "getmac" command.
        /// </summary>
        [JsonProperty("ieeeaddr", Order = 2)]
        public string IeeeAddress { get; set; }

        /// <summary>
        /// This indicates if the firmware upgrade is supported.
        /// </summary>
        [JsonProperty("fwupgrade", Order = 3)]
        public bool? FirmwareUpgrade { get; set; }

        /// <summary>
        /// This indicates the firmware version.
        /// </summary>
        [JsonProperty("fwversion", Order = 4)]
        public string FirmwareVersion { get; set; }

        /// <summary>
        /// This method converts to a string object this class.
        /// </summary>
        /// <returns>String with the class final format.</returns>
        public override string ToString()
        {
            // The bool? FirmwareUpgrade prints as True or False, or as empty when null, e.g.
            // 'connmode = m, ieeeaddr = A1, fwupgrade = True, fwversion = v'; null strings leave
            // only their key.
            return
                string.Join(", ", new string[] { "connmode = " + ConnectionMode, "ieeeaddr = " + IeeeAddress, $"fwupgrade = {FirmwareUpgrade}", "fwversion = " + FirmwareVersion });
        }
    }

    /// <summary>
    /// This class represents a received 'init' message.
    /// </summary>
    public class CommandInitRoot : CommandCommon
    {
    }

    /// <summary>
    /// This class represents a received 'leave' message.
    /// </summary>
    public class CommandLeaveRoot : CommandCommon
    {
        /// <summary>
        /// This class constructor.
        /// </summary>
        public CommandLeaveRoot()
        {
            // leave uses the same nwkaddr and ieeeaddr keys as the announce data, but names the
            // number NetworkAddress.
            Command = "leave";
        }

        /// <summary>
        /// This is the 'data' part of the message.
        /// </summary>
        [JsonProperty("data", Order = 2)]
        public CommandLeaveData Data { get; set; }
    }

    /// <summary>
    /// This class represents data in a received 'leave' message.
    /// </summary>
    public class CommandLeaveData
    {
        /// <summary>
        /// This is the network address.
        /// </summary>
        [JsonProperty("nwkaddr", Order = 1)]
        public int? NetworkAddress { get; set; }

        /// <summary>
        /// This is the IEEE address as a string.
        /// </summary>
        [JsonProperty("ieeeaddr", Order = 2)]
        public string IeeeAddress { get; set; }

        /// <summary>
        /// This method converts to a string object this class.
        /// </summary>
        /// <returns>String with the class final format.</returns>
        public override string ToString()
        {
            // Same layout as the announce data: IEEE address first, then the network address, with
            // nulls printed as empty.
            return
                string.Join(", ", new string[] { "ieeeaddr = " + IeeeAddress, $"nwkaddr = {NetworkAddress}" });
        }
    }

    /// <summary>
    /// This class represents an OTA message.
    /// </summary>
    public class CommandOtaRoot : CommandCommon
    {
        /// <summary>
        /// This is the data part.
        /// </summary>
        [JsonProperty("data", Order = 2)]
        public CommandOtaData Data { get; set; }
    }

    /// <summary>
    /// This class represents the OTA message data part.
    /// </summary>
    public class CommandOtaData
    {
        /// <summary>
        /// This is the update progress percentage OR the fail message.
        /// </summary>
        [JsonProperty("progress", Order = 1)]
        public int? Progress { get; set; }

        /// <summary>
        /// True if the OTA was completed.
        /// </summary>
        [JsonProperty("complete", Order = 2)]
        public bool? Complete { get; set; }

        /// <summary>
        /// The IEEE address.
        /// </summary>
        [JsonProperty("ieeeaddr", Order = 3)]
        public string IeeeAddress { get; set; }

        /// <summary>
        /// This is the time elapsed since the update began.
        /// </summary>
        [JsonProperty("elapsed", Order = 4)]
        public int? Elapsed { get; set; }

        /// <summary>
        /// Converts this class to its string format
        /// </summary>
        /// <returns>This class string format.</returns>
        public override string ToString()
        {
            // All four fields always appear, nulls as empty. Progress 40, Complete false,
            // IeeeAddress A1 and Elapsed 12 give 'progress = 40, complete = False, ieeeaddr = A1,
            // elapsed = 12'.
            return
                string.Join(", ", new string[] { $"progress = {Progress}",  $"complete = {Complete}", "ieeeaddr = " + IeeeAddress, $"elapsed = {Elapsed}" });
        }
    }

    /// <summary>
    /// This class represents a received 'provisioning_failed' message.
    /// </summary>
    public class CommandProvisioningFailedRoot : CommandCommon
    {
        /// <summary>
        /// This class constructor.
        /// </summary>
        public CommandProvisioningFailedRoot()
        {
            // The failure details arrive as a plain string under data, not as an object, so this
            // model does not parse them any further.
            Command = "provisioning_failed";
        }

        /// <summary>
        /// This is the 'data' part of the message.
        /// </summary>
        [JsonProperty("data", Order = 2)]
        public string Data { get; set; }
    }

    /// <summary>
    /// This class represents a received 'ready' message.
    /// </summary>
    public class CommandReadyRoot : CommandCommon
    {
        /// <summary>
        /// This is the message associated data.
        /// </summary>
        [JsonProperty("data", Order = 2)]
        public CommandGwDataData Data { get; set; }
    }

    /// <summary>
    /// This class represents a received 'reload' message.
    /// </summary>
    public class CommandReloadRoot : CommandCommon
    {
        /// <summary>
        /// This class constructor.
        /// </summary>
        public CommandReloadRoot()
        {
            // reload carries no payload, so the command name is the whole message this class
            // declares.
            Command = "reload";
        }
    }

    /// <summary>
    /// This class represents a received 'setpermitjoin' message.
    /// </summary>
    public class CommandSetPermitJoinRoot : CommandCommon
    {
        /// <summary>
        /// This class constructor.
        /// </summary>
        public CommandSetPermitJoinRoot()
        {
            // setpermitjoin carries only addr, while the getpermitjoin data also has max.
            Command = "setpermitjoin";
        }

        /// <summary>
        /// This is the 'data' part of the message.
        /// </summary>
        [JsonProperty("data", Order = 2)]
        public CommandSetPermitJoinData Data { get; set; }
    }

    /// <summary>
    /// This class represents data in a received 'setpermitjoin' message.
    /// </summary>
    public class CommandSetPermitJoinData
    {
        /// <summary>
        /// This is the permit address.
        /// </summary>
        [JsonProperty("addr", Order = 1)]
        public int? Addr { get; set; }

        /// <summary>
        /// Gets/Sets the network state as an agnostic <see cref="ZigbeeNetworkStates"/> value.
        /// </summary>
        [JsonIgnore]
        public ZigbeeNetworkStates NetworkState
        {
            // Same mapping as the getpermitjoin data: -1 reads as Closed, 0 as Open, and null or
            // any other number throws.
            get
            {
                if (Addr != null)
                {
                    switch (Addr)
                    {
                        case -1:    // if -1, the network is closed
                            return ZigbeeNetworkStates.Closed;

                        case 0:     // if 0, the network is open
                            return ZigbeeNetworkStates.Open;
                    }
                }

                throw new ArgumentException($"Invalid network state value: {Addr}");
            }

            // Open writes 0 and Closed writes -1; any other enum value throws and leaves Addr
            // unchanged.
            set
            {
                switch (value)
                {
                    case ZigbeeNetworkStates.Open:
                        Addr = 0;   // '0' means allow anyone to join
                        break;

                    case ZigbeeNetworkStates.Closed:
                        Addr = -1;   // '-1' means disallow anyone to join
                        break;

                    default:
                        throw new ArgumentException($"Invalid network state value: {value}");
                }
            }
        }

        /// <summary>
        /// This method converts this class into a string.
        /// </summary>
        /// <returns>This class string format.</returns>
        public override string ToString()
        {
            // With one entry the join adds no separator, so the result is 'addr = -1', 'addr = 0',
            // or 'addr = ' for null.
            return string.Join(", ", new string[] { $"addr = {Addr}" });
        }
    }

    /// <summary>
    /// This class represents a received 'stop' message.
    /// </summary>
    public class CommandStopRoot : CommandCommon
    {
        /// <summary>
        /// This class constructor.
        /// </summary>
        public CommandStopRoot()
        {
            // The stop payload is a plain string under data.
            Command = "stop";
        }

        /// <summary>
        /// This is the 'data' part of the message.
        /// </summary>
        [JsonProperty("data", Order = 2)]
        public string Data { get; set; }
    }

    /// <summary>
    /// This class represents a received 'updateattributes' message.
    /// </summary>
    public class CommandUpdateAttributesRoot : CommandCommon
    {
        /// <summary>
        /// Class constructor for 'CommandUpdateAttributesRoot'
        /// </summary>
        /// <param name="address">IEEE address</param>
        public CommandUpdateAttributesRoot(string address)
        {
            // Command and Address come from the constructor, and Attributes starts as an empty
            // dictionary instead of null. Callers can therefore add name-to-int entries straight
            // away, and attrs is written as an empty object when none are added.
            Command = "updateattributes";
            Address = address;
            Attributes = new Dictionary<string, int>() ;
        }

        /// <summary>
        /// Ieee address as a string.
        /// </summary>
        [JsonProperty("addr", Order = 2)]
        public string Address { get; set; }

        /// <summary>
        /// The data part of the command which 
        /// contains everything pertaining to the message
        /// </summary>
        [JsonProperty("attrs", Order = 3)]
        public Dictionary<string, int> Attributes { get; set; }
    }

    /// <summary>
    /// This class represents a received Zcl message.
    /// </summary>
    public class CommandZclRoot : CommandCommon
    {
        /// <summary>
        /// This class constructor.
        /// </summary>
        public CommandZclRoot()
        {
            // zcl messages carry the cluster reply or command in Data.
            Command = "zcl";
        }

        /// <summary>
        /// This is the message associated data.
        /// </summary>
        [JsonProperty("data", Order = 2)]
        public CommandZclData Data { get; set; }
    }

    /// <summary>
    /// This is the header for a ZigBee cluster response message.
    /// </summary>
    public class CommandZclData
    {
        /// <summary>
        /// This is the Ieee address as a string.
        /// </summary>
        [JsonProperty("addr", Order = 1)]
        public string Address { get; set; }

        /// <summary>
        /// This is the function/command name.
        /// </summary>
        [JsonProperty("fn", Order = 2)]
        public string Function { get; set; }

        /// <summary>
        /// These are the command name arguments.
        /// </summary>
        [JsonProperty("args", Order = 3)]
        public List<object> Args { get; set; }

        /// <summary>
        /// The device endpoint.
        /// </summary>
        [JsonProperty("ep", Order = 4)]
        public int? Ep { get; set; }

        /// <summary>
        /// The result. It will depend on the context.
        /// </summary>
        [JsonProperty("result")]
        public object Result { get; set; }

        /// <summary>
        /// The sender of this message.
        /// It is NULL most of the time.
        /// </summary>
        [JsonProperty("from")]
        public string From { get; set; }

        /// <summary>
        /// If an error occurs this field will have a string with at least contains the 'DONE' text,
        /// e.g. 'DONE|Error:0x1024|Packet length 1 too short'.
        /// It will be null if no error occurs.
        /// </summary>
        [JsonProperty("error")]
        public string Error { get; set; }

        /////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Converts this class to its string format
        /// </summary>
        /// <returns>This class string format.</returns>
        public override string ToString()
        {
            // Builds the text only from fields that are set, in the fixed order addr, args, ep,
            // fn, from, result; Error is not included. Address X, Function on and Ep 1 give 'addr
            // = X, ep = 1, fn = on', and an object with nothing set gives an empty string.
            var parts = new List<string>();

            if (Address != null)
            {
                parts.Add("addr = " + Address);
            }

            // An empty args list is skipped just like a null one. Otherwise each argument uses its
            // own ToString, so the arguments 1 and a become 'args = [ 1, a ]'.
            if (Args != null && Args.Count > 0)
            {
                parts.Add("args = [ " + string.Join(", ", Args) + " ]");
            }

            if (Ep != null)
            {
                parts.Add($"ep = {Ep}");
            }

            if (Function != null)
            {
                parts.Add("fn = " + Function);
            }

            if (From != null)
            {
                parts.Add("from = " + From);
            }

            // Result is an object whose type depends on the reply, so its text is whatever that
            // type's ToString gives.
            if (Result != null)
            {
                parts.Add($"result = {Result}");
            }

            return string.Join(", ", parts);
        }
    }

    #endregion
}
