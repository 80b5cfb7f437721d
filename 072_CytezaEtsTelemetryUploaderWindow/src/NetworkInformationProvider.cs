/*
 * Reports fixed network status: internet always available and the connection never metered.
 */
namespace Cyteza.Ets.Telemetry.Uploader.Windows
{
    using Abstractions.Services;

    public class NetworkInformationProvider : INetworkInformationProvider
    {
        public bool HasInternet => true;

        public bool? IsMetered => false;

        /// <summary>
        /// Compares with false so that a null (unknown) IsMetered would count as not unlimited.
        /// </summary>
        public bool IsUnlimitedConnection => IsMetered == false;
    }
}
