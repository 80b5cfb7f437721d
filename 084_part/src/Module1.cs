/*
 * Connects native COM-style objects to the managed bus SDK and supplies the runtime plumbing that
 * such a mixed module needs. Native structs are handled as raw memory at fixed offsets: critical
 * sections, BSTR and VARIANT holders, locked safe arrays, three-word byte vectors, and 4-byte
 * slots that hold GCHandles to managed DeviceManagement, NetworkManagement and error-message
 * objects. The connection helpers create SDK objects through FalconManaged.m_sdkRoot and park them
 * in those slots; later calls read them back through the Get* helpers; destroy paths free the
 * handle and zero the slot. Property helpers size and decode big-endian property bytes by
 * EibPropertyDataType. The rest covers module start-up and unload: a counter and error message
 * guarded by constrained regions, run-once domain unload, a reference-counted lock, and growable
 * encoded lists of exit callbacks.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Threading;
using ATL;
using Cyteza.Ets.Compatibility.Falcon;
using Cyteza.Ets.Sdk.Network;
using Cyteza.Ets.Sdk.Project;

internal unsafe partial class Module1
{
    /// <summary>
    /// Start-up progress markers. The Reset* methods below set each one back to NotStarted.
    /// FixedAddressValueType keeps every static in this group at one address for the field's
    /// lifetime, so native code can hold pointers to them.
    /// </summary>
    [FixedAddressValueType]
    internal static b.Progress s_vtablesProgress;
    /// <summary>
    /// Set to 1 by the first DomainUnload through Interlocked.Exchange, so later unload events skip
    /// the exit work; ResetUninitialized clears it to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int s_uninitialized;
    /// <summary>
    /// Progress of native initialization, cleared by ResetNativeProgress.
    /// </summary>
    [FixedAddressValueType]
    internal static b.Progress s_nativeProgress;
    /// <summary>
    /// Must be nonzero before DomainUnload does anything; ResetInitialized sets it to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int s_initialized;
    [FixedAddressValueType]
    internal static b.Progress s_perProcessProgress;
    /// <summary>
    /// Cleared by ResetIsDefaultDomain; no other method here reads it.
    /// </summary>
    [FixedAddressValueType]
    internal static bool s_isDefaultDomain;
    /// <summary>
    /// Per-app-domain progress marker, cleared by ResetPerAppDomainProgress.
    /// </summary>
    [FixedAddressValueType]
    internal static b.Progress s_perAppDomainProgress;
    /// <summary>
    /// Encoded end pointer of the app-domain exit list. It is stored only after EncodePointer and
    /// must be decoded before use; _initatexit_app_domain makes it equal to the begin pointer,
    /// which marks an empty list.
    /// </summary>
    [FixedAddressValueType]
    internal static delegate*<void>* __onexitend_app_domain;
    /// <summary>
    /// Raw GCHandle value for the lock object. GetLockHandle turns it back into a GCHandle only
    /// when it is non-null, and SetLockObject nulls it before handing the new object to aho.
    /// </summary>
    [FixedAddressValueType]
    internal static void* s_lockHandle;
    /// <summary>
    /// Number of outstanding lock users. AddLockRef sets it to 0 when it creates the lock object
    /// and then increments; RemoveLockRef calls ahq when the count drops to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int s_lockRefCount;
    /// <summary>
    /// Capacity of the app-domain exit list in entries, not bytes. Each entry is 4 bytes, so the
    /// initial 32 entries match the 128-byte block that _initatexit_app_domain allocates.
    /// </summary>
    [FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;
    /// <summary>
    /// Encoded start of the app-domain exit list, which _atexit_helper may move when it reallocates
    /// the block.
    /// </summary>
    [FixedAddressValueType]
    internal static delegate*<void>* __onexitbegin_app_domain;

    /// <summary>
    /// Reverses EncodePointer. _atexit_helper decodes both list pointers before it does arithmetic
    /// on them and re-encodes them afterwards.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
    [SuppressUnmanagedCodeSecurity]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    public static extern void* DecodePointer(
        void* _Ptr
    );

    /// <summary>
    /// Used so the exit-list begin and end pointers are never kept as plain addresses in the
    /// statics.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void* EncodePointer(
        void* _Ptr
    );

    /// <summary>
    /// ComCriticalSectionInit calls this with a spin count and flags of 0; a zero return means
    /// failure, and the caller then reads GetLastError.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int InitializeCriticalSectionAndSpinCount(
        _RTL_CRITICAL_SECTION* p0,
        uint p1,
        uint p2
    );

    /// <summary>
    /// Native ATL module and connection-object entry points, bound through
    /// MethodImplOptions.Unmanaged with PreserveSig, so the int results are raw HRESULTs rather
    /// than exceptions.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern CAtlComModule* AtlComModuleAssign(
        CAtlComModule* p0
    );

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void AtlComModuleDestroy(
        CAtlComModule* p0
    );

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int ConnectionObjectRelease(
        CConnectionObject* p0
    );

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void ConnectionObjectFinalRelease(
        CConnectionObject* p0
    );

    /// <summary>
    /// Reached from AllocateAligned when operator new returns null; the return after it is only
    /// there because the signature needs one.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "_invalid_parameter_noinfo_noreturn")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _invalid_parameter_noinfo_noreturn();

    /// <summary>
    /// Used by SafeArrayHolderResize, which first unlocks the array and relocks it afterwards
    /// whatever the redimension result.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall, EntryPoint = "SafeArrayRedim")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int SafeArrayRedim(
        tagSAFEARRAY* p0,
        tagSAFEARRAYBOUND* p1
    );

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall, EntryPoint = "SafeArrayDestroy")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int SafeArrayDestroy(
        tagSAFEARRAY* p0
    );

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "wcslen")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint wcslen(
        char* p0
    );

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall, EntryPoint = "LoadRegTypeLib")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int LoadRegTypeLib(
        _GUID* p0,
        ushort p1,
        ushort p2,
        uint p3,
        ITypeLib** p4
    );

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall, EntryPoint = "VariantInit")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void VariantInit(
        tagVARIANT* p0
    );

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "memset")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* memset(
        void* p0,
        int p1,
        uint p2
    );

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall, EntryPoint = "SafeArrayGetUBound")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int SafeArrayGetUBound(
        tagSAFEARRAY* p0,
        uint p1,
        int* p2
    );

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall, EntryPoint = "DeleteCriticalSection")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void DeleteCriticalSection(
        _RTL_CRITICAL_SECTION* p0
    );

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "free")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void free(
        void* p0
    );

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall, EntryPoint = "CLSIDFromString")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int CLSIDFromString(
        char* p0,
        _GUID* p1
    );

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "__CxxQueryExceptionSize")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int __CxxQueryExceptionSize();

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall, EntryPoint = "_CxxThrowException")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _CxxThrowException(
        void* p0,
        _s__ThrowInfo* p1
    );

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall, EntryPoint = "LoadTypeLib")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int LoadTypeLib(
        char* p0,
        ITypeLib** p1
    );

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall, EntryPoint = "SafeArrayUnlock")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int SafeArrayUnlock(
        tagSAFEARRAY* p0
    );

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall, EntryPoint = "SafeArrayGetLBound")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int SafeArrayGetLBound(
        tagSAFEARRAY* p0,
        uint p1,
        int* p2
    );

    /// <summary>
    /// Native array new and delete overloads. The nothrow_t variants take a marker pointer instead
    /// of throwing on allocation failure.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* NewArray(
        uint p0,
        std.nothrow_t* p1
    );

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "memcmp")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int memcmp(
        void* p0,
        void* p1,
        uint p2
    );

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall, EntryPoint = "SysFreeString")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void SysFreeString(
        char* p0
    );

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "__CxxDetectRethrow")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int __CxxDetectRethrow(
        void* p0
    );

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "__CxxUnregisterExceptionObject")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void __CxxUnregisterExceptionObject(
        void* p0,
        int p1
    );

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "__CxxExceptionFilter")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int __CxxExceptionFilter(
        void* p0,
        void* p1,
        int p2,
        void* p3
    );

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall, EntryPoint = "GetLastError")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint GetLastError();

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall, EntryPoint = "VariantCopy")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int VariantCopy(
        tagVARIANT* p0,
        tagVARIANT* p1
    );

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void delete(
        void* p0,
        uint p1
    );

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void delete(
        void* p0,
        std.nothrow_t* p1
    );

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "__std_exception_copy")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void __std_exception_copy(
        __std_exception_data* p0,
        __std_exception_data* p1
    );

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall, EntryPoint = "SafeArrayLock")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int SafeArrayLock(
        tagSAFEARRAY* p0
    );

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "??_U@$$J18YAXQAD@Z")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void FreeCharArray(
        sbyte* p0
    );

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall, EntryPoint = "LeaveCriticalSection")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void LeaveCriticalSection(
        _RTL_CRITICAL_SECTION* p0
    );

    /// <summary>
    /// Native operator new. The one-argument overload is what ByteVectorBuy, AllocateAligned and
    /// the GCHandle holders call.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* @new(
        uint p0,
        std.nothrow_t* p1
    );

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* @new(
        uint p0
    );

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall, EntryPoint = "SysStringLen")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint SysStringLen(
        char* p0
    );

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall, EntryPoint = "GetModuleFileNameW")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint GetModuleFileNameW(
        HINSTANCE__* p0,
        char* p1,
        uint p2
    );

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "__CxxRegisterExceptionObject")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int __CxxRegisterExceptionObject(
        void* p0,
        void* p1
    );

    /// <summary>
    /// SafeArrayHolderCreate calls this with a fixed element type of 17 and the caller's bounds; a
    /// null result is turned into a failure HRESULT there.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall, EntryPoint = "SafeArrayCreate")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern tagSAFEARRAY* SafeArrayCreate(
        ushort p0,
        uint p1,
        tagSAFEARRAYBOUND* p2
    );

    /// <summary>
    /// Fallback comparison for every VARIANT type that ComVariantCompare does not handle itself; it
    /// returns the same 0, 1 and 2 codes that the inline cases produce.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall, EntryPoint = "VarCmp")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int VarCmp(
        tagVARIANT* p0,
        tagVARIANT* p1,
        uint p2,
        uint p3
    );

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall, EntryPoint = "EnterCriticalSection")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void EnterCriticalSection(
        _RTL_CRITICAL_SECTION* p0
    );

    /// <summary>
    /// Byte copies in this file go through memmove rather than memcpy, so overlapping source and
    /// destination ranges stay correct.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "memmove")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* memmove(
        void* p0,
        void* p1,
        uint p2
    );

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall, EntryPoint = "VariantClear")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int VariantClear(
        tagVARIANT* p0
    );

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void DeleteArray(
        void* p0,
        std.nothrow_t* p1
    );

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void DeleteArray(
        void* p0,
        uint p1
    );

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "__std_exception_destroy")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void __std_exception_destroy(
        __std_exception_data* p0
    );

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall, EntryPoint = "WideCharToMultiByte")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int WideCharToMultiByte(
        uint p0,
        uint p1,
        char* p2,
        int p3,
        sbyte* p4,
        int p5,
        sbyte* p6,
        int* p7
    );

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* NewArray(
        uint p0
    );

    /// <summary>
    /// Connection object operations implemented natively; each returns an HRESULT and takes the
    /// object pointer first.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int ConnectionObjectSetMode(
        CConnectionObject* p0,
        ConnectionMode p1
    );

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int ConnectionObjectUpdate(
        CConnectionObject* p0,
        tagVARIANT p1
    );

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int ConnectionObjectGetState(
        CConnectionObject* p0,
        ConnectionState* p1
    );

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int ConnectionObjectGetNetwork(
        CConnectionObject* p0,
        int* p1
    );

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int ConnectionObjectGetDevicesInLine(
        CConnectionObject* p0,
        int* p1
    );

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int ConnectionObjectSetTimeStamp(
        CConnectionObject* p0,
        int p1
    );

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int ConnectionObjectApply(
        CConnectionObject* p0
    );

    /// <summary>
    /// Used only for PDT_DOUBLE, which copies 8 bytes as they are without reordering.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "memcpy")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* memcpy(
        void* p0,
        void* p1,
        uint p2
    );

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void DeleteArray(
        void* p0
    );

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "wcstoul")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint wcstoul(
        char* p0,
        char** p1,
        int p2
    );

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "iswspace")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int iswspace(
        ushort p0
    );

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall, EntryPoint = "VariantChangeType")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int VariantChangeType(
        tagVARIANT* p0,
        tagVARIANT* p1,
        ushort p2,
        ushort p3
    );

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall, EntryPoint = "SafeArrayGetElemsize")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint SafeArrayGetElemsize(
        tagSAFEARRAY* p0
    );

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall, EntryPoint = "SafeArrayUnaccessData")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int SafeArrayUnaccessData(
        tagSAFEARRAY* p0
    );

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall, EntryPoint = "SafeArrayAccessData")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int SafeArrayAccessData(
        tagSAFEARRAY* p0,
        void** p1
    );

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int FalconObjectFinalRelease(
        CFalconObject* p0
    );

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void FalconObjectOnFinalMessage(
        CFalconObject* p0
    );

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void CommModeInfoFinalConstruct(
        cu* p0
    );

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int Ets4NotImpl(
        sbyte* p0
    );

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* _getFiberPtrId();

    /// <summary>
    /// UninitializeNative calls this only while um is true, then clears um so it is not run twice.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "_cexit")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _cexit();

    [DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall, EntryPoint = "Sleep")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void Sleep(
        uint p0
    );

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "abort")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void abort();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void __security_init_cookie();

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "__FrameUnwindFilter")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int __FrameUnwindFilter(
        _EXCEPTION_POINTERS* p0
    );

    /// <summary>
    /// TerminateFilter stores the faulting context and exception record through these two slots
    /// before calling terminate.
    /// </summary>
    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "__current_exception_context")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void** __current_exception_context();

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "terminate")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void terminate();

    [DllImport("", SetLastError = true, CallingConvention = CallingConvention.Cdecl, EntryPoint = "__current_exception")]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void** __current_exception();

    /// <summary>
    /// Compares two 16-byte GUIDs as four 32-bit words and returns 1 when all four match, 0 on the
    /// first difference. The byte order inside each word does not matter because both sides are
    /// read the same way.
    /// </summary>
    internal static int InlineIsEqualGUID(
        _GUID* rguid1,
        _GUID* rguid2
    )
    {
        int num;
        if (*(int*)rguid1 == *(int*)rguid2 && *(int*)((nint)rguid1 + 4) == *(int*)((nint)rguid2 + 4) && *(int*)((nint)rguid1 + 8) == *(int*)((nint)rguid2 + 8) && *(int*)((nint)rguid1 + 12) == *(int*)((nint)rguid2 + 12))
        {
            num = 1;
        }
        else
        {
            num = 0;
        }

        return num;
    }

    /// <summary>
    /// Builds an exception value in caller-provided storage: the HRESULT goes into the first 4
    /// bytes and the same pointer is returned for chaining.
    /// </summary>
    internal static CAtlException* InitAtlException(
        CAtlException* return_value,
        int hr
    )
    {
        CAtlException* _this = return_value;
        *(int*)_this = hr;
        return _this;
    }

    internal static void ComCriticalSectionConstruct(
        CComCriticalSection* outer_this
    )
    {
    }

    /// <summary>
    /// Returns 0 on success. On failure it converts GetLastError into an HRESULT: a value that is
    /// already zero or negative as an int passes through, and a positive one keeps its low 16 bits
    /// and is ORed with 2147942400. For example, error 5 becomes 2147942405, which read as an int
    /// is -2147024891.
    /// </summary>
    internal static int ComCriticalSectionInit(
        CComCriticalSection* outer_this
    )
    {
        CComCriticalSection* _this1 = outer_this;
        int num1 = 0;
        if (InitializeCriticalSectionAndSpinCount((_RTL_CRITICAL_SECTION*)_this1, 0, 0) == 0)
        {
            uint lastError = GetLastError();
            uint num2;
            if ((int)lastError <= 0)
            {
                num2 = lastError;
            }
            else
            {
                num2 = lastError & 65535 | 2147942400;
            }

            num1 = (int)num2;
        }

        return num1;
    }

    /// <summary>
    /// The bool at offset 24 records that the section was initialized; it is set only when
    /// ComCriticalSectionInit succeeds, so a failed init leaves it false.
    /// </summary>
    internal static int SafeDeleteCriticalSectionInit(
        CComSafeDeleteCriticalSection* self
    )
    {
        CComSafeDeleteCriticalSection* _this = self;
        int num1 = ComCriticalSectionInit((CComCriticalSection*)_this);
        if (num1 >= 0)
        {
            *(bool*)((nint)_this + 24) = true;
        }

        return num1;
    }

    /// <summary>
    /// Placeholder lock init that always reports success without touching the object.
    /// </summary>
    internal static int FakeCriticalSectionInit(
        CComFakeCriticalSection* self
    )
    {
        return 0;
    }

    /// <summary>
    /// Hands the BSTR to the caller and zeroes the holder, so a later BstrFree on this holder frees
    /// nothing and ownership passes to the caller.
    /// </summary>
    internal static char* BstrDetach(
        CComBSTR* self
    )
    {
        CComBSTR* _this = self;
        char* bstr = (char*)(*(int*)_this);
        *(int*)_this = 0;
        return bstr;
    }

    /// <summary>
    /// Frees the held BSTR but leaves the pointer field unchanged; calling it twice on the same
    /// holder frees the same pointer twice.
    /// </summary>
    internal static void BstrFree(
        CComBSTR* self
    )
    {
        CComBSTR* _this = self;
        SysFreeString((char*)(*(int*)_this));
    }

    /// <summary>
    /// Zeroes all 16 bytes before VariantInit, so the payload words are cleared as well as the type
    /// tag.
    /// </summary>
    internal static CComVariant* ComVariantInit(
        CComVariant* return_value
    )
    {
        memset((void*)return_value, 0, 16);
        VariantInit((tagVARIANT*)return_value);
        return return_value;
    }

    internal static void ComVariantClear(
        CComVariant* self
    )
    {
        CComVariant* _this = self;
        VariantClear((tagVARIANT*)_this);
    }

    /// <summary>
    /// Builds a variant from an int and a type tag. Tags 3 and 10 fall straight through to the
    /// common assignment. Any other tag first writes type 10 with a fixed negative code into the
    /// payload and passes that code to vi, before the lines after the switch store vtSrc and nSrc.
    /// </summary>
    internal static CComVariant* ComVariantInit(
        CComVariant* return_value,
        int nSrc,
        ushort vtSrc
    )
    {
        CComVariant* _this = return_value;
        switch (vtSrc)
        {
        case 3:
            {
                break;
            }
        case 10:
            {
                break;
            }
        default:
            {
                *(short*)_this = 10;
                *(int*)((nint)_this + 8) = -2147024809;
                vi(-2147024809);
                break;
            }
        }

        *(ushort*)_this = vtSrc;
        *(int*)((nint)_this + 8) = nSrc;
        return _this;
    }

    /// <summary>
    /// Copying a variant onto itself is skipped, because VariantCopy clears the destination first
    /// and would destroy the source. On a failed copy the holder becomes type 10 carrying the
    /// failure HRESULT, which is then passed to vi.
    /// </summary>
    internal static CComVariant* ComVariantCopy(
        CComVariant* return_value,
        tagVARIANT* varSrc
    )
    {
        CComVariant* _this = return_value;
        if ((nint)_this != (nint)varSrc)
        {
            int num = VariantCopy((tagVARIANT*)_this, varSrc);
            if (num < 0)
            {
                *(short*)_this = 10;
                *(int*)((nint)_this + 8) = num;
                vi(num);
            }
        }

        return _this;
    }

    /// <summary>
    /// Two type-1 variants count as equal without a value comparison, and any type mismatch is
    /// unequal. Otherwise ComVariantCompare runs with locale 1024 and flags 0, and only its result
    /// 1 means equal.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ComVariantEquals(
        CComVariant* self,
        tagVARIANT* varSrc
    )
    {
        CComVariant* _this = self;
        ushort num = *(ushort*)_this;
        if (num == 1 && *(ushort*)varSrc == 1)
        {
            return true;
        }

        if (num != *(ushort*)varSrc)
        {
            return false;
        }

        return ComVariantCompare(_this, (tagVARIANT*)_this, varSrc, 1024, 0) == 1;
    }

    /// <summary>
    /// Returns 0 when left is smaller, 1 when equal and 2 when greater. The switch is on the
    /// holder's own type tag, not on the right operand's. Types 16, 18, 19 and 21 read the value at
    /// offset 8 as a signed byte, an unsigned 16-bit, an unsigned 32-bit and an unsigned 64-bit
    /// value; for example, 19 with left 5 and right 7 returns 0.
    /// </summary>
    internal static int ComVariantCompare(
        CComVariant* self,
        tagVARIANT* pvarLeft,
        tagVARIANT* pvarRight,
        uint lcid,
        uint dwFlags
    )
    {
        CComVariant* _this = self;
        int vt = *(ushort*)_this;
        switch (vt)
        {
        case 16:
            {
                sbyte num1 = *(sbyte*)((nint)pvarLeft + 8);
                sbyte num2 = *(sbyte*)((nint)pvarRight + 8);
                if (num1 == num2)
                {
                    return 1;
                }

                int num3;
                if (num1 <= num2)
                {
                    num3 = 0;
                }
                else
                {
                    num3 = 2;
                }

                return num3;
            }
        case 18:
            {
                ushort num4 = *(ushort*)((nint)pvarLeft + 8);
                ushort num5 = *(ushort*)((nint)pvarRight + 8);
                if (num4 == num5)
                {
                    return 1;
                }

                int num6;
                if (num4 <= num5)
                {
                    num6 = 0;
                }
                else
                {
                    num6 = 2;
                }

                return num6;
            }
        case 19:
            {
                uint num7 = (uint)(*(int*)((nint)pvarLeft + 8));
                uint num8 = (uint)(*(int*)((nint)pvarRight + 8));
                if (num7 == num8)
                {
                    return 1;
                }

                int num9;
                if (num7 <= num8)
                {
                    num9 = 0;
                }
                else
                {
                    num9 = 2;
                }

                return num9;
            }
        // The 64-bit case is compared unsigned, so a stored -1 reads as the largest value and
        // compares greater than 0, giving 2.
        case 21:
            {
                ulong num10 = (ulong)(*(long*)((nint)pvarLeft + 8));
                ulong num11 = (ulong)(*(long*)((nint)pvarRight + 8));
                if (num10 == num11)
                {
                    return 1;
                }

                int num12;
                if (num10 > num11)
                {
                    num12 = 2;
                }
                else
                {
                    num12 = 0;
                }

                return num12;
            }
        }

        return VarCmp(pvarLeft, pvarRight, lcid, dwFlags);
    }

    /// <summary>
    /// Returns 1 only when the four 32-bit words of the GUID equal the fixed constants below. As in
    /// InlineIsEqualGUID, the GUID is read as little-endian words rather than as its textual field
    /// order.
    /// </summary>
    internal static int IsIUnknownGuid(
        _GUID* rguid1
    )
    {
        int num;
        if (*(int*)rguid1 == 0 && *(int*)((nint)rguid1 + 4) == 0 && *(int*)((nint)rguid1 + 8) == 192 && *(int*)((nint)rguid1 + 12) == 1174405120)
        {
            num = 1;
        }
        else
        {
            num = 0;
        }

        return num;
    }

    internal static IUnknown* ComPtrInit(
        IUnknown* return_value
    )
    {
        return return_value;
    }

    /// <summary>
    /// Zeroes the first 4 bytes, which ObjectRootInit relies on when it builds the derived root.
    /// </summary>
    internal static CComObjectRootBase* ObjectRootBaseInit(
        CComObjectRootBase* return_value
    )
    {
        CComObjectRootBase* _this = return_value;
        *(int*)_this = 0;
        return _this;
    }

    internal static void ObjectRootBaseDestroy(
        CComObjectRootBase* outer_this
    )
    {
    }

    internal static void StringDispIdFree(
        CComTypeInfoHolder.stringdispid* self
    )
    {
        CComTypeInfoHolder.stringdispid* _this = self;
        SysFreeString(*(char**)_this);
    }

    /// <summary>
    /// Unlocks the array before giving it away and zeroes the holder without destroying it, so the
    /// caller becomes owner of an unlocked array. The SafeArrayUnlock result is ignored.
    /// </summary>
    internal static tagSAFEARRAY* SafeArrayHolderDetach(
        ac* return_value
    )
    {
        ac* _this = return_value;
        SafeArrayUnlock(*(tagSAFEARRAY**)_this);
        tagSAFEARRAY* safeArray = *(tagSAFEARRAY**)_this;
        *(int*)_this = 0;
        return safeArray;
    }

    internal static void SafeArrayHolderDestroy(
        ac* self
    )
    {
        ac* _this = self;
        SafeArrayHolderDestroyArray(_this);
    }

    internal static void ByteVectorDestroy(
        std.ab* self
    )
    {
        std.ab* _this = self;
        xk(_this);
    }

    /// <summary>
    /// A byte vector is three 32-bit words: start of data at 0, end of used bytes at 4, end of
    /// capacity at 8. All zero means empty with no allocation, which is the state every constructor
    /// here begins from.
    /// </summary>
    internal static std.ab* ByteVectorInit(
        std.ab* return_value
    )
    {
        std.ab* _this = return_value;
        *(int*)_this = 0;
        *(int*)((nint)_this + 4) = 0;
        *(int*)((nint)_this + 8) = 0;
        return _this;
    }

    /// <summary>
    /// Unlock and destroy must both succeed before the holder is zeroed; if either fails the
    /// pointer stays and the failing HRESULT is returned, so a retry is still possible. An empty
    /// holder returns 0 without any call.
    /// </summary>
    internal static int SafeArrayHolderDestroyArray(
        ac* self
    )
    {
        ac* _this = self;
        int num1 = 0;
        tagSAFEARRAY* pTagSAFEARRAY = *(tagSAFEARRAY**)_this;
        if ((nint)pTagSAFEARRAY != 0)
        {
            num1 = SafeArrayUnlock(pTagSAFEARRAY);
            if (num1 >= 0)
            {
                num1 = SafeArrayDestroy(*(tagSAFEARRAY**)_this);
                if (num1 >= 0)
                {
                    *(int*)_this = 0;
                }
            }
        }

        return num1;
    }

    /// <summary>
    /// A holder that already has an array returns a fixed failure code rather than leaking the old
    /// one. Missing bounds or zero dimensions give a different fixed failure code. A new array is
    /// created with element type 17 and locked immediately, and the holder keeps it locked until
    /// Detach or DestroyArray.
    /// </summary>
    internal static int SafeArrayHolderCreate(
        ac* self,
        tagSAFEARRAYBOUND* pBound,
        uint uDims
    )
    {
        ac* _this = self;
        if (*(int*)_this != 0)
        {
            return -2147467259;
        }

        if (pBound != null && uDims != 0)
        {
            tagSAFEARRAY* pTagSAFEARRAY = SafeArrayCreate(17, uDims, pBound);
            *(tagSAFEARRAY**)_this = pTagSAFEARRAY;
            int num;
            if ((nint)pTagSAFEARRAY == 0)
            {
                // SafeArrayCreate returned null; the null is still stored in the holder, so a
                // later Create on it is allowed.
                num = -2147024882;
            }
            else
            {
                num = SafeArrayLock(pTagSAFEARRAY);
            }

            return num;
        }
        else
        {
            return -2147024809;
        }
    }

    /// <summary>
    /// Refused unless xs accepts the holder. The array must be unlocked to be redimensioned and is
    /// relocked even when SafeArrayRedim fails, so the holder's locked invariant survives. A redim
    /// failure wins over a lock failure in the returned code.
    /// </summary>
    internal static int SafeArrayHolderResize(
        ac* self,
        tagSAFEARRAYBOUND* pBound
    )
    {
        ac* _this = self;
        if (!xs(_this))
        {
            return -2147467259;
        }

        int num = SafeArrayUnlock(*(tagSAFEARRAY**)_this);
        if (num >= 0)
        {
            num = SafeArrayRedim(*(tagSAFEARRAY**)_this, pBound);
            int num1 = SafeArrayLock(*(tagSAFEARRAY**)_this);
            int num2;
            if (num < 0)
            {
                num2 = num;
            }
            else
            {
                num2 = num1;
            }

            num = num2;
        }

        return num;
    }

    internal static std.ad* ByteVectorGetAllocator(
        std.ab* return_value
    )
    {
        return (std.ad*)return_value;
    }

    internal static void ByteVectorOrphanRange(
        std.ab* self,
        byte* _First,
        byte* _Last
    )
    {
    }

    internal static void ObjectRootDestroy(
        ag* outer_this
    )
    {
    }

    /// <summary>
    /// Leaves the section only when the held flag at offset 4 is set and clears it, so an extra
    /// Unlock after the first is a no-op.
    /// </summary>
    internal static void CriticalSectionLockUnlock(
        ah* self
    )
    {
        ah* _this = self;
        if (*(bool*)((nint)_this + 4))
        {
            LeaveCriticalSection(*(_RTL_CRITICAL_SECTION**)_this);
            *(bool*)((nint)_this + 4) = false;
        }
    }

    /// <summary>
    /// Word 0 points at the critical section; the flag at offset 4 records ownership for
    /// CriticalSectionLockUnlock. Always returns 0.
    /// </summary>
    internal static int CriticalSectionLockLock(
        ah* self
    )
    {
        ah* _this = self;
        EnterCriticalSection(*(_RTL_CRITICAL_SECTION**)_this);
        *(bool*)((nint)_this + 4) = true;
        return 0;
    }

    /// <summary>
    /// Starts from the empty three-zero state so that xy fills a fresh vector from the range.
    /// </summary>
    internal static std.ab* ByteVectorFromRange(
        std.ab* return_value,
        byte* _First,
        byte* _Last,
        std.ad* _Al
    )
    {
        std.ab* _this = return_value;
        *(int*)_this = 0;
        *(int*)((nint)_this + 4) = 0;
        *(int*)((nint)_this + 8) = 0;
        std.forward_iterator_tag tag = default(std.forward_iterator_tag);
        xy(_this, _First, _Last, tag);
        return _this;
    }

    /// <summary>
    /// Passes the held pointer to xk only when it is non-null; the field itself is not cleared.
    /// </summary>
    internal static void PointerHolderDestroy(
        std.ai* self
    )
    {
        std.ai* _this = self;
        void* pv = *(void**)_this;
        if ((nint)pv != 0)
        {
            xk(pv);
        }
    }

    /// <summary>
    /// Capacities above 2147483647 call yb before the buy step, keeping sizes inside the signed
    /// 32-bit range that the pointer arithmetic in ByteVectorBuy uses.
    /// </summary>
    internal static void ByteVectorAllocate(
        std.ab* self,
        uint _Newcapacity
    )
    {
        std.ab* _this = self;
        if (_Newcapacity > 2147483647)
        {
            yb();
        }

        ByteVectorBuy(_this, _Newcapacity);
    }

    internal static void ByteVectorBuy(
        std.ab* self,
        uint _Newcapacity
    )
    {
        void* pv;
        std.ab* _this = self;
        byte** pBytes = (byte**)((nint)_this + 4);
        byte** ppByte = (byte**)((nint)_this + 8);
        if (_Newcapacity >= 4096)
        {
            pv = AllocateAligned(_Newcapacity);
        }
        else if (_Newcapacity != 0)
        {
            pv = @new(_Newcapacity);
        }
        else
        {
            pv = null;
        }

        *(void**)_this = pv;
        *(void**)pBytes = pv;
        *(int*)ppByte = (int)((nint)pv + (nint)(int)_Newcapacity);
    }

    /// <summary>
    /// Over-allocates by 35 bytes, rounds the address up to a multiple of 32 and stores the raw
    /// block pointer in the 4 bytes just before the aligned address, so that a matching free can
    /// find it. For a block at 1000: 1035 masked to a multiple of 32 gives 1024, and 1000 is
    /// written at 1020. The first check catches a request so large that adding 35 wraps around.
    /// </summary>
    internal static void* AllocateAligned(
        uint _Bytes
    )
    {
        uint num1 = _Bytes + 35;
        if (num1 <= _Bytes)
        {
            wx();
        }

        void* block = @new(num1);
        if (block != null)
        {
            void* aligned = (void*)((uint)block + 35 & 4294967264);
            *(int*)((nint)aligned - 4) = (int)block;
            return aligned;
        }

        _invalid_parameter_noinfo_noreturn();
        return null;
    }

    /// <summary>
    /// Copies the range and returns the destination end. For first 100, last 108 and dest 200 it
    /// returns 208. The allocator argument is not used.
    /// </summary>
    internal static byte* ByteUninitializedCopy(
        byte* _First,
        byte* _Last,
        byte* _Dest,
        std.ad* _Al
    )
    {
        ByteCopyMemmove(_First, _Last, _Dest);
        return (byte*)((nint)_Last - (nint)_First + (nint)_Dest);
    }

    /// <summary>
    /// Byte count is last minus first, so an empty range copies nothing and returns dest unchanged.
    /// </summary>
    internal static byte* ByteCopyMemmove(
        byte* _First,
        byte* _Last,
        byte* _Dest
    )
    {
        uint num = (uint)(int)((nint)_Last - (nint)_First);
        memmove((void*)_Dest, (void*)_First, num);
        return (byte*)((int)num + (nint)_Dest);
    }

    /// <summary>
    /// Word 0 holds the device-management holder and word 4 the network-management holder; both
    /// start as 0, meaning not created.
    /// </summary>
    internal static CConnectionObjectManaged* ConnectionObjectManagedInit(
        CConnectionObjectManaged* return_value
    )
    {
        CConnectionObjectManaged* _this = return_value;
        *(int*)_this = 0;
        *(int*)((nint)_this + 4) = 0;
        return _this;
    }

    /// <summary>
    /// Each non-zero slot has its GCHandle freed first and then its 4-byte holder deleted, so the
    /// managed object can be collected. The slots are not zeroed afterwards, so this must run only
    /// once per object.
    /// </summary>
    internal static void ConnectionObjectManagedDestroy(
        CConnectionObjectManaged* outer_this
    )
    {
        CConnectionObjectManaged* _this = outer_this;
        uint num1 = (uint)(*(int*)_this);
        if (num1 != 0)
        {
            co* handle1 = (co*)num1;
            FreeDeviceManagementHandle(handle1);
            delete((void*)handle1, 4);
        }

        uint num = (uint)(*(int*)((nint)_this + 4));
        if (num != 0)
        {
            cp* handle = (cp*)num;
            FreeNetworkManagementHandle(handle);
            delete((void*)handle, 4);
        }
    }

    /// <summary>
    /// Creates and connects a DeviceManagement for the given individual address and access key,
    /// then pins a reference to it in a new 4-byte holder stored in word 0. The flag and finally
    /// delete the holder memory if InitDeviceManagementHandle throws before the handle exists.
    /// Exceptions come back as HRESULTs, preferring an InvalidOperationException's inner exception.
    /// </summary>
    internal static int ConnectionObjectManagedConnectDevice(
        CConnectionObjectManaged* self,
        ushort individualAddress,
        uint accessKey,
        [MarshalAs(UnmanagedType.U1)] bool connectionless
    )
    {
        CConnectionObjectManaged* _this = self;
        try
        {
            DeviceManagement deviceManagement = FalconManaged.m_sdkRoot.CreateDeviceManagement(individualAddress, accessKey, connectionless);
            deviceManagement.Connect();
            co* memory = (co*)@new(4);
            co* handle;
            bool flag = false;
            try
            {
                if (memory != null)
                {
                    handle = InitDeviceManagementHandle(memory, deviceManagement);
                }
                else
                {
                    handle = null;
                }

                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    // Runs only when InitDeviceManagementHandle threw; the exception then
                    // continues to the catch blocks below.
                    delete((void*)memory, 4);
                }
            }

            *(co**)_this = handle;
            return 0;
        }
        catch (InvalidOperationException invalidOperationException)
        {
            if (invalidOperationException.InnerException != null)
            {
                return Marshal.GetHRForException(invalidOperationException.InnerException);
            }

            int hRForException = Marshal.GetHRForException(invalidOperationException);
            // Two specific HRESULTs are reported as a third one, so the caller sees a single code
            // for both of those connect failures.
            if (hRForException == -1073468666 || hRForException == -1073468661)
            {
                hRForException = -1073468917;
            }

            return hRForException;
        }
        catch (Exception exception)
        {
            int num4 = Marshal.GetHRForException(exception);
            if (num4 == -1073468666 || num4 == -1073468661)
            {
                num4 = -1073468917;
            }

            return num4;
        }
    }

    /// <summary>
    /// Uses the current device's Line when FalconManaged.m_device is set and a null line otherwise,
    /// then stores a GCHandle holder for the NetworkManagement in word 4. Unlike ConnectDevice, no
    /// HRESULT remapping is done here.
    /// </summary>
    internal static int ConnectionObjectManagedCreateNetworkManagement(
        CConnectionObjectManaged* self
    )
    {
        CConnectionObjectManaged* _this = self;
        try
        {
            Line line = null;
            if ((object)FalconManaged.m_device != null)
            {
                line = FalconManaged.m_device.Line;
            }

            NetworkManagement networkManagement = FalconManaged.m_sdkRoot.CreateNetworkManagement(line);
            cp* memory = (cp*)@new(4);
            cp* handle;
            bool flag = false;
            try
            {
                if (memory != null)
                {
                    handle = InitNetworkManagementHandle(memory, networkManagement);
                }
                else
                {
                    handle = null;
                }

                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    delete((void*)memory, 4);
                }
            }

            *(cp**)((nint)_this + 4) = handle;
            return 0;
        }
        catch (InvalidOperationException invalidOperationException)
        {
            if (invalidOperationException.InnerException != null)
            {
                return Marshal.GetHRForException(invalidOperationException.InnerException);
            }

            return Marshal.GetHRForException(invalidOperationException);
        }
        catch (Exception exception)
        {
            return Marshal.GetHRForException(exception);
        }
    }

    /// <summary>
    /// Returns the byte size for a numeric data type code. Codes 0 through 36 and 48 through 54 are
    /// covered; 16 and any unlisted code return 0, which callers can treat as unknown or variable
    /// size. For example, code 24 gives 8.
    /// </summary>
    internal static ushort ConnectionObjectManagedGetDataTypeSize(
        CConnectionObjectManaged* self,
        byte dataType
    )
    {
        switch (dataType)
        {
        case 0:
            {
                return 1;
            }
        case 1:
        case 2:
        case 17:
        case 50:
        case 51:
        case 53:
        case 54:
            {
                return 1;
            }
        case 3:
        case 4:
        case 5:
        case 18:
        case 48:
        case 52:
            {
                return 2;
            }
        case 6:
        case 7:
        case 13:
        case 19:
            {
                return 3;
            }
        case 8:
        case 9:
        case 10:
        case 20:
            {
                return 4;
            }
        case 11:
        case 15:
        case 24:
            {
                return 8;
            }
        case 12:
        case 26:
            {
                return 10;
            }
        case 14:
        case 21:
            {
                return 5;
            }
        case 16:
            {
                break;
            }
        case 22:
        case 49:
            {
                return 6;
            }
        case 23:
            {
                return 7;
            }
        case 25:
            {
                return 9;
            }
        case 27:
            {
                return 11;
            }
        case 28:
            {
                return 12;
            }
        case 29:
            {
                return 13;
            }
        case 30:
            {
                return 14;
            }
        case 31:
            {
                return 15;
            }
        case 32:
            {
                return 16;
            }
        case 33:
            {
                return 17;
            }
        case 34:
            {
                return 18;
            }
        case 35:
            {
                return 19;
            }
        case 36:
            {
                return 20;
            }
        default:
            {
                break;
            }
        }

        return 0;
    }

    /// <summary>
    /// Needs the network-management holder in word 4, so CreateNetworkManagement must have
    /// succeeded first. The serial number vector goes through yi before the lookup, and only the
    /// lookup's Value is written to result. Failures return HRESULTs the same way as the connect
    /// helpers.
    /// </summary>
    internal static int ConnectionObjectManagedReadAddressBySerial(
        CConnectionObjectManaged* self,
        std.ab* serialNumber,
        ushort* result
    )
    {
        try
        {
            ushort value = GetNetworkManagement(*(cp**)((nint)self + 4)).IndividualAddressReadBySerialNumber(yi(serialNumber)).Value;
            *result = value;
            return 0;
        }
        catch (InvalidOperationException invalidOperationException)
        {
            if (invalidOperationException.InnerException != null)
            {
                return Marshal.GetHRForException(invalidOperationException.InnerException);
            }

            return Marshal.GetHRForException(invalidOperationException);
        }
        catch (Exception exception)
        {
            return Marshal.GetHRForException(exception);
        }
    }

    /// <summary>
    /// The holder's first 4 bytes are a GCHandle value; converting it back yields the same
    /// NetworkManagement object that InitNetworkManagementHandle stored.
    /// </summary>
    [SecuritySafeCritical]
    internal static NetworkManagement GetNetworkManagement(
        cp* Utils
    )
    {
        IntPtr handle = new IntPtr(*(int*)Utils);
        GCHandle gCHandle = (GCHandle)handle;
        return (NetworkManagement)gCHandle.Target;
    }

    /// <summary>
    /// Frees the GCHandle and zeroes the slot, so the managed object is no longer kept alive by
    /// this holder.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void FreeNetworkManagementHandle(
        cp* Utils
    )
    {
        IntPtr handle = new IntPtr(*(int*)Utils);
        GCHandle gCHandle = (GCHandle)handle;
        gCHandle.Free();
        *(int*)Utils = 0;
    }

    /// <summary>
    /// GCHandle.Alloc with the default handle type keeps the wrapper reachable until
    /// FreeNetworkManagementHandle runs; the handle value is stored into the 4-byte holder.
    /// </summary>
    internal static cp* InitNetworkManagementHandle(
        cp* return_value,
        NetworkManagement wrapper
    )
    {
        IntPtr managed = (IntPtr)GCHandle.Alloc(wrapper);
        *(void**)return_value = managed.ToPointer();
        return return_value;
    }

    /// <summary>
    /// Device-management counterpart of GetNetworkManagement, reading the GCHandle from the first 4
    /// bytes.
    /// </summary>
    [SecuritySafeCritical]
    internal static DeviceManagement GetDeviceManagement(
        co* Utils
    )
    {
        IntPtr handle = new IntPtr(*(int*)Utils);
        GCHandle gCHandle = (GCHandle)handle;
        return (DeviceManagement)gCHandle.Target;
    }

    /// <summary>
    /// Frees the device-management GCHandle and zeroes the slot, mirroring
    /// FreeNetworkManagementHandle.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void FreeDeviceManagementHandle(
        co* Utils
    )
    {
        IntPtr handle = new IntPtr(*(int*)Utils);
        GCHandle gCHandle = (GCHandle)handle;
        gCHandle.Free();
        *(int*)Utils = 0;
    }

    /// <summary>
    /// Same pattern as InitNetworkManagementHandle, for a DeviceManagement object.
    /// </summary>
    internal static co* InitDeviceManagementHandle(
        co* return_value,
        DeviceManagement wrapper
    )
    {
        IntPtr managed = (IntPtr)GCHandle.Alloc(wrapper);
        *(void**)return_value = managed.ToPointer();
        return return_value;
    }

    /// <summary>
    /// Does nothing when the capacity already covers the request, so repeated reserves with the
    /// same value do not reallocate. Oversized requests call yb before zg.
    /// </summary>
    internal static void ByteVectorReserve(
        std.ab* self,
        uint _Newcapacity
    )
    {
        std.ab* _this = self;
        if (_Newcapacity > (uint)(*(int*)((nint)_this + 8) - *(int*)_this))
        {
            if (_Newcapacity > 2147483647)
            {
                yb();
            }

            zg(_this, _Newcapacity);
        }
    }

    /// <summary>
    /// Assigning a vector to itself is skipped, because xk would otherwise release the buffer being
    /// taken. The source is left as three zeros, the empty state, so destroying it later releases
    /// nothing.
    /// </summary>
    internal static std.ab* ByteVectorMoveAssign(
        std.ab* self,
        std.ab* _Right
    )
    {
        std.ab* _this = self;
        if ((nint)_this != (nint)_Right)
        {
            xk(_this);
            *(int*)_this = *(int*)_Right;
            *(int*)((nint)_this + 4) = *(int*)((nint)_Right + 4);
            *(int*)((nint)_this + 8) = *(int*)((nint)_Right + 8);
            *(int*)_Right = 0;
            *(int*)((nint)_Right + 4) = 0;
            *(int*)((nint)_Right + 8) = 0;
        }

        return _this;
    }

    /// <summary>
    /// Releases the character buffer in word 0 with array delete; the word is not cleared.
    /// </summary>
    internal static void CharBufferDestroy(
        msclr.interop.details.cq* self
    )
    {
        msclr.interop.details.cq* _this = self;
        DeleteArray(*(void**)_this);
    }

    /// <summary>
    /// Only the base part, the first 4 bytes, is initialized here.
    /// </summary>
    internal static ag* ObjectRootInit(
        ag* return_value
    )
    {
        ag* _this = return_value;
        ObjectRootBaseInit((CComObjectRootBase*)_this);
        return _this;
    }

    /// <summary>
    /// Same as ByteUninitializedCopy; for a byte range a move is a plain copy.
    /// </summary>
    internal static byte* ByteUninitializedMove(
        byte* _First,
        byte* _Last,
        byte* _Dest,
        std.ad* _Al
    )
    {
        ByteCopyMemmove(_First, _Last, _Dest);
        return (byte*)((nint)_Last - (nint)_First + (nint)_Dest);
    }

    /// <summary>
    /// New capacity is the current capacity plus half of it, but at least newSize, and never more
    /// than 2147483647. Capacity 10 with newSize 12 gives 15; with newSize 20 it gives 20. The
    /// first check returns the cap before the addition could overflow it.
    /// </summary>
    internal static uint ByteVectorCalculateGrowth(
        std.ab* self,
        uint _Newsize
    )
    {
        std.ab* _this = self;
        uint num = (uint)(*(int*)((nint)_this + 8) - *(int*)_this);
        uint num1 = num >> 1;
        if (num > 2147483647 - num1)
        {
            return 2147483647;
        }

        uint num3 = num1 + num;
        uint num4;
        if (num3 >= _Newsize)
        {
            num4 = num3;
        }
        else
        {
            num4 = _Newsize;
        }

        return num4;
    }

    /// <summary>
    /// Returns the byte count for a property type. PDT_CONTROL is 1 byte when reading and 10 when
    /// writing. PDT_VARIABLE_LENGTH, PDT_UTF8 and any unknown type fall through to 10, as do the
    /// 10-byte block types.
    /// </summary>
    internal static int GetPropertyDataSize(
        EibPropertyDataType type,
        [MarshalAs(UnmanagedType.U1)] bool bRead
    )
    {
        switch (type)
        {
        case EibPropertyDataType.PDT_CONTROL:
            {
                int num;
                if (!bRead)
                {
                    num = 10;
                }
                else
                {
                    num = 1;
                }

                return num;
            }
        case EibPropertyDataType.PDT_CHAR:
        case EibPropertyDataType.PDT_UNSIGNED_CHAR:
        case EibPropertyDataType.PDT_GENERIC_01:
        case EibPropertyDataType.PDT_BINARY_INFORMATION:
        case EibPropertyDataType.PDT_BITSET8:
        case EibPropertyDataType.PDT_ENUM8:
        case EibPropertyDataType.PDT_SCALING:
            {
                return 1;
            }
        case EibPropertyDataType.PDT_INT:
        case EibPropertyDataType.PDT_UNSIGNED_INT:
        case EibPropertyDataType.PDT_CYTEZA_FLOAT:
        case EibPropertyDataType.PDT_GENERIC_02:
        case EibPropertyDataType.PDT_VERSION:
        case EibPropertyDataType.PDT_BITSET16:
            {
                return 2;
            }
        case EibPropertyDataType.PDT_DATE:
        case EibPropertyDataType.PDT_TIME:
        case EibPropertyDataType.PDT_POLL_GROUP_SETTING:
        case EibPropertyDataType.PDT_GENERIC_03:
            {
                return 3;
            }
        case EibPropertyDataType.PDT_LONG:
        case EibPropertyDataType.PDT_UNSIGNED_LONG:
        case EibPropertyDataType.PDT_FLOAT:
        case EibPropertyDataType.PDT_GENERIC_04:
            {
                return 4;
            }
        case EibPropertyDataType.PDT_DOUBLE:
        case EibPropertyDataType.PDT_DATE_TIME:
        case EibPropertyDataType.PDT_GENERIC_08:
            {
                return 8;
            }
        case EibPropertyDataType.PDT_CHAR_BLOCK:
        case EibPropertyDataType.PDT_GENERIC_10:
            {
                return 10;
            }
        case EibPropertyDataType.PDT_SHORT_CHAR_BLOCK:
        case EibPropertyDataType.PDT_GENERIC_05:
            {
                return 5;
            }
        case EibPropertyDataType.PDT_VARIABLE_LENGTH:
            {
                break;
            }
        case EibPropertyDataType.PDT_GENERIC_06:
        case EibPropertyDataType.PDT_ALARM_INFO:
            {
                return 6;
            }
        case EibPropertyDataType.PDT_GENERIC_07:
            {
                return 7;
            }
        case EibPropertyDataType.PDT_GENERIC_09:
            {
                return 9;
            }
        case EibPropertyDataType.PDT_GENERIC_11:
            {
                return 11;
            }
        case EibPropertyDataType.PDT_GENERIC_12:
            {
                return 12;
            }
        case EibPropertyDataType.PDT_GENERIC_13:
            {
                return 13;
            }
        case EibPropertyDataType.PDT_GENERIC_14:
            {
                return 14;
            }
        case EibPropertyDataType.PDT_GENERIC_15:
            {
                return 15;
            }
        case EibPropertyDataType.PDT_GENERIC_16:
            {
                return 16;
            }
        case EibPropertyDataType.PDT_GENERIC_17:
            {
                return 17;
            }
        case EibPropertyDataType.PDT_GENERIC_18:
            {
                return 18;
            }
        case EibPropertyDataType.PDT_GENERIC_19:
            {
                return 19;
            }
        case EibPropertyDataType.PDT_GENERIC_20:
            {
                return 20;
            }
        case EibPropertyDataType.PDT_UTF8:
            {
                break;
            }
        default:
            {
                break;
            }
        }

        return 10;
    }

    /// <summary>
    /// Decodes property bytes, which are big-endian, into the destination buffer. Integer types are
    /// written as 32-bit ints, so PDT_INT with bytes 0xFF 0xFE gives -2 through the short cast and
    /// PDT_UNSIGNED_INT with 0x01 0x02 gives 258. Generic and block types pass their byte count to
    /// ConvertByteArrayToVariant. Types whose cases only break leave the destination untouched.
    /// </summary>
    internal static void ConvertPropertyData(
        EibPropertyDataType type,
        byte* pArrayData,
        byte* pPropertyData
    )
    {
        switch (type)
        {
        case EibPropertyDataType.PDT_CONTROL:
        case EibPropertyDataType.PDT_GENERIC_01:
            {
                ConvertByteArrayToVariant(1, pPropertyData, (tagVARIANT*)pArrayData);
                break;
            }
        // The cast to sbyte sign-extends, so a byte of 0x80 becomes -128.
        case EibPropertyDataType.PDT_CHAR:
            {
                *(int*)pArrayData = (sbyte)(*pPropertyData);
                break;
            }
        case EibPropertyDataType.PDT_UNSIGNED_CHAR:
            {
                *(int*)pArrayData = *pPropertyData;
                break;
            }
        case EibPropertyDataType.PDT_INT:
            {
                *(int*)pArrayData = (short)(*pPropertyData << 8 | *(byte*)((nint)pPropertyData + 1));
                break;
            }
        case EibPropertyDataType.PDT_UNSIGNED_INT:
            {
                *(int*)pArrayData = *pPropertyData << 8 | *(byte*)((nint)pPropertyData + 1);
                break;
            }
        case EibPropertyDataType.PDT_CYTEZA_FLOAT:
            {
                break;
            }
        case EibPropertyDataType.PDT_DATE:
            {
                break;
            }
        case EibPropertyDataType.PDT_TIME:
            {
                break;
            }
        case EibPropertyDataType.PDT_LONG:
            {
                *(int*)pArrayData = ((*pPropertyData << 8 | *(byte*)((nint)pPropertyData + 1)) << 8 | *(byte*)((nint)pPropertyData + 2)) << 8 | *(byte*)((nint)pPropertyData + 3);
                break;
            }
        case EibPropertyDataType.PDT_UNSIGNED_LONG:
            {
                *(int*)pArrayData = ((*pPropertyData << 8 | *(byte*)((nint)pPropertyData + 1)) << 8 | *(byte*)((nint)pPropertyData + 2)) << 8 | *(byte*)((nint)pPropertyData + 3);
                break;
            }
        case EibPropertyDataType.PDT_FLOAT:
            {
                *(double*)pArrayData = (float)(((*pPropertyData << 8 | *(byte*)((nint)pPropertyData + 1)) << 8 | *(byte*)((nint)pPropertyData + 2)) << 8 | *(byte*)((nint)pPropertyData + 3));
                break;
            }
        case EibPropertyDataType.PDT_DOUBLE:
            {
                memcpy((void*)pArrayData, (void*)pPropertyData, 8);
                break;
            }
        case EibPropertyDataType.PDT_CHAR_BLOCK:
        case EibPropertyDataType.PDT_GENERIC_10:
            {
                ConvertByteArrayToVariant(10, pPropertyData, (tagVARIANT*)pArrayData);
                break;
            }
        case EibPropertyDataType.PDT_POLL_GROUP_SETTING:
            {
                break;
            }
        case EibPropertyDataType.PDT_SHORT_CHAR_BLOCK:
            {
                break;
            }
        case EibPropertyDataType.PDT_DATE_TIME:
            {
                break;
            }
        case EibPropertyDataType.PDT_VARIABLE_LENGTH:
            {
                break;
            }
        case EibPropertyDataType.PDT_GENERIC_02:
            {
                ConvertByteArrayToVariant(2, pPropertyData, (tagVARIANT*)pArrayData);
                break;
            }
        case EibPropertyDataType.PDT_GENERIC_03:
            {
                ConvertByteArrayToVariant(3, pPropertyData, (tagVARIANT*)pArrayData);
                break;
            }
        case EibPropertyDataType.PDT_GENERIC_04:
            {
                ConvertByteArrayToVariant(4, pPropertyData, (tagVARIANT*)pArrayData);
                break;
            }
        case EibPropertyDataType.PDT_GENERIC_05:
            {
                ConvertByteArrayToVariant(5, pPropertyData, (tagVARIANT*)pArrayData);
                break;
            }
        case EibPropertyDataType.PDT_GENERIC_06:
            {
                ConvertByteArrayToVariant(6, pPropertyData, (tagVARIANT*)pArrayData);
                break;
            }
        case EibPropertyDataType.PDT_GENERIC_07:
            {
                ConvertByteArrayToVariant(7, pPropertyData, (tagVARIANT*)pArrayData);
                break;
            }
        case EibPropertyDataType.PDT_GENERIC_08:
            {
                ConvertByteArrayToVariant(8, pPropertyData, (tagVARIANT*)pArrayData);
                break;
            }
        case EibPropertyDataType.PDT_GENERIC_09:
            {
                ConvertByteArrayToVariant(9, pPropertyData, (tagVARIANT*)pArrayData);
                break;
            }
        case EibPropertyDataType.PDT_GENERIC_11:
            {
                ConvertByteArrayToVariant(11, pPropertyData, (tagVARIANT*)pArrayData);
                break;
            }
        case EibPropertyDataType.PDT_GENERIC_12:
            {
                ConvertByteArrayToVariant(12, pPropertyData, (tagVARIANT*)pArrayData);
                break;
            }
        case EibPropertyDataType.PDT_GENERIC_13:
            {
                ConvertByteArrayToVariant(13, pPropertyData, (tagVARIANT*)pArrayData);
                break;
            }
        case EibPropertyDataType.PDT_GENERIC_14:
            {
                ConvertByteArrayToVariant(14, pPropertyData, (tagVARIANT*)pArrayData);
                break;
            }
        case EibPropertyDataType.PDT_GENERIC_15:
            {
                ConvertByteArrayToVariant(15, pPropertyData, (tagVARIANT*)pArrayData);
                break;
            }
        case EibPropertyDataType.PDT_GENERIC_16:
            {
                ConvertByteArrayToVariant(16, pPropertyData, (tagVARIANT*)pArrayData);
                break;
            }
        case EibPropertyDataType.PDT_GENERIC_17:
            {
                ConvertByteArrayToVariant(17, pPropertyData, (tagVARIANT*)pArrayData);
                break;
            }
        case EibPropertyDataType.PDT_GENERIC_18:
            {
                ConvertByteArrayToVariant(18, pPropertyData, (tagVARIANT*)pArrayData);
                break;
            }
        case EibPropertyDataType.PDT_GENERIC_19:
            {
                ConvertByteArrayToVariant(19, pPropertyData, (tagVARIANT*)pArrayData);
                break;
            }
        case EibPropertyDataType.PDT_GENERIC_20:
            {
                ConvertByteArrayToVariant(20, pPropertyData, (tagVARIANT*)pArrayData);
                break;
            }
        default:
            {
                break;
            }
        }
    }

    /// <summary>
    /// Const-range counterpart of ByteVectorFromRange; starts empty and fills through zp.
    /// </summary>
    internal static std.ab* ByteVectorFromConstRange(
        std.ab* return_value,
        byte* _First,
        byte* _Last,
        std.ad* _Al
    )
    {
        std.ab* _this = return_value;
        *(int*)_this = 0;
        *(int*)((nint)_this + 4) = 0;
        *(int*)((nint)_this + 8) = 0;
        std.forward_iterator_tag tag = default(std.forward_iterator_tag);
        zp(_this, _First, _Last, tag);
        return _this;
    }

    /// <summary>
    /// Const-source copy; same result as ByteUninitializedCopy, with the destination end returned.
    /// </summary>
    internal static byte* ConstByteUninitializedCopy(
        byte* _First,
        byte* _Last,
        byte* _Dest,
        std.ad* _Al
    )
    {
        ConstByteCopyMemmove(_First, _Last, _Dest);
        return (byte*)((nint)_Last - (nint)_First + (nint)_Dest);
    }

    internal static byte* ConstByteCopyMemmove(
        byte* _First,
        byte* _Last,
        byte* _Dest
    )
    {
        uint num = (uint)(int)((nint)_Last - (nint)_First);
        memmove((void*)_Dest, (void*)_First, num);
        return (byte*)((int)num + (nint)_Dest);
    }

    /// <summary>
    /// Registration hook that ignores its argument and reports success without touching any
    /// registry.
    /// </summary>
    internal static int ConnectionObjectUpdateRegistry(
        int A_0
    )
    {
        return 0;
    }

    /// <summary>
    /// The object's member at offset 4 is handed to xf.
    /// </summary>
    internal static void FalconObjectReleaseMembers(
        CFalconObject* outer_this
    )
    {
        xf((aa*)((nint)outer_this + 4));
    }

    /// <summary>
    /// Creation goes to one of two helpers depending on whether an outer pointer pv was supplied;
    /// the HRESULT and the interface pointer written to ppv come from that helper.
    /// </summary>
    internal static int FalconObjectCreateInstance(
        void* pv,
        _GUID* riid,
        void** ppv
    )
    {
        int num;
        if (pv == null)
        {
            num = zy(null, riid, ppv);
        }
        else
        {
            num = zx(pv, riid, ppv);
        }

        return num;
    }

    internal static char* FalconObjectGetObjectDescription()
    {
        return null;
    }

    /// <summary>
    /// Initializes the critical section at offset 20 of the object and marks it initialized at
    /// offset 24 of that section, as SafeDeleteCriticalSectionInit does. The result is 0 or the
    /// failure HRESULT.
    /// </summary>
    internal static int FalconObjectFinalConstruct(
        cv* self
    )
    {
        CComSafeDeleteCriticalSection* pComSafeDeleteCriticalSection = (CComSafeDeleteCriticalSection*)((nint)self + 20);
        int num1 = ComCriticalSectionInit((CComCriticalSection*)pComSafeDeleteCriticalSection);
        if (num1 >= 0)
        {
            *(bool*)((nint)pComSafeDeleteCriticalSection + 24) = true;
        }

        int num;
        if (num1 < 0)
        {
            num = num1;
        }
        else
        {
            num = 0;
        }

        return num;
    }

    internal static void FalconObjectManagedDestroy(
        CFalconObjectManaged* outer_this
    )
    {
    }

    /// <summary>
    /// Builds a new NetworkManagement on every call, using the current device's line if there is
    /// one, and reads its local gateway configuration. The mask version is written only when
    /// present, so the caller's value stays as it was otherwise; the individual address is always
    /// written on success.
    /// </summary>
    internal static int FalconObjectManagedGetLocalGateway(
        CFalconObjectManaged* outer_this,
        ushort* wMaskVersion,
        ushort* individualAddress
    )
    {
        try
        {
            Line line = null;
            if ((object)FalconManaged.m_device != null)
            {
                line = FalconManaged.m_device.Line;
            }

            NetworkManagement networkManagement = FalconManaged.m_sdkRoot.CreateNetworkManagement(line);
            LocalGatewayConfiguration configuration = networkManagement.LocalGatewayConfiguration;
            if ((object)configuration.MaskVersion != null)
            {
                *wMaskVersion = configuration.MaskVersion.Version;
            }

            *individualAddress = configuration.IndividualAddress;
            return 0;
        }
        catch (Exception exception)
        {
            return Marshal.GetHRForException(exception);
        }
    }

    internal static int FalconObjectUpdateRegistry(
        int A_0
    )
    {
        return 0;
    }

    /// <summary>
    /// Passes the new connection to aay along with the object's member at offset 36 and always
    /// returns 0, whatever aay does.
    /// </summary>
    internal static int GroupDataPutConnection(
        CGroupData* self,
        IConnection* newVal
    )
    {
        aay((dc*)((nint)self + 36), newVal);
        return 0;
    }

    /// <summary>
    /// Same outer-pointer split as FalconObjectCreateInstance, with GroupData's own helpers.
    /// </summary>
    internal static int GroupDataCreateInstance(
        void* pv,
        _GUID* riid,
        void** ppv
    )
    {
        int num;
        if (pv == null)
        {
            num = abf(null, riid, ppv);
        }
        else
        {
            num = abe(pv, riid, ppv);
        }

        return num;
    }

    /// <summary>
    /// Reports exactly one type info. A null output pointer returns a fixed failure HRESULT instead
    /// of writing.
    /// </summary>
    internal static int GroupDataGetTypeInfoCount(
        db* self,
        uint* pctinfo
    )
    {
        if (pctinfo == null)
        {
            return -2147467261;
        }

        *(int*)pctinfo = 1;
        return 0;
    }

    internal static char* GroupDataGetObjectDescription()
    {
        return null;
    }

    /// <summary>
    /// Same critical-section set-up at offset 20 as FalconObjectFinalConstruct.
    /// </summary>
    internal static int GroupDataFinalConstruct(
        df* self
    )
    {
        CComSafeDeleteCriticalSection* pComSafeDeleteCriticalSection = (CComSafeDeleteCriticalSection*)((nint)self + 20);
        int num1 = ComCriticalSectionInit((CComCriticalSection*)pComSafeDeleteCriticalSection);
        if (num1 >= 0)
        {
            *(bool*)((nint)pComSafeDeleteCriticalSection + 24) = true;
        }

        int num;
        if (num1 < 0)
        {
            num = num1;
        }
        else
        {
            num = 0;
        }

        return num;
    }

    internal static void GroupDataFinalRelease(
        de* self
    )
    {
        aar((CGroupData*)self);
    }

    internal static int GroupDataUpdateRegistry(
        int A_0
    )
    {
        return 0;
    }

    /// <summary>
    /// Creation entry point that splits on pv like the other CreateInstance methods.
    /// </summary>
    internal static int MemoryAccessCreateInstance(
        void* pv,
        _GUID* riid,
        void** ppv
    )
    {
        int num;
        if (pv == null)
        {
            num = ach(null, riid, ppv);
        }
        else
        {
            num = acg(pv, riid, ppv);
        }

        return num;
    }

    internal static char* MemoryAccessGetObjectDescription()
    {
        return null;
    }

    /// <summary>
    /// Same critical-section set-up at offset 20 as the other FinalConstruct methods.
    /// </summary>
    internal static int MemoryAccessFinalConstruct(
        dr* self
    )
    {
        CComSafeDeleteCriticalSection* pComSafeDeleteCriticalSection = (CComSafeDeleteCriticalSection*)((nint)self + 20);
        int num1 = ComCriticalSectionInit((CComCriticalSection*)pComSafeDeleteCriticalSection);
        if (num1 >= 0)
        {
            *(bool*)((nint)pComSafeDeleteCriticalSection + 24) = true;
        }

        int num;
        if (num1 < 0)
        {
            num = num1;
        }
        else
        {
            num = 0;
        }

        return num;
    }

    internal static void MemoryAccessFinalRelease(
        dq* self
    )
    {
        acb((CMemoryAccess*)self);
    }

    internal static int MemoryAccessUpdateRegistry(
        int A_0
    )
    {
        return 0;
    }

    /// <summary>
    /// Creation entry point that splits on pv like the other CreateInstance methods.
    /// </summary>
    internal static int NetworkManagementCreateInstance(
        void* pv,
        _GUID* riid,
        void** ppv
    )
    {
        int num;
        if (pv == null)
        {
            num = ady(null, riid, ppv);
        }
        else
        {
            num = adx(pv, riid, ppv);
        }

        return num;
    }

    internal static char* NetworkManagementGetObjectDescription()
    {
        return null;
    }

    /// <summary>
    /// Same critical-section set-up at offset 20 as the other FinalConstruct methods.
    /// </summary>
    internal static int NetworkManagementFinalConstruct(
        dy* self
    )
    {
        CComSafeDeleteCriticalSection* pComSafeDeleteCriticalSection = (CComSafeDeleteCriticalSection*)((nint)self + 20);
        int num1 = ComCriticalSectionInit((CComCriticalSection*)pComSafeDeleteCriticalSection);
        if (num1 >= 0)
        {
            *(bool*)((nint)pComSafeDeleteCriticalSection + 24) = true;
        }

        int num;
        if (num1 < 0)
        {
            num = num1;
        }
        else
        {
            num = 0;
        }

        return num;
    }

    internal static void NetworkManagementFinalRelease(
        dx* self
    )
    {
        ads((CNetworkManagement*)self);
    }

    internal static int NetworkManagementUpdateRegistry(
        int A_0
    )
    {
        return 0;
    }

    /// <summary>
    /// The retry limit is a plain int at offset 40 of the object; no range check is made on get or
    /// set.
    /// </summary>
    internal static int PropertyAccessGetMaxRetries(
        CPropertyAccess* self,
        int* MaxRetries
    )
    {
        *MaxRetries = *(int*)((nint)self + 40);
        return 0;
    }

    internal static int PropertyAccessSetMaxRetries(
        CPropertyAccess* self,
        int MaxRetries
    )
    {
        *(int*)((nint)self + 40) = MaxRetries;
        return 0;
    }

    /// <summary>
    /// Creation entry point that splits on pv like the other CreateInstance methods.
    /// </summary>
    internal static int PropertyAccessCreateInstance(
        void* pv,
        _GUID* riid,
        void** ppv
    )
    {
        int num;
        if (pv == null)
        {
            num = afh(null, riid, ppv);
        }
        else
        {
            num = afg(pv, riid, ppv);
        }

        return num;
    }

    internal static char* PropertyAccessGetObjectDescription()
    {
        return null;
    }

    /// <summary>
    /// Same critical-section set-up at offset 20 as the other FinalConstruct methods.
    /// </summary>
    internal static int PropertyAccessFinalConstruct(
        ek* self
    )
    {
        CComSafeDeleteCriticalSection* pComSafeDeleteCriticalSection = (CComSafeDeleteCriticalSection*)((nint)self + 20);
        int num1 = ComCriticalSectionInit((CComCriticalSection*)pComSafeDeleteCriticalSection);
        if (num1 >= 0)
        {
            *(bool*)((nint)pComSafeDeleteCriticalSection + 24) = true;
        }

        int num;
        if (num1 < 0)
        {
            num = num1;
        }
        else
        {
            num = 0;
        }

        return num;
    }

    internal static void PropertyAccessFinalRelease(
        ej* self
    )
    {
        afb((CPropertyAccess*)self);
    }

    /// <summary>
    /// Keeps both the original load failure and the later failure from cleanup in one exception.
    /// </summary>
    internal static void ThrowNestedModuleLoadException(
        Exception innerException,
        Exception nestedException
    )
    {
        throw new b.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load." + "\n", innerException, nestedException);
    }

    internal static void ThrowModuleLoadException(
        string errorMessage
    )
    {
        throw new b.ModuleLoadException(errorMessage);
    }

    internal static void ThrowModuleLoadException(
        string errorMessage,
        Exception innerException
    )
    {
        throw new b.ModuleLoadException(errorMessage, innerException);
    }

    /// <summary>
    /// Adds the handler to the module uninitializer, which InitializeUninitializer uses for
    /// DomainUnload.
    /// </summary>
    internal static void RegisterModuleUninitializer(
        EventHandler handler
    )
    {
        b.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }

    /// <summary>
    /// Rebuilds a managed Guid from the native layout: a 32-bit field, two 16-bit fields, then
    /// eight single bytes at offsets 8 to 15.
    /// </summary>
    [SecuritySafeCritical]
    internal static Guid ToManagedGuid(
        _GUID* guid
    )
    {
        Guid guid1 = new Guid((uint)(*(int*)guid), *(ushort*)((nint)guid + 4), *(ushort*)((nint)guid + 6), *(byte*)((nint)guid + 8), *(byte*)((nint)guid + 9), *(byte*)((nint)guid + 10), *(byte*)((nint)guid + 11), *(byte*)((nint)guid + 12), *(byte*)((nint)guid + 13), *(byte*)((nint)guid + 14), *(byte*)((nint)guid + 15));
        return guid1;
    }

    /// <summary>
    /// Returns false while the recorded native entry reason is 0 or 1 and true for any other
    /// reason.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool __scrt_is_safe_for_managed_code()
    {
        uint reason = __scrt_native_dllmain_reason;
        switch (reason)
        {
        case 0:
        case 1:
            {
                return false;
            }
        default:
            {
                return true;
            }
        }
    }

    /// <summary>
    /// Only keeps a boxed int reachable and returns 0; the cookie is not used.
    /// </summary>
    [SecuritySafeCritical]
    internal static int KeepAliveCallback(
        void* cookie
    )
    {
        GC.KeepAlive((object)int.MaxValue);
        return 0;
    }

    /// <summary>
    /// True when agg holds and ui is false, or when agh holds, up is false and native start-up is
    /// still uninitialized. Note the &amp;&amp; binds tighter than ||.
    /// </summary>
    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool NeedsInitialization()
    {
        int num;
        if (agg() && !ui || agh() && !up && __scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized)
        {
            num = 1;
        }
        else
        {
            num = 0;
        }

        return num != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool NeedsUninitialization()
    {
        return ug;
    }

    internal static void ResetInitialized()
    {
        s_initialized = 0;
    }

    internal static void ResetUninitialized()
    {
        s_uninitialized = 0;
    }

    internal static void ResetIsDefaultDomain()
    {
        s_isDefaultDomain = false;
    }

    internal static void ResetPerAppDomainProgress()
    {
        s_perAppDomainProgress = b.Progress.NotStarted;
    }

    internal static void ResetPerProcessProgress()
    {
        s_perProcessProgress = b.Progress.NotStarted;
    }

    internal static void ResetVtablesProgress()
    {
        s_vtablesProgress = b.Progress.NotStarted;
    }

    internal static void ResetNativeProgress()
    {
        s_nativeProgress = b.Progress.NotStarted;
    }

    /// <summary>
    /// Sets the error message before agk runs, so a failure inside it is reported with this text by
    /// Initialize's catch blocks.
    /// </summary>
    [SecuritySafeCritical]
    internal static void InitializeDefaultAppDomain(
        b.LanguageSupport* language
    )
    {
        ep* handle = (ep*)language;
        SetErrorMessage(handle, "The C++ module failed to load while attempting to initialize the default appdomain." + "\n");
        agk();
    }

    /// <summary>
    /// Registers DomainUnload for unload events after updating the error message, for the same
    /// reason as InitializeDefaultAppDomain.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void InitializeUninitializer(
        b.LanguageSupport* language
    )
    {
        ep* handle = (ep*)language;
        SetErrorMessage(handle, "The C++ module failed to load during registration for the unload events." + "\n");
        RegisterModuleUninitializer(new EventHandler(DomainUnload));
    }

    [SecurityCritical]
    internal static void RunAppExitCallbacks()
    {
        _app_exit_callback();
    }

    /// <summary>
    /// Runs the exit callbacks and clears ui. The C runtime teardown and the state reset happen
    /// only while um is set, and um is cleared so they cannot repeat. Always returns 0.
    /// </summary>
    [SecurityCritical]
    internal static int UninitializeNative(
        void* cookie
    )
    {
        _exit_callback();
        ui = false;
        if (um)
        {
            _cexit();
            __scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
            um = false;
        }

        up = false;
        return 0;
    }

    /// <summary>
    /// Acts only after initialization, and the exchange makes sure only the first of any number of
    /// unload events does the work. The counter uj is decremented before the app exit callbacks
    /// run; ahb is called only when that decrement reached zero.
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    [PrePrepareMethod]
    internal static void DomainUnload(
        object A_0,
        EventArgs A_1
    )
    {
        if (s_initialized != 0 && Interlocked.Exchange(ref s_uninitialized, 1) == 0)
        {
            bool flag = Interlocked.Decrement(ref uj) == 0;
            RunAppExitCallbacks();
            if (flag)
            {
                ahb();
            }
        }
    }

    /// <summary>
    /// Undoes the increment that Initialize made. Any failure during the undo is rethrown as a
    /// nested load exception carrying the original failure, so neither is lost.
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void Cleanup(
        b.LanguageSupport* language,
        Exception innerException
    )
    {
        try
        {
            bool flag = Interlocked.Decrement(ref uj) == 0;
            RunAppExitCallbacks();
            if (flag)
            {
                ahb();
            }
        }
        catch (Exception exception)
        {
            ThrowNestedModuleLoadException(innerException, exception);
        }
        catch
        {
            ThrowNestedModuleLoadException(innerException, null);
        }
    }

    /// <summary>
    /// Allocates the GCHandle slot that SetErrorMessage and GetErrorMessage use; it must run before
    /// Initialize touches the message.
    /// </summary>
    [SecurityCritical]
    internal static b.LanguageSupport* LanguageSupportInit(
        b.LanguageSupport* language
    )
    {
        ep* handle = (ep*)language;
        AllocMessageHandle(handle);
        return language;
    }

    /// <summary>
    /// Frees the message GCHandle and zeroes the slot.
    /// </summary>
    [SecurityCritical]
    internal static void LanguageSupportDestroy(
        b.LanguageSupport* language
    )
    {
        ep* handle = (ep*)language;
        FreeMessageHandle(handle);
    }

    /// <summary>
    /// The increment of uj and the flag sit in the finally of a constrained region, so they happen
    /// together and cannot be separated by an asynchronous abort. On failure, Cleanup runs only
    /// when that increment happened, and then a load exception is thrown with whatever message the
    /// last completed step set.
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void Initialize(
        b.LanguageSupport* language
    )
    {
        bool flag = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            ep* handle = (ep*)language;
            SetErrorMessage(handle, "The C++ module failed to load." + "\n");
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref uj);
                flag = true;
            }

            agy(language);
        }
        catch (Exception exception)
        {
            if (flag)
            {
                Cleanup(language, exception);
            }

            ThrowModuleLoadException(GetErrorMessage((ep*)language), exception);
        }
        catch
        {
            if (flag)
            {
                Cleanup(language, null);
            }

            ThrowModuleLoadException(GetErrorMessage((ep*)language), (Exception)null);
        }
    }

    /// <summary>
    /// Returns the string currently held by the message GCHandle, which is null until
    /// SetErrorMessage has run.
    /// </summary>
    [SecuritySafeCritical]
    internal static string GetErrorMessage(
        ep* handle
    )
    {
        IntPtr handle1 = new IntPtr(*(int*)handle);
        GCHandle wrapper = (GCHandle)handle1;
        return (string)wrapper.Target;
    }

    /// <summary>
    /// Replaces the handle's target in place, so the same slot always carries the latest stage
    /// message.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static ep* SetErrorMessage(
        ep* ___return_identifier,
        string value
    )
    {
        IntPtr handle = new IntPtr(*(int*)___return_identifier);
        GCHandle gCHandle = (GCHandle)handle;
        gCHandle.Target = value;
        return ___return_identifier;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void FreeMessageHandle(
        ep* handle
    )
    {
        IntPtr handle1 = new IntPtr(*(int*)handle);
        GCHandle gCHandle = (GCHandle)handle1;
        gCHandle.Free();
        *(int*)handle = 0;
    }

    /// <summary>
    /// Allocates a handle with a null target; later message updates change only the target, not the
    /// handle.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static ep* AllocMessageHandle(
        ep* return_value
    )
    {
        IntPtr managed = (IntPtr)GCHandle.Alloc(null);
        *(void**)return_value = managed.ToPointer();
        return return_value;
    }

    /// <summary>
    /// Filter for native exceptions. Records whose code differs from the fixed value return 0 and
    /// are ignored. A matching record is stored as the current exception, together with the context
    /// at offset 4 of the exception pointers, and then terminate is called.
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    [SecurityPermission(SecurityAction.Assert, UnmanagedCode = true)]
    internal static int TerminateFilter(
        _EXCEPTION_POINTERS* pExPtrs
    )
    {
        EHExceptionRecord* ptr = *(EHExceptionRecord**)pExPtrs;
        if (*(int*)ptr != -529697949)
        {
            return 0;
        }

        *__current_exception() = ptr;
        void* contextRecord = *(void**)((nint)pExPtrs + 4);
        *__current_exception_context() = contextRecord;
        terminate();
        return 0;
    }

    /// <summary>
    /// Returns the GCHandle boxed as a ValueType, or null when no handle value is stored.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static ValueType GetLockHandle()
    {
        if (s_lockHandle != null)
        {
            IntPtr handle = new IntPtr(s_lockHandle);
            return (ValueType)GCHandle.FromIntPtr(handle);
        }

        return null;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void SetLockObject(
        object value
    )
    {
        s_lockHandle = null;
        aho(value);
    }

    /// <summary>
    /// True when ahp returns a lock object; Try* and InitializeLock depend on this check.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsLockInitialized()
    {
        int num;
        if (ahp() == null)
        {
            num = 0;
        }
        else
        {
            num = 1;
        }

        return num != 0;
    }

    /// <summary>
    /// First use creates the lock object and resets the count, so the count reflects users since
    /// creation. These steps take no lock of their own.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void AddLockRef()
    {
        if (!IsLockInitialized())
        {
            SetLockObject(new object());
            s_lockRefCount = 0;
        }

        s_lockRefCount = s_lockRefCount + 1;
    }

    /// <summary>
    /// Release pairs with AddLockRef; at zero users ahq is called.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void RemoveLockRef()
    {
        s_lockRefCount = s_lockRefCount - 1;
        if (s_lockRefCount == 0)
        {
            ahq();
        }
    }

    /// <summary>
    /// Monitor on the object returned by ahp. Callers must have checked IsLockInitialized, as
    /// TryEnterLock does.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void EnterLock()
    {
        Monitor.Enter(ahp());
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void ExitLock()
    {
        Monitor.Exit(ahp());
    }

    /// <summary>
    /// Returns whether the lock was actually entered, so callers can skip work when no lock exists.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryEnterLock()
    {
        bool flag = false;
        if (IsLockInitialized())
        {
            EnterLock();
            flag = true;
        }

        return flag;
    }

    /// <summary>
    /// Exits only when the lock exists and returns whether it did so.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryExitLock()
    {
        bool flag = false;
        if (IsLockInitialized())
        {
            ExitLock();
            flag = true;
        }

        return flag;
    }

    /// <summary>
    /// Adds a reference and reports whether a lock object now exists.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool InitializeLock()
    {
        AddLockRef();
        return IsLockInitialized();
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void ReleaseLock()
    {
        RemoveLockRef();
    }

    /// <summary>
    /// Appends func to an encoded exit list under the lock and returns 0, or -1 when func is null,
    /// no lock exists, or memory runs out. A full list grows by its own size, capped at 512 entries
    /// per step. For capacity 32, 128 bytes become 256 and the capacity becomes 64; for capacity
    /// 1024, the bytes go from 4096 to 6144 and the capacity to 1536.
    /// </summary>
    [SecurityCritical]
    internal static int _atexit_helper(
        delegate*<void> func,
        uint* __pexit_list_size,
        delegate*<void>** __ponexitend_e,
        delegate*<void>** __ponexitbegin_e
    )
    {
        delegate*<void> registered = null;
        if (func == null)
        {
            return -1;
        }

        if (TryEnterLock())
        {
            try
            {
                try
                {
                    delegate*<void>* begin = (delegate*<void>*)DecodePointer(*__ponexitbegin_e);
                    delegate*<void>* end = (delegate*<void>*)DecodePointer(*__ponexitend_e);
                    // Used bytes between the decoded pointers; shifting right by 2 turns it into
                    // an entry count, since each entry is 4 bytes.
                    int usedBytes = (int)((nint)end - (nint)begin);
                    // The list is full when the entry count has reached the capacity; capacity 32
                    // with 32 entries used triggers growth.
                    if (*__pexit_list_size - 1 < (uint)usedBytes >> 2)
                    {
                        try
                        {
                            uint oldBytes = *__pexit_list_size * 4;
                            uint extraBytes;
                            if (oldBytes < 2048)
                            {
                                extraBytes = oldBytes;
                            }
                            else
                            {
                                extraBytes = 2048;
                            }

                            IntPtr block = Marshal.ReAllocHGlobal(new IntPtr((void*)begin), new IntPtr((int)(oldBytes + extraBytes)));
                            // End is rebuilt from the byte offset because the reallocated block
                            // may have moved.
                            end = (delegate*<void>*)((nint)block.ToPointer() + usedBytes);
                            begin = (delegate*<void>*)block.ToPointer();
                            uint count = *__pexit_list_size;
                            uint increment;
                            if (512 < count)
                            {
                                increment = 512;
                            }
                            else
                            {
                                increment = count;
                            }

                            *__pexit_list_size = count + increment;
                        }
                        catch (OutOfMemoryException)
                        {
                            // If the larger growth fails, try again with only 4 more entries (16
                            // bytes). A second out-of-memory failure reaches the outer catch,
                            // which leaves the list and the capacity unchanged.
                            IntPtr block = Marshal.ReAllocHGlobal(new IntPtr((void*)begin), new IntPtr((int)(*__pexit_list_size * 4 + 16)));
                            end = (delegate*<void>*)((nint)block.ToPointer() - (nint)begin + (nint)end);
                            begin = (delegate*<void>*)block.ToPointer();
                            *__pexit_list_size = *__pexit_list_size + 4;
                        }
                    }

                    *end = func;
                    end = (delegate*<void>*)((nint)end + 4);
                    // Set only after the store succeeded; the -1 path below relies on it staying
                    // null otherwise.
                    registered = func;
                    *__ponexitbegin_e = (delegate*<void>*)EncodePointer((void*)begin);
                    *__ponexitend_e = (delegate*<void>*)EncodePointer((void*)end);
                }
                catch (OutOfMemoryException)
                {
                }
            }
            finally
            {
                // Runs even on failure, so the monitor is not left held.
                TryExitLock();
            }

            if (registered != null)
            {
                return 0;
            }
        }

        return -1;
    }

    /// <summary>
    /// Returns 1 only when InitializeLock reports a lock. It allocates 128 bytes, room for 32
    /// four-byte entries, with begin equal to end, meaning an empty list.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static int _initatexit_m()
    {
        int num = 0;
        if (InitializeLock())
        {
            IntPtr intPtr = Marshal.AllocHGlobal(128);
            uz = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
            vd = uz;
            va = 32;
            num = 1;
        }

        return num;
    }

    /// <summary>
    /// Sets up the app-domain exit list empty: 128 bytes, begin and end the same encoded pointer,
    /// capacity 32. Returns 1 even when no lock exists, in which case the list fields are left
    /// untouched.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static int _initatexit_app_domain()
    {
        if (InitializeLock())
        {
            IntPtr intPtr = Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32;
        }

        return 1;
    }

    [DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle()
    {
        return typeof(b.ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// The pointer value is treated as a metadata token and resolved in this module, and the
    /// method's native entry point is returned as a function pointer.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static delegate*<void*> ResolveFunctionPointer(
        delegate*<void*> methodToken
    )
    {
        ModuleHandle moduleHandle = GetThisModuleHandle();
        RuntimeMethodHandle runtimeMethodHandle = moduleHandle.ResolveMethodHandle((int)methodToken);
        IntPtr functionPointer = runtimeMethodHandle.GetFunctionPointer();
        return (delegate*<void*>)functionPointer.ToPointer();
    }
}
