/*
 * Source configurations. A Cyteza source is a bus interface given by a connection string:
 *   Type=IpRouting;MulticastAddress=224.0.23.12;Port=3671;LocalAddress=<address of the interface to join on>
 *   Type=IpTunneling;HostAddress=<interface>;Port=3671;UseNAT=false
 *   Type=USB;DevicePath=<device>
 * ReportBusload (hh:mm:ss, 0 = off) adds a busload event per period.
 */
using System;
using System.Data.Common;

namespace Lorvinor.Recorder.Engine.Sources
{
    public enum CytezaInterfaceMode
    {
        /// <summary>Receive the frames the interface passes on as a bus device (link layer).</summary>
        LinkLayer,
        /// <summary>Receive every frame on the bus, acknowledges included, where the interface can.</summary>
        Busmonitor,
    }

    public abstract class SourceConfiguration
    {
        public string Id { get; set; }

        public bool IsEnabled { get; set; } = true;

        public virtual void Validate()
        {
            if (string.IsNullOrWhiteSpace(Id))
                throw new RecorderConfigurationException("A source has no Id");
        }
    }

    public class CytezaSourceConfiguration : SourceConfiguration
    {
        public string ConnectionString { get; set; }

        public CytezaInterfaceMode InterfaceMode { get; set; }

        public TimeSpan ReportBusload { get; set; }

        public override void Validate()
        {
            base.Validate();
            var type = ConnectionType;
            if (type == null)
                throw new RecorderConfigurationException($"Source '{Id}': the connection string gives no Type (IpRouting, IpTunneling or USB)");
            if (CytezaSource.ParseKind(type) == null)
                throw new RecorderConfigurationException($"Source '{Id}': unknown connection type '{type}'");
            if (ReportBusload < TimeSpan.Zero)
                throw new RecorderConfigurationException($"Source '{Id}': ReportBusload is negative");
        }

        internal DbConnectionStringBuilder ConnectionStringBuilder
        {
            get
            {
                try
                {
                    return new DbConnectionStringBuilder { ConnectionString = ConnectionString ?? "" };
                }
                catch (ArgumentException ex)
                {
                    throw new RecorderConfigurationException($"Source '{Id}': invalid connection string: {ex.Message}", ex);
                }
            }
        }

        internal string ConnectionType => ConnectionStringBuilder.TryGetValue("Type", out var type) ? type as string : null;
    }
}
