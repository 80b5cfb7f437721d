/*
 * Supplies the managed pieces of the native bridge. String marshalers copy a string into native
 * UTF-16 or BSTR memory and free it on dispose, and disposable handles own SDK enumerators. A
 * dispatch-id lookup routes IDispatch property gets and puts to a DeagleProperty. A pointer
 * written by a marshaler stays valid only until that marshaler is disposed, either directly or
 * through a marshal_context whose clean-up list holds it. ClassInfo resolves a dispid for an
 * object's runtime type, throws a COMException when no property matches, and otherwise calls the
 * property's virtual get or put.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows.Forms;
using Cyteza.Ets.Sdk;
using Cyteza.Ets.Sdk.ObjectModel;
using Cyteza.Ets.Sdk.Project;
using Cyteza.Ets.Sdk.Product;
using msclr.interop;
using log4net;

namespace msclr.interop
{
	internal class context_node_base
	{
		public static bool _Needs_Context = true;
	}

	internal class marshal_context : IDisposable
	{
		/// <summary>
		/// Nodes owned by the context; they are disposed in list order, and entries that do not
		/// implement IDisposable are passed over.
		/// </summary>
		internal readonly LinkedList<object> _clean_up_list = new LinkedList<object>();

		private void CleanUp()
		{
			foreach (object node in _clean_up_list)
			{
				IDisposable disposable = node as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
		}

		/// <summary>
		/// Cleans up only on the explicit Dispose path; the class has no finalizer, so the false
		/// branch never runs from garbage collection.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				CleanUp();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}

/// <summary>
/// The finalizer and Dispose both reach Release, which hands the pointer to
/// Module1.DeleteNativeArray. SuppressFinalize after an explicit Dispose keeps the finalizer from
/// releasing a second time.
/// </summary>
internal unsafe class UnmanagedPointerHandle : context_node_base, IDisposable
{
	private sbyte* _ptr;

	~UnmanagedPointerHandle()
	{
		Dispose(false);
	}

	private void Release()
	{
		Module1.DeleteNativeArray((void*)_ptr);
	}

	/// <summary>
	/// Releases on both the explicit and the finalizer path, because the garbage collector does not
	/// track the native memory.
	/// </summary>
	protected virtual void Dispose(bool disposing)
	{
		Release();
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}

internal unsafe class UnicodeStringMarshaler : context_node_base, IDisposable
{
	private IntPtr _ip;

	/// <summary>
	/// StringToHGlobalUni allocates a null-terminated UTF-16 copy, and its address is written into
	/// the caller's slot; a null string yields IntPtr.Zero, so the caller receives a null pointer.
	/// </summary>
	public UnicodeStringMarshaler(char** toObject, string fromObject)
	{
		_ip = Marshal.StringToHGlobalUni(fromObject);
		*toObject = (char*)_ip.ToPointer();
	}

	~UnicodeStringMarshaler()
	{
		Dispose(false);
	}

	private void Release()
	{
		// The zero check covers the null-string case, where nothing was allocated.
		if (_ip != IntPtr.Zero)
		{
			Marshal.FreeHGlobal(_ip);
		}
	}

	protected virtual void Dispose(bool disposing)
	{
		Release();
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}

internal unsafe class BstrStringMarshaler : context_node_base, IDisposable
{
	private IntPtr _ip;

	/// <summary>
	/// StringToBSTR allocates a length-prefixed BSTR and the caller gets a pointer to its first
	/// character; a null string yields IntPtr.Zero. A BSTR must be freed with FreeBSTR, not
	/// FreeHGlobal, which is why Release differs from the Unicode marshaler.
	/// </summary>
	public BstrStringMarshaler(char** toObject, string from)
	{
		_ip = Marshal.StringToBSTR(from);
		*toObject = (char*)_ip.ToPointer();
	}

	~BstrStringMarshaler()
	{
		Dispose(false);
	}

	private void Release()
	{
		if (_ip != IntPtr.Zero)
		{
			Marshal.FreeBSTR(_ip);
		}
	}

	protected virtual void Dispose(bool disposing)
	{
		Release();
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}

/// <summary>
/// Owns an SDK group-address enumerator and disposes it only through Dispose(true); the class has
/// no finalizer, so an undisposed handle never disposes its enumerator.
/// </summary>
internal class GroupAddressEnumeratorHandle : IDisposable
{
	private IEnumerator<GroupAddress> m_handle;

	public GroupAddressEnumeratorHandle(IEnumerator<GroupAddress> _ptr)
	{
		m_handle = _ptr;
	}

	/// <summary>
	/// Returns the same enumerator every time, so all callers share one position, and ownership
	/// stays with the handle.
	/// </summary>
	public IEnumerator<GroupAddress> op_MemberSelection()
	{
		return m_handle;
	}

	private void ReleaseHandle()
	{
		if (m_handle != null)
		{
			m_handle.Dispose();
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	private bool valid()
	{
		return m_handle != null;
	}

	protected virtual void Dispose(bool disposing)
	{
		if (disposing)
		{
			ReleaseHandle();
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}

/// <summary>
/// Same ownership and disposal rules as the group-address handle, applied to a GroupRange
/// enumerator.
/// </summary>
internal class GroupRangeEnumeratorHandle : IDisposable
{
	private IEnumerator<GroupRange> m_handle;

	public GroupRangeEnumeratorHandle(IEnumerator<GroupRange> _ptr)
	{
		m_handle = _ptr;
	}

	public IEnumerator<GroupRange> op_MemberSelection()
	{
		return m_handle;
	}

	private void ReleaseHandle()
	{
		if (m_handle != null)
		{
			m_handle.Dispose();
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	private bool valid()
	{
		return m_handle != null;
	}

	protected virtual void Dispose(bool disposing)
	{
		if (disposing)
		{
			ReleaseHandle();
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}

/// <summary>
/// Same ownership and disposal rules as the group-address handle, applied to an enumerator of uint.
/// </summary>
internal class UIntEnumeratorHandle : IDisposable
{
	private IEnumerator<uint> m_handle;

	public UIntEnumeratorHandle(IEnumerator<uint> _ptr)
	{
		m_handle = _ptr;
	}

	public IEnumerator<uint> op_MemberSelection()
	{
		return m_handle;
	}

	private void ReleaseHandle()
	{
		if (m_handle != null)
		{
			m_handle.Dispose();
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	private bool valid()
	{
		return m_handle != null;
	}

	protected virtual void Dispose(bool disposing)
	{
		if (disposing)
		{
			ReleaseHandle();
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}

/// <summary>
/// Size = 4 gives this struct, which declares no fields, a fixed four-byte size; DestroyNative
/// passes the pointer to Module1.NativeHandleStructDestructor.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct NativeHandleStruct
{
	public static unsafe void DestroyNative(NativeHandleStruct* handle)
	{
		Module1.NativeHandleStructDestructor(handle);
	}
}

[StructLayout(LayoutKind.Sequential, Size = 56)]
internal partial struct CEts4DomPersistManaged
{
	// Base class of all our Deagle Property/Function object model views
	public abstract class DeagleProperty
	{
		/// <summary>
		/// By default a get returns null and a put is ignored, so a subclass that overrides only
		/// one of them makes the other a silent no-op.
		/// </summary>
		public virtual unsafe Object GetProperty( CEts4DomPersistManaged* persist, Object deagleObject,  Object[] parameters) { return null;}
		public virtual unsafe void PutProperty( CEts4DomPersistManaged* persist, Object deagleObject,  Object value, Object[] parameters) {}
	}

	// Deagle classes providing modified views of object model objects
	public class DeaglePropertyReflection : DeagleProperty
	{
		public override unsafe Object GetProperty( CEts4DomPersistManaged* persist, Object deagleObject,  Object[] parameters)
		{
			// The parameters are passed as index arguments, and they should be null for a
			// non-indexed property; an exception thrown by the getter arrives wrapped in
			// TargetInvocationException.
			return m_propertyInfo.GetValue(deagleObject, parameters);
		}

		public override unsafe void PutProperty( CEts4DomPersistManaged* persist, Object deagleObject,  Object value, Object[] parameters)
		{
			m_propertyInfo.SetValue(deagleObject, value, parameters);
		}

		private PropertyInfo m_propertyInfo;
	}

	public partial class ClassInfo
	{
		public unsafe Object GetProperty(CEts4DomPersistManaged* persist, Object deagleObject, IDispatch* pThis, int dispid, Object[] parameters)
		{
			// The lookup is keyed on the runtime type of deagleObject, so a null deagleObject
			// throws NullReferenceException before any dispid is resolved.
			DeagleProperty pDeagleProperty = GetDeaglePropertyForDispid(persist, deagleObject.GetType(), pThis, dispid);
			if (pDeagleProperty == null)
			{
				// We couldn't find a property in the DEAGLE model for this dispid, so build a suitable error string for our exception
				String idName = Convert.ToString(Module1.DispidToName(pThis, dispid));
				// When the dispid has no name, its number is used instead, so dispid 7 produces a
				// message ending in ".7".
				if (idName == null)
					idName = Convert.ToString(dispid);

				throw new System.Runtime.InteropServices.COMException(String.Format("No Deagle property found for {0}.{1}", Module1.InterfaceToName(pThis), idName), unchecked((int)0x80020006/* DISP_E_UNKNOWNNAME */));
			}

			// Keeps this ClassInfo reachable at least until this point, while pThis and persist
			// are still in use.
			GC.KeepAlive(this);

			return pDeagleProperty.GetProperty(persist, deagleObject, parameters);
		}

		public unsafe void PutProperty(CEts4DomPersistManaged* persist, Object deagleObject, IDispatch* pThis, int dispid, Object value, Object[] parameters)
		{
			DeagleProperty pDeagleProperty = GetDeaglePropertyForDispid(persist, deagleObject.GetType(),pThis, dispid);
			if (pDeagleProperty == null)
			{
				// We couldn't find a property in the DEAGLE model for this dispid, so build a suitable error string for our exception
				String idName = Convert.ToString(Module1.DispidToName(pThis, dispid));
				if (idName == null)
					idName = Convert.ToString(dispid);

				throw new System.Runtime.InteropServices.COMException(String.Format("No Deagle property found for {0}.{1}", Module1.InterfaceToName(pThis), idName), unchecked((int)0x80020006/* DISP_E_UNKNOWNNAME */));
			}

			// Unlike GetProperty, the KeepAlive comes after the put, so this instance stays
			// reachable throughout the property write.
			pDeagleProperty.PutProperty(persist, deagleObject, value, parameters);
			GC.KeepAlive(this);
		}

		public Guid GetClsid()
		{
			return m_clsid;
		}

		public Type GetDeagleType()
		{
			return m_deagleType;
		}

		private Guid m_clsid;
		private Type m_deagleType;

		/// <summary>
		/// Keyed by dispid, so each dispid maps to at most one DeagleProperty.
		/// </summary>
		private System.Collections.Generic.Dictionary<int, DeagleProperty> m_mapDispidToDeagleProperty;
	}
	// Deagle classes providing modified views of object model objects that implement property methods
	public class DeaglePropertyFunction : DeagleProperty
	{
		private int m_dispid;
		private PropertyGetFunction m_propGet;
		private PropertyPutFunction m_propPut;
	};
};
