/*
 * Adapts an HttpListenerResponse to the XML-RPC library's IHttpResponse. Content type, status code
 * and status description pass straight through to the wrapped response. ContentLength and
 * SendChunked are only stored in this object.
 */
using System.IO;
using System.Net;
using CookComputing.XmlRpc;

namespace lanleLor.Ip.IPRS30
{
	public class ListenerResponse : IHttpResponse
	{
		private readonly HttpListenerResponse _response;

		public long ContentLength
		{
			private get;
			set;
		}

		string IHttpResponse.ContentType
		{
			get => _response.ContentType;
			set
			{
				_response.ContentType = value;
			}
		}

		/// <summary>
		/// Each read creates a new StreamWriter over the response stream, and text written through
		/// it stays buffered until that writer is flushed.
		/// </summary>
		TextWriter IHttpResponse.Output => new StreamWriter(_response.OutputStream);

		Stream IHttpResponse.OutputStream => _response.OutputStream;

		public bool SendChunked
		{
			get;
			set;
		}

		int IHttpResponse.StatusCode
		{
			get => _response.StatusCode;
			set
			{
				_response.StatusCode = value;
			}
		}

		string IHttpResponse.StatusDescription
		{
			get => _response.StatusDescription;
			set
			{
				_response.StatusDescription = value;
			}
		}

		public ListenerResponse(HttpListenerResponse response)
		{
			_response = response;
		}
	}
}
