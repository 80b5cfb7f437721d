/*
 * Specializes the NGFC extension base for device models derived from Ngfc2304Device. It changes
 * only the generator that fills the simulated device's properties in simulation mode.
 */
using Extension.NGFC.Devices;
using Extension.NGFC.Simulation;
using lanleLor.Base;
using lanleLor.Base.Interfaces;

namespace Extension.NGFC.Extensions
{
    public class Ngfc2304ExtensionBase<T> : NgfcExtensionBase<T> where T : Ngfc2304Device
    {
        public Ngfc2304ExtensionBase(
          IBranding branding,
          ushort deviceType,
          byte numberOfOutputs,
          ICommunicationController communicationController,
          IConnectionController connectionController,
          IMessageBoxService messageBoxService)
          : base(branding, deviceType, numberOfOutputs, communicationController, connectionController, messageBoxService)
        {
        }

        /// <summary>
        /// Fallback product line. The concrete extensions shown override it with a full name, so
        /// "JRA/S" reaches DeviceName only for a subclass that does not override it.
        /// </summary>
        protected override string GetBaseProductLine()
        {
            return "JRA/S";
        }

        /// <summary>
        /// Follows the same steps as the base version but with the 2304 generator. The simulated
        /// device is created first because the generator fills it.
        /// </summary>
        public override void InitializeSimulationMode()
        {
            this.SimulatedDevice = new SimulatedDevice(this.Branding, 0, this.DeviceInfo.DeviceType, this);
            SimulatedDeviceGenerator.GenerateSimulatedPropertiesForNgfc2304(this.DeviceInfo.NumberOfOutputChannels, this.SimulatedDevice);
            this.RegisterSimulatedApplicationProperty(this.DeviceInfo.DeviceType, 16);
        }
    }
}
