/*
 * Tracks one bootstrapper package for display. It holds the package id and its PackageState, and
 * derives a display name, an image path and a status text from that state and a few flags. The
 * setters raise change notifications for the derived StateImage and StateText as well as for
 * themselves. Executing takes precedence over Error, and Error over the installed state.
 * ExecuteComplete ends a package's run: it clears Executing, records failure, and moves State only
 * on success.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Cyteza.Ets5.Setup.Properties;

namespace Cyteza.Ets5.Setup
{
	public class PackageInfo : PropertyNotifyBase
	{
		private readonly InstallationViewModel _vm;
		[Localizable(false)] private readonly string _packageId;
		private PackageState _state;
		private bool _executing;
		private bool _uninstalling;
		private bool _error;
		/// <summary>
		/// Set only in ExecuteComplete and never cleared; once true, a Present package reads as
		/// installed without asking the view model.
		/// </summary>
		private bool _executed;

		public PackageInfo(InstallationViewModel vm, [Localizable(false)] string packageId, PackageState state)
		{
			_vm = vm;
			_packageId = packageId;
			_state = state;
		}

		public string PackageId
		{
			get { return _packageId; }
		}

		public PackageState State
		{
			get { return _state; }
			set
			{
				// StateImage and StateText are computed from _state, so they are notified
				// alongside State.
				_state = value;
				OnPropertyChanged("State");
				OnPropertyChanged("StateImage");
				OnPropertyChanged("StateText");
			}
		}

		public string Text
		{
			get
			{
				// Prefix checks let every id starting with "Msi" or "NetFx461" share one name;
				// unmatched ids fall back to the raw id.
				if(_packageId.StartsWith("Msi"))
				{
					return Resources.PackageInfo_Text_Windows_Installer;
				}
				if(_packageId.StartsWith("NetFx461"))
				{
					return Resources.PackageInfo_Text__NET_Framework_461;
				}
				if(_packageId == "ETS5")
				{
					return string.Format(Resources.PackageInfo_Text_ETS5, Ets5Setup.Model.FriendlyVersion, Ets5Setup.Model.Version);
				}
				if(_packageId == "ETS5CompatibilityComponents")
				{
					return Resources.PackageInfo_Text_ETS5CompatibilityComponents;
				}
				return _packageId;
			}
		}

		public bool CanCancel
		{
			get { return true; }
		}

		public string StateImage
		{
			get
			{
				// A package flagged both executing and in error shows the installing image,
				// because Executing is tested first.
				if(Executing)
				{
					return "resources/Installing.png";
				}
				if(Error)
				{
					return "resources/Error.png";
				}
				switch(_state)
				{
					case PackageState.Absent:
					case PackageState.Superseded:
						return "resources/Absent.png";
					case PackageState.Present:
						if (_executed)
						{
							return "resources/Installed.png";
						}
						// For a Present package not yet run, a MinorUpdate or MajorUpgrade from
						// the view model shows as an update; any other operation shows as
						// installed.
						var operation = _vm.GetRelatedPackageOperation(_packageId);
						return operation == RelatedOperation.MinorUpdate || operation == RelatedOperation.MajorUpgrade ? "resources/Update.png" : "resources/Installed.png";
				}
				// States other than Absent, Superseded and Present get no image.
				return null;
			}
		}

		public string StateText
		{
			get
			{
				// Uses the same precedence as StateImage so the text and the image agree.
				if (Executing)
				{
					return Resources.PackageStateExecuting;
				}
				if (Error)
				{
					return Resources.PackageStateError;
				}
				switch (_state)
				{
					case PackageState.Absent:
					case PackageState.Superseded:
						return Resources.PackageStateNotInstalled;
					case PackageState.Present:
						if (_executed)
						{
							return Resources.PackageStateInstalled;
						}
						var operation = _vm.GetRelatedPackageOperation(_packageId);
						return operation == RelatedOperation.MinorUpdate || operation == RelatedOperation.MajorUpgrade ? Resources.PackageStateUpdate : Resources.PackageStateInstalled;
				}
				return null;
			}
		}

		public bool Executing
		{
			get { return _executing; }
			set
			{
				_executing = value;
				OnPropertyChanged("Executing");
				OnPropertyChanged("StateImage");
				OnPropertyChanged("StateText");
			}
		}

		public bool Uninstalling
		{
			get { return _uninstalling; }
			set
			{
				_uninstalling = value;
				OnPropertyChanged("Uninstalling");
				OnPropertyChanged("StateImage");
				OnPropertyChanged("StateText");
			}
		}

		public bool Error
		{
			get { return _error; }
			set
			{
				_error = value;
				OnPropertyChanged("Error");
				OnPropertyChanged("StateImage");
				OnPropertyChanged("StateText");
			}
		}

		public override string ToString()
		{
			return string.Format("{0}={1}", _packageId, _state);
		}

		public void ExecuteComplete(LaunchAction action, int status)
		{
			// Set before the setters below fire, so the refreshed image and text already treat the
			// package as run.
			_executed = true;
			Executing = false;
			Error = !Hresult.Succeeded(status);
			// On failure State is left unchanged and only the error flag shows.
			if(Error)
			{
				return;
			}
			// For example, a successful Uninstall becomes Absent, while any other action, such as
			// Install, becomes Present.
			State = action == LaunchAction.Uninstall ? PackageState.Absent : PackageState.Present;
		}
	}
}
