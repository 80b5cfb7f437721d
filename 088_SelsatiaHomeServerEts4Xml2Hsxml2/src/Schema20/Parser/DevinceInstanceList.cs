/*
 * Wraps a list of DeviceInstance objects. AddRange enumerates the given sequence immediately, so a
 * lazy parser's XML work runs during that call.
 */
namespace Selsatia.HomeServer.Ets4Xml2Hsxml2.Schema20.Parser
{
    using System.Collections.Generic;

    using Selsatia.HomeServer.Ets4Xml2Hsxml2.Schema20.HomeServerObjectModel;

    internal class DevinceInstanceList
    {
        private readonly List<DeviceInstance> _deviceList = new List<DeviceInstance>();

        public IEnumerable<DeviceInstance> Devices => this._deviceList;

        public void AddRange(IEnumerable<DeviceInstance> devices)
        {
            this._deviceList.AddRange(devices);
        }
    }
}
