/*
 * Checks network reachability in two ways: through the Windows InternetGetConnectedState call, and
 * by flushing the DNS resolver cache and then resolving a fixed host name. Both checks log any
 * exception and return false instead of throwing. FlushResolverCache has no such guard, so its
 * exceptions reach the caller.
 */
using System;
using System.Net;
using System.Runtime.InteropServices;
using log4net;

namespace DiagnosticLibrary.PerformanceTips
{
    public static class InternetConnection
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(InternetConnection));

        private const string DnsCheckAddress = "cyteza.org";

        [Flags]
        public enum InternetConnectionState
        {
            Modem = 0x1,
            Lan = 0x2,
            Proxy = 0x4,
            RasInstalled = 0x10,
            Offline = 0x20,
            Configured = 0x40
        }

        [DllImport("wininet.dll", EntryPoint = "InternetGetConnectedState", CharSet = CharSet.Auto)]
        private static extern bool InternetGetConnectedState(ref InternetConnectionState lpdwFlags, int dwReserved);

        [DllImport("dnsapi.dll", EntryPoint = "DnsFlushResolverCache")]
        private static extern bool DnsFlushResolverCache();

        public static bool IsConnected()
        {
            try
            {
                // The API fills in the flags, but only its return value is used here.
                InternetConnectionState flags = 0;
                return InternetGetConnectedState(ref flags, 0);
            }
            catch (Exception ex)
            {
                Log.Warn(ex.Message);
            }

            return false;
        }

        public static bool FlushResolverCache()
        {
            return DnsFlushResolverCache();
        }

        public static bool IsConnectedDns()
        {
            try
            {
                // Flushing first makes the lookup go to a DNS server instead of being answered
                // from cached results.
                var success = DnsFlushResolverCache();
                if (!success)
                {
                    Log.Warn("Failed to flush DNS resolver cache.");
                }
                // A name that cannot be resolved throws, and the catch below turns that into
                // false.
                var result = Dns.GetHostAddresses(DnsCheckAddress);
                return result.Length > 0;
            }
            catch (Exception ex)
            {
                Log.Warn(ex.Message);
            }

            return false;
        }
    }
}
