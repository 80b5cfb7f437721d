/*
 * Creates the injected extensions, keeps those the current branding supports, and tracks which one
 * is active. LoadExtensions creates and initializes each extension on the calling thread, then
 * runs every loaded extension's OnCreate on a BackgroundWorker. When that worker completes, the
 * loaded flag is set and queued callbacks run, both under one lock. Every change to the active
 * extension raises ExtensionLoaded, including clearing it.
 */
using Autofac;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Logger;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

namespace lanleLor.Extensibility
{
	public class ExtensionsManager : IExtensionsManager
	{
		private readonly ILifetimeScope _rootScope;
		private readonly object _extensionsAreLoadedLock = new object();
		private readonly List<Action> _extensionsAreLoadedNotifyActions = new List<Action>();
		private readonly Logger _log = Logger.GetLogger();

		public ExtensionsManager(IRegisteredSimulatedDevices registeredSimulatedDevices, IEnumerable<Lazy<IExtension>> extensions, IBranding branding, ILifetimeScope rootScope)
		{
			_rootScope = rootScope;
			_registeredSimulatedDevices = registeredSimulatedDevices;
			_extensions = extensions;
			_brandingMode = branding.CurrentBranding;

			// Count only walks the Lazy wrappers; no extension is constructed until
			// CreateExtensionAsync reads Value.
			_log.LogDebug(null, $"Loaded {_extensions.Count()} extensions.");
			LoadedExtensions = new List<IExtension>();
		}

		/// <summary>
		/// When loading has already finished, this returns true and the action is not stored, so
		/// the caller must act itself. Otherwise the action is queued and runs once at completion.
		/// The shared lock keeps an action from being added after the queue was flushed.
		/// </summary>
		public bool CheckIfAllExtensionsAreLoaded(Action notifyAction)
		{
			lock (_extensionsAreLoadedLock)
			{
				if (_extensionsAreLoaded is false)
				{
					_extensionsAreLoadedNotifyActions.Add(notifyAction);
				}

				return _extensionsAreLoaded;
			}
		}

		private bool _extensionsAreLoaded;
		private readonly IRegisteredSimulatedDevices _registeredSimulatedDevices;
		private readonly IEnumerable<Lazy<IExtension>> _extensions;
		private IExtension _currentlyLoadedExtension;
		public IExtension CurrentlyLoadedExtension
		{
			get => _currentlyLoadedExtension;
			private set
			{
				_currentlyLoadedExtension = value;
				// Raised on every assignment, with null on unload, so subscribers must handle
				// null.
				ExtensionLoaded?.Invoke(this, _currentlyLoadedExtension);
			}
		}

		public event EventHandler<IExtension> ExtensionLoaded;

		private readonly BrandingMode _brandingMode;
		public ICollection<IExtension> LoadedExtensions { get; }

		public async void LoadExtensions()
		{
			var start = DateTime.Now;

			// CreateExtensionAsync works synchronously and returns a completed task, so extensions
			// are created one after another during ToArray and WhenAll finishes at once.
			await Task.WhenAll(_extensions.Select(ext => CreateExtensionAsync(ext)).ToArray());

			var elapsed = (DateTime.Now - start).TotalMilliseconds;

			_log.LogInfo("Loading extensions took: {0}ms", elapsed);

			// Started only after all creation is done, so OnCreate sees the complete
			// LoadedExtensions list.
			CallOnCreateOnLoadedExtensions();
		}

		/// <summary>
		///     Sets the matching extension according to the device type. If there is no extension for the device type it returns
		///     nothing.
		/// </summary>
		/// <param name="deviceType">The device type to search the corresponding extension.</param>
		/// <returns>
		///     The extension matching the device specific device type or <b>null</b> if there is no corresponding extension
		/// </returns>
		public IExtension SetMatchingExtension(ushort deviceType)
		{
			// If nothing matches, the current extension becomes null; the previous one is replaced
			// without being disposed.
			IExtension result = LoadedExtensions.FirstOrDefault(e => e.DeviceInfo.DeviceType == deviceType);

			CurrentlyLoadedExtension = result;

			return result;
		}

		public void SetMatchingExtension(IExtension extension)
		{
			CurrentlyLoadedExtension = extension;
		}

		public void UnloadCurrentlyLoadedExtension()
		{
			if (CurrentlyLoadedExtension is null)
			{
				return;
			}

			try
			{
				CurrentlyLoadedExtension.Dispose();
			}
			catch (Exception ex)
			{
				_log.LogError(ex, $"Error when disposing lifetime scope of extension {CurrentlyLoadedExtension}.");
			}
			finally
			{
				// Cleared even when Dispose throws.
				CurrentlyLoadedExtension = null;
			}
		}

		private Task CreateExtensionAsync(Lazy<IExtension> extension)
		{
			var sw = Stopwatch.StartNew();
			var created = false;
			try
			{
				IExtension ext = extension.Value;
				if (ext is null is false)
				{
					if (ext.IsSupportedInCurrentBranding(_brandingMode))
					{
						// Set before initialization, so the timing line is logged even if
						// InitializeExtension throws; in that case the extension is not added.
						created = true;
						ext.InitializeExtension(_rootScope);
						LoadedExtensions.Add(extension.Value);
					}
				}
			}
			catch (Exception ex)
			{
				_log.LogError(ex, "Failed to load an extension. Message {0}. HelpLink {1}", ex.Message, ex.HelpLink);
				_log.LogError(ex, "StackTrace: {0}", ex.StackTrace);
				_log.LogError(ex.InnerException, "Inner exception");
			}
			finally
			{
				sw.Stop();
				if (created)
				{
					// Reading Value again is safe because created is true only after construction;
					// padding to 40 characters aligns the timings.
					string what = ("Loading " + extension.Value?.DeviceInfo?.DeviceName + " took:").PadRight(40);
					_log.LogInfo($"{what} {sw.ElapsedMilliseconds}ms");
				}
			}
			return Task.CompletedTask;
		}

		private void CallOnCreateOnLoadedExtensions()
		{
			var bw = new BackgroundWorker();
			bw.DoWork +=
				(o, e) =>
				{
					foreach (var ext in LoadedExtensions)
					{
						try
						{
							// A failure is logged and the loop continues with the next extension.
							ext.OnCreate();
						}
						catch (Exception ex)
						{
							_log.LogError(ex, "Error occured during {0}.OnCreate()", ext.GetType());

							if (ex.InnerException != null)
							{
								_log.LogError(ex.InnerException, $"InnerException of exception during invocation {ext.GetType()}.OnCreate()");
							}
						}
					}
				};

			bw.RunWorkerCompleted += (o, e) =>
			{
				// BackgroundWorker raises this on the synchronization context captured by
				// RunWorkerAsync, e.g. the UI thread.
				_log.LogInfo($"Extension loading process has completed. Loaded {LoadedExtensions?.Count ?? 0} extensions");

				lock (_extensionsAreLoadedLock)
				{
					_extensionsAreLoaded = true;
					// Actions run while the lock is held, then the queue is emptied so none runs
					// twice.
					_extensionsAreLoadedNotifyActions.ForEach(a => a?.Invoke());
					_extensionsAreLoadedNotifyActions.Clear();
				}
			};

			bw.RunWorkerAsync();
		}
	}
}
