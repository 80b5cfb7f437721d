/*
 * Loads extensions, raises ExtensionLoaded, and keeps one current extension chosen either by
 * device type or directly.
 */
using System;
using System.Collections.Generic;

namespace lanleLor.Base.Interfaces
{
	public interface IExtensionsManager
	{
		event EventHandler<IExtension> ExtensionLoaded;

		IExtension CurrentlyLoadedExtension { get; }
		bool CheckIfAllExtensionsAreLoaded(Action notifyAction);
		ICollection<IExtension> LoadedExtensions { get; }

		void LoadExtensions();
		/// <summary>
		/// Returns the chosen extension, whereas the overload taking an IExtension returns nothing.
		/// </summary>
		IExtension SetMatchingExtension(ushort deviceType);
		void SetMatchingExtension(IExtension extension);

		void UnloadCurrentlyLoadedExtension();
	}
}
