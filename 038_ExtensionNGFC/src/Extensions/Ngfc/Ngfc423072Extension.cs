/*
 * Ties the Ngfc423072 device model to the 2307 extension base, which uses its own simulated
 * properties, and passes the model's device type and output count.
 */
using Extension.NGFC.Devices.Ngfc;
using lanleLor.Base.Interfaces;

namespace Extension.NGFC.Extensions.Ngfc
{
    public class Ngfc423072Extension : Ngfc2307ExtensionBase<Ngfc423072>
    {
        public Ngfc423072Extension(
          IBranding branding,
          ICommunicationController communicationController,
          IConnectionController connectionController,
          IMessageBoxService messageBoxService)
          : base(branding, Ngfc423072.NgfcDeviceType, Ngfc423072.NgfcNumberOfOutputs, communicationController, connectionController, messageBoxService)
        {
        }

        protected override string GetBaseProductLine()
        {
            return "JRA/S4.230.7.2";
        }
    }
}
