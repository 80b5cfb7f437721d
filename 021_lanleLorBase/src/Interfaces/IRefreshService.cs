/*
 * Holds a refresh rate and a connection status, each with its own change event.
 */
using System;

namespace lanleLor.Base.Interfaces
{
	public interface IRefreshService
	{
		int RefreshRate { get; set; }
		ConnectionState Status { get; set; }

		event EventHandler RefreshRateChanged;
		event EventHandler StatusChanged;
	}
}
