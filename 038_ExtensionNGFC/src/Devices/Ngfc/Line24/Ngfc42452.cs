/*
 * Declares a four-output device model on top of NgfcDevice. Its fixed type code, output count,
 * rated-current value and range string go to the base constructor with the injected services, and
 * no other behaviour is added. It differs from Ngfc42422 only in its type code and range string.
 */
using Autofac;
using Pellabex.Communication.Requests;
using Pellabex.Interfaces;
using Pellabex.Xml.Processing.Dependencies.Evaluator;
using Extension.NGFC.Communication.Services.Interfaces;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Interfaces.Communication;
using Extension.NGFC.Xml.Interfaces;
using Microsoft.Practices.Prism.Events;

namespace Extension.NGFC.Devices.Ngfc.Line24
{
    public class Ngfc42452 : NgfcDevice
    {
        /// <summary>
        /// 0xB10B is the highest type code among the models declared alongside it.
        /// </summary>
        public static ushort NgfcDeviceType = 0xB10B;
        public static byte NgfcNumberOfOutputs = 4;
        public static byte NgfcRatedCurrent = 24;
        /// <summary>
        /// The other models in the same namespace use "S_24_2".
        /// </summary>
        public static string NgfcDeviceRange = "S_24_5";

        /// <summary>
        /// The services are forwarded unchanged. The four static values are inserted in the base's
        /// order: type, outputs, rated current, range.
        /// </summary>
        public Ngfc42452(ICommunicationController communicationController, IDeviceDescriptionProvider deviceDescriptionProvider,
            IDependencyResolver dependencyResolver, IOperationCreator operationCreator, INgfcDependencyChecker dependencyChecker,
            INgfcParameterServices parameterServices, IMenuItemsManager menuItemsManager, IMessageBoxService messageBoxService,
            IHelpDisplayer helpDisplayer, IEventAggregator eventAggregator)
            : base(communicationController, NgfcDeviceType, NgfcNumberOfOutputs, NgfcRatedCurrent, NgfcDeviceRange, deviceDescriptionProvider,
            dependencyResolver, operationCreator, dependencyChecker, parameterServices, menuItemsManager, messageBoxService, helpDisplayer, eventAggregator)
        {

        }
    }
}
