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
	internal void Register(EventHandler c)
	{
		bool flag = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			RuntimeHelpers.PrepareConstrainedRegions();
			Monitor.Enter(DelegateStack.lockObject, ref flag);
			RuntimeHelpers.PrepareDelegate(c);
			this.Push(c);
		}
		finally
		{
			bool flag3 = !flag;
			if (!flag3)
			{
				Monitor.Exit(DelegateStack.lockObject);
			}
		}
	}

	[PrePrepareMethod]
	[SecurityCritical]
	private void OnUnload(object c, EventArgs d)
	{
		bool flag = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			RuntimeHelpers.PrepareConstrainedRegions();
			Monitor.Enter(DelegateStack.lockObject, ref flag);
			IEnumerator enumerator = base.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					((EventHandler)enumerator.Current)(c, d);
				}
			}
			finally
			{
				IDisposable disposable;
				bool flag2 = (disposable = (enumerator as IDisposable)) != null;
				if (flag2)
				{
					disposable.Dispose();
				}
			}
		}
		finally
		{
			bool flag3 = !flag;
			if (!flag3)
			{
				Monitor.Exit(DelegateStack.lockObject);
			}
		}
	}

	private static object lockObject;

	internal static DelegateStack Instance;
}
