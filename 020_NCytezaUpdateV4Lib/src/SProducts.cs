/*
 * Plain data structs: product identity and naming strings, and a tool version with its list of
 * change texts.
 */
namespace NCytezaUpdateV4Lib
{
    public struct SProduct
    {
        public string zId;
        public string zOrderNumber;
        public string zProductName;
        public string zDisplayName;
    }
    public struct SVersionsLog
    {
        public string UpdateToolV2;
        public string[] UpdateToolChanges;
    }
}
