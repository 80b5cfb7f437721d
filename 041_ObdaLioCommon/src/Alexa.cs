/*
 * Answers a smart-speaker request with either the configured endpoint list or one endpoint's
 * reply. Discovery directives read endpoints from the node named by the appliance group and add
 * the licence access id to each endpoint's cookie. Other directives go to the Endpoint subnode
 * whose ID matches the directive's endpoint id. Any exception is written to the console and the
 * caller gets null.
 */
using System;
using System.Linq;
using BOSCommon.Node;
using BOSCommon.Node.Common;
using BOSCommon.Node.Attributes;
using ObdaLio.Common;
using ObdaLio.Common.Discovery;
using ObdaLio.Helpers;
using BOSCommon.Data;
using System.Runtime.Serialization;


namespace ObdaLio
{
    [Serializable]
    [NodeInfo(Icon = "Alexa.svg", Info = "Alexa service node.", SystemNode = true, DisplayName = "Alexa")]
    public class Alexa : NodeBase
    {
        public Alexa() { }
  
        public Alexa(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt) { }

        public object AlexaRequest(AlexaRequest request)
        {
            try
            {
                // Both namespace and name must match, so any other Alexa.Discovery directive falls
                // through to endpoint handling.
                if (request.Directive.Header.Namespace == "Alexa.Discovery" && request.Directive.Header.Name == "Discover")
                {
                    return GetAlexaEndpoints(request.Directive.Header.ApplianceGroup);
                }
                return HandleRequest(request);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }

            return null;
        }
        private DiscoverResponse GetAlexaEndpoints(String applianceGroup)
        {
            // If the node is missing or is not Endpoints, newValue is null and the loop below
            // throws, so AlexaRequest returns null.
            DiscoverResponse newValue = (Host.GetNode(applianceGroup)?.NodeObject as Endpoints)?.GetEndpoints();
            var license = (License2)Host.MainNode.CallFunction("GetLicense", null);
            newValue.Event.Payload.Endpoints.ToList().ForEach(x =>
            {
                x.Cookie.Add("AccessId", license.AccessID);
            });
            return newValue;
        }
        private AlexaResponse HandleRequest(AlexaRequest alexaRequest)
        {
            var endpointId = alexaRequest.Directive.Endpoint.EndpointId;
            // SingleOrDefault throws if two subnodes share the ID, and the outer catch then
            // returns null.
            var endpointNode = Host.GetSubnodes(@"ObdaLio.Endpoint, ObdaLio").SingleOrDefault(x => x.ID == endpointId);
            if (endpointNode == null)
            {
                return AlexaErrorResponseHelper.CreateErrorResponse(alexaRequest.Directive, Common.Enums.AlexaErrorResponseEnum.NO_SUCH_ENDPOINT, "Endpoint does not exist.");
            }
            return ((Endpoint)endpointNode.NodeObject).HandleRequest(alexaRequest);
        }
    }
}
