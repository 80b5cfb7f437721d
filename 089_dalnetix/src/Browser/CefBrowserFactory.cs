using CefSharp.Wpf;

namespace dalnetix.Browser
{
    /// <summary>
    /// Creates the Chromium browser controls of the tiles; one factory for the whole client.
    /// </summary>
    public sealed class CefBrowserFactory
    {
        private static readonly CefBrowserFactory instance = new CefBrowserFactory();

        private CefBrowserFactory() { }

        public static CefBrowserFactory Instance { get { return instance; } }

        /// <summary>
        /// A new browser control; the caller sets its address and disposes it.
        /// </summary>
        public ChromiumWebBrowser GetNewBrowser()
        {
            return new ChromiumWebBrowser();
        }
    }
}
