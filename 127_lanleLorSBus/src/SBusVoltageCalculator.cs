/*
 * Computes S-Bus voltages from mutable static coefficients: a cable drop per component, a supply
 * voltage reduced by the first component's current, and the voltage left at a component.
 */
using lanleLor.SBus.Model;

namespace lanleLor.SBus
{
    public static class SBusVoltageCalculator
    {
        public static double K = 58.13953488372093;
        public static double q = 0.5026;
        public static double U = 13.2;
        public static double CosFi = 1;

        public static double IR_SBUS1 = 0.5;
        public static double IR_SBUS3 = 0.8;

        public static double GetVoltageDrop(SBusComponent component)
        {
            double In = component.BeginingPowerConsumption;
            double L = component.CableLength;
            // With 100 mA over a length of 100: 2·100·100·1/1000 = 20, and dividing by K·q ≈ 29.22
            // gives about 0.68.
            return 2 * In * L * CosFi / 1000 / (K * q);
        }

        public static double GetCalculatedU(SBusType type, SBusComponent firstComponent)
        {
            // Any type other than SBus1 uses the SBus3 factor; SBus1 at 100 mA gives 13.2 −
            // 0.5·100/1000 = 13.15.
            double IR_SBUS = type == SBusType.SBus1 ? IR_SBUS1 : IR_SBUS3;
            double In = firstComponent.BeginingPowerConsumption;
            return U - IR_SBUS * In / 1000.0;
        }

        public static double GetVoltageOnComponent(SBusComponent component, SBusType type, SBusComponent firstComponent)
        {
            // Subtracts the component's stored VoltageDrop property, not a fresh GetVoltageDrop
            // result.
            return GetCalculatedU(type, firstComponent) - component.VoltageDrop;
        }
    }
}
