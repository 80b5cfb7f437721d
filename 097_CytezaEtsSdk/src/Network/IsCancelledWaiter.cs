/*
 * Blocks a caller until a worker signals completion or a cancel callback asks to stop. Wait checks
 * the event every 500 ms and polls the callback between checks; a true result invokes the handler
 * with true and ends the wait. Stop, the poll and Dispose share one lock.
 */
using System;
using System.Threading;
namespace Cyteza.Ets.Sdk.Network
{
	internal class IsCancelledWaiter : IDisposable
	{
		private readonly Action<bool> _onCancelledHandler;
		private AutoResetEvent _autoResetEvent;
		private Func<bool> _cancelCallback;
        internal IsCancelledWaiter(Func<bool> cancelCallback, Action<bool> onCancelledHandler)
		{
		    _onCancelledHandler = onCancelledHandler;
            _cancelCallback = cancelCallback;
		    _autoResetEvent = new AutoResetEvent(false);
		}
        internal void Stop()
        {
            lock (this)
            {
                if (_autoResetEvent != null)
                {
                    _autoResetEvent.Set();
                }
            }
        }
		internal void Wait()
		{
			while (!_autoResetEvent.WaitOne(500))
			{
                lock(this)
			    {
                    // A null callback means Wait only ends through Stop.
                    if (_cancelCallback!=null && _cancelCallback())
                    {
                        _onCancelledHandler(true);
                        break;
                    }
                }
			}
		}
		public void Dispose()
		{
		    lock (this)
		    {
		        if (_autoResetEvent != null)
		        {
		            _autoResetEvent.Dispose();
                    _autoResetEvent=null;
		        }
		    }
		}
	}
}
