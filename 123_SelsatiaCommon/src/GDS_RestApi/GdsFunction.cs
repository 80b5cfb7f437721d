/*
 * Data contract for a function entry: function type, channel type and display name, plus nested
 * data point definitions and key/value parameters, with uid inherited from GdsBase.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Selsatia.Common.GDS_RestApi
{
    [DataContract]
    public class GdsFunction : GdsBase
    {
        [DataMember(Name = "functionType")]
        public string FunctionType { get; set; }

        [DataMember(Name = "channelType")]
        public string ChannelType { get; set; }

        [DataMember(Name = "displayName")]
        public string DisplayName { get; set; }

        [DataMember(Name = "dataPoints")]
        public List<GdsDataPointDefinition> DataPoints { get; set; }

        [DataMember(Name = "parameters")]
        public List<GdsParameter> Parameters { get; set; }

        /// <summary>
        /// Both lists start empty rather than null, so a newly built function can take data points
        /// and parameters at once.
        /// </summary>
        public GdsFunction()
        {
            DataPoints = new List<GdsDataPointDefinition>();
            Parameters = new List<GdsParameter>();
        }
    }
}
