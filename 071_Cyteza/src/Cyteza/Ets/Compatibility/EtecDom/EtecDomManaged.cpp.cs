/*
 * Holds process-wide static context for the bridge: the current device, the SDK root, a
 * parameter-dialog callback and a message-box flag stored in Module1 globals. Every member is
 * static, so each SetContextDevice call replaces the context for all callers.
 */
using System;
using System.Runtime.InteropServices;
using Cyteza.Ets.Sdk.Project;
using Cyteza.Ets.Common.Types.Enumerations;
using log4net;

namespace Cyteza.Ets.Compatibility.EtecDom
{
	public class EtecDomManaged
	{
		internal static Cyteza.Ets.Sdk.Project.Device   m_device;
		internal static Cyteza.Ets.Sdk.Root             m_sdkRoot;
		internal static Func<IntPtr, Device, Boolean> m_showParameterDialogDelegate;
		internal static ILog m_log                   = LogManager.GetLogger("EtecDomManaged");

	public static void SetContextDevice(Device device, Cyteza.Ets.Sdk.Root sdkRoot)
	{
		m_device = device;
		m_sdkRoot = sdkRoot;
		// The limit is reset to 15 first, so passing a null device always restores the 15 ceiling
		// instead of keeping a previous device's 31.
		Module1.g_maxMainGroupAddress = 15;
		if (m_device != null)
		{
			/* Enable use of 16-bit addresses if the Hide16BitGroupsFromLegacyPlugins flag is not set */
			Module1.g_maxMainGroupAddress = device.ParentProject.Hide16BitGroupsFromLegacyPlugins? 15 : 31;
		}
	}

	/* Flag set in ETS Bridge to show message boxes rather than throw ComException in E_NOTIMPL interface causes. */
	public static bool MessageBoxOnEts4NotImpl
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			return Module1.g_bMessageBoxOnEts4NotImpl;
		}
		[param: MarshalAs(UnmanagedType.U1)]
		set
		{
			Module1.g_bMessageBoxOnEts4NotImpl = value;
		}
	}

		public static void SetShowParameterDialogDelegate(Func<IntPtr, Device, Boolean> showParameterDialogDelegate)
		 {
			// Replaces any earlier delegate; only one callback is held at a time.
			m_showParameterDialogDelegate = showParameterDialogDelegate;
		}
	};
};
