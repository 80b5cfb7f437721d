/*
 * Serves one HttpListener request through the XML-RPC server protocol. It wraps the request and
 * response, sets text/xml and non-chunked output, lets HandleHttpRequest dispatch the call, then
 * disposes the output stream. Errors are logged by message only.
 */
using System;
using System.Net;
using CookComputing.XmlRpc;
using lanleLor.Base.Logger;

namespace lanleLor.Ip.IPRS30
{
	public class ListenerService : XmlRpcHttpServerProtocol
	{
		public void ProcessRequest(HttpListenerContext requestContext)
		{
			try
			{
				IHttpRequest request = new ListenerRequest(requestContext.Request);
				IHttpResponse response = new ListenerResponse(requestContext.Response);
				response.ContentType = "text/xml";
				response.SendChunked = false;
				HandleHttpRequest(request, response);
				requestContext.Response.OutputStream.Dispose();
			}
			catch (Exception ex)
			{
				Logger.GetLogger().LogError("Error when handling HTTP request. Reason: " + ex.Message);
			}
			finally
			{
				// Runs on success and on failure alike, so the client always gets its connection
				// closed.
				requestContext.Response.Close();
			}
		}
	}
}
