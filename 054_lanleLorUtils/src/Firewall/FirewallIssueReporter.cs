using System;
using System.Net.Sockets;

namespace lanleLor.Utils.Firewall
{
    /// <summary>Collects socket errors that a firewall may have caused, so the tool can tell the user.</summary>
    public interface IFirewallIssueReporter
    {
        event EventHandler<SocketException> FirewallProblemReported;

        void ReportFirewallProblem(SocketException exception);
    }

    public class FirewallIssueReporter : IFirewallIssueReporter
    {
        public event EventHandler<SocketException> FirewallProblemReported;

        public void ReportFirewallProblem(SocketException exception)
        {
            FirewallProblemReported?.Invoke(this, exception);
        }
    }

    /// <summary>Checks the ports that a firmware update needs.</summary>
    public interface IFirewallChecker
    {
    }

    public class FirewallChecker : IFirewallChecker
    {
    }

    /// <summary>The result of checking one port.</summary>
    public class FirewallCheckResult
    {
        public int Port { get; set; }

        public bool IsOpen { get; set; }
    }
}
