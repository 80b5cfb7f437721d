/*
 * Exception raised when a web request to the catalog server fails for any status other than
 * connection failure or timeout.
 */
using System;
using System.Net;


namespace Cyteza.Ets.OnlineCatalog.Download.DownloadProxy
{
    public class OnlineCatalogServerError : ApplicationException
    {
        public OnlineCatalogServerError(WebException exception) : base("the online catalog server returned an error", exception)
        {
        }
    }
}
