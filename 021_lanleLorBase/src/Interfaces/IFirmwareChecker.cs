/*
 * Reports whether new firmware, and new firmware that is not ignored, is available, with change
 * events for the available, ignored and download-selected sets.
 */
using System;

namespace lanleLor.Base.Interfaces
{
	public interface IFirmwareChecker
	{
		event EventHandler FirmwaresAvailableChanged;
		event EventHandler IgnoredFirmwaresChanged;
		event EventHandler FirmwaresSelectedForDownloadChanged;

		bool NewFirmwaresAvailable { get; }
		bool NewNotIgnoredFirmwaresAvailable { get; }
	}
}
