/*
 * Immutable pair of a manufacturer id and its name; both readonly fields are set once by the
 * internal constructor.
 */
namespace Selsatia.HomeServer.Ets4Xml2Hsxml2.Shared
{
    public struct ManufacturerMasterData
    {
        internal readonly ushort CytezaManufacturerId;
        internal readonly string Name;
        internal ManufacturerMasterData(ushort cytezaManufacturerId, string name)
        {
            CytezaManufacturerId = cytezaManufacturerId;
            Name = name;
        }
    }
}
