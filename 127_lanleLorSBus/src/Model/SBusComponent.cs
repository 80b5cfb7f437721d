/*
 * Holds one strand device's name, place data, cable length, consumption and voltage figures, and
 * copies them on request. The constructor sets cable length through the guarded setter, so copies
 * keep the same lower bound.
 */
using System;
using System.ComponentModel;

namespace lanleLor.SBus.Model
{
    public class SBusComponent :  ICloneable ,INotifyPropertyChanged
    {
        private double _cableLength = 1;

        public SBusComponent Parent { get; set; }

        public int StrandNumber { get; set; }

        public string Name { get; set; }

        public double CableLength
        {
            get { return _cableLength; }
            // Values below 1 are ignored and the previous length stays, so the length never falls
            // below its starting value of 1. For example, setting 0.5 leaves it at 1.
            set { if (value >= 1) _cableLength = value; }
        }

        public double PowerConsumption { get; set; }

        public double BeginingPowerConsumption { get; set; }

        public double VoltageDrop { get; set; }

        public double VoltageOnComponent { get; set; }

        public SBusComponent()
        {
        }

        public SBusComponent(string name, double cableLength, double powerConsumption, double beginningPowerConsumption,
            double voltageDrop, double voltageOnComponent)
        {
            Name = name;
            CableLength = cableLength;
            PowerConsumption = powerConsumption;
            BeginingPowerConsumption = beginningPowerConsumption;
            VoltageDrop = voltageDrop;
            VoltageOnComponent = voltageOnComponent;
        }

        /// <summary>
        /// Parent is shared by reference, not cloned. StrandNumber is not passed on, so the copy
        /// keeps the default of 0.
        /// </summary>
        public object Clone()
        {
            return new SBusComponent(Name, CableLength, PowerConsumption, BeginingPowerConsumption, VoltageDrop,
                VoltageOnComponent) { Parent = this.Parent };
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
