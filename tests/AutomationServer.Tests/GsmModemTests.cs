using System.Text;
using DorroFen;
using DorroFen.Drivers;
using Xunit;

namespace AutomationServer.Tests
{
    /// <summary>
    /// 023's GSM modem driver reading a modem's answers as its serial port hands them over (Mono's serial port
    /// can't open a pseudo terminal, so the bytes are handed in here): connection, signal and an incoming message.
    /// </summary>
    [Collection("BOSUrls")]
    public class GsmModemTests
    {
        [Fact]
        public void TheModemsAnswersReachMessagingAndTheUser()
        {
            using (var system = new SystemServer())
            {
                var messaging = system.Node<Messaging>("General\\Messaging");
                var owner = system.Node<User>("General\\Users\\Owner");
                owner.GSMNumber = "+38640111222";
                var driver = new GSMModemDriver(messaging);
                void Receive(string text) => driver.OnReceive(Encoding.ASCII.GetBytes(text));

                Receive("+CPIN: READY\r\n+CSQ: 2");
                Receive("0,0\r\nOK\r\n");
                Assert.True(messaging.Connected);
                Assert.Equal(67, messaging.SignalStrength);

                Receive("+CMGR: \"REC UNREAD\",\"+38640111222\",,\"24/01/01,12:00:00+04\"\r\nLights On\r\nOK\r\n");
                Assert.Equal("lights on", owner.ReceivedSMS);
                Assert.Equal(("In", "+38640111222", "Lights On"), driver.GetMessageLog().Select(m => (m.InOut, m.Number, m.Text)).Single());

                Receive("+CSQ: 99,0\r\n");
                Assert.True(messaging.SignalLost);
            }
        }
    }
}
