using lanleLor.Base;

namespace Extension.NGFC.Simulation
{
    /// <summary>
    /// Makes an extension's simulated device an NGFC actuator: a SimulatedNgfcActuator of the
    /// device's type answers the function property calls (its outputs as switches). The device
    /// layout (with or without manual control channel) comes from the device's description.
    /// </summary>
    internal static class SimulatedDeviceGenerator
    {
        public static void GenerateSimulatedPropertiesForNgfc(int numberOfOutputs, SimulatedDevice simulatedDevice)
        {
            simulatedDevice.FunctionPropertyHandler = new SimulatedNgfcActuator(simulatedDevice.DeviceType).Answer;
        }

        public static void GenerateSimulatedPropertiesForNgfc2304(int numberOfOutputs, SimulatedDevice simulatedDevice)
        {
            GenerateSimulatedPropertiesForNgfc(numberOfOutputs, simulatedDevice);
        }

        public static void GenerateSimulatedPropertiesForNgfc2307(int numberOfOutputs, SimulatedDevice simulatedDevice)
        {
            GenerateSimulatedPropertiesForNgfc(numberOfOutputs, simulatedDevice);
        }
    }
}
