using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Xunit;

namespace QuadTiles.Tests
{
    /// <summary>
    /// The e-mail tile's mail client (012) polling an account on a local POP3 listener. The tile's
    /// classes are internal, so the test reaches them by reflection, as the client loads the tile.
    /// </summary>
    public class MailClientTests
    {
        private static readonly Assembly Tile = Assembly.Load("hs_client_quad_email");

        private readonly List<object> changes = new List<object>();

        public void Changed(object account)
        {
            changes.Add(account);
        }

        private static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field).SetValue(target, value);
        }

        [Fact]
        public void MailClientWhoseLicenceIsRefusedFetchesNothing()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                var account = Activator.CreateInstance(Tile.GetType("hs_client_quad_email.CEmailAccount"), true);
                Set(account, "AccountName", "Home");
                Set(account, "Server", "127.0.0.1");
                Set(account, "Port", ((IPEndPoint)listener.LocalEndpoint).Port);
                Set(account, "Login", "home");
                Set(account, "Password", "secret");
                var client = Activator.CreateInstance(Tile.GetType("hs_client_quad_email.CMailClient"), true);
                var delegateType = client.GetType().GetNestedType("DelegateOnMailChanged", BindingFlags.NonPublic | BindingFlags.Public);
                var onChanged = Delegate.CreateDelegate(delegateType, this, GetType().GetMethod("Changed"));

                Assert.Null(client.GetType().GetField("popClient", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(client));
                Assert.False((bool)client.GetType().GetMethod("ReceiveMail").Invoke(client, new object[] { account, onChanged, null, null }));
                Assert.Empty(((IEnumerable)account.GetType().GetField("myItemList").GetValue(account)).Cast<object>());
                Assert.Empty(changes);
                Assert.False(listener.Pending());
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
