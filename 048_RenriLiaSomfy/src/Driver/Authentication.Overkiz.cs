/*
 * Obtains a bearer token for the gateway's local API from the cloud service in three dependent
 * steps. It logs in with user credentials, generates a token for the gateway identified by its
 * PIN, then activates that token. Authenticate runs the steps in order and stops at the first
 * failure. Each failure is logged as a warning on the device's server and turned into an empty
 * result, so callers only test for an empty string.
 */
using System.Text.Json;
using BOSCommon.Drivers;

namespace RenriLia.Somfy.Driver;

public class AuthenticationOverkiz
{
    private const string mCloudAPIBaseUrl = @"https://ha101-1.overkiz.com/enduser-mobile-web/enduserAPI/";
    private readonly BOSHttpClientJson mHttpClient;

    public AuthenticationOverkiz(BOSHttpClientJson httpClient)
    {
        mHttpClient = httpClient;
    }

    /// <summary>
    /// Returns the activated token, or string.Empty if any step fails. Once one step fails, the
    /// later steps are not attempted.
    /// </summary>
    public async Task<string> Authenticate(string userId, string password, string pin)
    {
        var login = await Login(userId, password);
        if (!login) return string.Empty;
        var token = await GenerateToken(pin);
        if (string.IsNullOrEmpty(token)) return string.Empty;
        var activate = await ActivateToken(pin, token);
        return activate ? token : string.Empty;
    }

    private async Task<bool> Login(string userId, string password)
    {
        var values = new Dictionary<string, string>
        {
            { "userId", userId },
            { "userPassword", password },
        };

        // Credentials are sent as the form fields userId and userPassword, not as JSON.
        var httpClientResult = await mHttpClient.PostAsync($"{mCloudAPIBaseUrl}login", new FormUrlEncodedContent(values));
        var jsonString = await httpClientResult.Content.ReadAsStringAsync();
        // Success requires an object whose success property is JSON true. Any other shape falls
        // through to the failure log.
        var rootNode = JsonDocument.Parse(jsonString);
        if (rootNode.RootElement.ValueKind == JsonValueKind.Object)
        {
            if (rootNode.RootElement.TryGetProperty(@"success", out var successStatus))
            {
                if (successStatus.ValueKind == JsonValueKind.True)
                {
                    return true;
                }
            }
        }

        // The error property is optional. When it is missing or not a string, the log message ends
        // without detail.
        rootNode.RootElement.TryGetProperty(@"error", out var error);
        var errorMessage = error.ValueKind == JsonValueKind.String ? error.GetString() : null;
        mHttpClient.Device.Host.Server.LogDeviceMessage(BOSCommon.Log.Common.MessageType.Warning, @"RenriLia.Somfy",
            nameof(AuthenticationOverkiz), $@"Login to Overkiz API failed. {errorMessage}");
        return false;
    }

    private async Task<string> GenerateToken(string pin)
    {
        // The gateway PIN is part of the URL path. An empty response is reported as a possibly
        // wrong PIN.
        var generateToken =
            await mHttpClient.GetJsonAsync($"{mCloudAPIBaseUrl}config/{pin}/local/tokens/generate", null);
        if (string.IsNullOrEmpty(generateToken))
        {
            mHttpClient.Device.Host.Server.LogDeviceMessage(BOSCommon.Log.Common.MessageType.Warning,
                @"RenriLia.Somfy", nameof(AuthenticationOverkiz),
                @"Error while generating token on Overkiz API. PIN might be wrong.");
            return string.Empty;
        }

        var output = JsonDocument.Parse(generateToken);
        // Accepts only an object with a string token property. Anything else yields null, which
        // Authenticate treats like an empty string.
        var token = output.RootElement is { ValueKind: JsonValueKind.Object } &&
                    output.RootElement.TryGetProperty(@"token", out var tokenElement) &&
                    tokenElement.ValueKind == JsonValueKind.String
            ? tokenElement.GetString()
            : null;
        if (token == null)
        {
            mHttpClient.Device.Host.Server.LogDeviceMessage(BOSCommon.Log.Common.MessageType.Warning,
                @"RenriLia.Somfy", nameof(AuthenticationOverkiz),
                @"Error while generating token on Overkiz API.");
        }

        return token;
    }

    private async Task<bool> ActivateToken(string pin, string token)
    {
        // The token is registered under a fixed label with the devmode scope.
        var data = new
        {
            label = @"BOS5",
            token = token.ToString(),
            scope = @"devmode",
        };
        var jsonData = JsonSerializer.Serialize(data);
        var activateToken = await mHttpClient.PostJsonAsync($"{mCloudAPIBaseUrl}config/{pin}/local/tokens",
            jsonData);
        if (string.IsNullOrEmpty(activateToken))
        {
            mHttpClient.Device.Host.Server.LogDeviceMessage(BOSCommon.Log.Common.MessageType.Warning,
                @"RenriLia.Somfy", nameof(AuthenticationOverkiz),
                @"Error 1 while activating token on Overkiz API.");
            return false;
        }

        var output = JsonDocument.Parse(activateToken);
        output.RootElement.TryGetProperty(@"error", out var error);
        output.RootElement.TryGetProperty(@"requestId", out var requestId);
        // Activation counts as successful only when the reply has no error property and does carry
        // a requestId.
        if (error.ValueKind != JsonValueKind.Undefined || requestId.ValueKind == JsonValueKind.Undefined)
        {
            mHttpClient.Device.Host.Server.LogDeviceMessage(BOSCommon.Log.Common.MessageType.Warning,
                @"RenriLia.Somfy", nameof(AuthenticationOverkiz),
                @"Error 2 while activating token on Overkiz API.");
            return false;
        }

        return true;
    }
}
