/*
 * The server's configuration interface, which the configuration program (BOSConfig's ConfigPanel) calls:
 * HTTP with JSON bodies at http://<any address of this machine>:<ConfigPort>/config/...
 *   login   {UserName, Password}              -> {Token, Configuration}   the tree, after the user's password is verified
 *   call    {Token, Path, Member, Arguments}  -> {Result}                the node at Path runs the NodeHost member
 *   copy    {Token, Path}                     -> {Configuration}         the node at Path with everything below it
 *   import  {Token, Configuration}            -> {}                      the tree's settings and nodes are replaced
 * Trees, arguments and results travel as the program's binary configurations (ConfigurationHelper), base64.
 * Users are the nodes below the tree's users node with a Username setting; the user node's own CheckLogin checks
 * the password and that the account is enabled, and the user's Privileges must give access to the configuration
 * (Administrator or above). Errors answer {Error} (401: not logged in or wrong user/password).
 */
using System.Reflection;
using BOSCommon.Data;
using BOSCommon.Helpers;
using BOSCommon.Node.Common;
using BOSCommon.Services.Params;
using Newtonsoft.Json.Linq;

namespace BOSServer
{
    internal class ConfigurationEndpoint : JsonListener
    {
        private readonly HashSet<string> mTokens = new HashSet<string>();
        private readonly object mLock = new object();

        public ConfigurationEndpoint(BOSServerMain server, int port) : base(server, $"http://+:{port}/config/")
        {
        }

        protected override (int, string) Respond(string path, string body)
        {
            try
            {
                lock (mLock) return (200, Execute(path.Split('/').Last(), JObject.Parse(body)).ToString());
            }
            catch (UnauthorizedAccessException exception)
            {
                return (401, new JObject { ["Error"] = exception.Message }.ToString());
            }
            catch (Exception exception)
            {
                return (500, new JObject { ["Error"] = exception.GetBaseException().Message }.ToString());
            }
        }

        public JObject Execute(string command, JObject request)
        {
            if (command == "login") return Login((string)request["UserName"], (string)request["Password"]);
            if (!mTokens.Contains((string)request["Token"] ?? "")) throw new UnauthorizedAccessException("Not logged in.");
            var main = mServer.MainNode;
            switch (command)
            {
                case "call":
                    var host = main.GetNode((string)request["Path"]) ?? throw new ArgumentException("No node " + request["Path"]);
                    var member = (string)request["Member"];
                    var arguments = (object[])ConfigurationHelper.FromBase64((string)request["Arguments"]) ?? new object[0];
                    mServer.Log($"Configuration: {host.Path}.{member}({string.Join(", ", arguments.Select(a => a?.ToString() ?? "null"))})");
                    return new JObject { ["Result"] = ConfigurationHelper.ToBase64(Run(host, member, arguments)) };
                case "copy":
                    return new JObject { ["Configuration"] = ConfigurationHelper.ToBase64(main.GetNode((string)request["Path"]) ?? throw new ArgumentException("No node " + request["Path"])) };
                case "import":
                    Import((NodeHost)ConfigurationHelper.FromBase64((string)request["Configuration"]));
                    return new JObject();
                default:
                    throw new ArgumentException("Unknown command " + command);
            }
        }

        private JObject Login(string userName, string password)
        {
            var users = mServer.MainNode.UsersHost?.ToList().Skip(1)
                .Where(u => string.Equals(u.GetSetting("Username")?.ToString(), userName, StringComparison.OrdinalIgnoreCase)) ?? Enumerable.Empty<NodeHost>();
            var login = new LoginParams { UserName = userName, Password = password };
            var user = users.FirstOrDefault(u => Equals(u.CallFunction("CheckLogin", login, false), true));
            if (user == null || (UserType)user.GetSetting("Privileges") > UserType.Administrator)
            {
                mServer.Log($"Configuration: login of {userName} refused");
                throw new UnauthorizedAccessException(user == null ? "Wrong user name or password." : "The user has no access to the configuration.");
            }
            var token = Guid.NewGuid().ToString("N");
            mTokens.Add(token);
            mServer.Log($"Configuration: {userName} logged in");
            return new JObject { ["Token"] = token, ["Configuration"] = ConfigurationHelper.ToBase64(mServer.MainNode) };
        }

        /// <summary>Runs the public NodeHost member of that name that takes these arguments; a task's result is waited for.</summary>
        private static object Run(NodeHost host, string member, object[] arguments)
        {
            var method = typeof(NodeHost).GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .Where(m => m.Name == member && m.GetParameters().Length == arguments.Length)
                .FirstOrDefault(m => m.GetParameters().Select((p, i) => arguments[i] == null || p.ParameterType.IsInstanceOfType(arguments[i])).All(ok => ok))
                ?? throw new MissingMethodException(nameof(NodeHost), member);
            var result = method.Invoke(host, arguments);
            if (result is Task task)
            {
                task.Wait();
                result = task.GetType().GetProperty("Result")?.GetValue(task, null);
            }
            return result;
        }

        /// <summary>Takes over an imported configuration: the main node's settings and, in place of the current ones, its subnodes.</summary>
        private void Import(NodeHost configuration)
        {
            var main = mServer.MainNode;
            foreach (var setting in configuration.NodeObject.NodeSettings.Where(s => !s.ReadOnly))
                main.SetSetting(setting.Name, setting.Value, false);
            main.ClearNodes();
            foreach (var node in configuration.GetNodes()) main.AddSubnodeCopy(node);
            main.SaveSettings();
            mServer.Log($"Configuration imported: {configuration.GetNodeCount()} nodes below the main node");
        }
    }
}
