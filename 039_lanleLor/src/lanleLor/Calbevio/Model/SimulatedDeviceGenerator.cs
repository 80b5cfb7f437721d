/*
 * Registers canned replies for demo mode on a SimulatedDevice, keyed by property name. The boot
 * entry is empty, and the two date-time and device-data buffers are zero-filled arrays of 9 and 2
 * bytes.
 */
namespace lanleLor.Calbevio.Model
{
    using lanleLor.Base;

    internal static class SimulatedDeviceGenerator
    {
        public static void GenerateProperties(SimulatedDevice simulatedDevice)
        {
            simulatedDevice.RegisterSimulatedProperty("Read.Wesa.Serial", new byte[]{1, 4, 1,2,1,2,3,4,5});
            simulatedDevice.RegisterSimulatedProperty("Read.Boot.Base", new byte[0]);
            simulatedDevice.RegisterSimulatedProperty("Read.DateTime.Config", new byte[]{0,2,0,0,0,0,0});
            simulatedDevice.RegisterSimulatedProperty("ReadDateTime", new byte[9]);
            simulatedDevice.RegisterSimulatedProperty("ReadDeviceData", new byte[2]);
        }
    }
}
