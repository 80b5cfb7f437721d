/*
 * Contract for a converter whose run method reports an ErrorCode and whose properties expose the
 * group addresses, group ranges and device instance connectors it produced.
 */
using System.Collections.Generic;

namespace Selsatia.HomeServer.Ets4Xml2Hsxml2.Interfaces {
    using Selsatia.HomeServer.Ets4Xml2Hsxml2.Shared;

    public interface IKnxprojToHsxml2Converter {

        ErrorCode ExecuteConversionKnxprojToHsxml2();
        IEnumerable<GroupAddress> ListOfGroupAddresses { get; }
        IEnumerable<GroupRange> ListOfGroupRanges { get; }
        /// <summary>
        /// Connectors are typed as group addresses rather than as a type of their own.
        /// </summary>
        IEnumerable<GroupAddress> DeviceInstanceConnectors { get; }
    }
}
