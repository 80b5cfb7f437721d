/*
 * Stand-in for the native licence-dongle library behind 063's LicenseManager, which can't be had.
 * It always refuses: no dongle is ever found, a handle carries no features, every check and
 * checkout fails and a dongle update reports DongleNotFound.
 */
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 56)]
public unsafe struct NativeName
{
	public fixed byte Text[56];
}

[StructLayout(LayoutKind.Sequential)]
public unsafe struct NativeLicenseHandle
{
	public NativeLicenseHandle.NativeStatusCode Status;

	public int FeatureCount;

	public NativeLicenseHandle.NativeFeatureRecord* Features;

	/// <summary>Name (UTF-8, zero-terminated) at 0, limit at 56 (int.MaxValue: none), available at 60.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 64)]
	public struct NativeFeatureRecord
	{
		public NativeName Name;

		public int Limit;

		public byte Available;
	}

	public enum NativeStatusCode
	{
		Success = 0,
		DongleNotFound = 1,
		OutOfMemory = 2,
		MemoryReadError = 3,
		MemoryWriteError = 4
	}
}

public static unsafe class NativeMethods
{
	public static NativeLicenseHandle* CreateHandle(string licensePath)
	{
		NativeLicenseHandle* handle = (NativeLicenseHandle*)Marshal.AllocHGlobal(sizeof(NativeLicenseHandle));
		handle->Status = NativeLicenseHandle.NativeStatusCode.DongleNotFound;
		handle->FeatureCount = 0;
		handle->Features = null;
		return handle;
	}

	public static void DestroyHandle(NativeLicenseHandle* handle)
	{
		if (handle->Features != null)
		{
			Marshal.FreeHGlobal((IntPtr)handle->Features);
			handle->Features = null;
		}
		handle->FeatureCount = 0;
	}

	public static void Free(void* memory)
	{
		Marshal.FreeHGlobal((IntPtr)memory);
	}

	public static string[] GetDongleIds()
	{
		return new string[0];
	}

	public static NativeLicenseHandle.NativeStatusCode RefreshDongle(string dongleId)
	{
		return NativeLicenseHandle.NativeStatusCode.DongleNotFound;
	}

	public static bool CheckLicense(NativeLicenseHandle* handle, uint low, uint high)
	{
		return false;
	}

	public static bool CheckLicenseCount(NativeLicenseHandle* handle, uint low, uint high, uint count)
	{
		return false;
	}

	public static bool CheckoutFeature(NativeLicenseHandle* handle, string featureName)
	{
		return false;
	}

	public static NativeLicenseHandle.NativeStatusCode UpdateDongle(NativeLicenseHandle* handle, uint low, uint high, byte[] data)
	{
		return NativeLicenseHandle.NativeStatusCode.DongleNotFound;
	}
}
