/*
 * Carries the previous and the new IP address for an address-change event; both are stored exactly
 * as passed, with no null check, and cannot change afterwards.
 */
using System;
using System.Net;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Interfaces.Communication;
using lanleLor.Base.Logger;
using lanleLor.Ip.Communication;
using lanleLor.Ip.Exceptions;
using lanleLor.Ip.Firmware;
using lanleLor.Ip.Firmware.Firmwares;
using lanleLor.Ip.IPRS30;
using lanleLor.Ip.IPRS30.Interfaces;
using lanleLor.Utils;
using Newtonsoft.Json;

namespace lanleLor.Ip.Devices
{
    public class IPChangedEventArgs : EventArgs
    {
        public IPAddress Old { get; }
        public IPAddress New { get; }

        public IPChangedEventArgs(IPAddress old, IPAddress @new)
        {
            Old = old;
            New = @new;
        }
    }
}
