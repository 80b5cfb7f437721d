using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

internal partial class DisposableResource : IDisposable
{
	public GcTarget context;

	public unsafe ArrayItem* handle;

	private void Release()
	{
		Cleanup();
	}

	[HandleProcessCorruptedStateExceptions]
	protected virtual void DisposeCore([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			Cleanup();
		}
		else
		{
			Cleanup();
		}
	}

	public void Dispose()
	{
		DisposeCore(true);
		GC.SuppressFinalize(this);
	}
}
