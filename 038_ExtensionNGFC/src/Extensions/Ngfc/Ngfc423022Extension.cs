/*
 * Ties the Ngfc423022 device model to the shared NGFC extension base by passing that model's
 * device type and output count.
 */
using Extension.NGFC.Devices.Ngfc;
using lanleLor.Base.Interfaces;

namespace Extension.NGFC.Extensions.Ngfc
{
    public class Ngfc423022Extension : NgfcExtensionBase<Ngfc423022>
    {
        public Ngfc423022Extension(
          IBranding branding,
          ICommunicationController communicationController,
          IConnectionController connectionController,
          IMessageBoxService messageBoxService)
          : base(branding, Ngfc423022.NgfcDeviceType, Ngfc423022.NgfcNumberOfOutputs, communicationController, connectionController, messageBoxService)
        {
        }

        /// <summary>
        /// The base constructor calls this to set DeviceName, so it returns a constant. Free
        /// branding appends "1" to it.
        /// </summary>
        protected override string GetBaseProductLine()
        {
            return "JRA/S4.230.2.2";
        }
    }
}
