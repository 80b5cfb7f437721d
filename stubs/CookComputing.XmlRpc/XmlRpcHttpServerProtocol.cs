// Stand-in for XML-RPC.NET's server protocol: a service derives from it and marks its methods (or
// the interface methods it implements) with XmlRpcMethod; HandleHttpRequest reads the call,
// invokes the method and writes the response or a fault.
using System;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace CookComputing.XmlRpc
{
    public abstract class XmlRpcHttpServerProtocol
    {
        public void HandleHttpRequest(IHttpRequest request, IHttpResponse response)
        {
            if (request.HttpMethod != "POST")
            {
                response.StatusCode = 405;
                response.StatusDescription = "Method Not Allowed";
                return;
            }

            byte[] body;
            try
            {
                XmlRpcSerializer.ReadCall(request.InputStream, out var methodName, out var parameters);
                var method = FindMethod(methodName);
                if (method == null)
                    throw new XmlRpcException($"Method {methodName} is not supported.");
                var types = method.GetParameters();
                if (types.Length != parameters.Length)
                    throw new XmlRpcException($"Method {methodName} takes {types.Length} parameters.");
                var args = parameters.Select((p, i) => XmlRpcSerializer.ReadValue(p, types[i].ParameterType)).ToArray();
                body = XmlRpcSerializer.WriteResponse(method.Invoke(this, args));
            }
            catch (Exception ex)
            {
                var inner = ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
                body = XmlRpcSerializer.WriteFault(1, inner.Message);
            }

            response.StatusCode = 200;
            response.ContentType = "text/xml";
            response.ContentLength = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
        }

        private MethodInfo FindMethod(string name)
        {
            var type = GetType();
            foreach (var method in type.GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                if (HasName(method, name))
                    return method;
            }
            foreach (var contract in type.GetInterfaces())
            {
                var map = type.GetInterfaceMap(contract);
                for (var i = 0; i < map.InterfaceMethods.Length; i++)
                {
                    if (HasName(map.InterfaceMethods[i], name))
                        return map.TargetMethods[i];
                }
            }
            return null;
        }

        private static bool HasName(MethodInfo method, string name)
        {
            return method.GetCustomAttributes(typeof(XmlRpcMethodAttribute), true).Cast<XmlRpcMethodAttribute>().Any(a => a.Method == name);
        }
    }
}
