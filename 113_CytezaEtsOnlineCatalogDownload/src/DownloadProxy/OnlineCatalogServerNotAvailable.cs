/*
 * Exception raised when the catalog server could not be connected to, wrapping the original web
 * exception.
 */
using System;
using System.Net;


namespace Cyteza.Ets.OnlineCatalog.Download.DownloadProxy
{
    public class OnlineCatalogServerNotAvailable : ApplicationException
    {
        public OnlineCatalogServerNotAvailable(WebException exception) : base("the online catalog server is not available", exception)
        {
        }
    }
}
