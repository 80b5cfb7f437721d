/*
 * Chooses the communication implementation for a device from its DeviceType.
 */
namespace lanleLor.Ip.Communication
{
    public interface IIPDeviceCommunicationFactory
    {
    	IIPDeviceComunication CreateDeviceComunication(DeviceType deviceType);
    }
}
