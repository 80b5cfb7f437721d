using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

internal class BstrHandle : NativeResourceBase, IDisposable
{
	public unsafe BstrHandle(char** c, string d)
	{
		IntPtr intPtr = Marshal.StringToBSTR(d);
		this.bstr = intPtr;
		*c = (char*)(void*)this.bstr;
	}

	[HandleProcessCorruptedStateExceptions]
	protected virtual void DisposeCore([MarshalAs(UnmanagedType.U1)] bool c)
	{
		bool flag = c;
		if (flag)
		{
			bool flag2 = this.bstr != IntPtr.Zero;
			if (flag2)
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
		bool flag = this.bstr != IntPtr.Zero;
		if (flag)
		{
			Marshal.FreeBSTR(this.bstr);
		}
	}

	private void DestroyHandle()
	{
		bool flag = this.bstr != IntPtr.Zero;
		if (flag)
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
