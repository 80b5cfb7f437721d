/*
 * Runs an action on the dispatcher, either blocking or as a Task; priority defaults to Normal.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace lanleLor.Base.Interfaces
{
	public interface IDispatcherService
	{
		void Invoke(Action action, DispatcherPriority priority = DispatcherPriority.Normal);
		Task InvokeAsync(Action action, DispatcherPriority priority = DispatcherPriority.Normal);
	}
}
