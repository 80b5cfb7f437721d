/*
 * Defines a concrete 4-output device model on Ngfc2304Device, so it uses that class's shifted
 * channel layout rather than the NgfcDevice default. Its static identity values are forwarded
 * unchanged.
 */
namespace Extension.NGFC.Devices.Ngfc
{
    public class Ngfc423042 : Ngfc2304Device
    {
        /// <summary>
        /// Static, so these can be read without an instance. The constructor passes them down to
        /// NgfcDevice.
        /// </summary>
        public static ushort NgfcDeviceType = 45324;
        /// <summary>
        /// With the Ngfc2304Device layout, outputs 0 to 3 map to blind switch channels 18 to 21 and
        /// logic channels 4 to 7.
        /// </summary>
        public static byte NgfcNumberOfOutputs = 4;
        public static byte NgfcRatedCurrent = 230;
        /// <summary>
        /// Differs from the S_230_2 models. Initialize looks up the XML description by this string
        /// together with the output count.
        /// </summary>
        public static string NgfcDeviceRange = "S_230_4";

        public Ngfc423042(
            lanleLor.Base.Interfaces.ICommunicationController communicationController,
            Pellabex.Interfaces.IDeviceDescriptionProvider deviceDescriptionProvider,
            Pellabex.Xml.Processing.Dependencies.Evaluator.IDependencyResolver dependencyResolver,
            Pellabex.Communication.Requests.IOperationCreator operationCreator,
            Xml.Interfaces.INgfcDependencyChecker dependencyChecker,
            Communication.Services.Interfaces.INgfcParameterServices parameterServices,
            lanleLor.Base.Interfaces.IMenuItemsManager menuItemsManager,
            lanleLor.Base.Interfaces.IMessageBoxService messageBoxService,
            lanleLor.Base.Interfaces.IHelpDisplayer helpDisplayer,
            Microsoft.Practices.Prism.Events.IEventAggregator eventAggregator)
            : base(
                  communicationController,
                  NgfcDeviceType,
                  NgfcNumberOfOutputs,
                  NgfcRatedCurrent,
                  NgfcDeviceRange,
                  deviceDescriptionProvider,
                  dependencyResolver,
                  operationCreator,
                  dependencyChecker,
                  parameterServices,
                  menuItemsManager,
                  messageBoxService,
                  helpDisplayer,
                  eventAggregator)
        {
        }
    }
}
