using Cyteza.Ets.Telemetry.Abstractions.Logging;
using System.Linq;

namespace Cyteza.Ets.Telemetry.Abstractions
{
    public static class LogSnapshotExtensions
    {
        /// <summary>
        /// Determines whether [has entries] [the specified snapshot].
        /// </summary>
        /// <param name="snapshot">The snapshot.</param>
        /// <returns>
        ///   <c>true</c> if [has entries] [the specified snapshot]; otherwise, <c>false</c>.
        /// </returns>
        public static bool HasEntries(this ILogSnapshot snapshot)
        {
            return snapshot.Errors.Any();
        }
    }
}
