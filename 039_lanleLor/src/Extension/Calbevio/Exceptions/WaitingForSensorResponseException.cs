/*
 * Thrown when repeated boot-state reads still report waiting for the sensor.
 */
namespace Extension.Calbevio.Exceptions
{
    public class WaitingForSensorResponseException : CalbevioException
    {
        public WaitingForSensorResponseException(string message) : base(message)
        {
        }
    }
}
