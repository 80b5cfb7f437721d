/*
 * Links a Hardware2Program Id to the ApplicationProgramRefId it points at, as read from
 * Hardware.xml.
 */
namespace Selsatia.HomeServer.Ets4Xml2Hsxml2.Schema20.Parser
{ 
    internal class Hardware2Program
    {
        public string Id { get; set; }
        public string ApplicationProgramRefId { get; set; }
    }
}
