/*
 * Byte codes that tell IPv4 over UDP apart from IPv4 over TCP.
 */
using System;

namespace Dravevio.DiscoveryLibrary.Cyteza
{

    public enum HostProtocolCode : Byte
    {
        IPV4_UDP = 0x01,
        IPV4_TCP = 0x02
    }
}
