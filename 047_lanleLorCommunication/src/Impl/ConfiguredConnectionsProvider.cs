/*
 * Loads and saves the list of connection configurations as XML through an
 * IConfiguredConnectionsStorage. Reads share a reader lock and saves take the writer lock, so
 * within one instance a save can't interleave with a read. The module registers this class as a
 * single instance, so one lock covers the whole container. The Stream overloads do the
 * XmlSerializer work and take no lock themselves. Failures in the locked paths are logged and
 * rethrown unchanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;
using lanleLor.Base;
using lanleLor.Base.Logger;
using lanleLor.Communication.Interfaces;

namespace lanleLor.Communication.Impl
{
    public class ConfiguredConnectionsProvider : IConfiguredConnectionsProvider
    {
        private static readonly Logger Logger = Logger.GetLogger();
        private readonly IConfiguredConnectionsStorage _configuredConnectionsStorage;
        private readonly ReaderWriterLockSlim _readerWriterLock = new ReaderWriterLockSlim();

        public ConfiguredConnectionsProvider(IConfiguredConnectionsStorage configuredConnectionsStorage)
        {
            _configuredConnectionsStorage = configuredConnectionsStorage;
        }

        public IEnumerable<ConnectionConfiguration> GetConfiguredConnections()
        {
            _readerWriterLock.EnterReadLock();
            try
            {
                // No storage yet means no configured connections, not an error.
                if (!_configuredConnectionsStorage.CheckIfStorageExists())
                {
                    return Enumerable.Empty<ConnectionConfiguration>();
                }

                try
                {
                    using (var inputStream = _configuredConnectionsStorage.GetInputStream())
                    {
                        // The deserialized array is fully built before the stream closes and the
                        // lock is released, so callers enumerate it outside the lock.
                        return GetConfiguredConnections(inputStream);
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogError(ex, $"Error while reading connections configurations");
                    // throw; rethrows with the original stack trace.
                    throw;
                }
            }
            finally
            {
                _readerWriterLock.ExitReadLock();
            }
        }

        public IEnumerable<ConnectionConfiguration> GetConfiguredConnections(Stream inputStream)
        {
            var xmlSerializer = new XmlSerializer(typeof(Connections));
            var result = (Connections)xmlSerializer.Deserialize(inputStream);

            // A document whose connection array deserializes as null yields an empty sequence
            // instead of null.
            if (result.connection == null)
            {
                return Enumerable.Empty<ConnectionConfiguration>();
            }
            return result.connection;
        }

        public void SavjalneTixdConnections(IEnumerable<ConnectionConfiguration> connections)
        {
            _readerWriterLock.EnterWriteLock();
            try
            {
                // ConfiguredConnectionsStorage opens this stream with FileMode.Create, which
                // truncates the old file. The using block closes the stream before the write lock
                // is released.
                using (var outputStream = _configuredConnectionsStorage.GetOutputStream())
                {
                    SavjalneTixdConnections(connections, outputStream);
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, $"Error while writing connections configurations to file.");
                throw;
            }
            finally
            {
                _readerWriterLock.ExitWriteLock();
            }
        }

        public void SavjalneTixdConnections(IEnumerable<ConnectionConfiguration> connections, Stream outputStream)
        {
            // ToArray materializes the sequence once, so a lazy input is fully evaluated before
            // serialization starts.
            var connectionsToSave = new Connections {connection = connections.ToArray()};
            var xmlSerializer = new XmlSerializer(typeof(Connections));
            xmlSerializer.Serialize(outputStream, connectionsToSave);
        }
    }
}
