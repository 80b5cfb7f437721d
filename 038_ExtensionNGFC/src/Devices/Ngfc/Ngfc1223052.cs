/*
 * Declares a twelve-output device model on top of NgfcDevice. Its type code, output count,
 * rated-current value and range string go to the base constructor with the injected services.
 * After the base is built, it turns on the trigger-calibration-movement capability.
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

namespace Extension.NGFC.Devices.Ngfc
{
    public class Ngfc1223052 : NgfcDevice
    {
        public static ushort NgfcDeviceType = 0xB107;
        /// <summary>
        /// Twelve is the largest output count among the models declared alongside it.
        /// </summary>
        public static byte NgfcNumberOfOutputs = 12;
        /// <summary>
        /// 230 still fits the byte field, whose range is 0 to 255.
        /// </summary>
        public static byte NgfcRatedCurrent = 230;
        public static string NgfcDeviceRange = "S_230_5";

        public Ngfc1223052(ICommunicationController communicationController, IDeviceDescriptionProvider deviceDescriptionProvider,
            IDependencyResolver dependencyResolver, IOperationCreator operationCreator, INgfcDependencyChecker dependencyChecker,
            INgfcParameterServices parameterServices, IMenuItemsManager menuItemsManager, IMessageBoxService messageBoxService,
            IHelpDisplayer helpDisplayer, IEventAggregator eventAggregator)
            : base(communicationController, NgfcDeviceType, NgfcNumberOfOutputs, NgfcRatedCurrent, NgfcDeviceRange, deviceDescriptionProvider,
            dependencyResolver, operationCreator, dependencyChecker, parameterServices, menuItemsManager, messageBoxService, helpDisplayer, eventAggregator)
        {
            // This runs after the base constructor has finished, so any code in that constructor
            // sees the flag's earlier value. The Line24 models do not set it.
            Capabilities.HasTriggerCalibrationMovement = true;
        }
    }
}
