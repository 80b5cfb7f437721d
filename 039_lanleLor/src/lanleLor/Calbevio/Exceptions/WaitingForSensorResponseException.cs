/*
 * Raised when boot-state reads keep reporting that the device waits for its sensor.
 */
using System;

namespace lanleLor.Calbevio.Exceptions
{
    /// <summary>
    /// Exception for when WES/A is waiting for sensor response (sensor is calibrating)
    /// </summary>
    public class WaitingForSensorResponseException : CalbevioException
    {
        /// <summary>
        /// Derives from CalbevioException, so catching CalbevioException also catches this.
        /// </summary>
        public WaitingForSensorResponseException(string message) : base(message)
        {
        }
    }
}
