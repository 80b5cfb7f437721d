/*
 * Wraps the controller's single form-post endpoint: every public method builds a URL-encoded body
 * whose action field picks the operation, and CreateRequest turns it into a POST to
 * <protocol>://<host>/apps/data/zigbee/handler.lp with Origin and Basic authorization headers. One
 * shared HttpClient sends each request. Read calls deserialize the JSON reply into a root model. A
 * false success flag or a non-200 status becomes an HttpRequestException carrying the raw body or
 * the status, and otherwise the root's data part is returned. Connection settings are read from
 * the injected connection info on each request, so no call order is required. Saving settings
 * packs them as a flat JSON object of string values inside one form field, while reading turns the
 * controller's key/value entries back into typed settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using JaldeMex.Omega.Zigbee.ConnectionInfo;
using JaldeMex.Omega.Zigbee.Net;
using JaldeMex.Omega.Zigbee.ZigbeeHttp.Models;

namespace JaldeMex.Omega.Zigbee.ZigbeeHttp
{
    /// <seealso cref="JaldeMex.Omega.Zigbee.ZigbeeHttp.IZigbeeHttpClient" />
    public class ZigbeeHttpClient : IZigbeeHttpClient
    {
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Source of scheme, host, user name and password; CreateRequest reads it afresh for every
        /// call instead of caching a URL or header.
        /// </summary>
        private readonly IZigbeeConnectionInfo _configuration;

        /// <summary>
        /// One HttpClient serves every call and nothing is set on it beyond its handler, so URL,
        /// Origin and credentials all come from each request message.
        /// </summary>
        private readonly HttpClient _httpClient = new HttpClient(new HttpClientHandler());

        /// <summary>
        /// Keys of the config JSON written by SetConfigurationAsync; ConvertConfigurationData
        /// matches the same strings as literals, so renaming one means changing both places.
        /// </summary>
        private const string ChannelKey = "channel";

        private const string PanIdKey = "pan_id";

        private const string NetworkKeyKey = "network_key";

        private const string NetworkOpenTimeKey = "network_open_time";

        private const string ConnectionModeKey = "connection_mode";

        private const string DebugLogKey = "debuglog";

        /// <summary>
        /// Initializes a new instance of the <see cref="ZigbeeHttpClient"/> class.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        public ZigbeeHttpClient(IZigbeeConnectionInfo configuration, IZigbeeCertificateValidation certificateValidation)
        {
            _configuration = configuration;
            // ServerCertificateValidationCallback is a static ServicePointManager setting, so the
            // supplied callback governs HTTPS certificate checks for the whole process and the
            // most recently constructed client replaces any earlier one.
            ServicePointManager.ServerCertificateValidationCallback = certificateValidation.Callback;
        }

        private bool CertificateValidationCallBack(object sender,
            System.Security.Cryptography.X509Certificates.X509Certificate certificate,
            System.Security.Cryptography.X509Certificates.X509Chain chain,
            System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            _logger.Info($"{nameof(certificate.Subject)}={certificate.Subject}");
            _logger.Info($"{nameof(certificate.Subject)}={certificate.Subject.Contains("Wiser for CYTEZA")}");
            // If the certificate is a valid, signed certificate, return true.
            if (sslPolicyErrors == System.Net.Security.SslPolicyErrors.None)
            {
                _logger.Info("The signed certificate is a valid. Return true.");
                return true;
            }

            // If there are errors in the certificate chain, look at each error to determine the cause.
            if ((sslPolicyErrors & System.Net.Security.SslPolicyErrors.RemoteCertificateChainErrors) != 0)
            {
                if (chain != null && chain.ChainStatus != null)
                {
                    foreach (var status in chain.ChainStatus)
                    {
                        if (certificate.Subject == certificate.Issuer && status.Status == System.Security.Cryptography.X509Certificates.X509ChainStatusFlags.UntrustedRoot)
                        {
                            // Self-signed certificates with an untrusted root are valid.
                            _logger.Info("Self-signed certificates with an untrusted root are valid.");
                        }
                        else
                        {
                            if (status.Status != System.Security.Cryptography.X509Certificates.X509ChainStatusFlags.NoError)
                            {
                                // If there are any other errors in the certificate chain, the certificate is invalid,
                                // so the method returns false.
                                _logger.Error("There are some other errors in the certificate chain. Return false.");
                                return false;
                            }
                        }
                    }
                }

                // When processing reaches this line, the only errors in the certificate chain are 
                // untrusted root errors for self-signed certificates. These certificates are valid
                // for default Exchange server installations, so return true.
                _logger.Info("When processing reaches this line, the only errors in the certificate chain are untrusted root errors for self-signed certificates. These certificates are valid  for default Exchange server installations, so return true.");
                return true;
            }
            else
            {
                // In all other cases, return false.
                _logger.Info("In all other cases, return false.");
                return false;
            }
        }

        /// <summary>
        /// Lists devices with action common-list, following the shared pattern of this class: a 200
        /// reply whose success flag is true returns Data, and anything else throws
        /// HttpRequestException.
        /// </summary>
        public async Task<GetDevicesData> GetDevicesAsync(CancellationToken token)
        {
            var content = new FormUrlEncodedContent(new[]
            {
                new KeyValuePair<string, string>("action", "common-list")
            });

            using (var request = CreateRequest(content))
            {
                // ResponseHeadersRead lets SendAsync return once headers arrive, so the status is
                // checked before the body is read; the token only cancels the send, since
                // ReadAsStringAsync below takes none.
                using (var response = await _httpClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, token).ConfigureAwait(false))
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        var result = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                        var data = JsonConvert.DeserializeObject<GetDevicesRoot>(result);
                        // A 200 reply can still report failure; Success comes from the JSON, and a
                        // false value throws with the whole body in the message so the controller's
                        // own error text is kept.
                        if (!data.Success)
                        {
                            throw new HttpRequestException("The controller returned invalid response: " + result);
                        }

                        return data.Data;
                    }

                    // Any status other than 200, for example 401 or 500, ends here without the body
                    // being read.
                    throw new HttpRequestException(String.Format("The controller returned invalid status code: {0}", response.StatusCode));
                }
            }
        }

        /// <summary>
        /// Saves name, location and mapping for the device at address with action device-save;
        /// FormUrlEncodedContent escapes all four strings, and the reply is checked only for its
        /// success flag, so no model class is involved.
        /// </summary>
        public async Task DeviceUpdateAsync(string address, string name, string location, string mapping, CancellationToken token)
        {
            var content = new FormUrlEncodedContent(new[]
            {
                new KeyValuePair<string, string>("action", "device-save"),
                new KeyValuePair<string, string>("address", address),
                new KeyValuePair<string, string>("name", name),
                new KeyValuePair<string, string>("location", location),
                new KeyValuePair<string, string>("mapping", mapping)
            });

            using (var request = CreateRequest(content))
            {
                using var response = await _httpClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, token).ConfigureAwait(false);
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var result = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    // The reply is parsed loosely as a JObject and only success is read, so any
                    // other fields the controller returns are ignored.
                    dynamic data = JObject.Parse(result);

                    // check for an error in the result.
                    bool success = (bool)data.success;
                    if (!success)
                    {
                        throw new HttpRequestException("The controller returned invalid response: " + result);
                    }

                    // Completes without a value; the caller learns only that the controller
                    // accepted the save.
                    return;
                }

                throw new HttpRequestException(String.Format("The controller returned invalid status code: {0}", response.StatusCode));
            }
        }

        /// <summary>
        /// Gets logs.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <exception cref="System.Net.Http.HttpRequestException"></exception>
        public async Task<GetLogsData> GetLogsAsync(CancellationToken token)
        {
            // Same request and error pattern as GetDevicesAsync, with action logs and GetLogsRoot
            // as the reply model.
            var content = new FormUrlEncodedContent(new[]
            {
                new KeyValuePair<string, string>("action", "logs")
            });

            using (var request = CreateRequest(content))
            {
                using var response = await _httpClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, token).ConfigureAwait(false);
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var result = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    var data = JsonConvert.DeserializeObject<GetLogsRoot>(result);
                    if (!data.Success)
                    {
                        throw new HttpRequestException("The controller returned invalid response: " + result);
                    }

                    return data.Data;
                }

                throw new HttpRequestException($"The controller returned invalid status code: {response.StatusCode}");
            }
        }
        /// <summary>
        /// Gets objects.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <exception cref="System.Net.Http.HttpRequestException"></exception>
        public async Task<List<GetObjectsData>> GetObjectsAsync(CancellationToken token)
        {
            // Action object-list; the root's Data is already a list, so it is returned as
            // deserialized with no conversion.
            var content = new FormUrlEncodedContent(new[]
            {
                new KeyValuePair<string, string>("action", "object-list")
            });

            using (var request = CreateRequest(content))
            {
                using var response = await _httpClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, token).ConfigureAwait(false);
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var result = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    var data = JsonConvert.DeserializeObject<GetObjectsRoot>(result);
                    if (!data.Success)
                    {
                        throw new HttpRequestException("The controller returned invalid response: " + result);
                    }

                    return data.Data;
                }

                throw new HttpRequestException($"The controller returned invalid status code: {response.StatusCode}");
            }
        }

        /// <summary>
        /// Gets the address asynchronous.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <exception cref="System.Net.Http.HttpRequestException"></exception>
        public async Task<int> GetAddressAsync(CancellationToken token)
        {
            // Action object-address; Data is deserialized straight to int, so the reply's data
            // field must hold a number for this call to succeed.
            var content = new FormUrlEncodedContent(new[]
            {
                new KeyValuePair<string, string>("action", "object-address")
            });

            using (var request = CreateRequest(content))
            {
                using var response = await _httpClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, token).ConfigureAwait(false);
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var result = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    var data = JsonConvert.DeserializeObject<GetAddressRoot>(result);
                    if (!data.Success)
                    {
                        throw new HttpRequestException("The controller returned invalid response: " + result);
                    }

                    return data.Data;
                }

                throw new HttpRequestException($"The controller returned invalid status code: {response.StatusCode}");
            }
        }
        /// <summary>
        /// Gets the configuration asynchronous.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <exception cref="System.Net.Http.HttpRequestException"></exception>
        public async Task<ZigbeeConfigurationData> GetConfigurationAsync(CancellationToken token)
        {
            // Action config-list returns the radio settings as key/value entries rather than typed
            // fields.
            var content = new FormUrlEncodedContent(new[] { new KeyValuePair<string, string>("action", "config-list") });

            using (var request = CreateRequest(content))
            {
                using var response = await _httpClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, token).ConfigureAwait(false);
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var result = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    var data = JsonConvert.DeserializeObject<GetConfigurationRoot>(result);
                    if (!data.Success)
                    {
                        throw new HttpRequestException("The controller returned invalid response: " + result);
                    }

                    // The raw entries pass through ConvertConfigurationData, so the caller gets
                    // typed values instead of the controller's strings.
                    return ConvertConfigurationData(data.Data);
                }

                throw new HttpRequestException($"The controller returned invalid status code: {response.StatusCode}");
            }
        }

        /// <summary>
        /// Sets the configuration asynchronous.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        /// <param name="token">The token.</param>
        public async Task SetConfigurationAsync(ZigbeeConfigurationData configuration, CancellationToken token)
        {
            // Every value is sent as a string: Channel and the timeout as decimal text, and
            // DebugLogging as 1 or 0, which ConvertConfigurationData reads back as anything but 0
            // meaning on.
            var values = new Dictionary<string, string>
            {
                { ChannelKey, configuration.Channel.ToString() },
                { PanIdKey, configuration.PanId },
                { NetworkKeyKey, configuration.NetworkKey },
                { ConnectionModeKey, configuration.ConnectionMode },
                { DebugLogKey, configuration.DebugLogging ? "1" : "0" },
                { NetworkOpenTimeKey, configuration.NetworkCloseTimeoutMinutes.ToString() }
            };

            // Builds the config field by string concatenation, e.g. Channel 15 and PanId ABCD
            // produce {"channel":"15","pan_id":"ABCD",...} with every value quoted as text.
            var config = "{" + string.Join(",",
                    values.Select(p => "\"" + p.Key + "\":\"" + p.Value + "\"")) + "}";

            // The JSON text travels as one form field, so the form encoding escapes its quotes and
            // braces on the wire and the controller receives the JSON as the config value.
            var content = new FormUrlEncodedContent(new[]
            {
                new KeyValuePair<string, string>("action", "config-save"),
                new KeyValuePair<string, string>("config", config)
            });

            using (var request = CreateRequest(content))
            {
                using var response = await _httpClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, token).ConfigureAwait(false);
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var result = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    // As in DeviceUpdateAsync, only the success flag of the reply is inspected.
                    dynamic data = JObject.Parse(result);

                    // check for an error in the result.
                    bool success = (bool)data.success;
                    if (!success)
                    {
                        throw new HttpRequestException("The controller returned invalid response: " + result);
                    }

                    return;
                }

                throw new HttpRequestException($"The controller returned invalid status code: {response.StatusCode}");
            }
        }

        /// <summary>
        /// Creates the request.
        /// </summary>
        /// <param name="content">The content.</param>
        private HttpRequestMessage CreateRequest(FormUrlEncodedContent content)
        {
            // Rebuilds URL and credentials from the connection info for every request; the
            // returned message owns the given content and is disposed by the caller's using block.
            var baseUrl = GetBaseUrl();

            var url = GetUrl(baseUrl);

            var authorization = GetAuthorization();

            var request = new HttpRequestMessage
            {
                Content = content,
                Method = new HttpMethod("POST"),
                RequestUri = new Uri(url + "/handler.lp", UriKind.RelativeOrAbsolute),
            };
            // Origin carries only scheme and host, without the path, matching the base URL built
            // above.
            request.Headers.Add("Origin", baseUrl);
            request.Headers.Authorization = authorization;
            return request;
        }

        /// <summary>
        /// Gets the protocol.
        /// </summary>
        private string GetProtocol()
        {
            // Only an explicit false selects plain http; every other value yields https.
            return (this._configuration.Secure == false) ? "http" : "https";
        }

        /// <summary>
        /// Gets the base URL.
        /// </summary>
        private string GetBaseUrl()
        {
            return this.GetProtocol() + "://" + this._configuration.Host;
        }

        /// <summary>
        /// Gets the URL.
        /// </summary>
        /// <param name="baseUrl">The base URL.</param>
        private String GetUrl(String baseUrl)
        {
            var builder = new StringBuilder();
            // Trailing slashes are trimmed so a Host such as ctrl.local/ does not produce a double
            // slash, and a null base yields just the path.
            builder.Append(baseUrl?.TrimEnd('/') ?? "").Append("/apps/data/zigbee");

            return builder.ToString();
        }

        /// <summary>
        /// Gets the authorization.
        /// </summary>
        private AuthenticationHeaderValue GetAuthorization()
        {
            // Basic scheme: user name and password joined by a colon, UTF-8 encoded and Base64
            // encoded, e.g. a and b become a:b and then YTpi.
            var credentials = this._configuration.UserName + ":" + this._configuration.UserPassword;
            var encodedCredentials = Convert.ToBase64String(Encoding.UTF8.GetBytes(credentials));

            return new AuthenticationHeaderValue("Basic", encodedCredentials);
        }

        /// <summary>
        /// Converts the configuration data.
        /// </summary>
        /// <param name="input">The input.</param>
        private ZigbeeConfigurationData ConvertConfigurationData(GetConfigurationData input)
        {
            var output = new ZigbeeConfigurationData();

            // Entries are matched by the same literal keys as the constants above; unknown keys
            // are skipped and missing ones leave the property at its default value.
            foreach (var p in input.ConfigEntries)
            {
                switch (p.Key)
                {
                    case "channel":
                        // Int32.Parse throws FormatException for non-numeric text and
                        // OverflowException outside int range, which aborts the whole conversion
                        // and so GetConfigurationAsync.
                        output.Channel = Int32.Parse(p.Value);
                        break;
                    case "pan_id":
                        output.PanId = p.Value;
                        break;
                    case "network_key":
                        output.NetworkKey = p.Value;
                        break;
                    // The open time key fills NetworkCloseTimeoutMinutes, mirroring
                    // SetConfigurationAsync, which writes that property back under
                    // network_open_time.
                    case "network_open_time":
                        output.NetworkCloseTimeoutMinutes = int.Parse(p.Value);
                        break;
                    case "connection_mode":
                        output.ConnectionMode = p.Value;
                        break;
                    case "debuglog":
                        // Any value other than the exact text 0 turns logging on, so 1 and 2 both
                        // give true.
                        output.DebugLogging = p.Value != "0";
                        break;
                }
            }

            return output;
        }
    }
}
