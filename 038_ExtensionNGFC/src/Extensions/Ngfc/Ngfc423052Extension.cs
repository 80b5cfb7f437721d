/*
 * Ties the Ngfc423052 device model to the shared NGFC extension base by passing that model's
 * device type and output count.
 */
using Extension.NGFC.Devices.Ngfc;
using lanleLor.Base.Interfaces;

namespace Extension.NGFC.Extensions.Ngfc
{
    public class Ngfc423052Extension : NgfcExtensionBase<Ngfc423052>
    {
        public Ngfc423052Extension(
          IBranding branding,
          ICommunicationController communicationController,
          IConnectionController connectionController,
          IMessageBoxService messageBoxService)
          : base(branding, Ngfc423052.NgfcDeviceType, Ngfc423052.NgfcNumberOfOutputs, communicationController, connectionController, messageBoxService)
        {
        }

        /// <summary>
        /// The base constructor calls this to set DeviceName, so it returns a constant. Free
        /// branding appends "1" to it.
        /// </summary>
        protected override string GetBaseProductLine()
        {
            return "JRA/S4.230.5.2";
        }
    }
}
