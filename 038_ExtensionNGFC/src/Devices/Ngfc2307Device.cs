/*
 * Serves as a base for device models that keep NgfcDevice's channel layout unchanged. It overrides
 * no index method and adds no state, and its protected constructor forwards every argument to
 * NgfcDevice in the same order.
 */
namespace Extension.NGFC.Devices
{
    public class Ngfc2307Device : NgfcDevice
    {
        /// <summary>
        /// Subclasses such as Ngfc423072 call this with their static type, output count, rated
        /// current and range. Being protected, it cannot be called except from a subclass.
        /// </summary>
        protected Ngfc2307Device(
            lanleLor.Base.Interfaces.ICommunicationController communicationController,
            ushort deviceType,
            byte numberOfOutputs,
            byte ratedCurrent,
            string deviceRange,
            Pellabex.Interfaces.IDeviceDescriptionProvider descriptionProvider,
            Pellabex.Xml.Processing.Dependencies.Evaluator.IDependencyResolver dependencyResolver,
            Pellabex.Communication.Requests.IOperationCreator operationCreator,
            Xml.Interfaces.INgfcDependencyChecker dependencyChecker,
            Communication.Services.Interfaces.INgfcParameterServices parameterService,
            lanleLor.Base.Interfaces.IMenuItemsManager menuItemsManager,
            lanleLor.Base.Interfaces.IMessageBoxService messageBoxService,
            lanleLor.Base.Interfaces.IHelpDisplayer helpDisplayer,
            Microsoft.Practices.Prism.Events.IEventAggregator eventAggregator)
            : base(communicationController,
                   deviceType,
                   numberOfOutputs,
                   ratedCurrent,
                   deviceRange,
                   descriptionProvider,
                   dependencyResolver,
                   operationCreator,
                   dependencyChecker,
                   parameterService,
                   menuItemsManager,
                   messageBoxService,
                   helpDisplayer,
                   eventAggregator)
        {
        }
    }
}
