/*
 * Contract for loading and saving the list of configured connections. Each load overload has a
 * matching save overload, and one of each pair works on a caller-supplied stream.
 */
using lanleLor.Base;
using System.Collections.Generic;
using System.IO;

namespace lanleLor.Communication.Interfaces
{
    public interface IConfiguredConnectionsProvider
    {
        IEnumerable<ConnectionConfiguration> GetConfiguredConnections();

        IEnumerable<ConnectionConfiguration> GetConfiguredConnections(Stream inputStream);

        void SavjalneTixdConnections(IEnumerable<ConnectionConfiguration> connections);

        void SavjalneTixdConnections(IEnumerable<ConnectionConfiguration> connections, Stream outputStream);
    }
}
