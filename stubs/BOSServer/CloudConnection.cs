/*
 * Stand-in for the server's link to the maker's cloud service, which passes the requests of the voice
 * assistants' clouds (Google smart home, Alexa) to the bridge nodes and their answers back. Here a local
 * client plays the cloud: POST http://127.0.0.1:<CloudPort>/<node path>/<function> with a JSON body calls
 * that node function with the body as its one argument (read into the parameter's type with the JSON
 * names the bridge's classes give), and answers the function's result as JSON.
 * 404: no such node or function; 500: the function failed (the message is the answer).
 */
using System.Reflection;
using Newtonsoft.Json;

namespace BOSServer
{
    internal class CloudConnection : JsonListener
    {
        public CloudConnection(BOSServerMain server, int port) : base(server, $"http://127.0.0.1:{port}/")
        {
        }

        protected override (int, string) Respond(string path, string body)
        {
            var slash = path.LastIndexOf('/');
            var host = slash < 0 ? null : mServer.MainNode.GetNode(path.Substring(0, slash));
            var function = path.Substring(slash + 1);
            var method = host?.NodeObject.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .FirstOrDefault(m => m.Name == function && m.GetParameters().Length == 1);
            if (method == null) return (404, JsonConvert.SerializeObject("no node function " + path));
            mServer.Log($"Cloud calls {host.Path}.{function}: {body}");
            try
            {
                var argument = JsonConvert.DeserializeObject(body, method.GetParameters()[0].ParameterType);
                var answer = JsonConvert.SerializeObject(host.CallFunction(function, argument));
                mServer.Log($"Cloud answer: {answer}");
                return (200, answer);
            }
            catch (Exception exception)
            {
                mServer.Log($"Cloud call failed: {exception.GetBaseException().Message}");
                return (500, JsonConvert.SerializeObject(exception.GetBaseException().Message));
            }
        }
    }
}
