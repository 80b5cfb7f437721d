using BOSCommon.Client;

namespace BOSCommon.Interfaces;

/// <summary>The owner of a web view: gets the pages' calls (true = handled, the navigation is cancelled) and page loads.</summary>
public interface IWebViewCaller
{
    bool OnMessageReceived(InvokeData data);

    void OnLoaded(string url);
}
