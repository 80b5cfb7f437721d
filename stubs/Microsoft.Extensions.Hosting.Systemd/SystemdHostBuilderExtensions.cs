/*
 * STAND-IN for Microsoft.Extensions.Hosting.Systemd (its served versions need netstandard2.1, not net48).
 * UseSystemd: when the process was started by systemd (INVOCATION_ID is set), the console lifetime stops
 * writing its start-up status lines, which the journal would log as noise; otherwise the builder is unchanged.
 */
using System;
using Microsoft.Extensions.DependencyInjection;

namespace Microsoft.Extensions.Hosting
{
    public static class SystemdHostBuilderExtensions
    {
        public static bool IsSystemdService() => !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("INVOCATION_ID"));

        public static IHostBuilder UseSystemd(this IHostBuilder hostBuilder)
        {
            if (IsSystemdService())
                hostBuilder.ConfigureServices(services => services.Configure<ConsoleLifetimeOptions>(o => o.SuppressStatusMessages = true));
            return hostBuilder;
        }
    }
}
