/*
 * Reuses the base discovery logic unchanged, passing the device factory and discovery port 1900.
 */
using lanleLor.Base.Interfaces;
using lanleLor.Ip.Devices;
using lanleLor.Ip.Interfaces;

namespace lanleLor.Ip.IPDiscoverers
{
    public class CaterpillarDiscoverer : CytezaDiscoverer
    {
        public CaterpillarDiscoverer(IDeviceFactory deviceFactory) : base(deviceFactory, 1900)
        {
        }
    }
}
