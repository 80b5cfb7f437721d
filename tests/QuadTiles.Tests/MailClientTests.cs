using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xunit;

namespace QuadTiles.Tests
{
    /// <summary>
    /// The e-mail tile's mail client (012) polling an account on a local POP3 server. The tile's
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

        private static string Mail(string from, string subject, string date, string contentType, string body)
        {
            return "From: " + from + "\r\nTo: home@example.org\r\nSubject: " + subject + "\r\nDate: " + date +
                   "\r\nMessage-ID: <" + Guid.NewGuid() + "@example.org>\r\nMIME-Version: 1.0\r\nContent-Type: " + contentType + "\r\n\r\n" + body + "\r\n";
        }

        private static object Account(int port, string password)
        {
            var account = Activator.CreateInstance(Tile.GetType("hs_client_quad_email.CEmailAccount"), true);
            Set(account, "AccountName", "Home");
            Set(account, "Server", "127.0.0.1");
            Set(account, "Port", port);
            Set(account, "Login", "home");
            Set(account, "Password", password);
            Set(account, "RemoveFromServer", true);
            return account;
        }

        private static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field).SetValue(target, value);
        }

        private static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field).GetValue(target);
        }

        private static List<object> Items(object account)
        {
            return ((IEnumerable)Get<object>(account, "myItemList")).Cast<object>().ToList();
        }

        private bool Receive(object client, object account)
        {
            var delegateType = client.GetType().GetNestedType("DelegateOnMailChanged", BindingFlags.NonPublic | BindingFlags.Public);
            var onChanged = Delegate.CreateDelegate(delegateType, this, GetType().GetMethod("Changed"));
            return (bool)client.GetType().GetMethod("ReceiveMail").Invoke(client, new object[] { account, onChanged, null, null });
        }

        private static object Client()
        {
            return Activator.CreateInstance(Tile.GetType("hs_client_quad_email.CMailClient"), true);
        }

        [Fact]
        public void MailClientListsTheInboxNewestFirstAndFetchesOnlyNewMailLater()
        {
            using (var server = new Pop3Server("secret"))
            {
                server.Mailbox.Add(new KeyValuePair<string, string>("u1", Mail("Anna <anna@example.org>", "Doorbell", "Mon, 04 Nov 2024 10:00:00 +0000", "text/plain", "Someone rang.")));
                server.Mailbox.Add(new KeyValuePair<string, string>("u2", Mail("alarm@example.org", "Window open", "Tue, 05 Nov 2024 11:00:00 +0000", "text/html", "<p>Kitchen <b>window</b> is open &amp; it rains</p>")));
                var client = Client();
                var account = Account(server.Port, "secret");

                Assert.True(Receive(client, account));
                var items = Items(account);
                Assert.Equal(new[] { "Window open", "Doorbell" }, items.Select(i => Get<string>(i, "Subject")));
                Assert.Equal(new[] { "alarm@example.org", "Anna" }, items.Select(i => Get<string>(i, "Sender")));
                Assert.Equal("Kitchen window is open & it rains", Get<string>(items[0], "Body").Trim());
                Assert.NotNull(Get<string>(items[0], "HtmlBody"));
                Assert.Equal("u2", Get<string>(account, "LastUID"));
                Assert.Single(changes);

                server.Mailbox.Add(new KeyValuePair<string, string>("u3", Mail("Ben <ben@example.org>", "Parcel", "Wed, 06 Nov 2024 09:00:00 +0000", "text/plain", "At the door.")));
                lock (server.Commands) server.Commands.Clear();
                Assert.True(Receive(client, account));

                Assert.Equal(new[] { "Parcel", "Window open", "Doorbell" }, Items(account).Select(i => Get<string>(i, "Subject")));
                Assert.Equal(1, Get<int>(account, "CountLastReceive"));
                Assert.Equal(new[] { "RETR 3" }, server.Commands.Where(c => c.StartsWith("RETR")));
            }
        }

        [Fact]
        public void MessageFlaggedForDeletionIsDeletedOnTheServerAtTheNextPoll()
        {
            using (var server = new Pop3Server("secret"))
            {
                server.Mailbox.Add(new KeyValuePair<string, string>("u1", Mail("anna@example.org", "Old", "Mon, 04 Nov 2024 10:00:00 +0000", "text/plain", "old")));
                server.Mailbox.Add(new KeyValuePair<string, string>("u2", Mail("anna@example.org", "New", "Tue, 05 Nov 2024 10:00:00 +0000", "text/plain", "new")));
                var client = Client();
                var account = Account(server.Port, "secret");
                Assert.True(Receive(client, account));

                Set(Items(account).Single(i => Get<string>(i, "Subject") == "Old"), "DeleteFlag", true);
                Assert.True(Receive(client, account));

                Assert.Contains("DELE 1", server.Commands);
                Assert.Equal(new[] { "u2" }, server.Mailbox.Select(m => m.Key));
                Assert.Equal(new[] { "New" }, Items(account).Select(i => Get<string>(i, "Subject")));
            }
        }

        [Fact]
        public void FailingLoginIsReportedOnceAndClearedByTheNextGoodPoll()
        {
            using (var server = new Pop3Server("secret"))
            {
                var client = Client();
                var account = Account(server.Port, "wrong");

                Assert.False(Receive(client, account));
                Assert.False(Receive(client, account));
                Assert.True(Get<bool>(account, "lastConnectionFailed"));
                Assert.Single(changes);

                Set(account, "Password", "secret");
                Assert.True(Receive(client, account));
                Assert.False(Get<bool>(account, "lastConnectionFailed"));
                Assert.Equal(2, changes.Count);
            }
        }
    }
}
