/*
 * Checks for a newer release by reading RSS or Atom update feeds over HTTP, and returns the
 * highest-versioned item that is newer than the running assembly, or null. LookForUpdatesAsync
 * builds the candidate feed addresses. On Windows it takes a per-user registry value; otherwise it
 * uses a culture-specific file and a generic file. It starts one LookForUpdatesFromUriAsync per
 * address and uses the first non-null result in order of completion. All requests share one lazily created
 * HttpClient that asks for uncached responses. Failures are logged as warnings or swallowed, so
 * callers only ever receive an UpdateInfo or null.
 */
using System.Net.Http.Headers;
using System.Reflection;
using System.ServiceModel.Syndication;
using System.Xml;
using Lorvinor.Recorder.Core;
using Lorvinor.Recorder.Core.Utilities;

using Microsoft.Extensions.Logging;
namespace Lorvinor.Recorder.RecorderUI
{
    internal static class CheckForUpdates
    {
        public static async Task<UpdateInfo?> LookForUpdatesAsync(ILogger logger)
        {
            try
            {
                // The version of this assembly is the baseline, and only feed items with a
                // strictly greater version count as updates.
                var installedVersion = Assembly.GetExecutingAssembly().GetName().Version!;
                // The two-letter code, such as "de", selects the language-specific feed file
                // below.
                var currentUiCulture = System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;


                var uris = new List<string>();
                // When the registry value exists, it replaces both default addresses. The Registry
                // API is only reached on Windows.
                if(OperatingSystem.IsWindows())
                {
                    using var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\IT GmbH\\Recorder\\1.0");
                    if(key != null)
                    {
                        var uriFromRegistry = (string?)key.GetValue("UpdateInfoUri");
                        if(uriFromRegistry != null)
                            uris.Add(uriFromRegistry);
                    }
                }
                // Example: with culture "de", the list holds the updateinfo-de.xml address first
                // and then updateinfo.xml.
                if(uris.Count == 0)
                {
                    const string baseUri = "https://updates.example/fileadmin/updateinfo/Recorder10/";
                    uris.Add(baseUri + "updateinfo-" + currentUiCulture.ToLowerInvariant() + ".xml");
                    uris.Add(baseUri + "updateinfo.xml");
                }

                var tasks = uris.Select(uri =>
                {
                    return LookForUpdatesFromUriAsync(installedVersion, uri, logger);
                }).ToList();
                while(tasks.Count > 0)
                {
                    // Task.WhenAny completes with whichever request finishes first, and the second
                    // await unwraps that request's result. If that task faulted, its exception is
                    // rethrown here and caught below; a null or faulted result moves on to the
                    // next request to finish.
                    var finished = await Task.WhenAny(tasks);
                    tasks.Remove(finished);
                    try
                    {
                        UpdateInfo? updateInfo = await finished;
                        if(updateInfo != null)
                            return updateInfo;
                    }
                    catch(Exception)
                    {
                        // inner exceptions. ignore
                    }
                }
                return null;
            }
            catch(Exception ex)
            {
                // GetBaseException unwraps nested exceptions so the log shows the root message.
                logger.LogWarning("LookForUpdates failed: {0}", ex.GetBaseException().Message);
                return null;
            }
        }

        /// <summary>
        /// Downloads one feed and turns each item into an UpdateInfo. A non-200 status yields null,
        /// while network or XML errors propagate to the caller.
        /// </summary>
        private static async Task<UpdateInfo?> LookForUpdatesFromUriAsync(Version installedVersion, string uri, ILogger logger)
        {
            var httpClient = _httpClient.Value;
            using var req = new HttpRequestMessage(HttpMethod.Get, uri);
            req.Headers.UserAgent.ParseAdd("Recorder" + installedVersion.ToString());

            using var res = await httpClient.SendAsync(req);

            // Any status other than 200, including other success codes, is treated as having no
            // update information.
            if(res.StatusCode != System.Net.HttpStatusCode.OK)
            {
                logger.LogInformation("Update info request({0}) failed: {1}", uri, res.StatusCode);
                return null; // no update info
            }
            logger.LogInformation("Update info request({0}) succeeded", uri);

            SyndicationFeed syf;
            // SyndicationFeed.Load accepts RSS 2.0 or Atom 1.0 and throws on any other XML.
            using (XmlReader xmlr = XmlReader.Create(await res.Content.ReadAsStreamAsync(), new XmlReaderSettings { CloseInput = true }))
                syf = SyndicationFeed.Load(xmlr);

            var updateInfos = new List<UpdateInfo>();
            foreach(var si in syf.Items)
            {
                var updateInfo = new UpdateInfo();
                if (si.Content is TextSyndicationContent tsc)
                {
                    updateInfo.Content = tsc.Text;
                }

                foreach(var sl in si.Links)
                {
                    // The comparison is ordinal, so the relationship type must match exactly,
                    // including case.
                    if(string.Equals(sl.RelationshipType, "enclosure", StringComparison.Ordinal))
                    {
                        updateInfo.Url = sl.Uri.AbsoluteUri;
                        updateInfo.Size = sl.Length;
                    }
                    if(string.Equals(sl.RelationshipType, "related", StringComparison.Ordinal))
                    {
                        updateInfo.ReleaseNotesUrl = sl.Uri.AbsoluteUri;
                    }
                }

                foreach(var sme in si.ElementExtensions)
                {
                    // The version is read from an extension element in the appsyn namespace. A
                    // malformed version string makes new Version throw, which fails the whole
                    // feed.
                    if(string.Equals(sme.OuterNamespace, "http://appsyndication.org/2006/appsyn", StringComparison.Ordinal) &&
                        string.Equals(sme.OuterName, "version", StringComparison.Ordinal))
                    {
                        updateInfo.Version = new Version(sme.GetObject<string>());
                    }
                }

                // Items that lack either a download link or a version are dropped.
                if(updateInfo.Url != null && updateInfo.Version != null)
                    updateInfos.Add(updateInfo);
            }

            // Example: installed 1.2.0 with items 1.1, 1.3 and 1.4 gives 1.4. MaxBy returns null
            // when no item is newer.
            return updateInfos
                       .Where(u => u.Version > installedVersion)
                       .MaxBy(u => u.Version);
        }

        /// <summary>
        /// Created on first use and shared by every request. The no-cache and no-store header asks
        /// caches to deliver a fresh feed.
        /// </summary>
        private static readonly Lazy<HttpClient> _httpClient = new (() => new HttpClient
        {
            DefaultRequestHeaders =
            {
                CacheControl = new CacheControlHeaderValue { NoCache = true, NoStore = true }
            }
        });
    }
}
