using Cyteza.Ets.Telemetry.Abstractions.Data;
using System;

namespace Cyteza.Ets.Telemetry.Abstractions
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// Extracts the log metadata from exception.
        /// </summary>
        /// <param name="ex">The ex.</param>
        public static IMetadataCollection ExtractLogMetadata(this Exception ex)
        {
            return new MetadataCollection().Set("StackTrace", ex.StackTrace);
        }
    }
}
