/*
 * Channel types of the library: a channel of a product has a type, which lists its presets and
 * its datapoints.
 */
using System.Collections.Generic;
using Welsaria.Omega.Core.Library.Commons;

namespace Welsaria.Omega.Core.Library.ChannelTypes
{
    /// <summary>
    /// A named set of parameter values (parameter id to value).
    /// </summary>
    public class Preset : LibraryItem
    {
        public bool IsScene { get; set; }
        public bool IsDefault { get; set; }
        public Dictionary<string, string> Values { get; } = new Dictionary<string, string>();
    }

    public class ChannelType : LibraryItem
    {
        public string PresetsText { get; set; }
        public List<Preset> Presets { get; } = new List<Preset>();
    }

    public class Channel : LibraryItem
    {
        public ChannelType Type { get; set; }
        public List<Datapoint> Datapoints { get; } = new List<Datapoint>();
    }

    public class Datapoint : LibraryItem
    {
        public bool IsOutput { get; set; }

        /// <summary>
        /// The main connection code (datapoint type) of the datapoint.
        /// </summary>
        public ConnectionCode MainCC { get; set; }
    }

    /// <summary>
    /// A datapoint type: its abbreviation, size in bits and DPT number.
    /// </summary>
    public class ConnectionCode
    {
        public string Abbrev { get; set; }
        public int Size { get; set; }
        public string DPT { get; set; }
    }
}
