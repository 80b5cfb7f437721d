// Stand-in for XML-RPC.NET: writes and reads the XML-RPC wire format (methodCall / methodResponse)
// for the value types the callers pass: int, bool, string, double, DateTime, base64 byte arrays
// and arrays.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace CookComputing.XmlRpc
{
    internal static class XmlRpcSerializer
    {
        public static byte[] WriteCall(string method, object[] args)
        {
            var call = new XElement("methodCall", new XElement("methodName", method),
                new XElement("params", (args ?? new object[0]).Select(a => new XElement("param", WriteValue(a)))));
            return Encode(call);
        }

        public static byte[] WriteResponse(object result)
        {
            return Encode(new XElement("methodResponse", new XElement("params", new XElement("param", WriteValue(result)))));
        }

        public static byte[] WriteFault(int code, string message)
        {
            var fault = new XElement("struct",
                new XElement("member", new XElement("name", "faultCode"), WriteValue(code)),
                new XElement("member", new XElement("name", "faultString"), WriteValue(message)));
            return Encode(new XElement("methodResponse", new XElement("fault", new XElement("value", fault))));
        }

        public static void ReadCall(Stream stream, out string method, out XElement[] parameters)
        {
            var root = XDocument.Load(stream).Root;
            if (root == null || root.Name != "methodCall")
                throw new XmlRpcException("Request is not an XML-RPC method call.");
            method = (string)root.Element("methodName");
            parameters = root.Element("params")?.Elements("param").Select(p => p.Element("value")).ToArray() ?? new XElement[0];
        }

        /// <summary>Reads a response and returns its value converted to the type; a fault becomes an XmlRpcFaultException.</summary>
        public static object ReadResponse(Stream stream, Type returnType)
        {
            var root = XDocument.Load(stream).Root;
            if (root == null || root.Name != "methodResponse")
                throw new XmlRpcException("Response is not an XML-RPC method response.");
            var fault = root.Element("fault");
            if (fault != null)
            {
                var members = fault.Element("value")?.Element("struct")?.Elements("member")
                    .ToDictionary(m => (string)m.Element("name"), m => m.Element("value"));
                var code = members != null && members.TryGetValue("faultCode", out var c) ? (int)ReadValue(c, typeof(int)) : 0;
                var text = members != null && members.TryGetValue("faultString", out var t) ? (string)ReadValue(t, typeof(string)) : string.Empty;
                throw new XmlRpcFaultException(code, text);
            }
            var value = root.Element("params")?.Element("param")?.Element("value");
            if (returnType == typeof(void))
                return null;
            if (value == null)
                throw new XmlRpcException("Response contains no value.");
            return ReadValue(value, returnType);
        }

        private static byte[] Encode(XElement element)
        {
            using (var memory = new MemoryStream())
            {
                using (var writer = new StreamWriter(memory, new UTF8Encoding(false)))
                    new XDocument(new XDeclaration("1.0", "utf-8", null), element).Save(writer);
                return memory.ToArray();
            }
        }

        public static XElement WriteValue(object value)
        {
            switch (value)
            {
                case null:
                    return new XElement("value", new XElement("string", string.Empty));
                case int i:
                    return new XElement("value", new XElement("i4", i.ToString(CultureInfo.InvariantCulture)));
                case bool b:
                    return new XElement("value", new XElement("boolean", b ? "1" : "0"));
                case double d:
                    return new XElement("value", new XElement("double", d.ToString("R", CultureInfo.InvariantCulture)));
                case DateTime t:
                    return new XElement("value", new XElement("dateTime.iso8601", t.ToString("yyyyMMdd'T'HH':'mm':'ss", CultureInfo.InvariantCulture)));
                case byte[] bytes:
                    return new XElement("value", new XElement("base64", Convert.ToBase64String(bytes)));
                case string s:
                    return new XElement("value", new XElement("string", s));
                case Array array:
                    return new XElement("value", new XElement("array", new XElement("data", array.Cast<object>().Select(WriteValue))));
                default:
                    throw new XmlRpcException($"Type {value.GetType()} cannot be sent over XML-RPC.");
            }
        }

        public static object ReadValue(XElement value, Type type)
        {
            var typed = value.Elements().FirstOrDefault();
            var text = typed == null ? value.Value : typed.Value;
            var kind = typed?.Name.LocalName ?? "string";
            if (type == typeof(object))
                type = kind == "i4" || kind == "int" ? typeof(int) : kind == "boolean" ? typeof(bool) : kind == "double" ? typeof(double)
                    : kind == "base64" ? typeof(byte[]) : kind == "array" ? typeof(object[]) : typeof(string);
            if (type == typeof(int))
                return int.Parse(text.Trim(), CultureInfo.InvariantCulture);
            if (type == typeof(bool))
                return text.Trim() == "1" || text.Trim().Equals("true", StringComparison.OrdinalIgnoreCase);
            if (type == typeof(double))
                return double.Parse(text.Trim(), CultureInfo.InvariantCulture);
            if (type == typeof(string))
                return text;
            if (type == typeof(DateTime))
                return DateTime.ParseExact(text.Trim(), "yyyyMMdd'T'HH':'mm':'ss", CultureInfo.InvariantCulture);
            if (type == typeof(byte[]))
                return Convert.FromBase64String(text.Trim());
            if (type.IsArray && kind == "array")
            {
                var items = typed.Element("data")?.Elements("value").ToArray() ?? new XElement[0];
                var result = Array.CreateInstance(type.GetElementType(), items.Length);
                for (var i = 0; i < items.Length; i++)
                    result.SetValue(ReadValue(items[i], type.GetElementType()), i);
                return result;
            }
            throw new XmlRpcException($"Value of type {kind} cannot be read as {type}.");
        }
    }
}
