/*
 * Backing store for configured connections: a check that it exists, plus separate streams for
 * reading and for writing.
 */
using System.IO;

namespace lanleLor.Communication.Interfaces
{
    public interface IConfiguredConnectionsStorage
    {
        bool CheckIfStorageExists();

        Stream GetInputStream();

        Stream GetOutputStream();
    }
}
