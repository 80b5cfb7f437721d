/*
 * Holds arbitrary objects in a linked list. On Dispose it walks the list from first to last and
 * disposes each entry that implements IDisposable.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal class DisposableCollection : IDisposable
{
	private void DisposeAll()
	{
		IEnumerator<object> enumerator = this.disposables.GetEnumerator();
		bool moveNext = enumerator.MoveNext();
		if (moveNext)
		{
			do
			{
				// Entries that are not IDisposable are skipped without error. The list is not
				// emptied afterwards, so a second Dispose reaches the same items again.
				IDisposable disposable = enumerator.Current as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			while (moveNext = enumerator.MoveNext());
		}
	}

	protected virtual void DisposeCore([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			this.DisposeAll();
		}
	}

	public DisposableCollection()
	{
	}

	public void Dispose()
	{
		this.DisposeCore(true);
		GC.SuppressFinalize(this);
	}

	internal readonly LinkedList<object> disposables = new LinkedList<object>();
}
