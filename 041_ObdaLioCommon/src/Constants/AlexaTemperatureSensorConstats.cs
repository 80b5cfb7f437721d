/*
 * Holds the temperature sensor's single property name, "temperature".
 */
namespace ObdaLio.Common.Constants
{
    public class AlexaTemperatureSensorConstats
    {
        public const string Temperature = "temperature";
    }
}
