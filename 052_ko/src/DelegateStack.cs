/*
 * Keeps one process-wide stack of EventHandler callbacks and runs all of them when the application
 * domain unloads or the process exits. Register pushes handlers under a static lock. OnUnload
 * takes the same lock and calls them in stack order, so the most recently registered handler runs
 * first.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Security;
using System.Threading;

internal class DelegateStack : Stack
{
	[SecurityCritical]
	static DelegateStack()
	{
		// The lock object is created before Instance, so it exists before any caller can reach
		// Register through Instance.
		DelegateStack.lockObject = new object();
		DelegateStack.Instance = new DelegateStack();
	}

	[SecuritySafeCritical]
	private DelegateStack()
	{
		EventHandler handler = new EventHandler(this.OnUnload);
		AppDomain.CurrentDomain.DomainUnload += handler;
		AppDomain.CurrentDomain.ProcessExit += handler;
	}

	[SecuritySafeCritical]
	internal void Register(EventHandler handler)
	{
		bool lockTaken = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			RuntimeHelpers.PrepareConstrainedRegions();
			// Enter sets lockTaken only once the lock is held, so the finally block releases only
			// a lock that was really taken.
			Monitor.Enter(DelegateStack.lockObject, ref lockTaken);
			// PrepareDelegate prepares the handler ahead of time, so it can later be called from
			// the unload path.
			RuntimeHelpers.PrepareDelegate(handler);
			this.Push(handler);
		}
		finally
		{
			if (lockTaken)
			{
				Monitor.Exit(DelegateStack.lockObject);
			}
		}
	}

	[PrePrepareMethod]
	[SecurityCritical]
	private void OnUnload(object sender, EventArgs e)
	{
		bool lockTaken = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			RuntimeHelpers.PrepareConstrainedRegions();
			Monitor.Enter(DelegateStack.lockObject, ref lockTaken);
			// Handlers are enumerated, not popped. If both subscribed events fire, every handler
			// runs once per event.
			IEnumerator enumerator = base.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					((EventHandler)enumerator.Current)(sender, e);
				}
			}
			finally
			{
				IDisposable disposable;
				if ((disposable = (enumerator as IDisposable)) != null)
				{
					disposable.Dispose();
				}
			}
		}
		finally
		{
			if (lockTaken)
			{
				Monitor.Exit(DelegateStack.lockObject);
			}
		}
	}

	private static object lockObject;

	internal static DelegateStack Instance;
}
