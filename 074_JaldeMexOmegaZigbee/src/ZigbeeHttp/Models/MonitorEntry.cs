/*
 * One row of the Zigbee network monitor: a message received from the gateway.
 */
using System;

namespace JaldeMex.Omega.Zigbee.ZigbeeHttp.Models
{
    public class MonitorEntry
    {
        public int Id { get; set; }

        public DateTime DateTime { get; set; }

        public string Type { get; set; }

        public int? LinkQuality { get; set; }

        /// <summary>
        /// The link quality as text, empty when the message carries none.
        /// </summary>
        public string LinkQualityStr => LinkQuality?.ToString() ?? string.Empty;

        public string Address { get; set; }

        public string Name { get; set; }

        public string Model { get; set; }

        public string Cluster { get; set; }

        public int? Group { get; set; }

        public string Action { get; set; }

        public string Data { get; set; }
    }
}
