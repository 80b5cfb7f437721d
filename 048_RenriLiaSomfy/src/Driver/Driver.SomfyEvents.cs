/*
 * Polls the gateway for events on a fixed interval and forwards them to the main node. Start
 * launches a background loop that registers an event listener and then repeatedly fetches events
 * for that listener id. StopAsync cancels the loop through the shared cancellation source. The
 * listener id survives between fetches and is cleared when the gateway reports the listener
 * unknown, so the next pass registers again. Errors go to the device debug log instead of ending
 * the loop.
 */
using System.Text.Json;
using BOSCommon.Drivers;
using RenriLia.Somfy.Driver.JSONClasses;

namespace RenriLia.Somfy.Driver;

public class SomfyEvents
{
    /// <summary>
    /// The pause after a failed registration is separate from the fetch interval.
    /// </summary>
    private const int mDelayInSecondsAfterRegistrationFailed = 300;

    /// <summary>
    /// Null means no listener is registered. RegisterAsync sets it, and it is reset when the
    /// gateway no longer knows the listener.
    /// </summary>
    private string? mListenerId;
    private CancellationTokenSource mCancellationTokenSource;
    private readonly SomfyDriver mDriver;

    public SomfyEvents(SomfyDriver driver)
    {
        mDriver = driver;
        mCancellationTokenSource = new CancellationTokenSource();
    }

    public void Start(int fetchPeriodInSeconds)
    {
        // Intervals below one second are raised to one, for example 0 becomes 1, so the loop never
        // runs without a delay.
        if (fetchPeriodInSeconds < 1) fetchPeriodInSeconds = 1;
        // A source cancelled by an earlier StopAsync is replaced so a restart can run. The
        // listener id is kept.
        if (mCancellationTokenSource.IsCancellationRequested)
            mCancellationTokenSource = new CancellationTokenSource();
        // The loop runs without being awaited, so its errors are handled inside RunEventsAsync.
        _ = RunEventsAsync(fetchPeriodInSeconds, mCancellationTokenSource.Token);
    }

    /// <summary>
    /// Restarts EventsAsync after an unexpected exception, waiting one interval first. Cancellation
    /// requested by StopAsync ends the loop quietly.
    /// </summary>
    private async Task RunEventsAsync(int intervalInSeconds, CancellationToken cancellationToken)
    {
        while (!cancellationToken.IsCancellationRequested)
        {
            try
            {
                await EventsAsync(intervalInSeconds, cancellationToken);
            }
            catch (OperationCanceledException) when (cancellationToken.IsCancellationRequested)
            {
            }
            catch (Exception ex)
            {
                mDriver.Device.WriteDebug(BOSCommon.Log.Data.DebugLogSourceType.Error,
                    $"Event handling failed: {ex.Message}");
                await Task.Delay(TimeSpan.FromSeconds(intervalInSeconds), cancellationToken);
            }
        }
    }

    public async Task StopAsync()
    {
        // Both loops stop at their next check or pending delay. The HTTP requests themselves are
        // not passed the token.
        await mCancellationTokenSource.CancelAsync();
    }

    private async Task EventsAsync(int intervalInSeconds, CancellationToken cancellationToken)
    {
        while (!cancellationToken.IsCancellationRequested)
        {
            // Registration happens on the first pass and again after the listener id was dropped.
            if (mListenerId == null)
            {
                await RegisterAsync();
                if (mListenerId == null)
                {
                    mDriver.Device.WriteDebug(BOSCommon.Log.Data.DebugLogSourceType.Error,
                        $"Registration to events failed. Waiting {mDelayInSecondsAfterRegistrationFailed} seconds until next try.");
                    await Task.Delay(TimeSpan.FromSeconds(mDelayInSecondsAfterRegistrationFailed),
                        cancellationToken);
                    continue;
                }
            }

            var response = await mDriver.PostJsonAsync($"events/{mListenerId}/fetch");
            if (!string.IsNullOrEmpty(response))
            {
                // An error reply is a JSON object, not an array. Text containing "error" that
                // starts with [ is still treated as an event list.
                if (response.Contains(@"error") && !response.TrimStart().StartsWith("["))
                {
                    var jsonElement = JsonDocument.Parse(response).RootElement;
                    var text = jsonElement.ValueKind == JsonValueKind.Object &&
                               jsonElement.TryGetProperty("error", out var error) &&
                               error.ValueKind == JsonValueKind.String
                        ? error.GetString()
                        : null;
                    if (text != null)
                    {
                        mDriver.Device.WriteDebug(BOSCommon.Log.Data.DebugLogSourceType.Error,
                            $"Got error while fetching events: {text}");
                        // Clearing the id makes the next pass call RegisterAsync before fetching
                        // again.
                        if (text.Contains(@"No registered event listener")) mListenerId = null;
                        // Must register again
                    }
                    else
                    {
                        mDriver.Device.WriteDebug(BOSCommon.Log.Data.DebugLogSourceType.Error,
                            $@"Got unhandled error: {response}");
                    }
                }
                else
                {
                    // An event array is deserialized and handed to the main node as one batch.
                    var eventResponse = JsonSerializer.Deserialize<List<SomfyEvent>>(response);
                    if (eventResponse != null)
                    {
                        mDriver.SomfyMainNode.HandleEvents(eventResponse);
                    }
                    else
                    {
                        mDriver.Device.WriteDebug(BOSCommon.Log.Data.DebugLogSourceType.Error,
                            $"Unable to deserialize this string to SomfyTaHomaEventsFetch: {response}");
                    }
                }
            }

            // The delay follows every pass, including passes that logged an error, so fetches are
            // spaced at least one interval apart.
            await Task.Delay(TimeSpan.FromSeconds(intervalInSeconds), cancellationToken);
        }
    }

    private async Task RegisterAsync()
    {
        var response = await mDriver.PostJsonAsync("events/register/");
        // The reply's id property becomes the listener id. A reply without it leaves the id null,
        // so registration is retried after the pause.
        if (response != null && response.Contains(@"id"))
        {
            var jsonElement = JsonDocument.Parse(response).RootElement;
            jsonElement.TryGetProperty("id", out var id);
            mListenerId = id.GetString();
        }
    }
}
