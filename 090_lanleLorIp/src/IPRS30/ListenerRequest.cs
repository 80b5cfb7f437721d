/*
 * Adapts an HttpListenerRequest to the XML-RPC library's IHttpRequest, exposing only the body
 * stream and the HTTP method of the wrapped request.
 */
using System.IO;
using System.Net;
using CookComputing.XmlRpc;

namespace lanleLor.Ip.IPRS30
{
	public class ListenerRequest : IHttpRequest
	{
		private readonly HttpListenerRequest _request;

		public Stream InputStream => _request.InputStream;

		public string HttpMethod => _request.HttpMethod;

		public ListenerRequest(HttpListenerRequest request)
		{
			_request = request;
		}
	}
}
