/*
 * Ties the Ngfc423042 device model to the 2304 extension base, which uses its own simulated
 * properties, and passes the model's device type and output count.
 */
using Extension.NGFC.Devices.Ngfc;
using lanleLor.Base.Interfaces;

namespace Extension.NGFC.Extensions.Ngfc
{
    public class Ngfc423042Extension : Ngfc2304ExtensionBase<Ngfc423042>
    {
        public Ngfc423042Extension(
          IBranding branding,
          ICommunicationController communicationController,
          IConnectionController connectionController,
          IMessageBoxService messageBoxService)
          : base(branding, Ngfc423042.NgfcDeviceType, Ngfc423042.NgfcNumberOfOutputs, communicationController, connectionController, messageBoxService)
        {
        }

        protected override string GetBaseProductLine()
        {
            return "JRA/S4.230.4.2";
        }
    }
}
