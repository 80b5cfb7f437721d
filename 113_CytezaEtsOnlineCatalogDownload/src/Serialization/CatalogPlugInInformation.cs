/*
 * Values of IndexFileEntryData.PlugInInformation (an Int32 on the wire): None marks an entry whose
 * application program needs no plug-in.
 */
namespace Cyteza.Ets.OnlineCatalog.Download.Serialization
{
    public static class CatalogPlugInInformation
    {
        public const int None = 0;
    }
}
