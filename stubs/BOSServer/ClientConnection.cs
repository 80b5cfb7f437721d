/*
 * A client of the stand-in server: one command a line, one answer (ending with an empty line).
 *   tree                              the node tree with settings and values
 *   get <path> <value>                a node value
 *   set <path> <value> <new value>    sets a node value (not read-only ones)
 *   call <path> <function> [args...]  calls a node function
 * Paths are node paths from the main node ("Devices\Somfy\Blind\Closure"); put words with spaces in "quotes".
 */
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

namespace BOSServer
{
    internal class ClientConnection
    {
        private readonly BOSServerMain mServer;
        private readonly TcpClient mClient;

        public ClientConnection(BOSServerMain server, TcpClient client)
        {
            mServer = server;
            mClient = client;
        }

        public void Run()
        {
            using (mClient)
            using (var stream = mClient.GetStream())
            using (var reader = new StreamReader(stream, Encoding.UTF8))
            using (var writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" })
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Trim().Length == 0) continue;
                    writer.WriteLine(Execute(line).TrimEnd());
                    writer.WriteLine();
                }
            }
        }

        public string Execute(string line)
        {
            var words = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Cast<Match>()
                .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToList();
            try
            {
                if (words[0] == "tree") return mServer.TreeText();
                if (words.Count < 3) return "error: " + words[0] + " needs a path and a name";
                var host = mServer.MainNode.GetNode(words[1]);
                if (host == null) return "error: no node " + words[1];
                switch (words[0])
                {
                    case "get":
                        return BOSServerMain.Describe(host.GetValue(words[2]));
                    case "set":
                        if (words.Count < 4) return "error: set needs a value";
                        mServer.Log($"Client sets {host.Path}.{words[2]} = {words[3]}");
                        return host.SetValue(words[2], words[3]) ? "ok" : "error: " + words[2] + " can't be set";
                    case "call":
                        mServer.Log($"Client calls {host.Path}.{words[2]}({string.Join(", ", words.Skip(3))})");
                        var result = host.CallFunction(words[2], words.Skip(3).Cast<object>().ToArray());
                        return result == null ? "ok" : BOSServerMain.Describe(result);
                    default:
                        return "error: unknown command " + words[0];
                }
            }
            catch (Exception exception)
            {
                return "error: " + exception.GetBaseException().Message;
            }
        }
    }
}
