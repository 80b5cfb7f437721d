/*
 * Ties the Ngfc823042 device model to the 2304 extension base, which uses its own simulated
 * properties, and passes the model's device type and output count.
 */
using Extension.NGFC.Devices.Ngfc;
using lanleLor.Base.Interfaces;

namespace Extension.NGFC.Extensions.Ngfc
{
    public class Ngfc823042Extension : Ngfc2304ExtensionBase<Ngfc823042>
    {
        public Ngfc823042Extension(
          IBranding branding,
          ICommunicationController communicationController,
          IConnectionController connectionController,
          IMessageBoxService messageBoxService)
          : base(branding, Ngfc823042.NgfcDeviceType, Ngfc823042.NgfcNumberOfOutputs, communicationController, connectionController, messageBoxService)
        {
        }

        protected override string GetBaseProductLine()
        {
            return "JRA/S8.230.4.2";
        }
    }
}
