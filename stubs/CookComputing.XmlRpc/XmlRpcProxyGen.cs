// Stand-in for XML-RPC.NET's proxy generator: a proxy object implementing the given interface (and
// IXmlRpcProxy) whose methods post XML-RPC calls over HTTP to Url.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace CookComputing.XmlRpc
{
    public static class XmlRpcProxyGen
    {
        public static T Create<T>()
        {
            return (T)new XmlRpcClientProxy(typeof(T)).GetTransparentProxy();
        }
    }

    internal class XmlRpcClientProxy : RealProxy, IRemotingTypeInfo
    {
        private readonly Type _interface;
        private string _url;
        private int _timeout = 100000;
        private IWebProxy _proxy;
        private bool _keepAlive = true;

        public XmlRpcClientProxy(Type interfaceType) : base(typeof(MarshalByRefObject))
        {
            _interface = interfaceType;
        }

        public string TypeName
        {
            get => _interface.FullName;
            set { }
        }

        public bool CanCastTo(Type fromType, object o) => fromType.IsAssignableFrom(_interface) || fromType == typeof(IXmlRpcProxy);

        public override IMessage Invoke(IMessage message)
        {
            var call = (IMethodCallMessage)message;
            try
            {
                return new ReturnMessage(Dispatch((MethodInfo)call.MethodBase, call.InArgs), null, 0, call.LogicalCallContext, call);
            }
            catch (Exception ex)
            {
                return new ReturnMessage(ex, call);
            }
        }

        private object Dispatch(MethodInfo method, object[] args)
        {
            switch (method.Name)
            {
                case "get_Url": return _url;
                case "set_Url": _url = (string)args[0]; return null;
                case "get_Timeout": return _timeout;
                case "set_Timeout": _timeout = (int)args[0]; return null;
                case "get_Proxy": return _proxy;
                case "set_Proxy": _proxy = (IWebProxy)args[0]; return null;
                case "get_KeepAlive": return _keepAlive;
                case "set_KeepAlive": _keepAlive = (bool)args[0]; return null;
                case "GetType": return _interface;
                case "ToString": return _url;
                case "GetHashCode": return GetHashCode();
                case "Equals": return ReferenceEquals(GetTransparentProxy(), args[0]);
            }
            var attribute = method.GetCustomAttributes(typeof(XmlRpcMethodAttribute), true).Cast<XmlRpcMethodAttribute>().FirstOrDefault();
            return Call(attribute?.Method ?? method.Name, args, method.ReturnType);
        }

        private object Call(string methodName, object[] args, Type returnType)
        {
            var body = XmlRpcSerializer.WriteCall(methodName, args);
            var request = (HttpWebRequest)WebRequest.Create(_url);
            request.Method = "POST";
            request.ContentType = "text/xml";
            request.UserAgent = "XML-RPC.NET";
            request.Timeout = _timeout;
            request.KeepAlive = _keepAlive;
            if (_proxy != null)
                request.Proxy = _proxy;
            request.ContentLength = body.Length;
            using (var stream = request.GetRequestStream())
                stream.Write(body, 0, body.Length);
            using (var response = request.GetResponse())
            using (var stream = response.GetResponseStream() ?? Stream.Null)
                return XmlRpcSerializer.ReadResponse(stream, returnType);
        }
    }
}
