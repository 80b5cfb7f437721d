/*
 * Operations every device communication offers: send a text command, blink the LED, reset, and
 * read the name. IPXSDeviceCommunicationBase and NullDeviceCommunication implement it.
 */
using System.Net;

namespace lanleLor.Ip.Communication
{
	public interface IIPDeviceComunication
	{
		void SendCommand(IPEndPoint remoteEndPoint, string command);
		void BlinkLed(IPEndPoint remoteEndPoint, string blinkLedCommandPattern, string macAddress, int numberOfBlinks, int blinkingDuration);
		void ResetDevice(IIPDevice device, IPEndPoint ipEndPoint, string resetCommandPattern, string macAddress);
        string GetDeviceName(IPEndPoint remoteEndPoint);
	}
}
