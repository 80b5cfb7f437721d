/*
 * Exception raised when a request to the catalog server timed out, keeping the web exception as
 * inner exception.
 */
using System;
using System.Net;


namespace Cyteza.Ets.OnlineCatalog.Download.DownloadProxy
{
    public class OnlineCatalogTimeout : Exception
    {
        public OnlineCatalogTimeout(WebException exception) : base("the connection to the online catalog server timed out", exception)
        {
        }
    }
}
