/*
 * Drives updating. It exposes an UpdateManagerState, a command that advances to the next state, a
 * progress reporter, the assemblies to update, the server's description and a failure event. It
 * also reports installed cultures, whether the application is up to date, and the new Version.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows.Input;
using lanleLor.Base.Updates;

namespace lanleLor.Base.Interfaces
{
	public interface IUpdateManager : INotifyPropertyChanged
	{
		event EventHandler<EventArgs> UpdateFailedEvent;

		UpdateManagerState State { get; }
		IUpdateConfiguration UpdateConfiguration { get; set; }
		IUpdateDescription AssembliesToBeUpdated { get; }
		IUpdateDescription ServerAssembliesDescription { get; }
		ICommand GoToNextStateCommand { get; }
		IProgress<int> ProgressReport { get; set; }
		bool Updating { get; }

		Task Initialize();

		bool IsUpToDate { get; }
		Version NewVersion { get; }
		List<CultureInfo> GetInstalledCultures();
	}
}
