/*
 * Shared UDP logic for gateway devices. Text commands and LED blinks become ASCII bytes with a
 * trailing zero and go out through a pooled client, which is taken and released around each send
 * and keyed by local endpoint. Name lookup instead opens its own short-lived UdpClient, sends a
 * binary search request carrying its own address, and waits up to one second for the reply.
 * ResetDevice does nothing here; subclasses override it.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using lanleLor.Ip.Interfaces;
using lanleLor.Base.Logger;
using lanleLor.Utils.Pool;

namespace lanleLor.Ip.Communication
{
    public abstract class IPXSDeviceCommunicationBase : IIPDeviceComunication
    {
        protected const int DefaultLocalPortNumber = 0; // 0 random port
        /// <summary>
        /// UDP clients keyed by local endpoint; each method gets a client for its key and releases
        /// that same key after sending.
        /// </summary>
        protected readonly IResourcesPool<IPEndPoint, IUdpCustomClient> UDPResourcesPool;
        protected readonly Logger Log = Logger.GetLogger();
        protected IPXSDeviceCommunicationBase(IResourcesPool<IPEndPoint, IUdpCustomClient> udpClientProvider)
        {
            UDPResourcesPool = udpClientProvider;
        }

        public virtual void SendCommand(IPEndPoint remoteEndPoint, string command)
        {
            // ASCII yields one byte per character, with non-ASCII characters becoming '?', so
            // Length + 1 holds the text plus the trailing zero; "ABC" becomes 41 42 43 00.
            var commandBytes = new byte[command.Length + 1];
            System.Text.Encoding.ASCII.GetBytes(command).CopyTo(commandBytes, 0);
            commandBytes[commandBytes.Length - 1] = 0;    // padding

            // Port 0 lets the OS pick the port; every send here uses this one pool key.
            var localIpep = new IPEndPoint(IPAddress.Any, DefaultLocalPortNumber);
            var udpClient = UDPResourcesPool.GetResource(
                localIpep, ipEndPoint => new UdpCustomClient(ipEndPoint, remoteEndPoint, false));
            
            try
            {
                udpClient.Resource.Send(commandBytes, commandBytes.Length, remoteEndPoint);
            }
            finally
            {
                UDPResourcesPool.ReleaseResource(localIpep);
            }
        }

        public virtual void BlinkLed(IPEndPoint remoteEndPoint, string blinkLedCommandPattern, string macAddress,
                                     int numberOfBlinks, int blinkingDuration)
        {
            // The pattern gets the MAC as {0} and 1 or 0 as {1}; with pattern "led {0} {1}" and
            // MAC "AA" the commands are "led AA 1" and "led AA 0".
            var blinkLedCommand = string.Format(blinkLedCommandPattern, macAddress, 1);
            var blinkLedCommandBytes = GetCommandBytes(blinkLedCommand);

            var turnOffLedCommand = string.Format(blinkLedCommandPattern, macAddress, 0);
            var turnOffLedCommandBytes = GetCommandBytes(turnOffLedCommand);

            var localIpep = new IPEndPoint(IPAddress.Any, DefaultLocalPortNumber);
            var udpClient = UDPResourcesPool.GetResource(
                localIpep, ipEp => new UdpCustomClient(ipEp, remoteEndPoint, false));

            try
            {
                udpClient.Resource.Send(blinkLedCommandBytes, blinkLedCommandBytes.Length, remoteEndPoint);
                // Blocks the calling thread for blinkingDuration milliseconds between the two sends,
                // holding the pooled client the whole time.
                Thread.Sleep(blinkingDuration);
                udpClient.Resource.Send(turnOffLedCommandBytes, blinkLedCommandBytes.Length, remoteEndPoint);
            }
            finally
            {
                UDPResourcesPool.ReleaseResource(localIpep);
            }
        }

        /// <summary>
        /// Empty here, so a subclass that doesn't override it sends nothing on reset.
        /// </summary>
        public virtual void ResetDevice(IIPDevice device, IPEndPoint ipEndPoint, 
            string resetCommandPattern, string macAddress)
        {
        }

        public virtual string GetDeviceName(IPEndPoint remoteEndPoint)
        {
            byte[] receivedBytes;
            try
            {
                using (var udpClient = new UdpClient())
                {
                    // Connect on a UDP socket binds it, so LocalEndPoint now holds the address and
                    // port the OS chose toward this device, which the request below carries.
                    udpClient.Connect(remoteEndPoint);
                    var localEndPoint = (IPEndPoint)udpClient.Client.LocalEndPoint;
                    // One-second limit; when it runs out, Receive throws SocketException, which is
                    // handled below.
                    udpClient.Client.ReceiveTimeout = 1000;

                    var ipBytes = localEndPoint.Address.GetAddressBytes();
                    // On a little-endian host BitConverter puts the low byte first, so taking byte
                    // 1 then byte 0 writes the port high byte first; port 50000 (0xC350) goes out
                    // as C3 50.
                    var portBytes = BitConverter.GetBytes(localEndPoint.Port);
                    var getNameCommand = new byte[]
                        {
                            0x06, 0x10,                                 //header
                            0x02, 0x03,                                 //service type - search request
                            0x00, 0x0E,                                 //total length - 14
                            0x08, 0x01,                                 //HPAI length - 8, transport protocol 0x01 - UDP
                            ipBytes[0], ipBytes[1], ipBytes[2], ipBytes[3],     //local ip
                            portBytes[1], portBytes[0]                  //local port, swap in plank endian
                        };

                    udpClient.Send(getNameCommand, getNameCommand.Length);
                    receivedBytes = udpClient.Receive(ref remoteEndPoint);
                }
            }
            catch (SocketException sockEx)
            {
                Log.LogError(sockEx, 
                    String.Format("Error when reading device {0} name. Details: {1}", remoteEndPoint.Address, 
                        sockEx.Message));
                // Any socket error, not only a timeout, yields this text, and it is then shown as
                // the name.
                return "Error - timeout";
            }
            catch (Exception ex)
            {
                Log.LogError(ex, String.Format("Error when reading device name ({0})", remoteEndPoint.Address));
                // Other failures give an empty name, the same as a reply that fails the checks
                // below.
                return String.Empty;
            }

            var deviceName = String.Empty;
            // A reply counts only with bytes 2 and 3 equal to 0x02 0x04 and more than 30 bytes;
            // otherwise the name stays empty.
            if (receivedBytes != null &&
                receivedBytes[2].Equals(0x02) && //service type - search response
                receivedBytes[3].Equals(0x04) &&
                receivedBytes.Length > 30)
            {
                // Takes 30 bytes from offset 30 and cuts at the first NUL; bytes "IPR\0..." give
                // "IPR", and with no NUL all 30 characters are kept.
                var deviceNameBytes = System.Text.Encoding.UTF7.GetString(receivedBytes, 30, Math.Min(30, receivedBytes.Length - 30));
                var nullCharIndex = deviceNameBytes.IndexOf('\0');
                deviceName = (nullCharIndex != -1) ? deviceNameBytes.Substring(0, nullCharIndex) : deviceNameBytes;
            }
            return deviceName;
        }

        protected static byte[] GetCommandBytes(string command)
        {
            var commandBytes = new byte[command.Length + 1];
            System.Text.Encoding.ASCII.GetBytes(command).CopyTo(commandBytes, 0);
            commandBytes[commandBytes.Length - 1] = 0;	// padding
            return commandBytes;
        }
    }
}
