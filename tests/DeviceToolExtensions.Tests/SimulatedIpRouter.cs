using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using CookComputing.XmlRpc;
using Dravevio.DiscoveryLibrary.Cyteza;
using Dravevio.DiscoveryLibrary.Cyteza.Dibs;
using lanleLor.Ip.IPRS30;

namespace DeviceToolExtensions.Tests
{
    /// <summary>
    /// An IP router (type 41124) on 127.0.0.1: it answers the standard search on a UDP port and
    /// serves the firmware update service over XML-RPC on port 19003. After the last firmware chunk
    /// its update log reports the IP CPU restart, and from the next reading on that the update finished.
    /// </summary>
    internal sealed class SimulatedIpRouter : ListenerService, IDisposable
    {
        public const string UpdateLogHeader = "<Thu_Jan__1_00_15_43_1970_>";
        public static readonly byte[] Mac = { 0x00, 0x0C, 0xDE, 0x04, 0x50, 0xA7 };
        private readonly UdpClient _search;
        private readonly HttpListener _firmwareService = new HttpListener();
        private readonly CancellationTokenSource _stop = new CancellationTokenSource();
        private readonly MemoryStream _received = new MemoryStream();
        private string _updateLog = UpdateLogHeader;
        private int _readingsAfterTransfer = -1;

        public SimulatedIpRouter()
        {
            _search = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
            SearchPort = ((IPEndPoint)_search.Client.LocalEndPoint).Port;
            Task.Run(AnswerSearches);
            _firmwareService.Prefixes.Add("http://127.0.0.1:19003/");
            _firmwareService.Start();
            Task.Run(ServeFirmwareService);
        }

        public int SearchPort { get; }
        public int Searches { get; private set; }
        public byte[] ReceivedFirmware => _received.ToArray();
        public List<int> ChunkSequence { get; } = new List<int>();

        [XmlRpcMethod("fwu.startUpdate")]
        public int StartUpdate(int sessionId, string ipAddress, int port) => 0;

        [XmlRpcMethod("fwu.transferFile")]
        public int TransferFile(int sessionId, bool endOfTransfer, int seqCount, byte[] data)
        {
            ChunkSequence.Add(seqCount);
            _received.Write(data, 0, data.Length);
            if (endOfTransfer)
            {
                _updateLog = UpdateLogHeader + "\r\n<Thu_Jan__1_04_58_11_1970_>\t<" + sessionId + ">\t<22>\t<5>\t<6>\t<0>\t<Restarting_IP-CPU>";
                _readingsAfterTransfer = 0;
            }
            return 0;
        }

        [XmlRpcMethod("fwu.getLastUpdateLog")]
        public string GetLastUpdateLog()
        {
            if (_readingsAfterTransfer >= 0 && _readingsAfterTransfer++ == 1)
                _updateLog += "\r\n<Thu_Jan__1_04_59_30_1970_>\t<0>\t<23>\t<6>\t<6>\t<0>\t<Update_finished>";
            return _updateLog;
        }

        private async Task AnswerSearches()
        {
            while (!_stop.IsCancellationRequested)
            {
                UdpReceiveResult request;
                try
                {
                    request = await _search.ReceiveAsync();
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                if (!(new CytezaNetIpFrame(request.Buffer).Body is CytezaNetIpSearchRequest))
                    continue;
                Searches++;
                var response = new CytezaNetIpFrame(new CytezaNetIpHeader(ServiceIdentifier.SEARCH_RESPONSE_EXTENDED),
                    new CytezaNetIpSearchResponseExtended(new HpaiDiscoveryEndpoint(HostProtocolCode.IPV4_UDP, IPAddress.Loopback, (ushort)SearchPort),
                        DeviceInformation(), ManufacturerData(), CurrentIpConfiguration()));
                await _search.SendAsync(response.AsBytes, response.AsBytes.Length, request.RemoteEndPoint);
            }
        }

        private static DibBlock DeviceInformation()
        {
            return new DeviceInformationDib("Router 1", new PhysicalAddress(Mac)) { CytezaIndividualAddress = 0x1101 };
        }

        private static DibBlock ManufacturerData()
        {
            var bytes = new byte[24];
            bytes[0] = 24;
            bytes[1] = (byte)DibType.MfrData;
            bytes[3] = (byte)CytezaManufacturerId.Dravevio;
            bytes[4] = (byte)DibId.Iprs;
            bytes[7] = 0x02;
            bytes[9] = 0xA0;
            bytes[10] = 0xA4;
            bytes[17] = 100;
            bytes[21] = 2;
            bytes[22] = 0;
            bytes[23] = 34;
            return new DravevioManufacturerDataDib(bytes, 0);
        }

        private static DibBlock CurrentIpConfiguration()
        {
            var bytes = new byte[20];
            bytes[0] = 20;
            bytes[1] = (byte)DibType.IpCurrentConfig;
            return new IpCurrentConfigDib(bytes, 0)
            {
                IPAddress = IPAddress.Loopback,
                SubnetMask = IPAddress.Parse("255.0.0.0"),
                IpAssignmentMethod = Dravevio.DiscoveryLibrary.Cyteza.Dibs.IpAssignmentMethod.Fixed
            };
        }

        private async Task ServeFirmwareService()
        {
            while (_firmwareService.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _firmwareService.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                ProcessRequest(context);
            }
        }

        public void Dispose()
        {
            _stop.Cancel();
            _search.Close();
            _firmwareService.Close();
        }
    }
}
