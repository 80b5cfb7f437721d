/*
 * Converts gateway messages between JSON text and message objects, and tests two JSON documents
 * for equality regardless of property order. Incoming text is read once into CommandCommon to
 * learn its command, then again into the class for that command, with unknown commands falling
 * back to XMessage.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using JaldeMex.Omega.Zigbee.ZigbeeWebSockets.Messages;

namespace JaldeMex.Omega.Zigbee.Helpers
{
    public static class JsonHelper
    {
        /// <summary>
        /// Turns every empty array into an empty object before reading; the replacement is plain
        /// text, so it also changes "[]" inside string values.
        /// </summary>
        public static XMessage DeserializeMessage(string json)
        {
            json = json.Replace("[]", "{}");
            return JsonConvert.DeserializeObject<XMessage>(json);
        }

        public static MessageBase Deserialize(string json)
        {
            try
            {
                // The typed command classes are read with empty objects turned into empty arrays.
                json = json.Replace("{}", "[]");
                var commandCommon = JsonConvert.DeserializeObject<CommandCommon>(json);

                // A missing or null command takes the default branch.
                switch (commandCommon.Command)
                {
                    case "announce":
                        return JsonConvert.DeserializeObject<CommandAnnounceRoot>(json);
                    case "getgwdata":
                        return JsonConvert.DeserializeObject<CommandGetGwDataRoot>(json);
                    case "gwdata":
                        return JsonConvert.DeserializeObject<CommandGwDataRoot>(json);
                    case "getpermitjoin":
                        return JsonConvert.DeserializeObject<CommandGetPermitJoinRoot>(json);
                    case "leave":
                        return JsonConvert.DeserializeObject<CommandLeaveRoot>(json);
                    case "ota":
                        return JsonConvert.DeserializeObject<CommandOtaRoot>(json);
                    case "setpermitjoin":
                        return JsonConvert.DeserializeObject<CommandSetPermitJoinRoot>(json);
                    case "zcl":
                        return JsonConvert.DeserializeObject<CommandZclRoot>(json);
                    case "updateattributes":
                        return JsonConvert.DeserializeObject<CommandUpdateAttributesRoot>(json);
                    case "reload":
                        return JsonConvert.DeserializeObject<CommandReloadRoot>(json);
                    case "init":
                        return JsonConvert.DeserializeObject<CommandInitRoot>(json);
                    case "ready":
                        return JsonConvert.DeserializeObject<CommandReadyRoot>(json);
                    case "provisioning_failed":
                        return JsonConvert.DeserializeObject<CommandProvisioningFailedRoot>(json);
                    case "stop":
                        return JsonConvert.DeserializeObject<CommandStopRoot>(json);
                    default:
                        // Reverses the earlier swap, so every empty object or array, whichever it
                        // was in the input, reaches XMessage as an empty object, the same form
                        // DeserializeMessage gives.
                        json = json.Replace("[]", "{}");
                        return JsonConvert.DeserializeObject<XMessage>(json);
                }
            }
            catch (Exception e)
            {
                _logger.Info("json: " + json);
                _logger.Error(e);
                // Any failure, including invalid JSON or a literal null document making commandCommon null,
                // is logged with the already rewritten text and yields null, so callers must check
                // the result.
                return null;
            }
        }

        public static string SerializeMessage(XMessage message, Formatting formatting = Formatting.None)
        {
            // Null properties are left out of the output rather than written as null.
            var settings = new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore
            };

            return JsonConvert.SerializeObject(message, formatting, settings);
        }

        public static string Serialize(object message, Formatting formatting = Formatting.None)
        {
            var settings = new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore
            };

            return JsonConvert.SerializeObject(message, formatting, settings);
        }

        public static bool Compare(string json1, string json2)
        {
            // Rebuilds each object with its properties in name order, recursing into nested
            // objects; objects inside arrays are not sorted, and array element order still counts.
            void Sort(JObject jObj)
            {
                var props = jObj.Properties().ToList();
                foreach (var prop in props)
                {
                    // All properties are detached first, because JObject.Add refuses a name the
                    // object still holds.
                    prop.Remove();
                }

                foreach (var prop in props.OrderBy(x => x.Name))
                {
                    jObj.Add(prop);
                    if (prop.Value is JObject v)
                        Sort(v);
                }
            }

            // JObject.Parse throws, uncaught here, on invalid JSON or a non-object root. Example:
            // {"b":1,"a":{"d":2,"c":3}} and {"a":{"c":3,"d":2},"b":1} both print as a then b, with
            // c before d, so the result is true.
            var jObj1 = JObject.Parse(json1);
            Sort(jObj1);
            var n1 = jObj1.ToString();

            var jObj2 = JObject.Parse(json2);
            Sort(jObj2);
            var n2 = jObj2.ToString();

            return n1 == n2;
        }

        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();
    }
}
