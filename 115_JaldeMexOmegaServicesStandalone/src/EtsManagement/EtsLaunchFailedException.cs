/*
 * Exception that signals a failed ETS launch, optionally tagged with an EtsLaunchFailedReason.
 */
using System;

namespace JaldeMex.Omega.Services.Standalone.EtsManagement
{
    public class EtsLaunchFailedException : Exception
    {
        public EtsLaunchFailedReason Reason { get; set; }

        public EtsLaunchFailedException() : base() { }
        public EtsLaunchFailedException(string message) : base(message) { }

        public EtsLaunchFailedException(string message, Exception inner) : base(message, inner) { }

        /// <summary>
        /// Only this constructor sets Reason; the others leave it at the enum's default.
        /// </summary>
        public EtsLaunchFailedException(string message, EtsLaunchFailedReason reason) : base(message)
        {
            Reason = reason;
        }
    }
}
