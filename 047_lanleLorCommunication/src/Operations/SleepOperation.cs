/*
 * Pauses the executing thread for a fixed number of milliseconds as one step in an operation
 * chain, and produces no results.
 */
using System.Collections.Generic;
using System.Linq;
using lanleLor.Base;
using lanleLor.Base.Interfaces.Communication;

namespace lanleLor.Communication.Operations {

    public sealed class SleepOperation : IOperation
    {
        public int SleepTime { get; }

        public SleepOperation(int miliseconds) {
            SleepTime = miliseconds;
        }

        /// <summary>
        /// DeviceInfo, DeviceInfoProperty and Value are never set, so they stay null.
        /// </summary>
        public DeviceInfo DeviceInfo { get; }

        public DeviceInfoProperty DeviceInfoProperty { get; }

        public object Value { get; }

        public IEnumerable<IOperationResult> Execute(IDeviceAccess deviceAccess, int channel, double timerRates) {
			System.Threading.Thread.Sleep(SleepTime);
			return Enumerable.Empty<IOperationResult>();
		}

		/// <summary>
		/// The name carries the duration: 250 gives SleepFor250ms.
		/// </summary>
		public string Name => $"SleepFor{SleepTime}ms";

        public string UserFriendlyName { get; set; }
    }
}
