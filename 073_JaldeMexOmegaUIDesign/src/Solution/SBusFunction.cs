/*
 * Copies one bus function into a flat, JSON-serializable record: its name, preset, ids, link flag,
 * the channel's order and id, and each of its parameters converted to SParameter. SDevice builds
 * one of these for each function of a bus device.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.UI.Design.Solution
{
    public class SBusFunction
    {
        public string Name { get; set; }

        public string ChannelPresetValue { get; set; }

        public int FunctionId { get; set; }

        public string ChannelId { get; set; }

        public bool IsLinked { get; set; }

        public int Order { get; set; }

        public List<SParameter> ChannelParameters { get; set; }

        /// <summary>
        /// Stores the function as a JSON object
        /// </summary>
        /// <param name="function">The bus function to store</param>
        [JsonConstructor]
        public SBusFunction(BusFunction function)
        {
            // Json.NET finds no JSON property matching this parameter, so it passes null here and
            // then fills the properties through their setters.
            if (function != null)
            {
                Name = function.Name;
                Order = function.Channel.Order;
                ChannelId = function.Channel.Id;
                ChannelPresetValue = function.PresetId;
                FunctionId = function.Id;
                IsLinked = function.IsLinked;
                ChannelParameters =
                    function.GetParameters(true)
                        .Select(c => new SParameter(c))
                        .ToList();
            }
        }
    }
}
