using System;
using System.Net.Http;
using System.Text;
using BOSCommon.Helpers;
using Newtonsoft.Json.Linq;

namespace SollaRex.Common.Helpers
{
    /// <summary>
    /// Asks Google, through the cloud service at BOSUrls.WebsiteUrl, to send a SYNC request for a user's
    /// devices (after the devices of the user changed).
    /// </summary>
    public static class RequestSync
    {
        /// <summary>Returns true when the cloud accepted the request.</summary>
        public static bool Request(string agentUserId)
        {
            try
            {
                using (HttpClient client = new HttpClient { BaseAddress = new Uri(BOSUrls.WebsiteUrl) })
                {
                    StringContent content = new StringContent(new JObject { ["agentUserId"] = agentUserId }.ToString(), Encoding.UTF8, "application/json");
                    HttpResponseMessage response = client.PostAsync("api/GoogleSmartHome/RequestSync", content).GetAwaiter().GetResult();
                    string answer = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    return response.IsSuccessStatusCode && !answer.Contains("false");
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
