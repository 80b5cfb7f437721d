/*
 * Bridges native callers and managed objects. Native structs hold 32-bit GCHandle values in fixed
 * slots, and the Init/Set/Get/To/Free helpers allocate, retarget, read and release those handles,
 * so native code can reach managed providers, descriptors and helpers. Adapter methods read from
 * the managed targets and write results into native structs at fixed byte offsets, turning managed
 * exceptions into HRESULT return values. Other helpers free task-memory buffers, convert GUIDs,
 * strings and enum values, and fill VARIANTs. The rest drives module start-up and shutdown: staged
 * error messages, a reference-counted lock, encoded at-exit function lists that grow on demand,
 * and domain-unload handling that runs exit work at most once.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Threading;

internal unsafe partial class Module1
{
    /// <summary>
    /// FixedAddressValueType keeps each of these statics at one address for its lifetime, so native
    /// code and pointer arithmetic can refer to them; the Reset* methods write 0 back into the
    /// Progress markers.
    /// </summary>
    [FixedAddressValueType]
    internal static b.Progress InitializedVtables;

    /// <summary>
    /// Set to 1 by the first DomainUnload that finds Initialized nonzero; because it is swapped
    /// atomically, any later call sees 1 and skips exit processing.
    /// </summary>
    [FixedAddressValueType]
    internal static int Uninitialized;

    [FixedAddressValueType]
    internal static b.Progress InitializedNative;

    /// <summary>
    /// DomainUnload does nothing while this is 0, and ResetInitialized puts it back to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int Initialized;

    [FixedAddressValueType]
    internal static b.Progress InitializedPerProcess;

    /// <summary>
    /// Only ResetIsDefaultDomain writes it in this class, setting it to false.
    /// </summary>
    [FixedAddressValueType]
    internal static bool IsDefaultDomain;

    [FixedAddressValueType]
    internal static b.Progress InitializedPerAppDomain;

    /// <summary>
    /// Encoded pointer one entry past the last registered per-domain exit function;
    /// _initatexit_app_domain starts it equal to the begin pointer, which marks an empty list.
    /// </summary>
    [FixedAddressValueType]
    internal static delegate*<void>* __onexitend_app_domain;

    /// <summary>
    /// Raw GCHandle value for the lock object, or null when none is held; GetLockHandle turns it
    /// back into a GCHandle and SetLockObject clears it before storing a new object.
    /// </summary>
    [FixedAddressValueType]
    internal static void* LockHandle;

    /// <summary>
    /// Counts InitializeLock calls not yet matched by UninitializeLock; it restarts from 0 whenever
    /// a new lock object is created.
    /// </summary>
    [FixedAddressValueType]
    internal static int LockReferenceCount;

    /// <summary>
    /// Capacity of the per-domain exit list in 4-byte entries, not bytes; 32 entries match the
    /// 128-byte block allocated at set-up.
    /// </summary>
    [FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;

    /// <summary>
    /// Encoded start of the per-domain exit list memory, allocated with AllocHGlobal;
    /// _atexit_helper may move the block when it grows.
    /// </summary>
    [FixedAddressValueType]
    internal static delegate*<void>* __onexitbegin_app_domain;

    /// <summary>
    /// _atexit_helper decodes both list ends with this before any pointer arithmetic, because the
    /// stored values are encoded.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
    [SecurityCritical]
    [SuppressUnmanagedCodeSecurity]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    public static extern void* DecodePointer(void* _Ptr);

    /// <summary>
    /// Encodes the exit-list pointers before they are written back to the shared fields.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
    [SuppressUnmanagedCodeSecurity]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    public static extern void* EncodePointer(void* _Ptr);

    /// <summary>
    /// Externs marked MethodImplOptions.Unmanaged without DllImport have their bodies in native
    /// code outside this class; the DllImport ones bind by name to the listed system and runtime
    /// DLLs.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern ATL.CAtlComModule* ConstructAtlComModule(ATL.CAtlComModule* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern void DestructAtlComModule(ATL.CAtlComModule* p0);

    [DllImport("KERNEL32.dll", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int WideCharToMultiByte(uint p0, uint p1, char* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);

    [DllImport("OLEAUT32.dll", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void VariantInit(tagVARIANT* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern void* NewArray(uint p0);

    [DllImport("OLEAUT32.dll", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern int VariantCopy(tagVARIANT* p0, tagVARIANT* p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern void delete(void* p0, uint p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern void DeleteArray(void* p0, uint p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern void DeleteArray(void* p0);

    /// <summary>
    /// InitCriticalSection treats a 0 return from this as failure and then reads GetLastError.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern int InitializeCriticalSectionEx(_RTL_CRITICAL_SECTION* p0, uint p1, uint p2);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern void DestroyStdValue(std.ax* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern void DestroyAtlValue(ATL.az* p0);

    [DllImport("ucrtbase.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _invalid_parameter_noinfo_noreturn();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int InitializeAdm1Interpreter(CAdm1Interpreter* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern void DestroyAdm1Interpreter(CAdm1Interpreter* p0);

    [DllImport("ucrtbase.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern uint wcslen(char* p0);

    [DllImport("OLEAUT32.dll", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int LoadRegTypeLib(_GUID* p0, ushort p1, ushort p2, uint p3, ITypeLib** p4);

    /// <summary>
    /// The Clear* methods use this to zero a whole struct after freeing the buffers it points to.
    /// </summary>
    [DllImport("vcruntime140.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* memset(void* p0, int p1, uint p2);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("KERNEL32.dll", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("ucrtbase.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    internal static extern void free(void* p0);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("vcruntime140.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int __CxxQueryExceptionSize();

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("vcruntime140.dll", SetLastError = true)]
    internal static extern void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

    [DllImport("OLEAUT32.dll", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern int LoadTypeLib(char* p0, ITypeLib** p1);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* NewArray(uint p0, std.nothrow_t* p1);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("vcruntime140.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    internal static extern int memcmp(void* p0, void* p1, uint p2);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("OLEAUT32.dll", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void SysFreeString(char* p0);

    [DllImport("KERNEL32.dll", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void RaiseException(uint p0, uint p1, uint p2, uint* p3);

    [DllImport("vcruntime140.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern int __CxxDetectRethrow(void* p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("vcruntime140.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void __CxxUnregisterExceptionObject(void* p0, int p1);

    [DllImport("vcruntime140.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

    [DllImport("KERNEL32.dll", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint GetLastError();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void delete(void* p0, std.nothrow_t* p1);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("vcruntime140.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void __std_exception_copy(__std_exception_data* p0, __std_exception_data* p1);

    /// <summary>
    /// Releases the buffers the Clear* methods find in the communication part structs.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("ole32.dll", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void CoTaskMemFree(void* p0);

    [DllImport("KERNEL32.dll", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void LeaveCriticalSection(_RTL_CRITICAL_SECTION* p0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* @new(uint p0, std.nothrow_t* p1);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("OLEAUT32.dll", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern uint SysStringLen(char* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("KERNEL32.dll", SetLastError = true)]
    internal static extern uint GetModuleFileNameW(HINSTANCE__* p0, char* p1, uint p2);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("vcruntime140.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    internal static extern int __CxxRegisterExceptionObject(void* p0, void* p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("ole32.dll", SetLastError = true)]
    internal static extern void* CoTaskMemAlloc(uint p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("KERNEL32.dll", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void EnterCriticalSection(_RTL_CRITICAL_SECTION* p0);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("vcruntime140.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    internal static extern void* memcpy(void* p0, void* p1, uint p2);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern void DeleteArray(void* p0, std.nothrow_t* p1);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("vcruntime140.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void __std_exception_destroy(__std_exception_data* p0);

    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("ucrtbase.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    internal static extern void* malloc(uint p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern void DestroyDevDescr(CDevDescr* p0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern CDevDescr* ConstructDevDescr(CDevDescr* p0);

    [DllImport("ucrtbase.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern char* wcsstr(char* p0, char* p1);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void DestroyDeviceData(CDeviceData* p0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern CDeviceData* ConstructDeviceData(CDeviceData* p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("ole32.dll", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern int CreateStreamOnHGlobal(void* p0, int p1, IStream** p2);

    /// <summary>
    /// Used by DestroyComVariant and AssignString; a negative return is a failure HRESULT.
    /// </summary>
    [DllImport("OLEAUT32.dll", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int VariantClear(tagVARIANT* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern void* @new(uint p0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void DestroyAtlObject(ATL.ez* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern int InitializeDevManagement(CDevManagement* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern void FinalReleaseDevManagement(CDevManagement* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern CDevManagement* ConstructDevManagement(CDevManagement* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern void DestroyDevManagement(CDevManagement* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern int Ets4NotImpl(sbyte* p0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void DestroyAtlItem(ATL.fi* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern ATL.aw* ConvertAtlValue(ATL.av* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern int QueryNetworkBridge2(IUnknown* p0, INetworkBridge2** p1);

    /// <summary>
    /// The Call* wrappers return a bool marshaled as a single byte and report their results through
    /// the trailing pointer arguments.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern bool CallDeviceCompare(IDeviceCompare* p0, IDeviceData* p1, IHawk3DeviceDescriptor* p2, DEVICE_ACCESS_TYPE p3, IDeviceManagement2* p4, IHawkUICallback* p5, uint p6, IDeviceCompareHelper* p7, tagSAFEARRAY** p8, int* p9);

    [DllImport("OLEAUT32.dll", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern int SafeArrayDestroy(tagSAFEARRAY* p0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool CallAdditionalDeviceInfoImage(IAdditionalDeviceInfo* p0, IHawk3DeviceDescriptor* p1, DEVICE_ACCESS_TYPE p2, IHawkUICallback* p3, IMAGE_SEGMENTS* p4, IMAGE_SEGMENTS* p5, IStream** p6, short* p7, int* p8);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern bool CallAdditionalDeviceInfoStrings(IAdditionalDeviceInfo* p0, IHawk3DeviceDescriptor* p1, DEVICE_ACCESS_TYPE p2, IHawkUICallback* p3, IMAGE_SEGMENTS* p4, uint* p5, char*** p6, char*** p7, int* p8);

    /// <summary>
    /// Returns null when allocation fails; AssignString treats that as failure only when the source
    /// string is non-null.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("OLEAUT32.dll", SetLastError = true)]
    internal static extern char* SysAllocString(char* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool CallMultiPassCreateImage(IDeviceMultiPassCreateImage* p0, IDeviceData* p1, IHawk3DeviceDescriptor* p2, DEVICE_ACCESS_TYPE p3, IHawkUICallback* p4, uint p5, IMAGE_SEGMENTS* p6, IMAGE_SEGMENTS* p7, IStream** p8, short* p9, int* p10);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool CallMultiPassErrorHandler(IDeviceMultiPassErrorHandler* p0, int p1, IDeviceData* p2, IHawk3DeviceDescriptor* p3, DEVICE_ACCESS_TYPE p4, IHawkUICallback* p5, uint p6, IMAGE_SEGMENTS* p7, int* p8);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool CallSpecifyImageRead(IDeviceSpecifyImageRead* p0, IDeviceData* p1, IHawk3DeviceDescriptor* p2, DEVICE_ACCESS_TYPE p3, IHawkUICallback* p4, uint p5, IMAGE_SEGMENTS* p6, IMAGE_SEGMENTS* p7, IStream** p8, short* p9, int* p10);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool CallAnalyzeImage(IDeviceAnalyzeImage* p0, IDeviceData* p1, IHawk3DeviceDescriptor* p2, DEVICE_ACCESS_TYPE p3, IHawkUICallback* p4, uint p5, IMAGE_SEGMENTS* p6, int* p7);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void* _getFiberPtrId();

    /// <summary>
    /// NativeExitCallback calls this only while adf is set, and clears adf right after.
    /// </summary>
    [DllImport("ucrtbase.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void _cexit();

    [DllImport("KERNEL32.dll", SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void Sleep(uint p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [DllImport("ucrtbase.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    internal static extern void abort();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void __security_init_cookie();

    [DllImport("vcruntime140.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    /// <summary>
    /// TerminateOnCppException writes the exception context into the slot this returns, just before
    /// calling terminate.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("vcruntime140.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void** __current_exception_context();

    [DllImport("ucrtbase.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void terminate();

    /// <summary>
    /// TerminateOnCppException stores the exception record pointer in the slot this returns.
    /// </summary>
    [DllImport("vcruntime140.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void** __current_exception();

    /// <summary>
    /// Performs no setup and returns the same pointer, so construction can be chained.
    /// </summary>
    internal static CAdm1InterpreterManaged* ConstructAdm1InterpreterManaged(CAdm1InterpreterManaged* r) { return r; }

    /// <summary>
    /// Reads the first four bytes of the buffer object as a pointer and releases that memory with
    /// the array delete; the buffer object itself is not freed.
    /// </summary>
    internal static void FreeMarshalBuffer(msclr.interop.details.au* r) { DeleteArray((void*)*(int*)r); }

    /// <summary>
    /// Compares the two 16-byte GUIDs as four 4-byte ints at offsets 0, 4, 8 and 12; returns 1 only
    /// when all four match, and the first differing int gives 0.
    /// </summary>
    internal static int InlineIsEqualGUID(_GUID* rguid1, _GUID* rguid2)
    {
        int r;
        if (*(int*)rguid1 == *(int*)rguid2)
        {
            if (*(int*)((byte*)rguid1 + 4) == *(int*)((byte*)rguid2 + 4))
            {
                if (*(int*)((byte*)rguid1 + 8) == *(int*)((byte*)rguid2 + 8))
                {
                    if (*(int*)((byte*)rguid1 + 12) == *(int*)((byte*)rguid2 + 12))
                    {
                        r = 1;
                    }
                    else
                    {
                        r = 0;
                    }
                }
                else
                {
                    r = 0;
                }
            }
            else
            {
                r = 0;
            }
        }
        else
        {
            r = 0;
        }

        return r;
    }

    /// <summary>
    /// Stores the HRESULT in the first four bytes and returns the same pointer; nothing else in the
    /// object is written.
    /// </summary>
    internal static ATL.CAtlException* ConstructAtlException(ATL.CAtlException* r, int hr)
    {
        *(int*)r = hr;
        return r;
    }

    /// <summary>
    /// Empty on purpose here: the section only becomes usable after InitCriticalSection succeeds.
    /// </summary>
    internal static void ConstructCriticalSection(ATL.CComCriticalSection* r) { }

    /// <summary>
    /// Returns 0 on success, or an HRESULT built from the thread's last Win32 error when
    /// InitializeCriticalSectionEx returns 0.
    /// </summary>
    internal static int InitCriticalSection(ATL.CComCriticalSection* r)
    {
        uint t;
        int @as = 0;
        // Both the spin count and the flags passed are 0.
        if (InitializeCriticalSectionEx((_RTL_CRITICAL_SECTION*)r, 0U, 0U) == 0)
        {
            // Read immediately after the failing call, before any other call can overwrite the
            // thread's error code.
            t = GetLastError();
            uint by;
            // A positive code keeps its low 16 bits and is OR-ed with 0x80070000, so error 8
            // becomes 0x80070008. A code of 0, or one with the top bit set, is returned as is, so
            // a failure whose last error is 0 still reports 0.
            if ((int)t > 0U)
            {
                by = (uint)((int)(t & 65535U) | unchecked((int)2147942400U));
            }
            else
            {
                by = t;
            }
            
            @as = (int)by;
        }

        return @as;
    }

    /// <summary>
    /// Returns 1 only when the 16 bytes, read as four little-endian ints, equal the fixed values 0,
    /// 0, 192 and 1174405120 in that order; any other content returns 0.
    /// </summary>
    internal static int InlineIsEqualUnknown(_GUID* rguid1)
    {
        int r;
        if (*(int*)rguid1 == 0 && *(int*)((byte*)rguid1 + 4) == 0 && *(int*)((byte*)rguid1 + 8) == 192 && unchecked(*(int*)((byte*)rguid1 + 12)) == 1174405120)
        {
            r = 1;
        }
        else
        {
            r = 0;
        }

        return r;
    }

    /// <summary>
    /// Empty: the base needs no managed set-up.
    /// </summary>
    internal static void ConstructObjectRootBase(ATL.CComObjectRootBase* r) { }

    /// <summary>
    /// Frees the four task-memory buffers whose pointers sit at offsets 4, 12, 20 and 28, skipping
    /// null ones, then zeroes all 32 bytes. Because the pointers are zeroed, a second call frees
    /// nothing, and the struct owns those buffers until it is cleared.
    /// </summary>
    internal static void ClearGroupCommunicationPart(GROUP_COMMUNICATION_PART* pDst)
    {
        uint r, t, @as;
        uint by = (uint)(*(int*)((byte*)pDst + 4));
        if (by != 0U)
        {
            CoTaskMemFree((void*)by);
        }

        @as = (uint)(*(int*)((byte*)pDst + 12));
        if (@as != 0U)
        {
            CoTaskMemFree((void*)@as);
        }

        t = (uint)(*(int*)((byte*)pDst + 20));
        if (t != 0U)
        {
            CoTaskMemFree((void*)t);
        }

        r = (uint)(*(int*)((byte*)pDst + 28));
        if (r != 0U)
        {
            CoTaskMemFree((void*)r);
        }

        // Must follow the frees, since it erases the pointers they read.
        memset(pDst, 0, 32U);
    }

    /// <summary>
    /// Same layout and steps as ClearGroupCommunicationPart: pointers at offsets 4, 12, 20 and 28
    /// are freed when non-null, then the 32-byte struct is zeroed.
    /// </summary>
    internal static void ClearGroupCommunicationPartEx(GROUP_COMMUNICATION_PART_EX* pDst)
    {
        uint r, t, @as;
        uint by = (uint)(*(int*)((byte*)pDst + 4));
        if (by != 0U)
        {
            CoTaskMemFree((void*)by);
        }

        @as = (uint)(*(int*)((byte*)pDst + 12));
        if (@as != 0U)
        {
            CoTaskMemFree((void*)@as);
        }

        t = (uint)(*(int*)((byte*)pDst + 20));
        if (t != 0U)
        {
            CoTaskMemFree((void*)t);
        }

        r = (uint)(*(int*)((byte*)pDst + 28));
        if (r != 0U)
        {
            CoTaskMemFree((void*)r);
        }

        memset(pDst, 0, 32U);
    }

    /// <summary>
    /// Frees the task-memory buffers at offsets 4 and 12 when non-null and zeroes the 16-byte
    /// struct, so clearing it twice frees nothing the second time.
    /// </summary>
    internal static void ClearPollingCommunicationPart(POLLING_COMMUNICATION_PART* pDst)
    {
        uint r;
        uint t = (uint)(*(int*)((byte*)pDst + 4));
        if (t != 0U)
        {
            CoTaskMemFree((void*)t);
        }

        r = (uint)(*(int*)((byte*)pDst + 12));
        if (r != 0U)
        {
            CoTaskMemFree((void*)r);
        }

        memset(pDst, 0, 16U);
    }

    /// <summary>
    /// The buffer and its length are ignored and nothing is stored.
    /// </summary>
    internal static void Adm1InterpreterSetData(CAdm1InterpreterManaged* r, void* pData, uint cbData) { }

    /// <summary>
    /// Sets the held pointer, in the first four bytes, to null and returns the same object.
    /// </summary>
    internal static ATL.aq* ConstructAtlPointer(ATL.aq* r)
    {
        *(int*)r = 0;
        return r;
    }

    internal static void ConstructStringBuffer(std.ay._Bxty* r) { }

    /// <summary>
    /// Frees the GCHandle stored as a 32-bit int in the first four bytes of the slot, then zeroes
    /// the slot. A later Get, To or Free on that slot converts a zero value to GCHandle, which
    /// throws InvalidOperationException.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void FreeApplicationProgramDataHandle(dh* r)
    {
        nint t = new IntPtr(*(int*)r);
        GCHandle @as = (GCHandle)t;
        @as.Free();
        *(int*)r = 0;
    }

    /// <summary>
    /// Same free-then-zero steps, for the application program data provider slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void FreeApplicationProgramDataProviderHandle(di* r)
    {
        nint t = new IntPtr(*(int*)r);
        GCHandle @as = (GCHandle)t;
        @as.Free();
        *(int*)r = 0;
    }

    /// <summary>
    /// Same free-then-zero steps, for the project data provider slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void FreeProjectDataProviderHandle(dj* r)
    {
        nint t = new IntPtr(*(int*)r);
        GCHandle @as = (GCHandle)t;
        @as.Free();
        *(int*)r = 0;
    }

    /// <summary>
    /// Same free-then-zero steps, for the slot that can hold any object.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void FreeObjectHandle(dk* r)
    {
        nint t = new IntPtr(*(int*)r);
        GCHandle @as = (GCHandle)t;
        @as.Free();
        *(int*)r = 0;
    }

    /// <summary>
    /// Same free-then-zero steps, for the data provider slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void FreeDataProviderHandle(dl* r)
    {
        nint t = new IntPtr(*(int*)r);
        GCHandle @as = (GCHandle)t;
        @as.Free();
        *(int*)r = 0;
    }

    /// <summary>
    /// Clears the VARIANT in place, releasing what it holds; the status VariantClear returns is
    /// ignored.
    /// </summary>
    internal static void DestroyComVariant(ATL.CComVariant* r) { VariantClear((tagVARIANT*)r); }

    internal static void DestroyParameters(CParameters* r) { aeq((PARAMETERS*)r); }

    /// <summary>
    /// The wrapper object's memory begins with the struct, so the same address is cleared in place;
    /// the same holds for the two methods below.
    /// </summary>
    internal static void DestroyGroupCommunicationPart(CGroupCommunicationPart* r) { ClearGroupCommunicationPart((GROUP_COMMUNICATION_PART*)r); }

    internal static void DestroyGroupCommunicationPartEx(CGroupCommunicationPartEx* r) { ClearGroupCommunicationPartEx((GROUP_COMMUNICATION_PART_EX*)r); }

    internal static void DestroyPollingCommunicationPart(CPollingCommunicationPart* r) { ClearPollingCommunicationPart((POLLING_COMMUNICATION_PART*)r); }

    /// <summary>
    /// Only the HRESULT derived from the exception is returned; the error-info out pointer is never
    /// written, so callers get no error object.
    /// </summary>
    internal static int ExceptionToHResult(Exception exc, IErrorInfo** pErrorInfo) { return Marshal.GetHRForException(exc); }

    /// <summary>
    /// Fills the native network data struct from the project data provider whose GCHandle sits at
    /// offset 12 of the bridge object. Offsets written: 0 individual address, 2 repeater flag, 4
    /// router direction, 6 to 12 for the first domain, 14 to 20 for the second. Returns 0 even when
    /// the provider has no data, and the exception's HRESULT if any managed call throws, possibly
    /// after some fields were written.
    /// </summary>
    internal static int GetDeviceNetworkData(CDataBridgeEts4Managed* r, uint dwOptions, IHawk3DeviceDescriptor* pTarget, DEVICE_NETWORK_DATA* pNetworkData, IErrorInfo** pErrorInfo)
    {
        Cyteza.Ets.Compatibility.Utility.HawkDeviceNetworkData t;
        Cyteza.Ets.Compatibility.Utility.HawkDomainNetworkData @as, by;
        int @do = 0;

        try
        {
            t = GetProjectDataProvider((dj*)((byte*)r + 12)).GetDeviceNetworkData();
            // A null result leaves every field as the caller set it, and the method still returns
            // 0.
            if (t != null)
            {
                *(ushort*)pNetworkData = t.IndividualAddress;
                int @is;
                // Booleans are stored as 0 or 1 in 16-bit fields.
                if (!t.IsRepeater)
                {
                    @is = 0;
                }
                else
                {
                    @is = 1;
                }

                int hr;
                int @if;
                int @in = @is;
                *(short*)((byte*)pNetworkData + 2) = (short)@in;
                *(ushort*)((byte*)pNetworkData + 4) = t.RouterDirection;
                by = t.Domain;
                // Each domain block is written only when that domain exists; a missing domain
                // leaves its fields as they were.
                if (by != null)
                {
                    *(ushort*)((byte*)pNetworkData + 6) = by.MediumType;
                    *(short*)((byte*)pNetworkData + 8) = (short)t.Domain.DomainAddress;
                    *(short*)((byte*)pNetworkData + 10) = 0;
                    int on;
                    if (!t.Domain.IsRepeaterPresent)
                    {
                        on = 0;
                    }
                    else
                    {
                        on = 1;
                    }

                    @if = on;
                    *(short*)((byte*)pNetworkData + 12) = (short)@if;
                }

                // The second domain fills offsets 14 to 20 with the same layout as the first at 6
                // to 12.
                @as = t.Domain2;
                if (@as != null)
                {
                    *(ushort*)((byte*)pNetworkData + 14) = @as.MediumType;
                    *(short*)((byte*)pNetworkData + 16) = (short)t.Domain2.DomainAddress;
                    *(short*)((byte*)pNetworkData + 18) = 0;
                    int @or;
                    if (!t.Domain2.IsRepeaterPresent)
                    {
                        @or = 0;
                    }
                    else
                    {
                        @or = 1;
                    }

                    hr = @or;
                    *(short*)((byte*)pNetworkData + 20) = (short)hr;
                }
            }
        }
        catch (Exception pp)
        {
            @do = ExceptionToHResult(pp, pErrorInfo);
        }

        return @do;
    }

    /// <summary>
    /// Copies six 32-bit values into the native properties struct from the application program data
    /// whose handle is at offset 24. With no data object, returns a fixed negative HRESULT before
    /// writing anything; the null check sits outside the try, so an exception there propagates.
    /// </summary>
    internal static int GetGroupCommunicationPartProperties(CDataBridgeEts4Managed* r, GROUP_COMMUNICATION_PART_PROPERTIES* pCPP, IErrorInfo** pErrorInfo)
    {
        CDataBridgeEts4Managed* t = (CDataBridgeEts4Managed*)((byte*)r + 24);
        if (ToApplicationProgramData((dh*)t) == null) { return -2147024809; }

        int @as = 0;

        // Offset 0 holds the dynamic management flag as 0 or 1, and offset 4 is always 0. Entry
        // counts become sizes: 10 address-table entries give 10*2+3 = 23 and 10 association
        // entries give 10*2+1 = 21. An exception midway leaves the fields already written in
        // place.
        try
        {
            *(int*)pCPP = (ToApplicationProgramData((dh*)t).GroupCommunicationPartProperties.DynamicManagement ? 1 : 0);
            *(int*)((byte*)pCPP + 4) = 0;
            *(int*)((byte*)pCPP + 8) = (int)ToApplicationProgramData((dh*)t).GroupCommunicationPartProperties.NominalAddressTableMaxGroupAddressEntries * 2 + 3;
            *(int*)((byte*)pCPP + 12) = (int)ToApplicationProgramData((dh*)t).GroupCommunicationPartProperties.NominalAssociationTableAddress;
            *(int*)((byte*)pCPP + 16) = (int)ToApplicationProgramData((dh*)t).GroupCommunicationPartProperties.NominalAssociationTableMaxEntries * 2 + 1;
            *(int*)((byte*)pCPP + 20) = (int)ToApplicationProgramData((dh*)t).GroupCommunicationPartProperties.GroupObjectTableAddress;
        }
        catch (Exception by)
        {
            @as = ExceptionToHResult(by, pErrorInfo);
        }

        return @as;
    }

    /// <summary>
    /// Picks the data by index: 0 reads the handle at offset 24, 1 the handle at offset 28, and any
    /// other index returns a fixed negative HRESULT. A missing data object returns 1, a non-failing
    /// code, with nothing written. On success it writes the manufacturer id (2 bytes), the device
    /// type (2 bytes at +2) and the version (1 byte at +4). There is no try block, so exceptions
    /// from the managed objects reach the caller.
    /// </summary>
    internal static int GetApplicationProgramId(CDataBridgeEts4Managed* r, uint nIndex, APPLICATION_PROGRAM_ID* pApplicationProgramId, IErrorInfo** pErrorInfo)
    {
        CDataBridgeEts4Managed* t, @as;
        int by;
        Cyteza.Ets.Compatibility.Utility.HawkApplicationProgramId @do, hr, @if;
        if (nIndex == 0U)
        {
            @as = (CDataBridgeEts4Managed*)((byte*)r + 24);
            if (ToApplicationProgramData((dh*)@as) == null) { return 1; }

            Cyteza.Ets.Compatibility.Utility.HawkApplicationProgramId @in, @is;
            Cyteza.Ets.Compatibility.Utility.HawkApplicationProgramId on = ToApplicationProgramData((dh*)@as).ApplicationProgramId;
            *(ushort*)pApplicationProgramId = on.ManufacturerId;
            @is = ToApplicationProgramData((dh*)@as).ApplicationProgramId;
            *(ushort*)((byte*)pApplicationProgramId + 2) = @is.DeviceType;
            @in = ToApplicationProgramData((dh*)@as).ApplicationProgramId;
            *(byte*)((byte*)pApplicationProgramId + 4) = @in.Version;
            by = 0;
        }
        else
        {
            if (nIndex == 1)
            {
                t = (CDataBridgeEts4Managed*)((byte*)r + 28);
                if (ToApplicationProgramData((dh*)t) == null) { return 1; }

                @if = ToApplicationProgramData((dh*)t).ApplicationProgramId;
                *(ushort*)pApplicationProgramId = @if.ManufacturerId;
                hr = ToApplicationProgramData((dh*)t).ApplicationProgramId;
                *(ushort*)((byte*)pApplicationProgramId + 2) = hr.DeviceType;
                @do = ToApplicationProgramData((dh*)t).ApplicationProgramId;
                *(byte*)((byte*)pApplicationProgramId + 4) = @do.Version;
                by = 0;
            }
            else
            {
                by = -2147352565;
            }
        }

        return by;
    }

    /// <summary>
    /// Maps the download option flags of the application program data (handle at offset 24) onto
    /// bits of *pdwValue. Bits are only OR-ed in and never cleared, so the caller sets the starting
    /// value; with no data object or no options the value is left as is and 0 is returned.
    /// </summary>
    internal static int GetDownloadOptions(CDataBridgeEts4Managed* r, uint* pdwValue, IErrorInfo** pErrorInfo)
    {
        CDataBridgeEts4Managed* t;
        int @as = 0;
        t = (CDataBridgeEts4Managed*)((byte*)r + 24);
        if (ToApplicationProgramData((dh*)t) != null)
        {
            try
            {
                if (ToApplicationProgramData((dh*)t).Options != null)
                {
                    // Example: with only PreferPartialDownloadIfApplicationLoaded and
                    // LegacyNoOptimisticWrite set, a value starting at 0 ends as 128 | 1 = 129.
                    if (ToApplicationProgramData((dh*)t).Options.PreferPartialDownloadIfApplicationLoaded)
                    {
                        *(int*)pdwValue |= 128;
                    }

                    if (ToApplicationProgramData((dh*)t).Options.EasyCtrlModeModeStyleEmptyGroupComTables)
                    {
                        *(int*)pdwValue |= 32;
                    }

                    if (ToApplicationProgramData((dh*)t).Options.SetObjectTableLengthAlwaysToOne)
                    {
                        *(int*)pdwValue |= 256;
                    }

                    if (ToApplicationProgramData((dh*)t).Options.LegacyNoPartialDownload)
                    {
                        *(int*)pdwValue |= 2;
                    }

                    if (ToApplicationProgramData((dh*)t).Options.LegacyNoMemoryVerifyMode)
                    {
                        *(int*)pdwValue |= 64;
                    }

                    if (ToApplicationProgramData((dh*)t).Options.LegacyNoOptimisticWrite)
                    {
                        *(int*)pdwValue |= 1;
                    }

                    if (ToApplicationProgramData((dh*)t).Options.LegacyDoNotReportPropertyWriteErrors)
                    {
                        *(int*)pdwValue |= 4;
                    }

                    if (ToApplicationProgramData((dh*)t).Options.LegacyNoBackgroundDownload)
                    {
                        *(int*)pdwValue |= 16;
                    }

                    if (ToApplicationProgramData((dh*)t).Options.LegacyDoNotCheckManufacturerId)
                    {
                        *(int*)pdwValue |= 8;
                    }

                    if (ToApplicationProgramData((dh*)t).Options.LegacyAllowPartialDownloadIfAp2Mismatch)
                    {
                        *(int*)pdwValue |= 512;
                    }

                    if (ToApplicationProgramData((dh*)t).Options.LegacyKeepObjectTableGaps)
                    {
                        *(int*)pdwValue |= 1024;
                    }
                }
            }
            catch (Exception by)
            {
                @as = ExceptionToHResult(by, pErrorInfo);
            }
        }

        return @as;
    }

    /// <summary>
    /// Returns the handle's target cast to the descriptor type: a null target gives null, and a
    /// target of another type throws InvalidCastException.
    /// </summary>
    [SecuritySafeCritical]
    internal static Cyteza.Ets.Sdk.Network.DeviceDescriptor ToDeviceDescriptor(ds* r)
    {
        nint t = new IntPtr(*(int*)r);
        GCHandle @as = (GCHandle)t;
        return (Cyteza.Ets.Sdk.Network.DeviceDescriptor)@as.Target;
    }

    /// <summary>
    /// GetApplicationProgramData and ToApplicationProgramData read the same slot the same way; both
    /// cast the target of the handle stored in its first four bytes.
    /// </summary>
    [SecuritySafeCritical]
    internal static Cyteza.Ets.Compatibility.Utility.HawkApplicationProgramData GetApplicationProgramData(dh* r)
    {
        nint t = new IntPtr(*(int*)r);
        GCHandle @as = (GCHandle)t;
        return (Cyteza.Ets.Compatibility.Utility.HawkApplicationProgramData)@as.Target;
    }

    [SecuritySafeCritical]
    internal static Cyteza.Ets.Compatibility.Utility.HawkApplicationProgramData ToApplicationProgramData(dh* r)
    {
        nint t = new IntPtr(*(int*)r);
        GCHandle @as = (GCHandle)t;
        return (Cyteza.Ets.Compatibility.Utility.HawkApplicationProgramData)@as.Target;
    }

    /// <summary>
    /// Retargets the existing handle instead of allocating a new one, so the stored slot value does
    /// not change; the slot must already hold a handle from InitApplicationProgramDataHandle.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static dh* SetApplicationProgramData(dh* r, Cyteza.Ets.Compatibility.Utility.HawkApplicationProgramData t)
    {
        nint @as = new IntPtr(*(int*)r);
        GCHandle by = (GCHandle)@as;
        by.Target = t;
        return r;
    }

    /// <summary>
    /// Allocates a normal GCHandle with a null target and stores its value as a 32-bit int in the
    /// slot. Each Init needs one matching Free, otherwise the handle stays allocated; every
    /// Init*Handle below follows this pattern.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static dh* InitApplicationProgramDataHandle(dh* r)
    {
        IntPtr t = (nint)GCHandle.Alloc(null);
        *(int*)r = t.ToInt32();
        return r;
    }

    /// <summary>
    /// Reads the provider slot the same way as ToApplicationProgramDataProvider.
    /// </summary>
    [SecuritySafeCritical]
    internal static Cyteza.Ets.Compatibility.Utility.HawkApplicationProgramDataProvider GetApplicationProgramDataProvider(di* r)
    {
        nint t = new IntPtr(*(int*)r);
        GCHandle @as = (GCHandle)t;
        return (Cyteza.Ets.Compatibility.Utility.HawkApplicationProgramDataProvider)@as.Target;
    }

    [SecuritySafeCritical]
    internal static Cyteza.Ets.Compatibility.Utility.HawkApplicationProgramDataProvider ToApplicationProgramDataProvider(di* r)
    {
        nint t = new IntPtr(*(int*)r);
        GCHandle @as = (GCHandle)t;
        return (Cyteza.Ets.Compatibility.Utility.HawkApplicationProgramDataProvider)@as.Target;
    }

    /// <summary>
    /// Replaces the target of the provider handle; the handle value in the slot stays the same.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static di* SetApplicationProgramDataProvider(di* r, Cyteza.Ets.Compatibility.Utility.HawkApplicationProgramDataProvider t)
    {
        nint @as = new IntPtr(*(int*)r);
        GCHandle by = (GCHandle)@as;
        by.Target = t;
        return r;
    }

    /// <summary>
    /// Allocates the provider handle with a null target, so Get returns null until Set is called.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static di* InitApplicationProgramDataProviderHandle(di* r)
    {
        IntPtr t = (nint)GCHandle.Alloc(null);
        *(int*)r = t.ToInt32();
        return r;
    }

    /// <summary>
    /// GetDeviceNetworkData reaches its provider through this read, at offset 12 of the bridge
    /// object.
    /// </summary>
    [SecuritySafeCritical]
    internal static Cyteza.Ets.Compatibility.Utility.HawkProjectDataProvider GetProjectDataProvider(dj* r)
    {
        nint t = new IntPtr(*(int*)r);
        GCHandle @as = (GCHandle)t;
        return (Cyteza.Ets.Compatibility.Utility.HawkProjectDataProvider)@as.Target;
    }

    [SecuritySafeCritical]
    internal static Cyteza.Ets.Compatibility.Utility.HawkProjectDataProvider ToProjectDataProvider(dj* r)
    {
        nint t = new IntPtr(*(int*)r);
        GCHandle @as = (GCHandle)t;
        return (Cyteza.Ets.Compatibility.Utility.HawkProjectDataProvider)@as.Target;
    }

    /// <summary>
    /// Replaces the target of the project data provider handle in place.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static dj* SetProjectDataProvider(dj* r, Cyteza.Ets.Compatibility.Utility.HawkProjectDataProvider t)
    {
        nint @as = new IntPtr(*(int*)r);
        GCHandle by = (GCHandle)@as;
        by.Target = t;
        return r;
    }

    /// <summary>
    /// Allocates the project data provider handle with a null target.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static dj* InitProjectDataProviderHandle(dj* r)
    {
        IntPtr t = (nint)GCHandle.Alloc(null);
        *(int*)r = t.ToInt32();
        return r;
    }

    /// <summary>
    /// Returns the raw target without a cast; it may be null.
    /// </summary>
    [SecuritySafeCritical]
    internal static object GetObjectTarget(dk* r)
    {
        nint t = new IntPtr(*(int*)r);
        GCHandle @as = (GCHandle)t;
        return @as.Target;
    }

    /// <summary>
    /// Copies the target of handle r into handle t; both handles stay distinct, so retargeting one
    /// later does not change the other.
    /// </summary>
    internal static dk* SetObject(dk* t, dk* r)
    {
        object by = GetObjectTarget(r);
        nint @as = new IntPtr(*(int*)t);
        GCHandle @do = (GCHandle)@as;
        @do.Target = by;
        return t;
    }

    /// <summary>
    /// Allocates the object handle with a null target.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static dk* InitObjectHandle(dk* r)
    {
        IntPtr t = (nint)GCHandle.Alloc(null);
        *(int*)r = t.ToInt32();
        return r;
    }

    /// <summary>
    /// Reads the data provider slot the same way as ToDataProvider.
    /// </summary>
    [SecuritySafeCritical]
    internal static Cyteza.Ets.Compatibility.Utility.HawkDataProvider GetDataProvider(dl* r)
    {
        nint t = new IntPtr(*(int*)r);
        GCHandle @as = (GCHandle)t;
        return (Cyteza.Ets.Compatibility.Utility.HawkDataProvider)@as.Target;
    }

    /// <summary>
    /// Copies r's target into t like SetObject, but r's target is first cast to the data provider
    /// type, so a target of another type throws InvalidCastException before t changes.
    /// </summary>
    internal static dl* SetDataProvider(dl* t, dl* r)
    {
        Cyteza.Ets.Compatibility.Utility.HawkDataProvider by = ToDataProvider(r);
        nint @as = new IntPtr(*(int*)t);
        GCHandle @do = (GCHandle)@as;
        @do.Target = by;
        return t;
    }

    /// <summary>
    /// Allocates the data provider handle with a null target.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static dl* InitDataProviderHandle(dl* r)
    {
        IntPtr t = (nint)GCHandle.Alloc(null);
        *(int*)r = t.ToInt32();
        return r;
    }

    [SecuritySafeCritical]
    internal static Cyteza.Ets.Compatibility.Utility.HawkDataProvider ToDataProvider(dl* r)
    {
        nint t = new IntPtr(*(int*)r);
        GCHandle @as = (GCHandle)t;
        return (Cyteza.Ets.Compatibility.Utility.HawkDataProvider)@as.Target;
    }

    /// <summary>
    /// Passes the member at offset 20 to aez; nothing else in the descriptor is released here.
    /// </summary>
    internal static void DestructDevDescr(CDevDescr* r) { aez((ATL.ar*)((byte*)r + 20)); }

    /// <summary>
    /// Frees the device descriptor handle and zeroes the slot, so the slot must not be read
    /// afterwards.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void FreeDeviceDescriptorHandle(ds* r)
    {
        nint t = new IntPtr(*(int*)r);
        GCHandle @as = (GCHandle)t;
        @as.Free();
        *(int*)r = 0;
    }

    /// <summary>
    /// Splits the descriptor's mask version id on '-' and parses the second part as hexadecimal.
    /// For an id such as "A-07B0" the result is 0x07B0 = 1968. Fewer than two parts throws
    /// IndexOutOfRangeException, a non-hex part throws FormatException, and more than four hex
    /// digits throws OverflowException.
    /// </summary>
    internal static ushort GetMaskVersion(CDevDescrManaged* r)
    {
        char[] t = new char[1];
        t[0] = '-';
        return Convert.ToUInt16(GetDeviceDescriptor((ds*)r).MaskVersionId.Split(t)[1], 16);
    }

    /// <summary>
    /// Needs at least three '-'-separated parts; with two or fewer it returns false and writes
    /// nothing. Otherwise the first 20 hex characters of the third part become 10 bytes in
    /// data[0..9], so data must hold 10 bytes, and a shorter part throws
    /// ArgumentOutOfRangeException after the earlier bytes were written.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool GetMaskVersionBytes(CDevDescrManaged* r, byte* data)
    {
        int t;
        string[] @as;
        char[] by = new char[1];
        by[0] = '-';
        @as = GetDeviceDescriptor((ds*)r).MaskVersionId.Split(by);
        if (@as.Length <= 2)
        {
            return false;
        }

        t = 0;
        // t runs from 0 to 9, and byte t comes from characters 2t and 2t+1: a part starting "0A1B"
        // gives data[0] = 0x0A and data[1] = 0x1B.
        while (true)
        {
            *(byte*)(t + (nint)data) = Convert.ToByte(@as[2].Substring(t << 1, 2), 16);
            int @do = t + 1;
            t = @do;
            if (t < 10)
            {
                continue;
            }

            break;
        }

        return true;
    }

    /// <summary>
    /// Answers fixed values for most features and derives both table formats from the mask version.
    /// Returns false for TASKSEGLEN and for unknown features and true otherwise; the GENERAL case
    /// returns true without writing *pValue, so the caller's value stays.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool GetFeature(CDevDescrManaged* r, FEATUREID eFeatureID, int* pValue)
    {
        int t;
        switch (eFeatureID)
        {
            case FEATUREID.ETS_DD_GENERAL:
            {
                return true;
            }

            case FEATUREID.ETS_DD_PARAMTABLE:
            {
                *pValue = 1;
                return true;
            }

            case FEATUREID.ETS_DD_COMTABLE:
            {
                // The mask 4080 keeps bits 4 to 11 and drops the low nibble: 0x0705 & 0xFF0 =
                // 0x0700 = 1792, which selects 5. The value 32 selects 4, 1968 selects 6 and any
                // other value 0. Exceptions from GetMaskVersion propagate to the caller.
                int @as = GetMaskVersion(r) & 4080;
                switch (@as)
                {
                    case 32:
                    {
                        *pValue = 4;
                        break;
                    }

                    case 1792:
                    {
                        *pValue = 5;
                        break;
                    }

                    default:
                    {
                        int* by = pValue;
                        int @do;
                        if (@as == 1968)
                        {
                            @do = 6;
                        }
                        else
                        {
                            @do = 0;
                        }

                        *by = @do;
                        break;
                    }
                }

                return true;
            }

            // Both group features get the same value, 65535.
            case FEATUREID.ETS_DD_ADGROUP:
            case FEATUREID.ETS_DD_LCGROUP:
            {
                *pValue = 65535;
                return true;
            }

            case FEATUREID.ETS_DD_TASKCNT:
            {
                *pValue = 65535;
                return true;
            }

            case FEATUREID.ETS_DD_TASKSEGLEN:
            {
                return false;
            }

            // The interpreter feature reports -1.
            case FEATUREID.ETS_DD_INTERPRETER:
            {
                *pValue = -1;
                return true;
            }

            case FEATUREID.ETS_DD_MAXLDCTRLLEN:
            {
                *pValue = 2000;
                return true;
            }

            case FEATUREID.ETS_DD_ADDRTABLE:
            {
                // Uses the same masked value as the COMTABLE case: 16 gives 1, 32 gives 2, 1792
                // gives 3, other values 0, and 1968 depends on the descriptor, 6 with 4-byte
                // association entries and 5 otherwise.
                t = GetMaskVersion(r) & 4080;
                switch (t)
                {
                    case 16:
                    {
                        *pValue = 1;
                        break;
                    }

                    case 32:
                    {
                        *pValue = 2;
                        break;
                    }

                    case 1792:
                    {
                        *pValue = 3;
                        break;
                    }

                    case 1968:
                    {
                        int* hr = pValue;
                        int @if;
                        if (!GetDeviceDescriptor((ds*)r).Has4ByteAssociationTableEntries)
                        {
                            @if = 5;
                        }
                        else
                        {
                            @if = 6;
                        }

                        *hr = @if;
                        break;
                    }

                    default:
                    {
                        *pValue = 0;
                        break;
                    }
                }

                return true;
            }

            default:
            {
                return false;
            }
        }
    }

    /// <summary>
    /// GetMaskVersion, GetMaskVersionBytes and GetFeature cast their descriptor wrapper pointer
    /// straight to this slot, so the handle must sit at offset 0 of that wrapper.
    /// </summary>
    [SecuritySafeCritical]
    internal static Cyteza.Ets.Sdk.Network.DeviceDescriptor GetDeviceDescriptor(ds* r)
    {
        nint t = new IntPtr(*(int*)r);
        GCHandle @as = (GCHandle)t;
        return (Cyteza.Ets.Sdk.Network.DeviceDescriptor)@as.Target;
    }

    /// <summary>
    /// Replaces the descriptor target; the slot keeps the same handle value.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static ds* SetDeviceDescriptor(ds* r, Cyteza.Ets.Sdk.Network.DeviceDescriptor t)
    {
        nint @as = new IntPtr(*(int*)r);
        GCHandle by = (GCHandle)@as;
        by.Target = t;
        return r;
    }

    /// <summary>
    /// Allocates the descriptor handle with a null target, so reads return null until
    /// SetDeviceDescriptor runs.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static ds* InitDeviceDescriptorHandle(ds* r)
    {
        IntPtr t = (nint)GCHandle.Alloc(null);
        *(int*)r = t.ToInt32();
        return r;
    }

    /// <summary>
    /// Frees the reconstruction helper handle and zeroes the slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void FreeReconstructionHelperHandle(dt* r)
    {
        nint t = new IntPtr(*(int*)r);
        GCHandle @as = (GCHandle)t;
        @as.Free();
        *(int*)r = 0;
    }

    /// <summary>
    /// Allocates the reconstruction helper handle with a null target.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static dt* InitReconstructionHelperHandle(dt* r)
    {
        IntPtr t = (nint)GCHandle.Alloc(null);
        *(int*)r = t.ToInt32();
        return r;
    }

    /// <summary>
    /// Stores any object, including null, as the target of the existing handle.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static dk* SetObject(dk* r, object t)
    {
        nint @as = new IntPtr(*(int*)r);
        GCHandle by = (GCHandle)@as;
        by.Target = t;
        return r;
    }

    /// <summary>
    /// Stores the provider, or null, as the target of the existing data provider handle.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static dl* SetDataProvider(dl* r, Cyteza.Ets.Compatibility.Utility.HawkDataProvider t)
    {
        nint @as = new IntPtr(*(int*)r);
        GCHandle by = (GCHandle)@as;
        by.Target = t;
        return r;
    }

    /// <summary>
    /// Frees the device management handle and zeroes the slot; the adapter methods below must not
    /// run on that slot afterwards.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void FreeDeviceManagementHandle(ex* r)
    {
        nint t = new IntPtr(*(int*)r);
        GCHandle @as = (GCHandle)t;
        @as.Free();
        *(int*)r = 0;
    }

    /// <summary>
    /// Returns 0 after a successful connect and the exception's HRESULT otherwise; a null target
    /// also ends here, since the resulting NullReferenceException is caught.
    /// </summary>
    internal static int Connect(CDevManagementManaged* r)
    {
        int t;
        try
        {
            GetDeviceManagement((ex*)r).Connect();
            return 0;
        }
        catch (Exception by)
        {
            t = Marshal.GetHRForException(by);
        }

        return t;
    }

    /// <summary>
    /// Treats a missing device management object as success, so disconnecting before any object was
    /// set, or with a null target, returns 0.
    /// </summary>
    internal static int Disconnect(CDevManagementManaged* r)
    {
        int t;
        try
        {
            if (ToDeviceManagement((ex*)r) != null)
            {
                GetDeviceManagement((ex*)r).Disconnect();
            }

            return 0;
        }
        catch (Exception by)
        {
            t = Marshal.GetHRForException(by);
        }

        return t;
    }

    /// <summary>
    /// Passes the target, which may be null, to the static restart helper; whatever that helper
    /// throws becomes the returned HRESULT.
    /// </summary>
    internal static int Restart(CDevManagementManaged* r)
    {
        int t;
        try
        {
            Cyteza.Ets.Compatibility.Utility.Hawk.Restart(ToDeviceManagement((ex*)r));
            return 0;
        }
        catch (Exception by)
        {
            t = Marshal.GetHRForException(by);
        }

        return t;
    }

    /// <summary>
    /// Zeroes every output first, so the caller sees defined values on each failure path. A null
    /// descriptor returns a fixed negative HRESULT; otherwise the method writes type, maximum
    /// element count, access and writable (as 1 or 0), then returns 0.
    /// </summary>
    internal static int ReadPropertyDescriptorById(CDevManagementManaged* r, byte byObjIdx, byte byPropID, byte* pbyPropType, ushort* pwMaxElems, byte* pbyAccess, int* pbWritable)
    {
        *pbyPropType = 0;
        *(short*)pwMaxElems = 0;
        *pbyAccess = 0;
        *pbWritable = 0;
        Cyteza.Ets.Sdk.Network.PropertyDescriptor t;
        try
        {
            t = GetDeviceManagement((ex*)r).ReadPropertyDescriptorById(byObjIdx, byPropID);
            if (t == null)
            {
                return -1073468632;
            }

            *pbyPropType = (byte)t.PropertyType;
            *pwMaxElems = t.MaxElements;
            *pbyAccess = t.Access;
            if (t.Writable)
            {
                *pbWritable = 1;
            }
            else
            {
                *pbWritable = 0;
            }

            return 0;
        }
        catch (Exception @do)
        {
            return Marshal.GetHRForException(@do);
        }
    }

    /// <summary>
    /// Same steps as ReadPropertyDescriptorById, but looks the property up by index and also
    /// reports its id, which starts at 0 as well.
    /// </summary>
    internal static int ReadPropertyDescriptorByIndex(CDevManagementManaged* r, byte byObjIdx, byte byPropIndex, byte* pbyPropID, byte* pbyPropType, ushort* pwMaxElems, byte* pbyAccess, int* pbWritable)
    {
        *pbyPropID = 0;
        *pbyPropType = 0;
        *(short*)pwMaxElems = 0;
        *pbyAccess = 0;
        *pbWritable = 0;
        Cyteza.Ets.Sdk.Network.PropertyDescriptor t;
        try
        {
            t = GetDeviceManagement((ex*)r).ReadPropertyDescriptorByIndex(byObjIdx, byPropIndex);
            if (t == null)
            {
                return -1073468632;
            }

            *pbyPropID = t.PropertyId;
            *pbyPropType = (byte)t.PropertyType;
            *pwMaxElems = t.MaxElements;
            *pbyAccess = t.Access;
            int hr;
            if (t.Writable)
            {
                hr = 1;
            }
            else
            {
                hr = 0;
            }

            *pbWritable = hr;
            return 0;
        }
        catch (Exception @as)
        {
            return Marshal.GetHRForException(@as);
        }
    }

    /// <summary>
    /// Accepts every progress report and returns 0; all arguments are ignored, including bCanAbort.
    /// </summary>
    internal static int OnProgress(CDevManagementManaged* r, uint ulProgressStart, uint ulProgressEnd, uint ulProgressMax, uint ulStatusCode, char* szStatusText, int bCanAbort)
    {
        int t;
        try
        {
            return 0;
        }
        catch (Exception by)
        {
            t = Marshal.GetHRForException(by);
        }

        return t;
    }

    /// <summary>
    /// Writes the current access level read from the managed object; on an exception
    /// *pbyCurrentLevel is left unwritten.
    /// </summary>
    internal static int GetAccessLevel(CDevManagementManaged* r, byte* pbyCurrentLevel)
    {
        int t;
        try
        {
            *pbyCurrentLevel = GetDeviceManagement((ex*)r).AccessLevel;
            return 0;
        }
        catch (Exception by)
        {
            t = Marshal.GetHRForException(by);
        }

        return t;
    }

    /// <summary>
    /// Passes the key and the maximum level to TryChangeAuthorization; a return of 0 only shows
    /// that no exception was thrown.
    /// </summary>
    internal static int Authorize(CDevManagementManaged* r, uint dwAccessKey, byte byMaxAccessLevel)
    {
        int t;
        try
        {
            GetDeviceManagement((ex*)r).TryChangeAuthorization(dwAccessKey, byMaxAccessLevel);
            return 0;
        }
        catch (Exception by)
        {
            t = Marshal.GetHRForException(by);
        }

        return t;
    }

    /// <summary>
    /// Always returns the same fixed negative HRESULT and ignores the key arguments.
    /// </summary>
    internal static int SetKey(CDevManagementManaged* r, byte byMinLevel, byte byMaxLevel, uint dwKey)
    {
        int t;
        try
        {
            return -2147467263;
        }
        catch (Exception by)
        {
            t = Marshal.GetHRForException(by);
        }

        return t;
    }

    /// <summary>
    /// Builds a managed property descriptor from the native fields, casting byType to the property
    /// type enum and treating any nonzero bWritable as true (5 gives writable = true), then caches
    /// it under byObjIdx.
    /// </summary>
    internal static int CachePropertyDescriptor(CDevManagementManaged* r, byte byObjIdx, byte byPropID, byte byType, ushort wMaxElem, byte byAccess, int bWritable)
    {
        int t;
        try
        {
            byte hr;
            if (bWritable == 0)
            {
                hr = 0;
            }
            else
            {
                hr = 1;
            }

            Cyteza.Ets.Sdk.Network.PropertyDescriptor by;
            byte @do = hr;
            by = new Cyteza.Ets.Sdk.Network.PropertyDescriptor(byPropID, (Cyteza.Ets.Common.Types.Enumerations.PropType)(int)byType, wMaxElem, byAccess, @do != 0);
            Cyteza.Ets.Compatibility.Utility.Hawk.CachePropDescrByObjectIndex(ToDeviceManagement((ex*)r), byObjIdx, by);
            return 0;
        }
        catch (Exception @if)
        {
            t = Marshal.GetHRForException(@if);
        }

        return t;
    }

    /// <summary>
    /// Passes the target, possibly null, to the static cache-clearing helper and maps exceptions to
    /// an HRESULT.
    /// </summary>
    internal static int ClearObjectTypeCache(CDevManagementManaged* r)
    {
        int t;
        try
        {
            Cyteza.Ets.Compatibility.Utility.Hawk.ClearObjectTypeCache(ToDeviceManagement((ex*)r));
            return 0;
        }
        catch (Exception by)
        {
            t = Marshal.GetHRForException(by);
        }

        return t;
    }

    /// <summary>
    /// Writes the object index found for the id and occurrence; on an exception *pbyObjIdx is left
    /// unwritten.
    /// </summary>
    internal static int LocateObject(CDevManagementManaged* r, ushort wObjId, byte byOccurrence, byte* pbyObjIdx)
    {
        int t;
        try
        {
            *pbyObjIdx = GetDeviceManagement((ex*)r).LocateObject(wObjId, byOccurrence);
            return 0;
        }
        catch (Exception by)
        {
            t = Marshal.GetHRForException(by);
        }

        return t;
    }

    /// <summary>
    /// NONE and any value not listed map to None; DYNAMIC, STATIC and ALWAYS map to their managed
    /// counterparts.
    /// </summary>
    internal static Cyteza.Ets.Sdk.Network.WriteOptions ToWriteOptions(CDevManagementManaged* r, WRITE_OPTIONS eOptions)
    {
        switch (eOptions)
        {
            case WRITE_OPTIONS.WRITE_OPTIONS_NONE:
            {
                break;
            }

            case WRITE_OPTIONS.WRITE_OPTIONS_DYNAMIC:
            {
                return Cyteza.Ets.Sdk.Network.WriteOptions.Dynamic;
            }

            case WRITE_OPTIONS.WRITE_OPTIONS_STATIC:
            {
                return Cyteza.Ets.Sdk.Network.WriteOptions.Static;
            }

            default:
            {
                if (eOptions == WRITE_OPTIONS.WRITE_OPTIONS_ALWAYS)
                {
                    return Cyteza.Ets.Sdk.Network.WriteOptions.Always;
                }

                break;
            }
        }

        return Cyteza.Ets.Sdk.Network.WriteOptions.None;
    }

    /// <summary>
    /// Maps numeric address-space values: 2 to 5 and 8 to 12 have managed counterparts (4 gives
    /// AssociationTable, for instance), while 0, 1, 6, 7 and any other value give Unknown.
    /// </summary>
    internal static Cyteza.Ets.Sdk.Network.ResourceAddressSpace ToResourceAddressSpace(CDevManagementManaged* r, ADDRESS_SPACE addrSpace)
    {
        switch ((int)addrSpace)
        {
            case 2:
                return Cyteza.Ets.Sdk.Network.ResourceAddressSpace.IndividualAddress;
            case 3:
                return Cyteza.Ets.Sdk.Network.ResourceAddressSpace.AddressTable;
            case 4:
                return Cyteza.Ets.Sdk.Network.ResourceAddressSpace.AssociationTable;
            case 5:
                return Cyteza.Ets.Sdk.Network.ResourceAddressSpace.GroupObjectTable;
            case 8:
                return Cyteza.Ets.Sdk.Network.ResourceAddressSpace.LoadControls;
            case 9:
                return Cyteza.Ets.Sdk.Network.ResourceAddressSpace.FilterTableDomainAddresses;
            case 10:
                return Cyteza.Ets.Sdk.Network.ResourceAddressSpace.LoadStateMachine;
            case 11:
                return Cyteza.Ets.Sdk.Network.ResourceAddressSpace.ErrorState;
            case 12:
                return Cyteza.Ets.Sdk.Network.ResourceAddressSpace.SafetyState;
            default:
                return Cyteza.Ets.Sdk.Network.ResourceAddressSpace.Unknown;
        }
    }

    /// <summary>
    /// The device management adapter methods above read their target through this and
    /// ToDeviceManagement, which do the same thing.
    /// </summary>
    [SecuritySafeCritical]
    internal static Cyteza.Ets.Sdk.Network.DeviceManagement GetDeviceManagement(ex* r)
    {
        nint t = new IntPtr(*(int*)r);
        GCHandle @as = (GCHandle)t;
        return (Cyteza.Ets.Sdk.Network.DeviceManagement)@as.Target;
    }

    [SecuritySafeCritical]
    internal static Cyteza.Ets.Sdk.Network.DeviceManagement ToDeviceManagement(ex* r)
    {
        nint t = new IntPtr(*(int*)r);
        GCHandle @as = (GCHandle)t;
        return (Cyteza.Ets.Sdk.Network.DeviceManagement)@as.Target;
    }

    /// <summary>
    /// Replaces the device management target in place; the handle value in the slot stays the same.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static ex* SetDeviceManagement(ex* r, Cyteza.Ets.Sdk.Network.DeviceManagement t)
    {
        nint @as = new IntPtr(*(int*)r);
        GCHandle by = (GCHandle)@as;
        by.Target = t;
        return r;
    }

    /// <summary>
    /// Allocates the device management handle with a null target; until Set runs, Disconnect
    /// returns 0 and the other adapters return HRESULTs.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static ex* InitDeviceManagementHandle(ex* r)
    {
        IntPtr t = (nint)GCHandle.Alloc(null);
        *(int*)r = t.ToInt32();
        return r;
    }

    internal static CHawkConfigManaged* ConstructHawkConfigManaged(CHawkConfigManaged* r) { return r; }

    internal static void ConstructAtlObject(ATL.cu* r) { }

    /// <summary>
    /// CompareImages and the two group-part methods below return 0 without touching their outputs,
    /// so psaErrors and the output struct stay as the caller left them.
    /// </summary>
    internal static int CompareImages(DeviceCompareHelperAdapter* r, IMAGE_SEGMENTS* pActualImage, IMAGE_SEGMENTS* pNominalImage, tagSAFEARRAY** psaErrors) { return 0; }

    internal static int ExtractGroupCommunicationPart(DeviceCompareHelperAdapter* r, IMAGE_SEGMENTS* pImage, IHawk3DeviceDescriptor* pTarget, RESOURCE_LOCATION addressTableLocation, RESOURCE_LOCATION associationTableLocation, RESOURCE_LOCATION objectTableLocation, RESOURCE_LOCATION filterTableLocation, GROUP_COMMUNICATION_PART_EX* pGroupCommunicationPart) { return 0; }

    internal static int CompareGroupCommunicationParts(DeviceCompareHelperAdapter* r, GROUP_COMMUNICATION_PART_EX* pActualGroupCommunicationPart, GROUP_COMMUNICATION_PART_EX* pNominalGroupCommunicationPart, tagSAFEARRAY** psaErrors) { return 0; }

    /// <summary>
    /// Turns the 16-bit flag into a bool, with any nonzero value such as -1 meaning true, and
    /// forwards it to the compare helper whose handle sits at offset 8. It always returns 0;
    /// exceptions from the helper propagate.
    /// </summary>
    internal static int SetParametersLoaded(DeviceCompareHelperAdapter* r, short bLoaded)
    {
        byte @as;
        if (bLoaded == 0)
        {
            @as = 0;
        }
        else
        {
            @as = 1;
        }

        byte t = @as;
        GetCompareDeviceHelper((fm*)((byte*)r + 8)).SetParametersLoaded(t != 0);
        return 0;
    }

    /// <summary>
    /// Same conversion as SetParametersLoaded, forwarded to the communication-part setter of the
    /// same helper.
    /// </summary>
    internal static int SetCommunicationPartLoaded(DeviceCompareHelperAdapter* r, short bLoaded)
    {
        byte @as;
        if (bLoaded == 0)
        {
            @as = 0;
        }
        else
        {
            @as = 1;
        }

        byte t = @as;
        GetCompareDeviceHelper((fm*)((byte*)r + 8)).SetCommunicationPartLoaded(t != 0);
        return 0;
    }

    /// <summary>
    /// Rejects every interface id: clears *ppvObject and returns a fixed negative HRESULT. With
    /// AddRef and Release both returning 0, this object does no reference counting.
    /// </summary>
    internal static int QueryInterface(ATL.fl* r, _GUID* __unnamed000, void** ppvObject)
    {
        *(int*)ppvObject = 0;
        return -2147467262;
    }

    internal static uint AddRef(ATL.fl* r) { return 0U; }

    internal static uint Release(ATL.fl* r) { return 0U; }

    [SecuritySafeCritical]
    internal static Cyteza.Ets.Sdk.PlugIn.CompareDeviceHelper GetCompareDeviceHelper(fm* r)
    {
        nint t = new IntPtr(*(int*)r);
        GCHandle @as = (GCHandle)t;
        return (Cyteza.Ets.Sdk.PlugIn.CompareDeviceHelper)@as.Target;
    }

    /// <summary>
    /// Replaces the compare helper target in place.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static fm* SetCompareDeviceHelper(fm* r, Cyteza.Ets.Sdk.PlugIn.CompareDeviceHelper t)
    {
        nint @as = new IntPtr(*(int*)r);
        GCHandle by = (GCHandle)@as;
        by.Target = t;
        return r;
    }

    /// <summary>
    /// Frees the compare helper handle and zeroes the slot; SetParametersLoaded must not run on
    /// that adapter afterwards.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void FreeCompareDeviceHelperHandle(fm* r)
    {
        nint t = new IntPtr(*(int*)r);
        GCHandle @as = (GCHandle)t;
        @as.Free();
        *(int*)r = 0;
    }

    /// <summary>
    /// Allocates the compare helper handle with a null target.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static fm* InitCompareDeviceHelperHandle(fm* r)
    {
        IntPtr t = (nint)GCHandle.Alloc(null);
        *(int*)r = t.ToInt32();
        return r;
    }

    /// <summary>
    /// Returns null for a null pointer; otherwise copies characters up to the first null character
    /// into a new string.
    /// </summary>
    internal static string ToManagedString(char** _from_object)
    {
        char* r = *_from_object;
        string t;
        if (r == null)
        {
            t = null;
        }
        else
        {
            t = new string(r);
        }

        return t;
    }

    /// <summary>
    /// The device-info progress callbacks accept everything and return 0; DeviceInfoGetLocale
    /// leaves *plcid unwritten.
    /// </summary>
    internal static int DeviceInfoProgress(Cyteza.Ets.Compatibility.Hawk.HawkDeviceInfoPluginWrapperProgressImpl* r, uint ulProgress, uint ulProgressMax, uint ulStatusCode, char* szStatusText) { return 0; }

    internal static int DeviceInfoCheckCancel(Cyteza.Ets.Compatibility.Hawk.HawkDeviceInfoPluginWrapperProgressImpl* r) { return 0; }

    internal static int DeviceInfoReportError(Cyteza.Ets.Compatibility.Hawk.HawkDeviceInfoPluginWrapperProgressImpl* r, int hr, IErrorInfo* pErrorInfo, uint uMbType) { return 0; }

    internal static int DeviceInfoGetLocale(Cyteza.Ets.Compatibility.Hawk.HawkDeviceInfoPluginWrapperProgressImpl* r, uint* plcid) { return 0; }

    internal static int DeviceInfoNotify(Cyteza.Ets.Compatibility.Hawk.HawkDeviceInfoPluginWrapperProgressImpl* r, uint dwId) { return 0; }

    /// <summary>
    /// Casts the target of the handle in the first four bytes to the device info plugin wrapper
    /// type.
    /// </summary>
    [SecuritySafeCritical]
    internal static Cyteza.Ets.Compatibility.Hawk.HawkDeviceInfoPluginWrapper GetDeviceInfoPluginWrapper(fn* r)
    {
        nint t = new IntPtr(*(int*)r);
        GCHandle @as = (GCHandle)t;
        return (Cyteza.Ets.Compatibility.Hawk.HawkDeviceInfoPluginWrapper)@as.Target;
    }

    /// <summary>
    /// Frees the plugin wrapper handle and zeroes the slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void FreeDeviceInfoPluginWrapperHandle(fn* r)
    {
        nint t = new IntPtr(*(int*)r);
        GCHandle @as = (GCHandle)t;
        @as.Free();
        *(int*)r = 0;
    }

    /// <summary>
    /// Allocates the plugin wrapper handle with a null target.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static fn* InitDeviceInfoPluginWrapperHandle(fn* r)
    {
        IntPtr t = (nint)GCHandle.Alloc(null);
        *(int*)r = t.ToInt32();
        return r;
    }

    /// <summary>
    /// Same as ToManagedString: the length stored before a BSTR is not read, so copying stops at
    /// the first null character.
    /// </summary>
    internal static string BstrToManagedString(char** _from_object)
    {
        char* r = *_from_object;
        string t;
        if (r == null)
        {
            t = null;
        }
        else
        {
            t = new string(r);
        }

        return t;
    }

    /// <summary>
    /// Replaces the plugin wrapper target in place.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static fn* SetDeviceInfoPluginWrapper(fn* r, Cyteza.Ets.Compatibility.Hawk.HawkDeviceInfoPluginWrapper t)
    {
        nint @as = new IntPtr(*(int*)r);
        GCHandle by = (GCHandle)@as;
        by.Target = t;
        return r;
    }

    /// <summary>
    /// Makes the variant hold a BSTR copy of lpszSrc, with type tag 8 and the string pointer at
    /// offset 8. A failed clear or a failed allocation is passed to aeh; after a failed allocation
    /// the variant carries tag 10 and the failing code.
    /// </summary>
    internal static ATL.CComVariant* AssignString(ATL.CComVariant* r, char* lpszSrc)
    {
        // Optimization: no need to do assignment if we already have it.
        if (*(short*)r == 8)
        {
            // The same pointer means this BSTR is already held; returning early also avoids
            // VariantClear freeing the string before it is copied.
            if (*(int*)((byte*)r + 8) == (nint)lpszSrc)
            {
                return r;
            }
        }

        int @as = VariantClear((tagVARIANT*)r);
        if (@as < 0)
        {
            aeh(@as);
        }

        *(short*)r = 8;
        // A null source yields a null pointer under tag 8, which is not treated as a failure.
        char* t = SysAllocString(lpszSrc);
        *(int*)((byte*)r + 8) = (int)t;
        if (t == null && lpszSrc != null)
        {
            *(short*)r = 10;
            *(int*)((byte*)r + 8) = unchecked((int)2147024882U);
            aeh(unchecked((int)2147024882U));
        }

        return r;
    }

    /// <summary>
    /// The download progress callbacks accept everything and return 0; DownloadGetLocale leaves
    /// *plcid unwritten.
    /// </summary>
    internal static int DownloadProgress(Cyteza.Ets.Compatibility.Hawk.HawkDownloadPluginWrapperProgressImpl* r, uint ulProgress, uint ulProgressMax, uint ulStatusCode, char* szStatusText) { return 0; }

    internal static int DownloadCheckCancel(Cyteza.Ets.Compatibility.Hawk.HawkDownloadPluginWrapperProgressImpl* r) { return 0; }

    internal static int DownloadReportError(Cyteza.Ets.Compatibility.Hawk.HawkDownloadPluginWrapperProgressImpl* r, int hr, IErrorInfo* pErrorInfo, uint uMbType) { return 0; }

    internal static int DownloadGetLocale(Cyteza.Ets.Compatibility.Hawk.HawkDownloadPluginWrapperProgressImpl* r, uint* plcid) { return 0; }

    internal static int DownloadNotify(Cyteza.Ets.Compatibility.Hawk.HawkDownloadPluginWrapperProgressImpl* r, uint dwId) { return 0; }

    /// <summary>
    /// Casts the target of the handle in the first four bytes to the download plugin wrapper type.
    /// </summary>
    [SecuritySafeCritical]
    internal static Cyteza.Ets.Compatibility.Hawk.HawkDownloadPluginWrapper GetDownloadPluginWrapper(ga* r)
    {
        nint t = new IntPtr(*(int*)r);
        GCHandle @as = (GCHandle)t;
        return (Cyteza.Ets.Compatibility.Hawk.HawkDownloadPluginWrapper)@as.Target;
    }

    /// <summary>
    /// Frees the download wrapper handle and zeroes the slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void FreeDownloadPluginWrapperHandle(ga* r)
    {
        nint t = new IntPtr(*(int*)r);
        GCHandle @as = (GCHandle)t;
        @as.Free();
        *(int*)r = 0;
    }

    /// <summary>
    /// Allocates the download wrapper handle with a null target.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static ga* InitDownloadPluginWrapperHandle(ga* r)
    {
        IntPtr t = (nint)GCHandle.Alloc(null);
        *(int*)r = t.ToInt32();
        return r;
    }

    /// <summary>
    /// Replaces the download wrapper target in place.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static ga* SetDownloadPluginWrapper(ga* r, Cyteza.Ets.Compatibility.Hawk.HawkDownloadPluginWrapper t)
    {
        nint @as = new IntPtr(*(int*)r);
        GCHandle by = (GCHandle)@as;
        by.Target = t;
        return r;
    }

    /// <summary>
    /// Stores the helper, or null, as the target of the reconstruction helper handle.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static dt* SetReconstructionHelper(dt* r, Cyteza.Ets.Sdk.Reconstruction.IReconstructionHelper t)
    {
        nint @as = new IntPtr(*(int*)r);
        GCHandle by = (GCHandle)@as;
        by.Target = t;
        return r;
    }

    internal static CReconstructParameterHelperManaged* ConstructReconstructParameterHelperManaged(CReconstructParameterHelperManaged* r) { return r; }

    /// <summary>
    /// Wraps the load control bytes in a procedure object tagged with the fixed interpreter class
    /// id, then returns the stream produced by the overload that takes that object.
    /// </summary>
    internal static IStream* ConvertToEts3(Cyteza.Ets.Sdk.LoadControls.LoadControls loadControls)
    {
        Cyteza.Ets.Compatibility.Utility.HawkLegacyProcedure r = new();
        Guid t = Cyteza.Ets.Sdk.LoadControls.LoadControl.Adm1InterpreterClsid;
        r.Interpreter = t;
        r.Data = loadControls.GetLoadControlBytes();
        return ConvertToEts3(r);
    }

    internal static CStdDeviceManaged* ConstructStdDeviceManaged(CStdDeviceManaged* r) { return r; }

    /// <summary>
    /// GetReconstructionHelper and ToReconstructionHelper read the same slot and cast to the helper
    /// interface; a target that does not implement it throws InvalidCastException.
    /// </summary>
    [SecuritySafeCritical]
    internal static Cyteza.Ets.Sdk.Reconstruction.IReconstructionHelper GetReconstructionHelper(dt* r)
    {
        nint t = new IntPtr(*(int*)r);
        GCHandle @as = (GCHandle)t;
        return (Cyteza.Ets.Sdk.Reconstruction.IReconstructionHelper)@as.Target;
    }

    [SecuritySafeCritical]
    internal static Cyteza.Ets.Sdk.Reconstruction.IReconstructionHelper ToReconstructionHelper(dt* r)
    {
        nint t = new IntPtr(*(int*)r);
        GCHandle @as = (GCHandle)t;
        return (Cyteza.Ets.Sdk.Reconstruction.IReconstructionHelper)@as.Target;
    }

    /// <summary>
    /// Carries both the exception that stopped loading and the one raised while cleaning up, so
    /// neither is lost.
    /// </summary>
    internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException)
    {
        throw new b.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    }

    internal static void ThrowModuleLoadException(string errorMessage) { throw new b.ModuleLoadException(errorMessage); }

    internal static void ThrowModuleLoadException(string errorMessage, Exception innerException) { throw new b.ModuleLoadException(errorMessage, innerException); }

    /// <summary>
    /// Adds the handler to the module uninitializer; InitializeUninitializer registers DomainUnload
    /// this way.
    /// </summary>
    internal static void RegisterModuleUninitializer(EventHandler handler) { b.ModuleUninitializer._ModuleUninitializer.AddHandler(handler); }

    /// <summary>
    /// Builds a Guid from the native layout: a 4-byte value at 0, 2-byte values at 4 and 6, then
    /// the eight bytes at 8 to 15 in order.
    /// </summary>
    [SecuritySafeCritical]
    internal static Guid FromGUID(_GUID* guid)
    {
        Guid r = new(*(uint*)guid, *(ushort*)((byte*)guid + 4), *(ushort*)((byte*)guid + 6), *(byte*)((byte*)guid + 8), *(byte*)((byte*)guid + 9), *(byte*)((byte*)guid + 10), *(byte*)((byte*)guid + 11), *(byte*)((byte*)guid + 12), *(byte*)((byte*)guid + 13), *(byte*)((byte*)guid + 14), *(byte*)((byte*)guid + 15));
        return r;
    }

    /// <summary>
    /// Returns false while the recorded native entry reason is 0 or 1, and true for any other
    /// value.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool __scrt_is_safe_for_managed_code()
    {
        uint r = __scrt_native_dllmain_reason;
        switch (r)
        {
            case 0U:
            case 1U:
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// The cookie is ignored; the method returns 0 after the KeepAlive call on a boxed constant.
    /// </summary>
    [SecuritySafeCritical]
    internal static int KeepDomainAlive(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    /// <summary>
    /// True when either condition holds: amz() with ada clear, or ana() with adi clear while native
    /// start-up is still uninitialized.
    /// </summary>
    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInitializationNeeded()
    {
        int r;
        if ((amz() && !ada) || (ana() && !adi && __scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized))
        {
            r = 1;
        }
        else
        {
            r = 0;
        }

        return (byte)r != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInitialized() => acy;

    /// <summary>
    /// Each Reset method writes 0 or false into exactly one marker field and touches nothing else.
    /// </summary>
    internal static void ResetInitialized()
    {
        Initialized = 0;
    }

    internal static void ResetUninitialized()
    {
        Uninitialized = 0;
    }

    internal static void ResetIsDefaultDomain()
    {
        IsDefaultDomain = false;
    }

    internal static void ResetInitializedPerAppDomain()
    {
        InitializedPerAppDomain = 0;
    }

    internal static void ResetInitializedPerProcess()
    {
        InitializedPerProcess = 0;
    }

    internal static void ResetInitializedVtables()
    {
        InitializedVtables = 0;
    }

    internal static void ResetInitializedNative()
    {
        InitializedNative = 0;
    }

    /// <summary>
    /// Stores this stage's message before calling ane, so if ane throws, the message later read
    /// through GetErrorMessage names this stage.
    /// </summary>
    [SecuritySafeCritical]
    internal static void InitializeDefaultAppDomain(b.LanguageSupport* r)
    {
        SetErrorMessage((gj*)r, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        ane();
    }

    /// <summary>
    /// Stores the stage message first, then registers DomainUnload to run when the module is
    /// uninitialized.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void InitializeUninitializer(b.LanguageSupport* r)
    {
        SetErrorMessage((gj*)r, "The C++ module failed to load during registration for the unload events.\n");
        RegisterModuleUninitializer(DomainUnload);
    }

    [SecurityCritical]
    internal static void ProcessAppDomainExit()
    {
        _app_exit_callback();
    }

    /// <summary>
    /// Runs _exit_callback and clears ada. When adf is set it also calls _cexit, marks native
    /// start-up as uninitialized and clears adf, so _cexit runs once for each time adf was set.
    /// Then it clears adi and returns 0.
    /// </summary>
    [SecurityCritical]
    internal static int NativeExitCallback(void* cookie)
    {
        _exit_callback();
        ada = false;
        if (adf)
        {
            _cexit();
            __scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
            adf = false;
        }

        adi = false;
        return 0;
    }

    /// <summary>
    /// Runs exit work only while Initialized is nonzero, and only once: Interlocked.Exchange
    /// returns the old value, so among racing calls only the first sees 0. After decrementing adb
    /// it always runs the app-domain exit processing, and calls anv only when the count has reached
    /// 0.
    /// </summary>
    [PrePrepareMethod]
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static void DomainUnload(object A_0, EventArgs A_1)
    {
        if (Initialized != 0)
        {
            if (Interlocked.Exchange(ref Uninitialized, 1) == 0)
            {
                bool r = Interlocked.Decrement(ref adb) == 0;
                ProcessAppDomainExit();
                if (r)
                {
                    anv();
                }
            }
        }
    }

    /// <summary>
    /// Undoes the adb increment made in Initialize: decrements, runs the app-domain exit processing
    /// and calls anv when the count reaches 0. Any exception here is rethrown as a nested
    /// module-load exception carrying both the original and the new exception.
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void Cleanup(b.LanguageSupport* r, Exception innerException)
    {
        try
        {
            bool @as = Interlocked.Decrement(ref adb) == 0;
            ProcessAppDomainExit();
            if (@as)
            {
                anv();
            }
        }
        catch (Exception t)
        {
            ThrowNestedModuleLoadException(innerException, t);
        }
    }

    /// <summary>
    /// Allocates the error-message handle; DestructLanguageSupport must free it once.
    /// </summary>
    [SecurityCritical]
    internal static b.LanguageSupport* ConstructLanguageSupport(b.LanguageSupport* r)
    {
        InitErrorMessageHandle((gj*)r);
        return r;
    }

    [SecurityCritical]
    internal static void DestructLanguageSupport(b.LanguageSupport* r)
    {
        FreeErrorMessageHandle((gj*)r);
    }

    /// <summary>
    /// Sets a generic message, increments adb and then calls ans. On failure it cleans up only if
    /// the increment took place, then throws ModuleLoadException with the message of the latest
    /// stage.
    /// </summary>
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [DebuggerStepThrough]
    internal static void Initialize(b.LanguageSupport* r)
    {
        bool t = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            SetErrorMessage((gj*)r, "The C++ module failed to load.\n");
            // The increment and the flag are set inside the finally of a constrained region, so a
            // thread abort cannot land between them. t is therefore true exactly when adb was
            // incremented, and Cleanup never decrements a count that was not raised.
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref adb);
                t = true;
            }

            ans(r);
        }
        catch (Exception @as)
        {
            if (t)
            {
                Cleanup(r, @as);
            }

            // Reads whatever message the last SetErrorMessage stored, so the exception names the
            // stage that failed.
            ThrowModuleLoadException(GetErrorMessage((gj*)r), @as);
        }
    }

    /// <summary>
    /// Casts the handle's target to string; before any SetErrorMessage the target is null, so null
    /// is returned.
    /// </summary>
    [SecuritySafeCritical]
    internal static string GetErrorMessage(gj* r)
    {
        nint t = new IntPtr(*(int*)r);
        GCHandle @as = (GCHandle)t;
        return (string)@as.Target;
    }

    /// <summary>
    /// Retargets the existing handle; each stage calls this before its work so a failure reports
    /// that stage.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static gj* SetErrorMessage(gj* r, string t)
    {
        nint @as = new IntPtr(*(int*)r);
        GCHandle by = (GCHandle)@as;
        by.Target = t;
        return r;
    }

    /// <summary>
    /// Frees the message handle and zeroes the slot, after which GetErrorMessage on it throws.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void FreeErrorMessageHandle(gj* r)
    {
        nint t = new IntPtr(*(int*)r);
        GCHandle @as = (GCHandle)t;
        @as.Free();
        *(int*)r = 0;
    }

    /// <summary>
    /// Allocates the message handle with a null target.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static gj* InitErrorMessageHandle(gj* r)
    {
        IntPtr t = (nint)GCHandle.Alloc(null);
        *(int*)r = t.ToInt32();
        return r;
    }

    /// <summary>
    /// Returns the GCHandle boxed as ValueType, or null when no handle value is stored.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static ValueType GetLockHandle()
    {
        if (LockHandle != null)
        {
            nint r = new IntPtr(LockHandle);
            return (ValueType)GCHandle.FromIntPtr(r);
        }

        return null;
    }

    /// <summary>
    /// Clears the raw field first, then hands the object to aoh.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void SetLockObject(object value)
    {
        LockHandle = null;
        aoh(value);
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsLockInitialized() => aoi() != null;

    /// <summary>
    /// Creates a lock object on the first reference, or once the earlier one is gone, and restarts
    /// the count at 0 before counting this call. Example: three InitializeLock calls give a count
    /// of 3; the third UninitializeLock brings it to 0 and calls aoj.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void AddLockReference()
    {
        if (!IsLockInitialized())
        {
            SetLockObject(new object());
            LockReferenceCount = 0;
        }

        LockReferenceCount++;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void RemoveLockReference()
    {
        LockReferenceCount--;
        if (LockReferenceCount == 0)
        {
            aoj();
        }
    }

    /// <summary>
    /// Monitor.Enter throws ArgumentNullException if aoi() returns null, so the lock must be
    /// initialized first; TryEnterLock checks this.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void EnterLock()
    {
        Monitor.Enter(aoi());
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void ExitLock()
    {
        Monitor.Exit(aoi());
    }

    /// <summary>
    /// Enters only when a lock object exists and returns whether it did, so the caller knows
    /// whether an exit is owed.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryEnterLock()
    {
        bool r = false;
        if (IsLockInitialized())
        {
            EnterLock();
            r = true;
        }

        return r;
    }

    /// <summary>
    /// Exits only when a lock object exists; the caller must hold the monitor, or Monitor.Exit
    /// throws SynchronizationLockException.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryExitLock()
    {
        bool r = false;
        if (IsLockInitialized())
        {
            ExitLock();
            r = true;
        }

        return r;
    }

    /// <summary>
    /// Adds a reference, which creates the lock object when needed, and returns true when an object
    /// exists afterwards.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool InitializeLock()
    {
        AddLockReference();
        return IsLockInitialized();
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void UninitializeLock() => RemoveLockReference();

    /// <summary>
    /// Appends func to an encoded at-exit list under the module lock. Entries take 4 bytes,
    /// *__pexit_list_size is the capacity in entries, and the begin and end fields hold encoded
    /// pointers. Returns 0 once func is stored, and -1 for a null func, when no lock object exists,
    /// or when the list could not grow.
    /// </summary>
    [SecurityCritical]
    internal static int _atexit_helper(delegate*<void> func, uint* __pexit_list_size, delegate*<void>** __ponexitend_e, delegate*<void>** __ponexitbegin_e)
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
                // An OutOfMemoryException anywhere in this block, including a failed fallback
                // grow, is caught by the outer handler; registered stays null and -1 is returned.
                try
                {
                    delegate*<void>* begin = (delegate*<void>*)DecodePointer(*__ponexitbegin_e);
                    delegate*<void>* end = (delegate*<void>*)DecodePointer(*__ponexitend_e);
                    // Byte distance between the decoded ends; usedBytes >> 2 gives the number of
                    // entries in use.
                    int usedBytes = (int)((byte*)end - (byte*)begin);

                    // Grows once the entries in use reach capacity: with a capacity of 32 and 32
                    // entries used, 31 < 32 holds.
                    if (*__pexit_list_size - 1U < ((uint)usedBytes >> 2))
                    {
                        try
                        {
                            // Adds at most 2048 bytes: a 128-byte list (32 entries) grows to 256
                            // bytes and capacity 64, and a 16384-byte list (4096 entries) grows by
                            // 2048 bytes to 4608 entries, matching the capacity step of at most
                            // 512.
                            uint listBytes = *__pexit_list_size * 4U;
                            uint growBytes = listBytes < 2048U ? listBytes : 2048U;
                            IntPtr block = Marshal.ReAllocHGlobal(new IntPtr(begin), new IntPtr((int)(listBytes + growBytes)));
                            end = (delegate*<void>*)((byte*)block.ToPointer() + usedBytes);
                            begin = (delegate*<void>*)block.ToPointer();
                            uint listSize = *__pexit_list_size;
                            *__pexit_list_size = listSize + (512U < listSize ? 512U : listSize);
                        }
                        catch (OutOfMemoryException)
                        {
                            // Fallback when the large grow fails: adds only 16 bytes, that is 4
                            // entries. begin and end still hold the old pointers here, so the used
                            // offset is recomputed from them.
                            IntPtr block = Marshal.ReAllocHGlobal(new IntPtr(begin), new IntPtr((int)*__pexit_list_size * 4 + 16));
                            end = (delegate*<void>*)((byte*)block.ToPointer() + ((byte*)end - (byte*)begin));
                            begin = (delegate*<void>*)block.ToPointer();
                            *__pexit_list_size += 4U;
                        }
                    }

                    *end = func;
                    // The entry is written and end advanced before the re-encoded pointers are
                    // published, so the shared fields never point past written data.
                    end++;
                    // Marks success; the return value is decided by this alone.
                    registered = func;
                    *__ponexitbegin_e = (delegate*<void>*)EncodePointer(begin);
                    *__ponexitend_e = (delegate*<void>*)EncodePointer(end);
                }
                catch (OutOfMemoryException)
                {
                }
            }
            finally
            {
                // Releases the lock even when growing throws something other than
                // OutOfMemoryException.
                TryExitLock();
            }
        }

        return registered != null ? 0 : -1;
    }

    /// <summary>
    /// Sets up the list behind ads, adw and adt: 128 bytes for 32 four-byte entries, with begin and
    /// end holding the same encoded pointer, which means empty. Returns 1 only when the lock is
    /// initialized; otherwise nothing is allocated and 0 is returned.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static int _initatexit_m()
    {
        bool @as = true;
        int t = 0;
        if (InitializeLock() == @as)
        {
            IntPtr r = Marshal.AllocHGlobal(128);
            ads = (delegate*<void>*)EncodePointer(r.ToPointer());
            adw = ads;

            adt = 32U;

            t = 1;
        }

        return t;
    }

    /// <summary>
    /// Same set-up for the per-domain list fields, but it returns 1 even when the lock is not
    /// initialized and nothing was allocated.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static int _initatexit_app_domain()
    {
        bool t = true;
        if (InitializeLock() == t)
        {
            System.IntPtr r = Marshal.AllocHGlobal(128);

            __onexitbegin_app_domain = (delegate*<void>*)EncodePointer(r.ToPointer());

            __onexitend_app_domain = __onexitbegin_app_domain;

            __exit_list_size_app_domain = 32U;
        }

        return 1;
    }

    /// <summary>
    /// Exception filter: reads the record pointer from the first field of the exception pointers. A
    /// record whose first int differs from the fixed code returns 0, so the search for a handler
    /// continues. A match is stored, with its context from the second field at offset 4, as the
    /// current exception, and then terminate is called.
    /// </summary>
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityPermission(SecurityAction.Assert, UnmanagedCode = true)]
    internal static int TerminateOnCppException(_EXCEPTION_POINTERS* pExPtrs)
    {
        EHExceptionRecord* r = (EHExceptionRecord*)*(int*)pExPtrs;
        if (*(int*)r != -529697949)
        {
            return 0;
        }

        *(int*)__current_exception() = (int)r;
        int t = *(int*)((byte*)pExPtrs + 4);
        *(int*)__current_exception_context() = t;
        terminate();
        return 0;
    }

    /// <summary>
    /// Returns the handle of the module that defines b.ThisModule.
    /// </summary>
    [DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle()
    {
        return typeof(b.ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// Treats the value of the given pointer as a metadata method token of that module, casts it to
    /// int, resolves it and returns the method's native entry point; a token that is not in the
    /// module makes ResolveMethodHandle throw.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
    {
        IntPtr r;
        RuntimeMethodHandle t;
        ModuleHandle @as = GetThisModuleHandle();
        t = @as.ResolveMethodHandle((int)methodToken);
        r = t.GetFunctionPointer();
        return (delegate*<void*>)r.ToPointer();
    }
}
