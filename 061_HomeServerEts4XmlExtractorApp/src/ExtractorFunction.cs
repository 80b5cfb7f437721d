/*
 * Commands the first argument resolves to, including help and unrecognized input.
 */
namespace HomeServerEts4XmlExtractorApp
{
    internal enum ExtractorFunction
    {
        CollectProjectList,
        GetGroupAddressStructureFromProtectedProject,
        ConvertKnxprojToHsxml2,
        Failure,
        DisplayHelp
    }
}
