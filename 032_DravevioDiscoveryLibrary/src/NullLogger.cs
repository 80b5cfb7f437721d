/*
 * Logger that discards every message; used when none is supplied.
 */
namespace Dravevio.DiscoveryLibrary
{
    internal class NullLogger : ILogger
    {
        public void Log(string msg)
        {
        }
    }
}
