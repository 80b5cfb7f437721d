/*
 * Channel information with a settable link to its ICalbevioDevice.
 */
using lanleLor.AnalogDevice.Model;

namespace Extension.Calbevio.Model
{
    public interface ICalbevioChannelInformation : IChannelInformation
    {
        ICalbevioDevice CalbevioDevice { get; set; }
    }
}
