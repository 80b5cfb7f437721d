/*
 * An appliance group of the Alexa service node: the endpoints below it (also in folders) are what
 * discovery lists for a user whose access points at this group.
 */
using System.Runtime.Serialization;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using ObdaLio.Common.Discovery;

namespace ObdaLio
{
    [Serializable]
    [NodeInfo(DisplayName = "Endpoints", Icon = "Alexa.svg", Info = "Alexa endpoints node.", Parents = "ObdaLio.Alexa, ObdaLio")]
    public class Endpoints : NodeBase
    {
        public Endpoints() { }

        public Endpoints(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt) { }

        /// <summary>The Discover.Response with every endpoint of the group.</summary>
        public DiscoverResponse GetEndpoints()
        {
            var response = new DiscoverResponse();
            response.Event.Payload.Endpoints = Host.GetSubobjects<Endpoint>().Select(endpoint => endpoint.GetDiscoveryEndpoint()).ToList();
            return response;
        }
    }

    [Serializable]
    [NodeInfo(DisplayName = "Folder", Icon = "Folder.svg", Info = "Folder for Alexa endpoints.",
              Parents = "ObdaLio.Endpoints, ObdaLio; ObdaLio.EndpointsFolder, ObdaLio", FolderNode = true)]
    public class EndpointsFolder : NodeBase
    {
        public EndpointsFolder() { }

        public EndpointsFolder(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt) { }
    }
}
