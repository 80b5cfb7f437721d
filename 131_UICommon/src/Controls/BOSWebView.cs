/*
 * Hosts a WebView2 browser that fills this WinForms control and relays traffic between the page
 * and an optional IWebViewCaller. Init must run before the event handlers take effect: it builds
 * the browser environment with its data folder under the roaming application data folder, turns
 * off context menus and zoom, then subscribes to navigation, message and certificate events. Page
 * messages, and navigations whose path and query is longer than "/", reach the caller as
 * InvokeData, and a true reply from the caller cancels that navigation. CallFunction runs
 * JavaScript built from JSON-serialized arguments and turns the JSON result back into a string.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using BOSCommon;
using BOSCommon.Client;
using BOSCommon.Helpers;
using BOSCommon.Interfaces;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using Newtonsoft.Json;

namespace UICommon.Controls
{
    public class BOSWebView : UserControl
    {

        private readonly WebView2 mWebView;

        private Action<string> mPopupRequest;

        private IWebViewCaller mCaller;

        /// <summary>
        /// Set only after the core exists and settings are applied, so any later Init call skips
        /// setup and does not subscribe the handlers twice.
        /// </summary>
        private bool mInitiated;

        public string ApplicationDataPath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "RenriLia", "BOS4");

        public string CachePath => Path.Combine(ApplicationDataPath, "Cache");

        public BOSWebView(IWebViewCaller caller)
        {
            try
            {
                mCaller = caller;
                mWebView = new WebView2();
                SetWebView();
            }
            catch { }
        }

        public BOSWebView()
        {
            try
            {
                mWebView = new WebView2();
                SetWebView();
            }
            catch { }
        }

        private void SetWebView()
        {
            mWebView.Dock = DockStyle.Fill;
            Controls.Add(mWebView);
        }

        private void CoreWebView2_NewWindowRequested(object sender, CoreWebView2NewWindowRequestedEventArgs e)
        {
            mPopupRequest?.Invoke(e.Uri);
            e.Handled = true;
        }

        /// <summary>
        /// Declared async void, so callers cannot await it; the core and its handlers are ready
        /// only once the awaited steps finish.
        /// </summary>
        public async void Init()
        {
            if(!mInitiated)
            {
                if (!Directory.Exists(CachePath))
                {
                    Directory.CreateDirectory(CachePath);
                }

                // The null first argument uses the installed runtime, and CachePath becomes the
                // user data folder, which is why it is created just above.
                var environment = await CoreWebView2Environment.CreateAsync(null, CachePath);
                await mWebView.EnsureCoreWebView2Async(environment);

                mWebView.CoreWebView2.Settings.AreDefaultContextMenusEnabled = false;
                mWebView.CoreWebView2.Settings.IsPinchZoomEnabled = false;
                mWebView.CoreWebView2.Settings.IsZoomControlEnabled = false;
                mInitiated = true;

                mWebView.CoreWebView2.ServerCertificateErrorDetected += ServerCertificateErrorDetected;
                mWebView.NavigationStarting += OnLoadStarted;
                mWebView.NavigationCompleted += OnLoaded;
                mWebView.WebMessageReceived += OnMessageReceived;
            }
        }

        private void ServerCertificateErrorDetected(object sender, CoreWebView2ServerCertificateErrorDetectedEventArgs e)
        {
            var certificate = e.ServerCertificate;
            e.Action = CoreWebView2ServerCertificateErrorAction.Default;
        }

        public void LoadUrl(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return;
            }

            mWebView.Source = new Uri(url);
        }

        public async void NavigateToString(string html)
        {
            // Makes sure the core exists before the HTML is loaded, whether or not Init has run.
            await mWebView.EnsureCoreWebView2Async();
            mWebView.NavigateToString(html);
        }

        private void OnMessageReceived(object sender, CoreWebView2WebMessageReceivedEventArgs e)
        {
            InvokeData invokeData = new InvokeData();
            try
            {
                // If the message is not JSON for InvokeData, the catch below strips the first and
                // last characters of the raw JSON, so a posted string "save" arrives as "\"save\""
                // and becomes Function save.
                invokeData = BOSCommon.Helpers.Serialization.JSSer.Deserialize<InvokeData>(e.WebMessageAsJson);
            }
            catch
            {
                // Math.Max keeps the length at zero or above for a one-character message.
                string data = e.WebMessageAsJson.Substring(1, Math.Max(0, e.WebMessageAsJson.Length - 2));
                if (invokeData != null)
                {
                    invokeData.Function = data;
                }
            }

            mCaller?.OnMessageReceived(invokeData);
        }

        private void OnLoadStarted(object sender, CoreWebView2NavigationStartingEventArgs e)
        {
            Uri targeturi = new Uri(e.Uri);
            string parameters = targeturi.PathAndQuery;

            if (string.IsNullOrEmpty(parameters))
            {
                return;
            }

            if (parameters.Length <= 1)
            {
                return;
            }

            parameters = parameters.Substring(1);

            InvokeData invokeData = new InvokeData()
            {
                Function = parameters
            };

            if (mCaller?.OnMessageReceived(invokeData) ?? false)
            {
                e.Cancel = true;
            }
        }

        private void OnLoaded(object sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            // Reports the absolute URI of the page that has just finished loading.
            mCaller?.OnLoaded(mWebView.Source.AbsoluteUri);
        }

        public void Reload()
        {
            mWebView.Reload();
        }

        public async Task CancelRequest(string url)
        {
            // Serializing the URL yields a quoted, escaped JavaScript string literal, and
            // location.replace navigates without adding a history entry.
            await mWebView.CoreWebView2.ExecuteScriptAsync("document.location.replace(" + JsonConvert.SerializeObject(url) + ");");
        }

        public async Task<string> CallFunction(string functionName, object[] parameters)
        {
            string script = CreateFunctionScript(functionName, parameters);

            // ExecuteScriptAsync returns the result as JSON text. true and false map to the .NET
            // Boolean spellings, a string "\"abc\"" becomes abc, numbers become their text, and
            // "null" yields null.
            string result = await mWebView.CoreWebView2.ExecuteScriptAsync(script);
            
            if(result == "true")
            {
                return "True";
            }
            else if(result == "false")
            {
                return "False";
            }
            else
            {
                return JsonConvert.DeserializeObject(result)?.ToString();
            }
        }

        /// <summary>
        /// For example, ("setName", new object[] { "a", 3 }) builds setName("a", 3); and an empty
        /// array gives setName(); while a null array throws.
        /// </summary>
        private string CreateFunctionScript(string functionName, object[] parameters)
        {
            string scriptString = functionName + "(";

            for (int i = 0; i < parameters.Length; i++)
            {
                scriptString += JsonConvert.SerializeObject(parameters[i]);
                if (i < parameters.Length - 1)
                {
                    scriptString += ", ";
                }
            }

            scriptString += ");";

            return scriptString;
        }

        public void GoBack()
        {
            mWebView.GoBack();
        }

        public void GoForward()
        {
            mWebView.GoForward();
        }
    }
}
