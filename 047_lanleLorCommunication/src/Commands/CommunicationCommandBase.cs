/*
 * Base for device commands: a producer runs Execute, which stores Value and Result and sets the
 * shared AutoResetEvent, while a consumer blocks in WaitForExecution until that signal, a Cancel
 * or the timeout.
 */
using System.Threading;
using lanleLor.Base.Interfaces.Communication;

namespace lanleLor.Communication.Commands
{
    public abstract class CommunicationCommandBase : ICommunicationCommand
    {
        protected readonly IDeviceAccess DeviceAccess;
        /// <summary>
        /// Created unsignalled. An AutoResetEvent stays set until one wait consumes it, so Execute
        /// or Cancel can run before WaitForExecution and still be seen.
        /// </summary>
        protected readonly AutoResetEvent AutoResetEvent = new AutoResetEvent(false);

        protected CommunicationCommandBase(IDeviceAccess deviceAccess)
        {
            DeviceAccess = deviceAccess;
        }

        public void Cancel()
        {
            Result = ExecutionResult.Cancelled;
            AutoResetEvent.Set();
        }

        public ExecutionResult Result { get; protected set; }
        public bool IgnoreFailure { get; protected set; }
        public abstract bool Execute();

        /// <summary>
        /// Cancelled takes priority over the wait outcome. Otherwise a signal within the timeout
        /// (5000 ms by default) gives Success, and no signal gives Timeout.
        /// </summary>
        public void WaitForExecution(int timeout = 5000)
        {
            var signalled = AutoResetEvent.WaitOne(timeout);
            if (Result == ExecutionResult.Cancelled)
                return;
            Result = signalled ? ExecutionResult.Success : ExecutionResult.Timeout;
        }

        public object Value { get; protected set; }
    }
}
