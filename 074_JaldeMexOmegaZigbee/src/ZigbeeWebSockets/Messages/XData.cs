/*
 * Holds the decoded payload of one device frame: frame control flags, sequence number, optional
 * manufacturer code and cluster name, plus one slot for each kind of cluster frame. Newtonsoft
 * fills only the slots whose keys appear in the JSON, so the rest stay null. ToString always
 * returns a dash and never shows the contents.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace JaldeMex.Omega.Zigbee.ZigbeeWebSockets.Messages
{
    public class XData
    {
        // Public Properties

        [JsonProperty("FrameControl")]
        public List<string> FrameControl { get; set; }

        /// <summary>
        /// Nullable, so a frame without a sequence number reads as null rather than 0.
        /// </summary>
        [JsonProperty("TransactionSequenceNumber")]
        public int? TransactionSequenceNumber { get; set; }

        [JsonProperty("GeneralCommandFrame")]
        public XGeneralCommandFrame GeneralCommandFrame { get; set; }

        [JsonProperty("SsIasZoneClusterFrame")]
        public XSsIasZoneClusterFrame SsIasZoneClusterFrame { get; set; }

        /// <summary>
        /// Nullable for the same reason: a missing code stays null.
        /// </summary>
        [JsonProperty("ManufacturerCode")]
        public int? ManufacturerCode { get; set; }

        [JsonProperty("OnOffClusterFrame")]
        public XOnOffClusterFrame OnOffClusterFrame { get; set; }

        [JsonProperty("ScenesClusterFrame")]
        public XScenesClusterFrame ScenesClusterFrame { get; set; }

        [JsonProperty("LevelControlClusterFrame")]
        public XLevelControlClusterFrame LevelControlClusterFrame { get; set; }

        [JsonProperty("OtaClusterFrame")]
        public XOtaClusterFrame OtaClusterFrame { get; set; }

        [JsonProperty("IdentifyClusterFrame")] 
        public XIdentifyClusterFrame IdentifyClusterFrame { get; set; }

        /// <summary>
        /// Unlike its neighbours this is a public field, not a property; Newtonsoft still maps it
        /// through the attribute.
        /// </summary>
        [JsonProperty("ClosuresWindowCoveringClusterFrame")]
        public XClosuresWindowCoveringClusterFrame ClosuresWindowCoveringClusterFrame;

        [JsonProperty("ClusterName")]
        public string ClusterName { get; set; }

        // Methods

        public override string ToString() => "-";
    }
}
