/*
 * Reports whether updates are available and raises an event when that value changes.
 */
using System;

namespace lanleLor.Base.Interfaces
{
	public interface IUpdateChecker
	{
		event EventHandler UpdatesAvailableChanged;

		bool UpdatesAvailable { get; }
	}
}
