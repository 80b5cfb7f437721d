/*
 * Values of IndexFileEntryData.PlugInInformation (an Int32 on the wire): an entry is written with
 * HasPlugIn when its application program needs a plug-in, otherwise None.
 */
namespace Cyteza.Ets.OnlineCatalog.Download.Serialization
{
    public static class CatalogPlugInInformation
    {
        public const int None = 0;
        public const int HasPlugIn = 1;
    }
}
