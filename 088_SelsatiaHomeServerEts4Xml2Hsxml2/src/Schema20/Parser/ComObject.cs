/*
 * Shared com object extended with the Id that Application uses as its dictionary key.
 */
namespace Selsatia.HomeServer.Ets4Xml2Hsxml2.Schema20.Parser
{
    using Selsatia.HomeServer.Ets4Xml2Hsxml2.Shared;

    internal class ComObject : Shared.ComObject
    {
        public string Id { get; set; }
    }
}
