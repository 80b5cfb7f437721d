/*
 * Wraps one native license handle opened on a license folder, and exposes dongle checks plus
 * managed copies of native feature records. The constructor starts with a null handle and calls
 * Reload. The check methods call EnsureHandle before passing the handle to native code, and
 * ReleaseHandle destroys and frees the handle on disposal. FeatureInfo and LicenseInfo hold plain
 * data, and their text helpers format one feature or a whole license.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

internal partial class DongleSession : IDisposable
{
	private unsafe NativeLicenseHandle* handle;

	private bool opened;

	private string licensePath;

	private string lastErrorMessage;

	private int lastErrorCode;

	private static Encoding utf8 = new UTF8Encoding();

	public unsafe DongleSession(string path)
	{
		this.handle = null;
		this.licensePath = path;
		this.Reload();
	}

	/// <summary>
	/// Destroys the native handle before freeing its memory, then nulls the field so a second call
	/// finds nothing to release.
	/// </summary>
	private unsafe void ReleaseHandle()
	{
		NativeLicenseHandle* current = this.handle;
		if (current != null)
		{
			NativeMethods.DestroyHandle(current);
			NativeMethods.Free((void*)current);
			this.handle = null;
		}
	}

	/// <summary>
	/// Returns the code and message last stored in the session's error fields.
	/// </summary>
	public int GetLastError(out string message)
	{
		message = this.lastErrorMessage;
		return this.lastErrorCode;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe bool CheckLicense(uint low, uint high)
	{
		this.EnsureHandle();
		return NativeMethods.CheckLicense(this.handle, low, high);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe bool CheckLicenseCount(uint low, uint high, uint count)
	{
		this.EnsureHandle();
		return NativeMethods.CheckLicenseCount(this.handle, low, high, count);
	}

	/// <summary>
	/// Releases the native handle only when called from Dispose; a false argument does nothing.
	/// </summary>
	protected virtual void Dispose2([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			this.ReleaseHandle();
		}
	}

	public void Dispose()
	{
		this.Dispose2(true);
		GC.SuppressFinalize(this);
	}

	public class FeatureInfo
	{
		public string Name;

		public int limit;

		public bool hasLimit;

		public bool available;

		/// <summary>
		/// A record named X with limit 5 that is available gives "Feature X: limit=5, available".
		/// The limit part is left out when hasLimit is false.
		/// </summary>
		public string Describe()
		{
			string str = "Feature ";
			str = str + this.Name + ": ";
			if (this.hasLimit)
			{
				int num = this.limit;
				str = str + string.Concat("limit=" + num.ToString(), ", ");
			}
			if (this.available)
			{
				str = str + "available";
			}
			else
			{
				str = str + "not available";
			}
			return str;
		}

		/// <summary>
		/// Copies a native record. The name starts at the record's first byte. A 32-bit limit sits
		/// at byte offset 56, where int.MaxValue means no limit. A nonzero byte at offset 60 marks
		/// the feature available.
		/// </summary>
		internal unsafe FeatureInfo(NativeLicenseHandle.NativeFeatureRecord* record)
		{
			this.Name = DongleSession.ToManagedString((NativeName*)record);
			int* limitField = (int*)((byte*)record + 56);
			int num = *limitField;
			if (num != 0x7fffffff)
			{
				this.limit = num;
				this.hasLimit = true;
			}
			else
			{
				this.limit = 0x7fffffff;
				this.hasLimit = false;
			}
			this.available = *(byte*)((byte*)record + 60) != 0;
		}
	}

	public class LicenseInfo
	{
		public string customer;

		public string product;

		public string version;

		public DongleSession.LicenseInfo.LicenseType type;

		public int daysLeft;

		public DongleSession.FeatureInfo[] features;

		public string licenseId;

		/// <summary>
		/// Any type other than TimeLimited is printed as Permanent, and days_left appears only for
		/// TimeLimited. Each feature then follows on its own line, indented by two spaces.
		/// </summary>
		public string Summarize()
		{
			string str = "License ";
			str = str + this.product + " (" + this.version + "): ";
			str = str + "type=" + (this.type == DongleSession.LicenseInfo.LicenseType.TimeLimited ? "TimeLimited" : "Permanent") + ", ";
			if (this.type == DongleSession.LicenseInfo.LicenseType.TimeLimited)
			{
				int num = this.daysLeft;
				str = str + "days_left=" + num.ToString() + ", ";
			}
			str = str + "customer=" + this.customer + "\n";
			int index = 0;
			DongleSession.FeatureInfo[] featureArray = this.features;
			int length = (int)featureArray.Length;
			if (index < length)
			{
				do
				{
					str = str + "  " + featureArray[index].Describe() + "\n";
					index++;
					featureArray = this.features;
				}
				while (index < (int)featureArray.Length);
			}
			return str;
		}

		public enum LicenseType
		{
			TimeLimited = 1,
			Permanent = 0
		}
	}
}
