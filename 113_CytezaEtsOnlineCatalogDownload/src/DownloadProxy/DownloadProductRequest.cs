/*
 * Forms the POST body for a product download; both arrays go to the server as JSON.
 */
namespace Cyteza.Ets.OnlineCatalog.Download.DownloadProxy
{
    public class DownloadProductRequest
    {
        public string[] CatalogIds { get; set; }
        public string[] LanguageIds { get; set; }
    }
}
