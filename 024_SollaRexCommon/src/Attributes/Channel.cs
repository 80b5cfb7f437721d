/*
 * Describes one channel as JSON key, names and number; Names starts as an empty list, so a fresh
 * instance serializes an empty array, not null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SollaRex.Common.Attributes
{
    /// <summary>
    /// https://developers.google.com/actions/smarthome/traits/tvcontrol
    /// </summary>
    public class Channel
    {
        public Channel()
        {
            Names = new List<string>();
        }

        [JsonProperty("key")]
        public string Key { get; set; }

        [JsonProperty("names")]
        public List<string> Names { get; set; }

        [JsonProperty("number")]
        public string Number { get; set; }
    }
}
