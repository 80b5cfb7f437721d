/*
 * Hands out Stream.Null, which reads as empty and discards writes.
 */
using System.IO;

namespace lanleLor.Communication.Impl
{
    public class ConnectionsConfigurationStreamFactory
    {
        public Stream CreateConnectionsConfigStream()
        {
            return Stream.Null;
        }
    }
}
