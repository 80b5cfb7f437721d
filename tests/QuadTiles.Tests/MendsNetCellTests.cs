using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using dalnetix;
using dalnetix.Net;
using dalnetix.UI;
using Xunit;

namespace QuadTiles.Tests
{
    /// <summary>
    /// Design data of the tile toolkit (089): cells, icons and grids read from the layout files; and its TCP client.
    /// </summary>
    public class MendsNetCellTests
    {
        private static XmlReader Read(string xml)
        {
            var reader = XmlReader.Create(new StringReader(xml));
            reader.MoveToContent();
            return reader;
        }

        [Fact]
        public void DesignCellLoadsADynamicEntryWithoutParamOrRange()
        {
            var cell = new CDesignCell();
            cell.onDesignData(Read("<cell name=\"c\"><dynamic/></cell>"));
            Assert.Equal("0", cell.getCellInfo("").From);
        }

        [Fact]
        public void UnreadableIconSizeFallsBackToForty()
        {
            var icon = new CIconVectorData(Read("<ico width=\"auto\" height=\"wide\"/>"));
            Assert.Equal(new[] { 40, 40 }, new[] { icon.Width, icon.Height });
        }

        [Fact]
        public void GridDefinedInCodeSizesItsCells()
        {
            var grid = new CDesignGrid();
            grid.defineGrid(0, 0, 130, 110, 10, 10, 2, 2);
            var all = grid.getGridCell("A1-B2");
            Assert.Equal(new[] { 10, 10, 110, 90 }, new[] { all.Left, all.Top, all.Width, all.Height });
        }

        [Theory]
        [InlineData("HELLO")]
        [InlineData("HEL")]
        public void TcpClientGivesBackTheReplyItWaitedForOrWhatCameBeforeThePeerClosed(string reply)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var peer = Task.Run(() =>
            {
                using (var socket = listener.AcceptTcpClient())
                {
                    var stream = socket.GetStream();
                    stream.Read(new byte[2], 0, 2);
                    stream.Write(Encoding.ASCII.GetBytes(reply), 0, reply.Length);
                }
            });
            var client = new TCPClient();
            Assert.True(client.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port));
            Assert.Equal(reply, client.SendWaitResponse("hi", "xxxxx"));
            client.Disconnect();
            peer.Wait();
            listener.Stop();
        }
    }
}
