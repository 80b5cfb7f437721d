/*
 * Channel information that also carries its owning device.
 */
using lanleLor.AnalogDevice.Model;

namespace lanleLor.Calbevio.Model
{
    public interface ICalbevioChannelInformation : IChannelInformation
    {
        ICalbevioDevice CalbevioDevice { get; set; }
    }
}
