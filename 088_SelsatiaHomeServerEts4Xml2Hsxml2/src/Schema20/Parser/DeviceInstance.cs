namespace Selsatia.HomeServer.Ets4Xml2Hsxml2.Schema20.Parser
{
    using System.Collections.Generic;

    using Selsatia.HomeServer.Ets4Xml2Hsxml2.Schema20.HomeServerObjectModel;

    internal class DeviceInstance
    {
        public string Hardware2ProgramRefId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Referenced Product.
        /// </summary>
        public string ProductRefId { get; set; }

        /// <summary>
        /// Physical address of the device
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// Physical address of the Line in which the device is contained in.
        /// </summary>
        public string LineAddress { get; set; }

        /// <summary>
        /// Physical address of the Area in which the device is contained in.
        /// </summary>
        public string AreaAddress { get; set; }

        /// <summary>
        /// Collection of the <see cref="ComObjectInstanceRef"/> for this device.
        /// </summary>
        public IEnumerable<ComObjectInstanceRef> ComObjectInstanceRefs { get; set; }

        public GroupAddressTree GroupAddressTree { get; set; }
    }
}
