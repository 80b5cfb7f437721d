using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

internal class UnicodeStringHandle : NativeResourceBase, IDisposable
{
	public unsafe UnicodeStringHandle(char** c, string d)
	{
		IntPtr intPtr = Marshal.StringToHGlobalUni(d);
		this.handle = intPtr;
		*c = (char*)(void*)this.handle;
	}

	[HandleProcessCorruptedStateExceptions]
	protected virtual void DisposeCore([MarshalAs(UnmanagedType.U1)] bool c)
	{
		bool flag = c;
		if (flag)
		{
			bool flag2 = this.handle != IntPtr.Zero;
			if (flag2)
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
		bool flag = this.handle != IntPtr.Zero;
		if (flag)
		{
			Marshal.FreeHGlobal(this.handle);
		}
	}

	private void DestroyHandle()
	{
		bool flag = this.handle != IntPtr.Zero;
		if (flag)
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
