/*
 * Groups numeric limits for voltages, strand and component counts, voltage drop, cable length and
 * power consumption as public static fields that are not readonly, so any code in the assembly can
 * reassign them at run time.
 */
namespace lanleLor.SBus {
    internal static class ConditionConsts {
        public static double VoltageCorrectMinimum = 3;
        public static double VoltageOnComponentCorrectMinimum = 10.2;
        public static double AllVoltageStrandsCorrectMinimum = 3;
        public static double StrandsCountLimit = 10;
        public static double StrandsCountSBus3Limit = 2;
        public static double ComponentsCountBus3Limit = 5;
        public static double SBusVoltageDropLimit = 3;
        public static double SBusCableLengthLimit = 1000;
        public static double SBus3PowerConsumptionLimit = 325;
        public static double SBus1PowerConsumptionLimit = 800;
    }
}
