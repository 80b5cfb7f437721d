/*
 * Owns a native sbyte buffer and releases it with NativeModule.DeleteArray on disposal. The
 * disposing and finalizing paths free it in the same way.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

internal class UnmanagedBuffer : NativeResourceBase, IDisposable
{
	[HandleProcessCorruptedStateExceptions]
	protected virtual unsafe void DisposeCore([MarshalAs(UnmanagedType.U1)] bool c)
	{
		bool flag = c;
		if (flag)
		{
			// Freed through the native module's array delete, which must match how the buffer was
			// allocated.
			NativeModule.DeleteArray((void*)this.buffer);
		}
		else
		{
			this.FinalizeBuffer();
		}
	}

	private unsafe void FinalizeBuffer()
	{
		NativeModule.DeleteArray((void*)this.buffer);
	}

	private unsafe void DestroyBuffer()
	{
		NativeModule.DeleteArray((void*)this.buffer);
	}

	public void Dispose()
	{
		this.DisposeCore(true);
		GC.SuppressFinalize(this);
	}

	private unsafe sbyte* buffer;
}
