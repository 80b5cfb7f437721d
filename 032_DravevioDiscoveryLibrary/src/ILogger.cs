/*
 * Minimal logging hook that takes one message string per call.
 */
namespace Dravevio.DiscoveryLibrary
{
    public interface ILogger
    {
        void Log(string msg);
    }
}
