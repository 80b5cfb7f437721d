/*
 * Chooses the bootloader channel for firmware updates: the demo implementation while the
 * communication layer reports simulation enabled, otherwise the Falcon implementation.
 */
namespace lanleLor.Calbevio.Model
{
    using lanleLor.Base.Interfaces;
    using lanleLor.Calbevio.FirmwareUpdate;

    public class BootLoaderCommunicationProvider : IBootLoaderCommunicationProvider
    {
        private readonly ICommunication _communication;
        private readonly FalconBootLoaderCommunication _falconBootLoaderCommunication;
        private readonly DemoBootLoaderCommunication _demoBootLoaderCommunication;

        public BootLoaderCommunicationProvider(
            ICommunication communication, 
            FalconBootLoaderCommunication falconBootLoaderCommunication,
            DemoBootLoaderCommunication demoBootLoaderCommunication)
        {
            _communication = communication;
            _falconBootLoaderCommunication = falconBootLoaderCommunication;
            _demoBootLoaderCommunication = demoBootLoaderCommunication;
        }

        /// <summary>
        /// The choice is made again on every call and not cached, so toggling simulation between
        /// calls switches the result. Both implementations are injected and kept in either case.
        /// </summary>
        public IBootLoaderCommunication GetBootLoaderCommunication()
        {
            if (_communication.SimulationEnabled)
            {
                return _demoBootLoaderCommunication;
            }
            return _falconBootLoaderCommunication;
        }
    }
}
