/*
 * Channel types of the library: a channel of a product has a type, which lists its presets and
 * its datapoints.
 */
using System.Collections.Generic;
using Welsaria.Omega.Core.Library.Commons;
using Welsaria.Omega.Core.Library;

namespace Welsaria.Omega.Core.Library.ChannelTypes
{
    /// <summary>
    /// A named set of parameter values (parameter id to value).
    /// </summary>
    public class ChannelTypePreset : LibraryItem
    {
        public bool IsScene { get; set; }
        public Icon Icon { get; set; }
        public bool IsDefault { get; set; }
        public Dictionary<string, string> Values { get; } = new Dictionary<string, string>();
    }

    public class ChannelType : LibraryItem
    {
        public string PresetsText { get; set; }

        /// <summary>
        /// The business the channels of this type serve (lighting, blind, hvac, socket, other).
        /// </summary>
        public string BusinessCategory { get; set; }

        /// <summary>
        /// How many scenes a channel of this type can take part in (0: no limit).
        /// </summary>
        public int SceneSlots { get; set; }

        /// <summary>
        /// The kind of value the channels of this type take in a scene (None: no scene).
        /// </summary>
        public Model.SceneValueType SceneType { get; set; }
        public List<Section> Sections { get; } = new List<Section>();

        /// <summary>
        /// The datapoints every channel of the type has.
        /// </summary>
        public List<Datapoint> Datapoints { get; } = new List<Datapoint>();
        public List<ChannelTypePreset> Presets { get; } = new List<ChannelTypePreset>();
    }

    public class Channel : LibraryItem
    {
        public ChannelType Type { get; set; }

        /// <summary>
        /// The place of the channel in the product's drawing (column and row from 1).
        /// </summary>
        public int? Col { get; set; }
        public int? Row { get; set; }

        /// <summary>
        /// Shown even when the product hides channels it does not use.
        /// </summary>
        public bool ForceVisible { get; set; }

        /// <summary>
        /// Shown among the channels of an actuator in a panel.
        /// </summary>
        public bool ShowInPanel { get; set; } = true;
        public List<Datapoint> Datapoints { get; } = new List<Datapoint>();

        /// <summary>
        /// The datapoints of the channel: its own, else those of its type.
        /// </summary>
        public IReadOnlyList<Datapoint> GetDatapoints() => Datapoints.Count > 0 ? (IReadOnlyList<Datapoint>)Datapoints : Type?.Datapoints ?? new List<Datapoint>();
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
    public class ConnectionCode : LibraryItem
    {
        public string Abbrev { get; set; }
        public int Size { get; set; }
        public string DPT { get; set; }
    }
}
