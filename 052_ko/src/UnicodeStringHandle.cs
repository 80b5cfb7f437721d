/*
 * Copies a managed string into a null-terminated UTF-16 block allocated with StringToHGlobalUni
 * and hands its address to the caller through the char** slot. Disposal frees the block with
 * FreeHGlobal.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

internal class UnicodeStringHandle : NativeResourceBase, IDisposable
{
	public unsafe UnicodeStringHandle(char** target, string text)
	{
		// The block has to be freed with FreeHGlobal, matching this allocator. The caller's
		// pointer is invalid after Dispose.
		this.handle = Marshal.StringToHGlobalUni(text);
		*target = (char*)(void*)this.handle;
	}

	[HandleProcessCorruptedStateExceptions]
	protected virtual void DisposeCore([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			// A zero handle means no block is held, so nothing is freed.
			if (this.handle != IntPtr.Zero)
			{
				Marshal.FreeHGlobal(this.handle);
			}
		}
		else
		{
			this.FinalizeHandle();
		}
	}

	private void FinalizeHandle()
	{
		if (this.handle != IntPtr.Zero)
		{
			Marshal.FreeHGlobal(this.handle);
		}
	}

	private void DestroyHandle()
	{
		if (this.handle != IntPtr.Zero)
		{
			Marshal.FreeHGlobal(this.handle);
		}
	}

	public void Dispose()
	{
		this.DisposeCore(true);
		GC.SuppressFinalize(this);
	}

	private IntPtr handle;
}
