using System;
using Newtonsoft.Json;
using SollaRex.Common.Attributes;

namespace SollaRex.Common.Data
{
    /// <summary>The ObjectDetection notification: one unclassified object detected now.</summary>
    public class ObjectDetection
    {
        public ObjectDetection()
        {
            Objects = new DetectionObject { Unclassified = 1 };
            DetectionTimestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }

        [JsonProperty("objects")]
        public DetectionObject Objects { get; set; }

        [JsonProperty("priority")]
        public int Priority { get; set; }

        [JsonProperty("detectionTimestamp")]
        public long DetectionTimestamp { get; set; }
    }
}
