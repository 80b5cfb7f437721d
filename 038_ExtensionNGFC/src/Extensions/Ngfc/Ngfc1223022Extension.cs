/*
 * Ties the Ngfc1223022 device model to the shared NGFC extension base by passing that model's
 * device type and output count.
 */
using Extension.NGFC.Devices.Ngfc;
using lanleLor.Base.Interfaces;

namespace Extension.NGFC.Extensions.Ngfc
{
    public class Ngfc1223022Extension : NgfcExtensionBase<Ngfc1223022>
    {
        public Ngfc1223022Extension(
          IBranding branding,
          ICommunicationController communicationController,
          IConnectionController connectionController,
          IMessageBoxService messageBoxService)
          : base(branding, Ngfc1223022.NgfcDeviceType, Ngfc1223022.NgfcNumberOfOutputs, communicationController, connectionController, messageBoxService)
        {
        }

        /// <summary>
        /// The base constructor calls this to set DeviceName, so it returns a constant. Free
        /// branding appends "1" to it.
        /// </summary>
        protected override string GetBaseProductLine()
        {
            return "JRA/S12.230.2.2";
        }
    }
}
