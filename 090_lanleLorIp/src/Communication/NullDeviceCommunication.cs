/*
 * Do-nothing device communication: every command is dropped and the name lookup always returns an
 * empty string, the same result the base class gives for non-socket errors.
 */
using System.Net;

namespace lanleLor.Ip.Communication
{
    public class NullDeviceCommunication : IIPDeviceComunication
    {
        public void SendCommand(IPEndPoint remoteEndPoint, string command)
        {
        }

        public void BlinkLed(IPEndPoint remoteEndPoint, string blinkLedCommandPattern, string macAddress, int numberOfBlinks, int blinkingDuration)
        {
        }

        public void ResetDevice(IIPDevice device, IPEndPoint ipEndPoint, string resetCommandPattern, string macAddress)
        {
        }

        public string GetDeviceName(IPEndPoint remoteEndPoint)
        {
            return string.Empty;
        }
    } 
}
