/*
 * Com object reference carrying its own Id and the RefId of the object it points to.
 * CreateUninitializedComObject sets all five inherited flags to null, so they start unset instead
 * of false.
 */
namespace Selsatia.HomeServer.Ets4Xml2Hsxml2.Schema20.Parser
{
    internal class ComObjectRef : Shared.ComObject
    {
        public string Id { get; set; }

        public string RefId { get; set; }

        public static ComObjectRef CreateUninitializedComObject()
        {
            return new ComObjectRef
                       {
                           WriteFlag = null,
                           UpdateFlag = null,
                           ReadOnInitFlag = null,
                           ReadFlag = null,
                           ComFlag = null,
                       };
        }
    }
}
