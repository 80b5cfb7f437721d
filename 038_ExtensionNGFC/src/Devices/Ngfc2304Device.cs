/*
 * Gives the devices built on it a channel layout that differs from NgfcDevice's, by overriding the
 * one-based index methods; construction passes every argument straight to the base. The blind
 * switch, blind template, shutter template, logic and safety indexes are each one lower than the
 * base values. The device channel stays at 1, and GetManualChannelIndex is inherited, returning 2.
 */
namespace Extension.NGFC.Devices
{
    public class Ngfc2304Device : NgfcDevice
    {
        /// <summary>
        /// Protected, so only subclasses create it. They supply type, output count, current and
        /// range from their own static fields.
        /// </summary>
        protected Ngfc2304Device(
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

        /// <summary>
        /// GetOutputConfiguration subtracts 1 from this, so output 0 reads Channels[17] here
        /// instead of Channels[18].
        /// </summary>
        public override ushort GetBlindSwitchChannelIndex(byte output)
            => (ushort)(18 + output);

        public override ushort GetBlindTemplateChannelIndex()
            => 16;

        public override ushort GetShutterTemplateChannelIndex()
            => 17;

        public override ushort GetDeviceChannelIndex()
            => 1;

        /// <summary>
        /// Output 3 gives logic channel 7, against 8 in the base layout.
        /// </summary>
        public override ushort GetNgfcLogicChannelIndex(byte output)
            => (ushort)(4 + output);

        public override ushort GetSafetyChannelIndex()
            => 2;
    }
}
