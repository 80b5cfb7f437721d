/*
 * Holds one parsed com object instance reference: its link list, its datapoint type and the RefId
 * wrapper built by SetRefId.
 */
namespace Selsatia.HomeServer.Ets4Xml2Hsxml2.Schema20.Parser
{
    internal class ComObjectInstanceRef
    {
        public ComObjectInstanceRefId RefId { get; set; }

        public string[] Links { get; set; }

        public string DatapointType { get; set; }

        public void SetRefId(string value)
        {
            this.RefId = new ComObjectInstanceRefId(value);
        }
    }
}
