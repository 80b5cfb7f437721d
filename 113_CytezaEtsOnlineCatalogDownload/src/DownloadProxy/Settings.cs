/*
 * Supplies the base address used for download requests, built anew on each read.
 */
using System;


namespace Cyteza.Ets.OnlineCatalog.Download.DownloadProxy
{
    public static class Settings
    {
        public static Uri DownloadUri
        {
            get { return new Uri("http://localhost:8800"); }
        }
    }
}
