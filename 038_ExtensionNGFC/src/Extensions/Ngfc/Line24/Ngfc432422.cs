/*
 * Declares four extension classes, each binding one device class to the generic NgfcExtensionBase.
 * Each constructor passes branding, communication, connection and message box services to the
 * base, together with the device class's static NgfcDeviceType and NgfcNumberOfOutputs, which are
 * read without creating a device. Each class also overrides GetBaseProductLine with a fixed
 * product-line string.
 */
namespace Extension.NGFC.Extensions.Ngfc.Line24
{
    /// <summary>
    /// The type argument and the two static values must name the same device class. Otherwise the
    /// base receives the type and output count of a different device than its type argument.
    /// </summary>
    public class Ngfc22422Extension : NgfcExtensionBase<Devices.Ngfc.Line24.Ngfc22422>
    {
        /// <summary>
        /// The services are passed on unchanged; the constructor does no work of its own.
        /// </summary>
        public Ngfc22422Extension(
            lanleLor.Base.Interfaces.IBranding branding,
            lanleLor.Base.Interfaces.ICommunicationController communicationController,
            lanleLor.Base.Interfaces.IConnectionController connectionController,
            lanleLor.Base.Interfaces.IMessageBoxService messageBoxService)
            : base(branding, Devices.Ngfc.Line24.Ngfc22422.NgfcDeviceType, Devices.Ngfc.Line24.Ngfc22422.NgfcNumberOfOutputs, communicationController, connectionController, messageBoxService)
        {
        }

        /// <summary>
        /// Returns a constant. The four classes differ only in device class and this string.
        /// </summary>
        protected override string GetBaseProductLine() => "JRA/S2.24.2.2";
    }

    public class Ngfc42422Extension : NgfcExtensionBase<Devices.Ngfc.Line24.Ngfc42422>
    {
        public Ngfc42422Extension(
            lanleLor.Base.Interfaces.IBranding branding,
            lanleLor.Base.Interfaces.ICommunicationController communicationController,
            lanleLor.Base.Interfaces.IConnectionController connectionController,
            lanleLor.Base.Interfaces.IMessageBoxService messageBoxService)
            : base(branding, Devices.Ngfc.Line24.Ngfc42422.NgfcDeviceType, Devices.Ngfc.Line24.Ngfc42422.NgfcNumberOfOutputs, communicationController, connectionController, messageBoxService)
        {
        }

        protected override string GetBaseProductLine() => "JRA/S4.24.2.2";
    }

    public class Ngfc42452Extension : NgfcExtensionBase<Devices.Ngfc.Line24.Ngfc42452>
    {
        public Ngfc42452Extension(
            lanleLor.Base.Interfaces.IBranding branding,
            lanleLor.Base.Interfaces.ICommunicationController communicationController,
            lanleLor.Base.Interfaces.IConnectionController connectionController,
            lanleLor.Base.Interfaces.IMessageBoxService messageBoxService)
            : base(branding, Devices.Ngfc.Line24.Ngfc42452.NgfcDeviceType, Devices.Ngfc.Line24.Ngfc42452.NgfcNumberOfOutputs, communicationController, connectionController, messageBoxService)
        {
        }

        protected override string GetBaseProductLine() => "JRA/S4.24.5.2";
    }

    public class Ngfc82422Extension : NgfcExtensionBase<Devices.Ngfc.Line24.Ngfc82422>
    {
        public Ngfc82422Extension(
            lanleLor.Base.Interfaces.IBranding branding,
            lanleLor.Base.Interfaces.ICommunicationController communicationController,
            lanleLor.Base.Interfaces.IConnectionController connectionController,
            lanleLor.Base.Interfaces.IMessageBoxService messageBoxService)
            : base(branding, Devices.Ngfc.Line24.Ngfc82422.NgfcDeviceType, Devices.Ngfc.Line24.Ngfc82422.NgfcNumberOfOutputs, communicationController, connectionController, messageBoxService)
        {
        }

        protected override string GetBaseProductLine() => "JRA/S8.24.2.2";
    }
}
