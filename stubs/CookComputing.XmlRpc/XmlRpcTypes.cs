// Stand-in for XML-RPC.NET (CookComputing.XmlRpc): the attribute, proxy contract, exceptions and
// server-side HTTP abstractions that the device tool's IP module uses.
using System;
using System.IO;
using System.Net;

namespace CookComputing.XmlRpc
{
    /// <summary>Names the XML-RPC method an interface or service method stands for.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class XmlRpcMethodAttribute : Attribute
    {
        public XmlRpcMethodAttribute(string method)
        {
            Method = method;
        }

        public string Method { get; }
    }

    /// <summary>The settings of a client proxy made by XmlRpcProxyGen.</summary>
    public interface IXmlRpcProxy
    {
        string Url { get; set; }
        int Timeout { get; set; }
        IWebProxy Proxy { get; set; }
        bool KeepAlive { get; set; }
    }

    public class XmlRpcException : Exception
    {
        public XmlRpcException(string message) : base(message)
        {
        }
    }

    /// <summary>A fault returned by the server.</summary>
    public class XmlRpcFaultException : XmlRpcException
    {
        public XmlRpcFaultException(int faultCode, string faultString) : base($"Server returned a fault exception: [{faultCode}] {faultString}")
        {
            FaultCode = faultCode;
            FaultString = faultString;
        }

        public int FaultCode { get; }
        public string FaultString { get; }
    }

    [Flags]
    public enum XmlRpcNonStandard
    {
        None = 0,
        AllowStringFaultCode = 1
    }

    public class XmlRpcRequestEventArgs : EventArgs
    {
    }

    public class XmlRpcResponseEventArgs : EventArgs
    {
    }

    public delegate void XmlRpcRequestEventHandler(object sender, XmlRpcRequestEventArgs args);

    public delegate void XmlRpcResponseEventHandler(object sender, XmlRpcResponseEventArgs args);

    /// <summary>The request a server protocol handles.</summary>
    public interface IHttpRequest
    {
        Stream InputStream { get; }
        string HttpMethod { get; }
    }

    /// <summary>The response a server protocol writes.</summary>
    public interface IHttpResponse
    {
        long ContentLength { set; }
        string ContentType { get; set; }
        TextWriter Output { get; }
        Stream OutputStream { get; }
        bool SendChunked { get; set; }
        int StatusCode { get; set; }
        string StatusDescription { get; set; }
    }
}
