using lanleLor.Base;

namespace Extension.NGFC.Simulation
{
    internal static class SimulatedDeviceGenerator
    {
        public static void GenerateSimulatedPropertiesForNgfc(int numberOfOutputs, SimulatedDevice simulatedDevice)
        {
        }

        public static void GenerateSimulatedPropertiesForNgfc2304(int numberOfOutputs, SimulatedDevice simulatedDevice)
        {
        }

        public static void GenerateSimulatedPropertiesForNgfc2307(int numberOfOutputs, SimulatedDevice simulatedDevice)
        {
        }
    }
}
