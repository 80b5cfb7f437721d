using System.Net;
using System.Net.Sockets;
using System.Text;

namespace BOSCommon.Protocol;

/// <summary>
/// Finding servers on the local network: a client broadcasts "BOS-FIND" to UDP port Port; each server answers
/// "BOS-SERVER &lt;name&gt;" to the sender.
/// </summary>
public static class ServerDiscovery
{
    public const int Port = 8090;
    const string Request = "BOS-FIND";
    const string Reply = "BOS-SERVER ";

    public class FoundServer
    {
        public FoundServer(string name, string ip)
        {
            Name = name;
            IP = ip;
        }

        public string Name { get; }
        public string IP { get; }

        public override string ToString() => Name + " (" + IP + ")";
    }

    /// <summary>Broadcasts the request and collects the answers that come within the timeout.</summary>
    public static List<FoundServer> Find(TimeSpan timeout, int port = Port, IPAddress target = null)
    {
        var found = new List<FoundServer>();
        using var udp = new UdpClient();
        udp.EnableBroadcast = true;
        var request = Encoding.UTF8.GetBytes(Request);
        udp.Send(request, request.Length, new IPEndPoint(target ?? IPAddress.Broadcast, port));
        var end = DateTime.UtcNow + timeout;
        while (DateTime.UtcNow < end)
        {
            udp.Client.ReceiveTimeout = Math.Max(1, (int)(end - DateTime.UtcNow).TotalMilliseconds);
            try
            {
                IPEndPoint from = null;
                var text = Encoding.UTF8.GetString(udp.Receive(ref from));
                if (text.StartsWith(Reply) && !found.Any(f => f.IP == from.Address.ToString()))
                    found.Add(new FoundServer(text.Substring(Reply.Length), from.Address.ToString()));
            }
            catch (SocketException)
            {
                break;
            }
        }
        return found;
    }

    /// <summary>Answers find requests with the server's name until the token is cancelled (the server side).</summary>
    public static async Task AnswerAsync(string serverName, CancellationToken token, int port = Port)
    {
        using var udp = new UdpClient(new IPEndPoint(IPAddress.Any, port));
        using var _ = token.Register(udp.Close);
        var reply = Encoding.UTF8.GetBytes(Reply + serverName);
        while (!token.IsCancellationRequested)
        {
            try
            {
                var request = await udp.ReceiveAsync();
                if (Encoding.UTF8.GetString(request.Buffer) == Request)
                    await udp.SendAsync(reply, reply.Length, request.RemoteEndPoint);
            }
            catch (Exception) when (token.IsCancellationRequested)
            {
            }
            catch (SocketException)
            {
            }
        }
    }
}
