/*
 * Holds one firmware file's identity, version data and checksum status, and keeps its download and
 * ignore choices consistent. The constructor hashes the file at directory plus file name once and
 * records a checksum state. Subclasses fill in the versions and decide whether the file is newer
 * through CheckIfNewer. The Ignore and SelectedForDownload flags exclude each other through a
 * handler on the object's own PropertyChanged event, and reaching UpToDate clears both. Two
 * instances are equal when they share a concrete type and file name.
 */
using System;
using System.ComponentModel;
using System.IO;
using lanleLor.Base.Interfaces;
using lanleLor.Base.ViewModels;
using lanleLor.Ip.Branding;
using lanleLor.Utils;

namespace lanleLor.Ip.Firmware.Firmwares
{
	public abstract class FirmwareBase : NotifyPropertyChanged, IFirmware
	{
		private bool _ignore;
		private AssemblyState _firmwareState;
		private bool _selectedForDownload;

		readonly IBranding _branding;

		public abstract bool CheckIfNewer(string ecuVersion, string runtimeVersion);

		protected FirmwareBase(string fileName, string name, string directory, DeviceType deviceType, IBranding branding)
		{
			DesignatedDeviceType = deviceType;
			FileName = fileName;
			Name = name;
			_branding = branding;
			Location = directory;


			// The hash is taken only once, here, so later changes to the file on disk are not
			// reflected in CalculatedChecksum.
			string fullFileName = Path.Combine(directory, fileName);

			ExpectedChecksum = string.Empty;

			if (File.Exists(fullFileName))
			{
				try
				{
					CalculatedChecksum = MD5.CalculateMD5(fullFileName);

					if (string.IsNullOrEmpty(ExpectedChecksum))
					{
						ChecksumState = ChecksumState.Unavailable;
					}
					else
					{
						ChecksumState = CalculatedChecksum == ExpectedChecksum ? ChecksumState.CheckOk : ChecksumState.CheckFailed;
					}
				}
				catch (Exception)
				{
					// Any read or hashing failure is treated like a missing file rather than
					// making construction fail.
					ChecksumState = ChecksumState.Unavailable;
				}
			}
			else
			{
				ChecksumState = ChecksumState.Unavailable;
			}

			PropertyChanged += FirmwareBasePropertyChanged;
		}

		/// <summary>
		/// Setting either flag true clears the other, and the setters' early return on an unchanged
		/// value ends the chain. Example: with Ignore true, selecting for download sets Ignore
		/// false, and that second event changes nothing further.
		/// </summary>
		void FirmwareBasePropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "Ignore")
			{
				if (Ignore)
				{
					SelectedForDownload = false;
				}
			}

			if (e.PropertyName == "SelectedForDownload")
			{
				if (SelectedForDownload)
				{
					Ignore = false;
				}
			}	
		}

		public string EcuVersion { get; protected set; }

		public string RuntimeVersion { get; protected set; }

		public long Size { get; protected set; }

		public string FileName { get; }

		public string Uri { get; set; }

		public string Name { get; }
		
		public string CalculatedChecksum { get; }

		public string ExpectedChecksum { get; set; }

		public ChecksumState ChecksumState { get; set; }

		public string Comment { get; protected internal set; }

		public DeviceType DesignatedDeviceType { get; }

		public string Location { get; }

		/// <summary>
		/// Opens a new read stream on each call, which the caller must dispose. It throws if the
		/// file is no longer there.
		/// </summary>
		public Stream Load()
		{
			return File.OpenRead(Path.Combine(Location, FileName));
		}

		public AssemblyState FirmwareState
		{
			get
			{
				return _firmwareState;
			}
			set
			{
				if (value == _firmwareState)
				{
					return;
				}

				_firmwareState = value;

				// An up-to-date file needs no action, so both choices are reset before listeners
				// are told of the new state.
				if (_firmwareState == AssemblyState.UpToDate)
				{
					SelectedForDownload = false;
					Ignore = false;
				}

				OnPropertyChanged();
			}
		}

		public bool SelectedForDownload
		{
			get
			{
				return _selectedForDownload;
			}
			set
			{
				if (value == _selectedForDownload)
				{
					return;
				}

				_selectedForDownload = value;
				OnPropertyChanged();
			}
		}

		public bool Ignore
		{
			get
			{
				return _ignore;
			}
			set
			{
				if (value == _ignore)
				{
					return;
				}
				_ignore = value;
				OnPropertyChanged();
			}
		}

		public string DeviceTypeRendered
		{
			get
			{
				// Each brand reads its own name attribute. Brands without one, and any failure
				// while reading it, fall back to the enum member's name.
				try
				{
					if (_branding.CurrentBranding == BrandingMode.Anthem)
					{
						return DesignatedDeviceType.ExtractAttributeFromEnumValue<DescriptionAttribute>().Description;
					}

					if (_branding.CurrentBranding == BrandingMode.Melmenex)
					{
						return DesignatedDeviceType.ExtractAttributeFromEnumValue<MelmenexDeviceTypeNameAttribute>().Name;
					}
					if (_branding.CurrentBranding == BrandingMode.Zalriza)
					{
						return DesignatedDeviceType.ExtractAttributeFromEnumValue<ZalrizaDeviceTypeNameAttribute>().Name;
					}
					
					if (_branding.CurrentBranding == BrandingMode.C4)
					{
						return DesignatedDeviceType.ExtractAttributeFromEnumValue<QuasarioDeviceTypeNameAttribute>().Name;
					}

					return DesignatedDeviceType.ToString();
				}
				catch
				{
					return DesignatedDeviceType.ToString();
				}
			}
		}

		public override string ToString()
		{
			return Name;
		}

		/// <summary>
		/// Compares file names only, ordinal and case-sensitive. Versions and location are not
		/// considered.
		/// </summary>
		protected bool Equals(FirmwareBase other)
		{
			return string.Equals(FileName, other.FileName);
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			if (obj.GetType() != this.GetType()) return false;
			return Equals((FirmwareBase)obj);
		}

		public override int GetHashCode()
		{
			// Hashes the same field that Equals compares, so equal instances share a hash code.
			return FileName != null ? FileName.GetHashCode() : 0;
		}
	}
}
