/*
 * Defines a data-contract type that wraps a GdsToHSDataPoint whose read and write addresses both
 * point at one CO id, and a plain Uid and Caption pair.
 */
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using Newtonsoft.Json;
using System.IO.Compression;
using Selsatia.Common.GDS_RestApi;

namespace Velvalin.OutputFiles
{
    [DataContract()]
    public class ConvertDataPoint : GdsBase
    {
        public GdsToHSDataPoint DataPoint { get; set; }

        public static ConvertDataPoint Create(long id, long co_id)
        {
            var result = new ConvertDataPoint();
            result.Id = id;
            result.DataPoint = new GdsToHSDataPoint();
            // Read and Write get the same text, so co_id 42 gives "CO:42" for both.
            result.DataPoint.Read = "CO:" + co_id.ToString();
            result.DataPoint.Write = "CO:" + co_id.ToString();

            return result;
        }

    }

    public class FunctionDescription
    {
        public string Uid { get; set; }
        public string Caption { get; set; }
    }
}
