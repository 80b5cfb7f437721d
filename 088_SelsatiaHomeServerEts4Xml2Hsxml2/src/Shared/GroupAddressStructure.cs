/*
 * Internal set of group address layouts: two-level, three-level, free, or unknown.
 */
namespace Selsatia.HomeServer.Ets4Xml2Hsxml2.Shared {
    enum GroupAddressStructure {
        TwoLevelStructure,
        ThreeLevelStructure,
        FreeStructure,
        UnknownStructure
    }
}
