/*
 * Copies a managed string into a native BSTR, writes that BSTR's address into the caller's char*
 * slot, and frees the BSTR on disposal. The pointer the caller received is valid only until then.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

internal class BstrHandle : NativeResourceBase, IDisposable
{
	public unsafe BstrHandle(char** target, string text)
	{
		this.bstr = Marshal.StringToBSTR(text);
		*target = (char*)(void*)this.bstr;
	}

	[HandleProcessCorruptedStateExceptions]
	protected virtual void DisposeCore([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			// A zero pointer means no BSTR is held, so there is nothing to free.
			if (this.bstr != IntPtr.Zero)
			{
				Marshal.FreeBSTR(this.bstr);
			}
		}
		else
		{
			this.FinalizeHandle();
		}
	}

	private void FinalizeHandle()
	{
		if (this.bstr != IntPtr.Zero)
		{
			Marshal.FreeBSTR(this.bstr);
		}
	}

	private void DestroyHandle()
	{
		if (this.bstr != IntPtr.Zero)
		{
			Marshal.FreeBSTR(this.bstr);
		}
	}

	public void Dispose()
	{
		this.DisposeCore(true);
		GC.SuppressFinalize(this);
	}

	private IntPtr bstr;
}
