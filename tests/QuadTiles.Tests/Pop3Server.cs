using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace QuadTiles.Tests
{
    /// <summary>
    /// A small POP3 server on 127.0.0.1 for the mail tests: one mailbox, USER/PASS login, and the
    /// commands a client needs to list, fetch and delete messages (deletions apply at QUIT).
    /// </summary>
    internal sealed class Pop3Server : IDisposable
    {
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly string password;

        public Pop3Server(string password)
        {
            this.password = password;
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>
        /// The messages of the mailbox: unique id and the message text.
        /// </summary>
        public List<KeyValuePair<string, string>> Mailbox { get; } = new List<KeyValuePair<string, string>>();

        public List<string> Commands { get; } = new List<string>();

        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        public void Dispose()
        {
            listener.Stop();
        }

        private void Serve()
        {
            try
            {
                while (true)
                {
                    using (var client = listener.AcceptTcpClient())
                    {
                        Session(client.GetStream());
                    }
                }
            }
            catch (Exception) { }
        }

        private void Session(Stream stream)
        {
            var reader = new StreamReader(stream, Encoding.ASCII);
            var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
            var deleted = new HashSet<int>();
            bool authenticated = false;
            writer.WriteLine("+OK POP3 ready");
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                string[] parts = line.Split(' ');
                string command = parts[0].ToUpperInvariant();
                lock (Commands) Commands.Add(command == "PASS" ? "PASS" : line);
                int number = parts.Length > 1 && int.TryParse(parts[1], out number) ? number : 0;
                var messages = Mailbox.Select((m, i) => new { Number = i + 1, Uid = m.Key, Text = m.Value }).Where(m => !deleted.Contains(m.Number)).ToList();
                var message = messages.FirstOrDefault(m => m.Number == number);
                switch (command)
                {
                    case "CAPA":
                        writer.Write("+OK\r\nUSER\r\nUIDL\r\n.\r\n");
                        break;
                    case "USER":
                        writer.WriteLine("+OK");
                        break;
                    case "PASS":
                        authenticated = parts.Length > 1 && parts[1] == password;
                        writer.WriteLine(authenticated ? "+OK logged in" : "-ERR invalid password");
                        break;
                    case "STAT":
                        writer.WriteLine("+OK " + messages.Count + " " + messages.Sum(m => m.Text.Length));
                        break;
                    case "LIST":
                    case "UIDL":
                        if (number > 0)
                        {
                            writer.WriteLine(message == null ? "-ERR no such message" : "+OK " + number + " " + (command == "LIST" ? message.Text.Length.ToString() : message.Uid));
                            break;
                        }
                        writer.WriteLine("+OK");
                        foreach (var m in messages) writer.WriteLine(m.Number + " " + (command == "LIST" ? m.Text.Length.ToString() : m.Uid));
                        writer.WriteLine(".");
                        break;
                    case "RETR":
                        if (message == null) { writer.WriteLine("-ERR no such message"); break; }
                        writer.WriteLine("+OK " + message.Text.Length);
                        foreach (string text in message.Text.Replace("\r\n", "\n").Split('\n'))
                        {
                            writer.WriteLine(text.StartsWith(".") ? "." + text : text);
                        }
                        writer.WriteLine(".");
                        break;
                    case "DELE":
                        if (message == null) { writer.WriteLine("-ERR no such message"); break; }
                        deleted.Add(number);
                        writer.WriteLine("+OK deleted");
                        break;
                    case "NOOP":
                        writer.WriteLine("+OK");
                        break;
                    case "QUIT":
                        foreach (int n in deleted.OrderByDescending(n => n)) Mailbox.RemoveAt(n - 1);
                        writer.WriteLine("+OK bye");
                        return;
                    default:
                        writer.WriteLine("-ERR unknown command");
                        break;
                }
            }
        }
    }
}
