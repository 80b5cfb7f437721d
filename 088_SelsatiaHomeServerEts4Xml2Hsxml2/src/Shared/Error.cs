/*
 * Keeps one process-wide error code; NoError holds only while it equals Ok.
 */
namespace Selsatia.HomeServer.Ets4Xml2Hsxml2.Shared
{
    public static class Error
    {
        public static ErrorCode LastEncounteredError { get; set; }

        public static bool NoError => LastEncounteredError == ErrorCode.Ok;
    }
}
