/*
 * Defines three exceptions, each with a fixed message, that keep the original WebException as
 * InnerException so its status and response stay available. OnlineCatalogTimeout derives from
 * Exception rather than ApplicationException, so a handler for ApplicationException catches the
 * other two but not this one.
 */
using System;
using System.Net;

namespace Cyteza.Ets.OnlineCatalog.Download.DownloadProxy
{
    public class OnlineCatalogServerError : ApplicationException
    {
        public OnlineCatalogServerError(WebException exception)
            : base("the online catalog server returned an error", exception)
        {
        }
    }

    public class OnlineCatalogTimeout : Exception
    {
        public OnlineCatalogTimeout(WebException exception)
            : base("the connection to the online catalog server timed out", exception)
        {
        }
    }

    public class OnlineCatalogServerNotAvailable : ApplicationException
    {
        public OnlineCatalogServerNotAvailable(WebException exception)
            : base("the online catalog server is not available", exception)
        {
        }
    }
}
