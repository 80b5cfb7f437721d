/*
 * HTTP client for the gateway's local API. StartAsync points the base address at the gateway,
 * obtains a bearer token through the cloud flow when none is stored, loads the device list into
 * the main node, and then starts event polling. DeviceExecuteAsync turns one device command into
 * an exec/apply request. The main node supplies every setting and receives the devices and the new
 * token. SomfyEvents uses this same client to poll between StartAsync and StopAsync.
 */
using System.Net.Http.Headers;
using System.Text.Json;
using System.Text.Json.Serialization;
using BOSCommon.Drivers;
using BOSCommon.Log.Common;
using BOSCommon.Log.Data;
using BOSCommon.Node.Common;
using BOSCommon.Server.Project.Common;
using RenriLia.Somfy.Driver.JSONClasses;

namespace RenriLia.Somfy.Driver;

public class SomfyDriver : BOSHttpClientJson
{
    private readonly SomfyEvents mSomfyTaHomaEvents;
    internal readonly Somfy SomfyMainNode;
    public override string BaseUri { get; } = @"https://www.google.com";

    public SomfyDriver(Somfy somfyMainNode) : base(somfyMainNode)
    {
        SomfyMainNode = somfyMainNode;
        mSomfyTaHomaEvents = new SomfyEvents(this);
    }

    public override async Task StartAsync()
    {
        if (string.IsNullOrWhiteSpace(SomfyMainNode.IP))
        {
            // With no IP set, the host name is derived from the PIN: a PIN of 1234 gives
            // gateway-1234.local on the configured port.
            HttpClient.BaseAddress = new Uri($@"https://gateway-{SomfyMainNode.GatewayPIN}.local:{SomfyMainNode.Port}/enduser-mobile-web/1/enduserAPI/");
        }
        else
        {
            // Local IP was set by the user (Discovery or manually). It might be a IP Address or the host name of the gateway.
            HttpClient.BaseAddress = new Uri($@"https://{SomfyMainNode.IP}:{SomfyMainNode.Port}/enduser-mobile-web/1/enduserAPI/");
        }
        try
        {
            var success = true;
            // A stored token is reused as is, and only an empty token triggers the cloud login. A
            // failed login returns before event polling and before the base start.
            if (string.IsNullOrEmpty(SomfyMainNode.BearerToken)) success = await Authenticate();
            if (!success) return;
            HttpClient.DefaultRequestHeaders.Authorization =
                new AuthenticationHeaderValue(@"Bearer", SomfyMainNode.BearerToken);
            await GetDevicesAsync();
        }
        catch (Exception exception)
        {
            SomfyMainNode.Host.Server.LogDeviceMessage(MessageType.Warning, @"RenriLia.Somfy", nameof(SomfyDriver),
                $@"Somfy driver start failed: {exception.Message}");
            // Failures while authenticating or reading devices are logged and rethrown, so event
            // polling is not started.
            throw;
        }

        // Polling begins only after the initial device list has been requested and applied.
        mSomfyTaHomaEvents.Start(SomfyMainNode.EventsFetchPeriodInSeconds);
        await base.StartAsync();
    }

    public override async Task StopAsync()
    {
        await mSomfyTaHomaEvents.StopAsync();
        await base.StopAsync();
    }

    public async Task DeviceExecuteAsync(string deviceURL, string label, string commandName, object[] commandParameters)
    {
        // Builds one action holding one command for one device. Label names the execution.
        var executeApply = new SomfyExecuteApply
        {
            Label = label,
            Actions =
            [
                new SomfyExecuteApplyAction
                {
                    Commands =
                    [
                        new SomfyExecuteApplyCommand
                        {
                            Name = commandName,
                            Parameters = commandParameters,
                        },
                    ],
                    DeviceURL = deviceURL,
                },
            ],
        };

        // Null properties, such as absent Parameters, are left out of the JSON instead of being
        // written as null.
        var json = JsonSerializer.Serialize(executeApply, new JsonSerializerOptions
        {
            DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
        });

        var response = await PostJsonAsync("exec/apply/", json);
        // A reply without execId counts as a failure but is only logged, so no exception reaches
        // the caller.
        if (response == null || !response.Contains(@"execId"))
        {
            SomfyMainNode.WriteDebug(DebugLogSourceType.Error, $@"Device execute failed for {executeApply.Label}");
        }
    }

    private async Task<bool> Authenticate()
    {
        // Email, password and gateway PIN are checked in that order. The first missing one is
        // logged and false is returned before the cloud is contacted.
        if (string.IsNullOrWhiteSpace(SomfyMainNode.Email))
        {
            SomfyMainNode.Host.Server.LogDeviceMessage(MessageType.Warning, @"RenriLia.Somfy",
                nameof(SomfyDriver), @"Email for the cloud login is missing.");
            return false;
        }

        if (string.IsNullOrWhiteSpace(SomfyMainNode.Password))
        {
            SomfyMainNode.Host.Server.LogDeviceMessage(MessageType.Warning, @"RenriLia.Somfy",
                nameof(SomfyDriver), @"Password for the cloud login is missing.");
            return false;
        }

        if (string.IsNullOrWhiteSpace(SomfyMainNode.GatewayPIN))
        {
            SomfyMainNode.Host.Server.LogDeviceMessage(MessageType.Warning, @"RenriLia.Somfy",
                nameof(SomfyDriver), @"Gateway PIN is missing.");
            return false;
        }

        // The cloud requests go through this same client.
        var authentication = new AuthenticationOverkiz(this);
        var token = await authentication.Authenticate(SomfyMainNode.Email, SomfyMainNode.Password,
            SomfyMainNode.GatewayPIN);
        if (!string.IsNullOrEmpty(token))
        {
            // The token is stored on the main node, so later starts skip the cloud login.
            SomfyMainNode.SetBearerToken(token);
            await Task.Delay(3000); // Wait for activation on the gateway
            return true;
        }

        return false;
    }

    private async Task GetDevicesAsync()
    {
        var response = await GetJsonAsync(@"setup/devices/");
        // A null response, or a JSON null list, leaves the existing devices unchanged.
        if (response == null) return;

        List<SomfyDevice>? deviceList =
            JsonSerializer.Deserialize<List<SomfyDevice>>(response);
        if (deviceList != null) SomfyMainNode.UpdateDevices(deviceList);
    }
}
