/*
 * Binds native Windows, C runtime, COM-allocator and in-image functions, and builds on them a
 * layer of helpers that treat native objects as raw pointers read at fixed byte offsets: strings,
 * stack-or-heap temporary buffers, a growable string map, registry keys, a parse buffer and
 * logging sources. Managed objects such as log4net loggers and error-message strings cross into
 * native memory as GCHandle values stored as 32-bit integers; a slot must be filled by the
 * matching Alloc method before any Get, Set or Free touches it. The last group drives module load
 * and unload. Initialize counts the domain in _domainCount, Cleanup and DomainUnload count it
 * down, and only the call that brings the count to zero runs the exit callback. A
 * reference-counted lock and encoded begin/end pointers over unmanaged arrays make up the exit
 * lists that those callbacks work through.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using ATL;
using CrtImplementationDetails;
using Cyteza.Ets.Compatibility.EtecFwk;
using log4net;
using msclr.interop.details;
using std;

internal partial class Module1
{
    /// <summary>
    /// FixedAddressValueType keeps each of these statics at one memory location, so native code
    /// that holds their address reads the current value; the Reset methods near the end put the
    /// Progress fields back to NotStarted.
    /// </summary>
    [FixedAddressValueType]
    internal static Progress _pureManagedProgress;

    /// <summary>
    /// Set to 1 by the Interlocked.Exchange in DomainUnload, so only the first unload call after
    /// initialization does the teardown work.
    /// </summary>
    [FixedAddressValueType]
    internal static int _uninitialized;

    [FixedAddressValueType]
    internal static Progress _managedProgress;

    /// <summary>
    /// DomainUnload does nothing while this is 0; ResetInitialized clears it.
    /// </summary>
    [FixedAddressValueType]
    internal static int _initialized;

    [FixedAddressValueType]
    internal static Progress __clrProgress;

    [FixedAddressValueType]
    internal static bool __scrt_is_ucrtbase_definitely_pure_managed;

    [FixedAddressValueType]
    internal static Progress __domainProgress;

    /// <summary>
    /// Encoded pointer to the next free slot of the app-domain exit list; it equals
    /// __onexitbegin_app_domain while the list is empty.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitend_app_domain;

    /// <summary>
    /// Holds a GCHandle value rather than an object reference; AtExitLockHandle turns it back into
    /// a GCHandle, and null means no lock exists yet.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe void* _atExitLock;

    /// <summary>
    /// Counts AtExitLockAddRef calls not yet matched by AtExitLockRemoveRef; the lock is destroyed
    /// when it returns to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int _atExitLockRefCount;

    /// <summary>
    /// Capacity of the app-domain exit list in entries, set to 32 when the 128-byte block is
    /// allocated.
    /// </summary>
    [FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;

    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;

    /// <summary>
    /// Counterpart of EncodePointer: the exit-list pointers are stored encoded, so they have to be
    /// decoded before they are dereferenced.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* DecodePointer(void* _Ptr);

    [DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
    [SuppressUnmanagedCodeSecurity]
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    public static extern unsafe void* EncodePointer(void* _Ptr);

    /// <summary>
    /// Declarations marked Unmanaged with PreserveSig and no DllImport are implemented in native
    /// code in this same image and are called directly, with no marshaling.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int ViaAppDomainIdUnmanaged();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* EventManagerGetEventInterface(_GUID* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void FwkManagerRegisterDomRoot(IUnknown* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void EventManagerCleanup();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CAtlComModule* ConstructAtlComModule(CAtlComModule* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int InitializeCriticalSectionEx(_RTL_CRITICAL_SECTION* p0, uint p1, uint p2);

    /// <summary>
    /// SetLastError = true on the Win32 imports lets GetLastError, HResultFromLastError and
    /// InitComCriticalSection read the failure code right after a failed call.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "WideCharToMultiByte", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int WideCharToMultiByte(uint CodePage, uint dwFlags, char* lpWideCharStr, int cchWideChar, sbyte* lpMultiByteStr, int cbMultiByte, sbyte* lpDefaultChar, int* lpUsedDefaultChar);

    [DllImport("VCRUNTIME140.dll", EntryPoint = "memset", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* memset(void* _Dst, int _Val, uint _Size);

    [DllImport("KERNEL32.dll", EntryPoint = "DeleteCriticalSection", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DeleteCriticalSection(_RTL_CRITICAL_SECTION* lpCriticalSection);

    [DllImport("ucrtbase.dll", EntryPoint = "free", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void free(void* _Block);

    [DllImport("VCRUNTIME140.dll", EntryPoint = "_CxxThrowException", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void _CxxThrowException(void* pExceptionObject, _s__ThrowInfo* pThrowInfo);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* NewArray(uint p0);

    [DllImport("KERNEL32.dll", EntryPoint = "RaiseException", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void RaiseException(uint dwExceptionCode, uint dwExceptionFlags, uint nNumberOfArguments, uint* lpArguments);

    [DllImport("ucrtbase.dll", EntryPoint = "_errno", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int* _errno();

    [DllImport("KERNEL32.dll", EntryPoint = "GetLastError", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint GetLastError();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void @delete(void* p0, uint p1);

    [DllImport("ucrtbase.dll", EntryPoint = "_invalid_parameter_noinfo", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _invalid_parameter_noinfo();

    [DllImport("VCRUNTIME140.dll", EntryPoint = "__std_exception_copy", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __std_exception_copy(__std_exception_data* _From, __std_exception_data* _To);

    [DllImport("VCRUNTIME140.dll", EntryPoint = "memcpy", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* memcpy(void* _Dst, void* _Src, uint _Size);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DeleteArray(void* p0, uint p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DeleteArray(void* p0);

    [DllImport("VCRUNTIME140.dll", EntryPoint = "__std_exception_destroy", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __std_exception_destroy(__std_exception_data* _Data);

    [DllImport("ucrtbase.dll", EntryPoint = "_invalid_parameter_noinfo_noreturn", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _invalid_parameter_noinfo_noreturn();

    [DllImport("VCRUNTIME140.dll", EntryPoint = "memcmp", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int memcmp(void* _Buf1, void* _Buf2, uint _Size);

    [DllImport("ucrtbase.dll", EntryPoint = "strlen", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint strlen(sbyte* _Str);

    [DllImport("KERNEL32.dll", EntryPoint = "MultiByteToWideChar", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MultiByteToWideChar(uint CodePage, uint dwFlags, sbyte* lpMultiByteStr, int cbMultiByte,
    char* lpWideCharStr, int cchWideChar);

    [DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void HandleNarrowString(sbyte* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* @new(uint p0);

    [DllImport("VCRUNTIME140.dll", EntryPoint = "memmove", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* memmove(void* _Dst, void* _Src, uint _Size);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CComClassFactory* ConstructClassFactory(CComClassFactory* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyLogStream(CLogStream* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyUnknownHolder(CComUnknownHolder* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CAtlModuleBase* ConstructAtlModuleBase(CAtlModuleBase* p0);

    [DllImport("ucrtbase.dll", EntryPoint = "wcsncpy_s", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int wcsncpy_s(char* _Dst, uint _DstSize, char* _Src, uint _MaxCount);

    [DllImport("ucrtbase.dll", EntryPoint = "malloc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* malloc(uint _Size);

    [DllImport("KERNEL32.dll", EntryPoint = "LoadLibraryExW", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HINSTANCE__* LoadLibraryExW(char* lpLibFileName, void* hFile, uint dwFlags);

    [DllImport("KERNEL32.dll", EntryPoint = "lstrcmpiW", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int lstrcmpiW(char* lpString1, char* lpString2);

    [DllImport("ADVAPI32.dll", EntryPoint = "RegCloseKey", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int RegCloseKey(HKEY__* hKey);

    [DllImport("ADVAPI32.dll", EntryPoint = "RegQueryInfoKeyW", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int RegQueryInfoKeyW(HKEY__* hKey, char* lpClass, uint* lpcchClass, uint* lpReserved,
    uint* lpcSubKeys, uint* lpcbMaxSubKeyLen, uint* lpcbMaxClassLen, uint* lpcValues, uint* lpcbMaxValueNameLen,
    uint* lpcbMaxValueLen, uint* lpcbSecurityDescriptor, _FILETIME* lpftLastWriteTime);

    [DllImport("ucrtbase.dll", EntryPoint = "wcslen", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint wcslen(char* _Str);

    [DllImport("KERNEL32.dll", EntryPoint = "FreeLibrary", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int FreeLibrary(HINSTANCE__* hLibModule);

    [DllImport("KERNEL32.dll", EntryPoint = "GetModuleHandleW", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HINSTANCE__* GetModuleHandleW(char* lpModuleName);

    [DllImport("VCRUNTIME140.dll", EntryPoint = "__CxxQueryExceptionSize", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int __CxxQueryExceptionSize();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* NewArray(uint p0, std.nothrow_t* p1);

    [DllImport("OLEAUT32.dll", EntryPoint = "SysFreeString", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void SysFreeString(char* bstrString);

    [DllImport("KERNEL32.dll", EntryPoint = "FindResourceW", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HRSRC__* FindResourceW(HINSTANCE__* hModule, char* lpName, char* lpType);

    [DllImport("ole32.dll", EntryPoint = "CoTaskMemRealloc", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* CoTaskMemRealloc(void* pv, uint cb);

    [DllImport("ADVAPI32.dll", EntryPoint = "RegDeleteKeyW", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int RegDeleteKeyW(HKEY__* hKey, char* lpSubKey);

    [DllImport("KERNEL32.dll", EntryPoint = "LoadResource", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* LoadResource(HINSTANCE__* hModule, HRSRC__* hResInfo);

    [DllImport("VCRUNTIME140.dll", EntryPoint = "wcsstr", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe char* wcsstr(char* _Str, char* _SubStr);

    [DllImport("VCRUNTIME140.dll", EntryPoint = "__CxxDetectRethrow", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxDetectRethrow(void* pExceptionObject);

    [DllImport("VCRUNTIME140.dll", EntryPoint = "__CxxUnregisterExceptionObject", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __CxxUnregisterExceptionObject(void* pExceptionObjectHeader, int isWinRTorCXCX);

    [DllImport("KERNEL32.dll", EntryPoint = "CloseHandle", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CloseHandle(void* hObject);

    [DllImport("VCRUNTIME140.dll", EntryPoint = "__CxxExceptionFilter", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxExceptionFilter(void* ppExcept, void* pType, int adjectives, void* pThrowInfo);

    [DllImport("ADVAPI32.dll", EntryPoint = "RegCreateKeyExW", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int RegCreateKeyExW(HKEY__* hKey, char* lpSubKey, uint Reserved, char* lpClass,
    uint dwOptions, uint samDesired, _SECURITY_ATTRIBUTES* lpSecurityAttributes, HKEY__** phkResult, uint* lpdwDisposition);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void @delete(void* p0, std.nothrow_t* p1);

    [DllImport("ADVAPI32.dll", EntryPoint = "RegEnumKeyExW", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int RegEnumKeyExW(HKEY__* hKey, uint dwIndex, char* lpName, uint* lpcchName, uint* lpReserved,
    char* lpClass, uint* lpcchClass, _FILETIME* lpftLastWriteTime);

    [DllImport("ADVAPI32.dll", EntryPoint = "RegSetValueExW", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int RegSetValueExW(HKEY__* hKey, char* lpValueName, uint Reserved, uint dwType, byte* lpData, uint cbData);

    [DllImport("USER32.dll", EntryPoint = "CharNextW", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe char* CharNextW(char* lpsz);

    [DllImport("ole32.dll", EntryPoint = "CoTaskMemFree", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void CoTaskMemFree(void* pv);

    [DllImport("ADVAPI32.dll", EntryPoint = "RegOpenKeyExW", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int RegOpenKeyExW(HKEY__* hKey, char* lpSubKey, uint ulOptions, uint samDesired, HKEY__** phkResult);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* @new(uint p0, std.nothrow_t* p1);

    [DllImport("ucrtbase.dll", EntryPoint = "_recalloc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* _recalloc(void* _Block, uint _Count, uint _Size);

    [DllImport("KERNEL32.dll", EntryPoint = "GetModuleFileNameW", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint GetModuleFileNameW(HINSTANCE__* hModule, char* lpFilename, uint nSize);

    [DllImport("ADVAPI32.dll", EntryPoint = "RegDeleteValueW", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int RegDeleteValueW(HKEY__* hKey, char* lpValueName);

    [DllImport("VCRUNTIME140.dll", EntryPoint = "__CxxRegisterExceptionObject", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxRegisterExceptionObject(void* pExceptionObject, void* _ImageBase);

    [DllImport("ole32.dll", EntryPoint = "CoTaskMemAlloc", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* CoTaskMemAlloc(uint cb);

    [DllImport("KERNEL32.dll", EntryPoint = "SizeofResource", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint SizeofResource(HINSTANCE__* hModule, HRSRC__* hResInfo);

    [DllImport("OLEAUT32.dll", EntryPoint = "VarUI4FromStr", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int VarUI4FromStr(char* strIn, uint lcid, uint dwFlags, uint* pulRet);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* _getFiberPtrId();

    [DllImport("ucrtbase.dll", EntryPoint = "_cexit", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _cexit();

    [DllImport("KERNEL32.dll", EntryPoint = "Sleep", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void Sleep(uint dwMilliseconds);

    [DllImport("ucrtbase.dll", EntryPoint = "abort", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void abort();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void __security_init_cookie();

    [DllImport("VCRUNTIME140.dll", EntryPoint = "__FrameUnwindFilter", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* _ExceptionInfo);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _Init_thread_wait(uint p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _Init_thread_notify();

    [DllImport("VCRUNTIME140.dll", EntryPoint = "__current_exception_context", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void** __current_exception_context();

    [DllImport("ucrtbase.dll", EntryPoint = "terminate", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void terminate();

    [DllImport("VCRUNTIME140.dll", EntryPoint = "__current_exception", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void** __current_exception();

    /// <summary>
    /// Returns the app-domain id reported by a new EtecFwkManaged instance; ViaAppDomainIdUnmanaged
    /// is the native entry point for the same query.
    /// </summary>
    internal static int ViaAppDomainIdManaged()
    {
        return new EtecFwkManaged().ManagedAppDomainId();
    }

    /// <summary>
    /// Raises a structured exception with no arguments through RaiseException, so the exception
    /// record carries only the code and flags.
    /// </summary>
    internal static unsafe void AtlRaiseException(uint dwExceptionCode, uint dwExceptionFlags) => RaiseException(dwExceptionCode, dwExceptionFlags, 0, null);

    /// <summary>
    /// The object is just its HRESULT in the first four bytes; the pointer is returned so
    /// construction can be chained.
    /// </summary>
    internal static unsafe CAtlException* ConstructAtlException(CAtlException* p, int hr)
    {
        *(int*)p = hr;
        return p;
    }

    internal static unsafe void DestroyComCriticalSection(CComCriticalSection* p)
    {
    }

    /// <summary>
    /// Returns 0 on success; otherwise turns GetLastError into an HRESULT, so error 8 becomes
    /// 0x80070008, while a value that is already zero or negative as an int is returned unchanged.
    /// </summary>
    internal static unsafe int InitComCriticalSection(CComCriticalSection* p)
    {
        uint lastWin32ErrorCode;
        var hrResult = 0;
        if (InitializeCriticalSectionEx((_RTL_CRITICAL_SECTION*)p, 0, 0) == 0)
        {
            lastWin32ErrorCode = GetLastError();
            var result = (int)((int)lastWin32ErrorCode <= 0 ? lastWin32ErrorCode : lastWin32ErrorCode & 0xFFFF | 0x80070000);
            hrResult = result;
        }

        return hrResult;
    }

    /// <summary>
    /// Reads the UI culture of the calling thread, so two threads can see different LCIDs.
    /// </summary>
    internal static int GetUiCultureLcid() => Thread.CurrentThread.CurrentUICulture.LCID;

    /// <summary>
    /// The buffer's first field is the array pointer, released with the array form of delete.
    /// </summary>
    internal static unsafe void DestroyNarrowCharBuffer(NarrowCharBuffer* p) => DeleteArray(*(void**)p);

    /// <summary>
    /// First pass of a two-pass conversion: with a null output buffer MultiByteToWideChar only
    /// reports how many wide characters it needs.
    /// </summary>
    internal static unsafe uint GetWideCharCount(sbyte* _str, uint _count)
    {
        // The count is passed on as a signed int, so anything above INT_MAX is rejected before the
        // cast can make it negative.
        if (_count > 2147483647) // INT_MAX
        {
            throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
        }

        var v = (uint)MultiByteToWideChar(3, default(uint), _str, (int)_count, null, default(int));
        // A zero result for non-empty input means the conversion failed; for empty input zero is
        // expected, and the method then returns 1, room for the terminator alone.
        if (v == 0 && _count != 0)
        {
            throw new ArgumentException(
                "Conversion from MultiByte to WideChar failed.  Please check the content of the string and/or locale settings.");
        }

        // Returns space required for the null terminator, as well
        return v + 1;
    }

    /// <summary>
    /// Second pass: _size is the capacity in wide characters that GetWideCharCount reported,
    /// terminator included.
    /// </summary>
    internal static unsafe void ConvertToWideChars(char* _dest, uint _size, sbyte* _src, uint _count)
    {
        if (_size > 2147483647 || _count > 2147483647) // INT_MAX
        {
            throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
        }

        var v = (uint)MultiByteToWideChar(3, default(uint), _src, (int)_count, _dest, (int)_size);
        // The result must leave one slot for the terminator. For example, with _size 4, a
        // 3-character result passes and dest[3] is set to 0, while a 4-character result throws. A
        // zero result is only accepted when _size is 1, so an empty string yields just the
        // terminator.
        if (v >= _size || v == 0 && _size != 1)
        {
            throw new ArgumentException(
                "Conversion from MultiByte to WideChar failed.  Please check the content of the string and/or locale settings.");
        }

        *(short*)&_dest[v] = 0;
    }

    /// <summary>
    /// The first bytes of the source are treated as a StdString holding the module name; offset 24
    /// holds a pointer to the GcRootLog cached for that name.
    /// </summary>
    internal static unsafe void SetLogSourceModuleName(CLogSourceManaged* p, sbyte* pszModuleName)
    {
        // An unchanged name does nothing and keeps the cached logger slot as it is.
        if (StringNotEquals((StdString*)p, pszModuleName))
        {
            var tlength = strlen(pszModuleName);
            AssignString((StdString*)p, pszModuleName, tlength);
            // After a rename the handle in the cached logger slot is freed and the 4-byte holder
            // deleted, so no logger resolved under the old name is kept.
            var t = *(GcRootLog**)((byte*)p + 24);
            if (t != null)
            {
                FreeGcRootLog(t);
                @delete((void*)t, 4);
            }

            *(GcRootLog**)((byte*)p + 24) = null;
        }
    }

    /// <summary>
    /// Turns a native severity into a query on the log4net logger; with no logger every severity
    /// reports false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsSeverityEnabled(CLogSourceManaged* p, LOGSEVERITY sev)
    {
        var logger = GetLogger(p);
        if (logger != null)
        {
            switch (sev)
            {
                // NONE always counts as enabled once a logger exists.
                case LOGSEVERITY.LOGSEVERITY_NONE: return (true);
                case LOGSEVERITY.LOGSEVERITY_FATAL: return (logger.IsFatalEnabled);
                case LOGSEVERITY.LOGSEVERITY_ERROR: return (logger.IsErrorEnabled);
                case LOGSEVERITY.LOGSEVERITY_WARN: return (logger.IsWarnEnabled);
                // log4net checks only debug here, so DEBUG, INFO and VERBOSE all depend on
                // IsDebugEnabled; any other value falls through to false.
                case LOGSEVERITY.LOGSEVERITY_DEBUG:
                case LOGSEVERITY.LOGSEVERITY_INFO:
                case LOGSEVERITY.LOGSEVERITY_VERBOSE:
                    return (logger.IsDebugEnabled);
            }
        }

        return (false);
    }

    /// <summary>
    /// Checks from most to least verbose and returns the first level that is on, so a logger with
    /// debug on reports DEBUG even if the others are on as well. INFO and VERBOSE are never
    /// returned.
    /// </summary>
    internal static unsafe LOGSEVERITY GetLogSeverity(CLogSourceManaged* p)
    {
        var logger = GetLogger(p);
        if (logger != null)
        {
            if (logger.IsDebugEnabled)
                return LOGSEVERITY.LOGSEVERITY_DEBUG;
            if (logger.IsWarnEnabled)
                return LOGSEVERITY.LOGSEVERITY_WARN;
            if (logger.IsErrorEnabled)
                return LOGSEVERITY.LOGSEVERITY_ERROR;
            if (logger.IsFatalEnabled)
                return LOGSEVERITY.LOGSEVERITY_FATAL;
        }

        return LOGSEVERITY.LOGSEVERITY_NONE;
    }

    /// <summary>
    /// The first four bytes of a GcRootLog hold a GCHandle value; the cast fails if the target is
    /// not an ILog.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe ILog GetLog(GcRootLog* p) => (ILog)GCHandle.FromIntPtr(new IntPtr(*(int*)p)).Target;

    /// <summary>
    /// Frees the handle and zeroes the slot, so later code can spot a released slot by its zero
    /// value. A second call reads a zero handle, so it must not be made.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeGcRootLog(GcRootLog* p)
    {
        var handle = GCHandle.FromIntPtr(new IntPtr(*(Int32*)p));
        handle.Free();
        *(Int32*)p = 0;
    }

    /// <summary>
    /// Same layout as NarrowCharBuffer: the array pointer is the first field.
    /// </summary>
    internal static unsafe void DestroyWideCharBuffer(WideCharBuffer* p) => DeleteArray(*(void**)p);

    internal static unsafe void DestroyStringVal(StringVal* p)
    {
    }

    internal static unsafe void DestroyStringStorage(StringStorage._Bxty* p)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool StringNotEquals(StdString* _Left, sbyte* _Right) => !StringEquals(_Left, _Right);

    /// <summary>
    /// A null native pointer gives a null managed string; otherwise the string is read up to its
    /// first zero byte.
    /// </summary>
    internal static unsafe string MarshalAnsiString(sbyte** _from_object)
    {
        var managedFrom = *_from_object;
        return managedFrom == null ? null : InternalAnsiToString(managedFrom, strlen(managedFrom));
    }

    /// <summary>
    /// Fixed limit reported for StdString lengths, whatever string is passed.
    /// </summary>
    internal static unsafe uint GetStringMaxSize(StdString* p) => 2147483647; // INT_MAX

    /// <summary>
    /// Over-allocates by 35 bytes, enough to round the address up to a 32-byte boundary and still
    /// fit a 4-byte back-pointer just below the returned block.
    /// </summary>
    internal static unsafe void* AllocateAligned(uint _Bytes)
    {
        var totalBytes = _Bytes + 35;
        // With unsigned arithmetic, _Bytes near UInt32.MaxValue wraps past zero on the +35, so a
        // total not above the request means overflow.
        if (totalBytes <= _Bytes)
            ThrowLengthError();
        var ptr = @new(totalBytes);
        if (ptr != null)
        {
            // Example: @new returns 0x1004; 0x1004 + 35 = 0x1027, and masking off the low five
            // bits gives 0x1020. The original 0x1004 is then stored at 0x101C so the block can
            // later be freed from the aligned address.
            var memblock = (void*)(((uint)ptr + 35) & 0xFFFFFFE0);
            ((uint*)memblock)[-1] = (uint)ptr;
            return memblock;
        }

        // Reached only when @new returns null; the noreturn handler is called and the null return
        // that follows is not meant to be used.
        _invalid_parameter_noinfo_noreturn();
        return null;
    }

    /// <summary>
    /// Reads the native string layout directly: the length is at offset 16 and the capacity at
    /// offset 20. A capacity of 16 or more means the characters sit on the heap and offset 0 holds
    /// a pointer to them; below that they are stored inline from offset 0.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool StringEquals(StdString* p, sbyte* _Ptr)
    {
        var r = strlen(_Ptr);
        var _Ptr2 = (sbyte*)p;
        if (*(uint*)((byte*)p + 20) >= 16)
            _Ptr2 = *(sbyte**)p;
        var s = *(uint*)((byte*)p + 16);
        // Example: "abc" stored inline has length 3 and capacity 15, so the inline bytes are
        // compared with memcmp; a length that differs from strlen returns false before any bytes
        // are compared.
        return s == r && memcmp(_Ptr2, _Ptr, s) == 0;
    }

    /// <summary>
    /// Copy that checks its arguments and returns an error number rather than throwing. Zero bytes
    /// to copy succeeds even with null pointers. A null destination fails with 22, leaving the
    /// destination untouched.
    /// </summary>
    internal static unsafe int MemcpySafe(void* _Destination, uint _DestinationSize, void* _Source, uint _SourceSize)
    {
        if (_SourceSize == 0)
            return 0;

        if (_Destination == null)
        {
            *_errno() = 22;
            _invalid_parameter_noinfo();
            return 22;
        }

        if (_Source != null && _DestinationSize >= _SourceSize)
        {
            memcpy(_Destination, _Source, _SourceSize);
            return 0;
        }

        // On every remaining failure the destination is zeroed first, so the caller never sees a
        // partly copied result.
        memset(_Destination, 0, _DestinationSize);
        if (_Source == null)
        {
            *_errno() = 22;

            _invalid_parameter_noinfo();
            return 22;
        }

        // A destination too small for the source fails with 34, after it has been zeroed; for
        // example, a 4-byte destination and an 8-byte source return 34 and leave 4 zero bytes.
        if (_DestinationSize < _SourceSize)
        {
            *_errno() = 34;
            _invalid_parameter_noinfo();
            return 34;
        }

        return 22;
    }

    /// <summary>
    /// Compares the 16-byte GUIDs as four 32-bit words and returns 1 or 0, an int flag rather than
    /// a bool.
    /// </summary>
    internal static unsafe int InlineIsEqualGUID(_GUID* rguid1, _GUID* rguid2) => *((int*)rguid1 + 0) == *((int*)rguid2 + 0) && *((int*)rguid1 + 1) == *((int*)rguid2 + 1) && *((int*)rguid1 + 2) == *((int*)rguid2 + 2) && *((int*)rguid1 + 3) == *((int*)rguid2 + 3) ? 1 : 0;

    /// <summary>
    /// The product is taken in 64 bits, so a count-times-size overflow returns null instead of
    /// wrapping into a small allocation.
    /// </summary>
    internal static unsafe void* TaskMemAllocArray(uint nCount, uint nSize)
    {
        var nBytes = (ulong)nCount * (ulong)nSize;
        uint sizeTotal;
        if (nBytes <= UInt32.MaxValue)
            sizeTotal = (uint)nBytes;
        else
            return null;
        return CoTaskMemAlloc(sizeTotal);
    }

    /// <summary>
    /// Same overflow rule as TaskMemAllocArray; on overflow the original block is left as it was
    /// and null is returned.
    /// </summary>
    internal static unsafe void* TaskMemReallocArray(void* pvMemory, uint nCount, uint nSize)
    {
        var nBytes = (ulong)nCount * (ulong)nSize;
        uint sizeTotal;
        if (nBytes <= UInt32.MaxValue)
            sizeTotal = (uint)nBytes;
        else
            return null;
        return CoTaskMemRealloc(pvMemory, sizeTotal);
    }

    /// <summary>
    /// maxSize counts wide characters and becomes bytes through the shift; the source length counts
    /// its terminator, so "ab" copies 6 bytes. A null source asks for 2 bytes and fails inside
    /// MemcpySafe, giving false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ocscpy_s(char* dest, uint maxSize, char* src) => MemcpySafe(dest, maxSize << 1, src, (uint)((src == null ? 0 : (int)wcslen(src)) * 2 + 2)) == 0;

    /// <summary>
    /// Maps a C runtime error number to an AtlThrow call: 0 and 80 pass through, 12 gets one
    /// HRESULT, 22 and 34 share a second, and any other value gets a generic third.
    /// </summary>
    internal static int AtlCrtErrorCheck(int nError)
    {
        switch (nError)
        {
            case 0:
            case 80:
                break;
            case 12:
                AtlThrow(unchecked((int)0x8007000E));
                break;
            case 22:
            case 34:
                AtlThrow(unchecked((int)0x80070057));
                break;
            default:
                AtlThrow(unchecked((int)0x80004005));
                break;
        }

        return (nError);
    }

    /// <summary>
    /// Same mapping as HResultFromWin32, applied to the calling thread's last Win32 error.
    /// </summary>
    internal static int HResultFromLastError()
    {
        var errorCode = GetLastError();
        return (int)((int)errorCode <= 0 ? errorCode : errorCode & 0xFFFF | 0x80070000);
    }

    /// <summary>
    /// A positive Win32 code keeps its low 16 bits and gains the 0x80070000 prefix, so 2 becomes
    /// 0x80070002; a zero or negative value is already an HRESULT and is returned unchanged.
    /// </summary>
    internal static int HResultFromWin32(uint nError) => (int)((int)nError <= 0 ? nError : nError & 0xFFFF | 0x80070000);

    /// <summary>
    /// Compares the four 32-bit words of the GUID with fixed constants and returns 1 only on a full
    /// match.
    /// </summary>
    internal static unsafe int IsEqualIUnknown(_GUID* rguid1) => (*((int*)rguid1 + 0) == 0 && *((int*)rguid1 + 1) == 0 && *((int*)rguid1 + 2) == 0xC0 &&
                                                                  *((int*)rguid1 + 3) == 0x46000000)
        ? 1
        : 0;

    /// <summary>
    /// Copies a wide string and writes each single quote twice. srcCount counts characters written,
    /// not read, and stays below destSizeInChars - 1 so the final terminator always fits.
    /// </summary>
    internal static unsafe void EscapeSingleQuotes(char* lpDest, uint destSizeInChars, char* lp)
    {
        // A size of 0 writes nothing at all, not even a terminator.
        if (destSizeInChars != 0)
        {
            uint srcCount = 0;
            // Example: destSizeInChars 10 and input a'b give a''b followed by the terminator. When
            // only one slot is left at a quote, the second quote is dropped rather than
            // overrunning the buffer.
            if (srcCount < destSizeInChars - 1)
            {
                do
                {
                    var ch = *(ushort*)lp;
                    if (ch == 0)
                        break;
                    *(ushort*)lpDest = ch;
                    lpDest++;
                    if (*(ushort*)lp == '\'')
                    {
                        srcCount++;
                        if (srcCount < destSizeInChars - 1)
                        {
                            *lpDest = '\'';
                            lpDest++;
                        }
                    }

                    lp++;
                    srcCount++;
                } while (srcCount < destSizeInChars - 1);
            }

            *lpDest = '\0';
        }
    }

    /// <summary>
    /// Closes the key only when the handle is set and then clears it, so calling this twice is
    /// harmless; the second field, at offset 4, is always reset to 0.
    /// </summary>
    internal static unsafe void CloseRegKey(CRegKey* p)
    {
        var t = *(HKEY__**)p;
        if (t != null)
        {
            RegCloseKey(t);
            *(HKEY__**)p = null;
        }

        *(uint*)((byte*)p + 4) = 0;
    }

    /// <summary>
    /// A null value returns the fixed code 13 without calling the registry. Otherwise the byte
    /// count includes the terminator, so "ab" stores 6 bytes.
    /// </summary>
    internal static unsafe int SetRegStringValue(CRegKey* p, char* pszValueName, char* pszValue, uint dwType)
    {
        if (pszValue == null)
            return 13;
        return RegSetValueExW(*(HKEY__**)p, pszValueName, 0, dwType, (byte*)pszValue, wcslen(pszValue) * 2 + 2);
    }

    /// <summary>
    /// Walks a double-terminated list of strings. Each pass adds one string's length plus its
    /// terminator, and the loop stops on the empty string, whose length plus one is 1.
    /// </summary>
    internal static unsafe int SetRegMultiStringValue(CRegKey* p, char* pszValueName, char* pszValue)
    {
        if (pszValue == null)
            return 13;
        uint nChars;
        var pszNextValue = pszValue;
        uint size = 0;
        do
        {
            nChars = wcslen(pszNextValue) + 1;
            pszNextValue += nChars;
            // Example: "a\0bc\0\0" gives passes of 2, 3 and 1 characters, so size is 6 chars, 12
            // bytes, which includes the final empty terminator. The value is written with type 7.
            size += nChars * sizeof(char);
        } while (nChars != 1);

        return RegSetValueExW(*(HKEY__**)p, pszValueName, 0, (uint)7, (byte*)pszValue, size);
    }

    /// <summary>
    /// Layout: current position at offset 0, capacity in characters at offset 4, buffer pointer at
    /// offset 8. A request below 100 is replaced with 1000, so 50 gets 1000 while 200 stays 200.
    /// </summary>
    internal static unsafe CRegParser.CParseBuffer* InitParseBuffer(CRegParser.CParseBuffer* p, Int32 nInitial)
    {
        nInitial = (nInitial >= 100 ? nInitial : 1000);
        *(int*)p = 0;
        *(int*)((byte*)p + 4) = nInitial;
        var pszParse = TaskMemAllocArray((uint)nInitial, 2);
        *(void**)((byte*)p + 8) = pszParse;
        // When the allocation fails the pointer stays null and the buffer is returned
        // uninitialized; callers have to check offset 8 before writing to it.
        if (pszParse != null) *(short*)pszParse = 0;
        return p;
    }

    /// <summary>
    /// Frees only the character buffer; CoTaskMemFree accepts a null pointer, so a failed
    /// InitParseBuffer can still be freed.
    /// </summary>
    internal static unsafe void FreeParseBuffer(CRegParser.CParseBuffer* p) => CoTaskMemFree(*(void**)((byte*)p + 8));

    /// <summary>
    /// Accepts upper- and lower-case hex digits; any other character returns 0, the same value as
    /// '0', so invalid input can't be told apart here.
    /// </summary>
    internal static byte HexCharToByte([MarshalAs(UnmanagedType.U2)] char ch)
    {
        switch (ch)
        {
            case '0':
            case '1':
            case '2':
            case '3':
            case '4':
            case '5':
            case '6':
            case '7':
            case '8':
            case '9':
                return (Byte)(ch - '0');
            case 'A':
            case 'B':
            case 'C':
            case 'D':
            case 'E':
            case 'F':
                return (Byte)(10 + (ch - 'A'));
            case 'a':
            case 'b':
            case 'c':
            case 'd':
            case 'e':
            case 'f':
                return (Byte)(10 + (ch - 'a'));
        }

        return 0;
    }

    /// <summary>
    /// Sets the reference count, the first field, to 0.
    /// </summary>
    internal static unsafe CComObjectRootBase* ConstructComObjectRootBase(CComObjectRootBase* p)
    {
        *(int*)p = 0;
        return p;
    }

    internal static unsafe void DestroyComObjectRootBase(CComObjectRootBase* p)
    {
    }

    /// <summary>
    /// Keeps hr if it already shows failure (negative), otherwise replaces it with hrNew; for
    /// example hr 0 and hrNew -1 give -1. The file, line and expression arguments are ignored.
    /// </summary>
    internal static unsafe int ReportParamError(sbyte* __unnamed000, uint __unnamed001, sbyte* __unnamed002, int hr, int hrNew) => (hr < 0 ? hr : hrNew);

    /// <summary>
    /// The log stream's first field is its IUnknown interface, so the object pointer can be
    /// reinterpreted as the interface pointer.
    /// </summary>
    internal static unsafe IUnknown* GetLogStreamUnknown(CLogStream* p) => (IUnknown*)p;

    /// <summary>
    /// A null outer object chooses the non-aggregated path; any other value creates the object
    /// aggregated inside pv.
    /// </summary>
    internal static unsafe int CreateInstance(void* pv, _GUID* riid, void** ppv) => (pv == null ? CreateNonAggregated(null, riid, ppv) : CreateAggregated(pv, riid, ppv));

    internal static unsafe char* GetNullString() => null;

    /// <summary>
    /// Buffers of up to 256 bytes use inline storage that starts at offset 4, and larger ones come
    /// from malloc; the pointer at offset 0 records which one is in use.
    /// </summary>
    internal static unsafe byte* AllocateByteBuffer(CTempByteBuffer* p, uint nElements)
    {
        var sizeTotal = MultiplyChecked(nElements, 1);
        if (sizeTotal > 256)
            AllocateByteHeap(p, sizeTotal);
        else
            *(byte**)p = (byte*)p + 4;
        return *(byte**)p;
    }

    internal static unsafe void FreeByteBuffer(CTempByteBuffer* p)
    {
        // The heap is freed only when the pointer no longer equals the inline address, so small
        // buffers are never passed to free.
        if (*(byte**)p != (byte*)p + 4)
            FreeByteHeap(p);
    }

    /// <summary>
    /// Element count times 2 bytes sets the size: 100 characters (200 bytes) stay inline, while 200
    /// characters (400 bytes) go to the heap. MultiplyChecked throws if the product overflows.
    /// </summary>
    internal static unsafe char* AllocateWideBuffer(CTempWideBuffer* p, uint nElements)
    {
        var sizeTotal = MultiplyChecked(nElements, 2);
        if (sizeTotal > 256)
            AllocateWideHeap(p, sizeTotal);
        else
            *(char**)p = (char*)((byte*)p + 4);
        return *(char**)p;
    }

    internal static unsafe void FreeWideBuffer(CTempWideBuffer* p)
    {
        if (*(byte**)p != (byte*)p + 4)
            FreeWideHeap(p);
    }

    /// <summary>
    /// Same scheme as AllocateWideBuffer with a 1024-byte inline limit, so up to 512 wide
    /// characters need no heap allocation.
    /// </summary>
    internal static unsafe char* AllocateLargeWideBuffer(CTempLargeWideBuffer* p, uint nElements)
    {
        var sizeTotal = MultiplyChecked(nElements, 2);
        if (sizeTotal > 1024)
            AllocateLargeWideHeap(p, sizeTotal);
        else
            *(char**)p = (char*)((byte*)p + 4);
        return *(char**)p;
    }

    internal static unsafe void FreeLargeWideBuffer(CTempLargeWideBuffer* p)
    {
        if (*(byte**)p != (byte*)p + 4)
            FreeLargeWideHeap(p);
    }

    /// <summary>
    /// Clears the pointer after freeing so a second call passes null to DeleteArray.
    /// </summary>
    internal static unsafe void FreeAutoVectorBuffer(CAutoVectorBuffer* p)
    {
        DeleteArray(*(void**)p);
        *(void**)p = null;
    }

    /// <summary>
    /// Keys are at offset 0, values at offset 4 and the count at offset 8. Each array is freed and
    /// cleared separately, and the count is reset even when both arrays were already null.
    /// </summary>
    internal static unsafe void RemoveAllMapEntries(CSimpleStringMap* p)
    {
        var keys = *(void**)p;
        if (keys != null)
        {
            free(keys);
            *(void**)p = null;
        }

        var values = *(void**)((byte*)p + 4);
        if (values != null)
        {
            free(values);
            *(void**)((byte*)p + 4) = null;
        }

        *(int*)((byte*)p + 8) = 0;
    }

    /// <summary>
    /// Grows both arrays by one 4-byte slot on each call. Returns 0 on failure; if only the values
    /// reallocation fails, the keys array has already been enlarged but the count is unchanged.
    /// </summary>
    internal static unsafe int AddMapEntry(CSimpleStringMap* p, char** key, char** val)
    {
        var keys = (char**)_recalloc(*(void**)p, (uint)(*(int*)((byte*)p + 8) + 1), 4);
        if (keys == null)
            return 0;
        *(char***)p = keys;
        var values = (char**)_recalloc(*(void**)((byte*)p + 4), (uint)(*(int*)((byte*)p + 8) + 1), 4);
        if (values == null)
            return 0;
        *(char***)((byte*)p + 4) = values;
        // The count rises only after both arrays hold the new slot, so existing entries stay
        // consistent when a reallocation fails.
        InternalSetAtIndex(p, *(int*)((byte*)p + 8), key, val);
        *(int*)((byte*)p + 8) = *(int*)((byte*)p + 8) + 1;
        return 1;
    }

    internal static unsafe void DestroySimpleMap(CSimpleStringMap* p) => RemoveAllMapEntries(p);

    internal static unsafe void FreeByteHeap(CTempByteBuffer* p) => free(*(void**)p);

    internal static unsafe void FreeWideHeap(CTempWideBuffer* p) => free(*(void**)p);

    internal static unsafe void FreeLargeWideHeap(CTempLargeWideBuffer* p) => free(*(void**)p);

    /// <summary>
    /// Stores raw string pointers in slot nIndex of each array without copying the strings, so the
    /// caller keeps ownership of the character data.
    /// </summary>
    internal static unsafe void InternalSetAtIndex(CSimpleStringMap* p, int nIndex, char** key, char** val)
    {
        var offset = nIndex * 4;
        var ptr = (CSimpleStringMap.Wrapper*)(*(byte**)p + offset);
        bool keyConstructed = false;
        try
        {
            if (ptr != null)
                *(char**)ptr = *key;
            keyConstructed = true;
        }
        finally
        {
            // DestroyWrapper has an empty body, so this cleanup does nothing whichever way the try
            // block ends.
            if (!keyConstructed)
                DestroyWrapper((void*)ptr, (char**)(*(byte**)p + nIndex * 4));
        }

        var tptr = (CSimpleStringMap.Wrapper*)(*(byte**)((byte*)p + 4) + offset);
        bool valueConstructed = false;
        try
        {
            if (tptr != null)
                *(char**)tptr = *val;
            valueConstructed = true;
        }
        finally
        {
            if (!valueConstructed)
                DestroyWrapper((void*)tptr, (char**)(*(byte**)((byte*)p + 4) + nIndex * 4));
        }
    }

    /// <summary>
    /// The held interface pointer sits at offset 4, after the holder's first field.
    /// </summary>
    internal static unsafe IUnknown* GetHeldUnknown(CComUnknownHolder* p) => *(IUnknown**)((byte*)p + 4);

    /// <summary>
    /// The critical section sits at offset 20, and the byte at offset 24 within it is set only
    /// after it has been created. Success returns 0, and a failure HRESULT is passed back
    /// unchanged.
    /// </summary>
    internal static unsafe int InitializeModuleLock(CAtlModuleWithLock* p)
    {
        var pcs = (CComSafeDeleteCriticalSection*)((byte*)p + 20);
        var hr = InitComCriticalSection((CComCriticalSection*)pcs);
        if (hr >= 0)
            *((byte*)pcs + 24) = 1;
        return hr < 0 ? hr : 0;
    }

    /// <summary>
    /// Stores the malloc result as the buffer pointer; a null result goes to AtlThrow.
    /// </summary>
    internal static unsafe void AllocateByteHeap(CTempByteBuffer* p, uint nBytes)
    {
        var pBytes = (byte*)malloc(nBytes);
        if (pBytes == null) AtlThrow(unchecked((int)0x8007000E));
        *(void**)p = pBytes;
    }

    internal static unsafe void AllocateWideHeap(CTempWideBuffer* p, uint nBytes)
    {
        var pChars = (char*)malloc(nBytes);
        if (pChars == null) AtlThrow(unchecked((int)0x8007000E));
        *(void**)p = pChars;
    }

    internal static unsafe void AllocateLargeWideHeap(CTempLargeWideBuffer* p, uint nBytes)
    {
        var pChars = (char*)malloc(nBytes);
        if (pChars == null) AtlThrow(unchecked((int)0x8007000E));
        *(void**)p = pChars;
    }

    internal static unsafe void DestroyAtlModuleBase(CAtlModuleBase* p)
    {
    }

    /// <summary>
    /// Writes 0 through an int view of the target; SetSeverity and ResetCharPointer below do the
    /// same kind of 32-bit store.
    /// </summary>
    internal static unsafe void ResetUInt(uint* p) => *(int*)p = 0;

    internal static unsafe void SetSeverity(LOGSEVERITY* p, LOGSEVERITY v) => *(int*)p = (int)v;

    internal static unsafe void SetShort(short* p, short v) => *p = v;

    /// <summary>
    /// Clears only 32 bits, which fills the whole pointer in the 4-byte pointer layout this file
    /// uses everywhere.
    /// </summary>
    internal static unsafe void ResetCharPointer(char** p) => *(int*)p = 0;

    /// <summary>
    /// Multiplies in 64 bits. For example 0x10000 * 0x10000 = 2^32 exceeds UInt32.MaxValue and goes
    /// to AtlThrow, and the 0 default is returned if that call returns.
    /// </summary>
    internal static uint MultiplyChecked(uint tLeft, uint tRight)
    {
        var nBytes = (ulong)tLeft * (ulong)tRight;
        uint sizeTotal = default(uint);
        if (nBytes <= UInt32.MaxValue)
            sizeTotal = (uint)nBytes;
        else
            AtlThrow(unchecked((int)0x80070216));
        return sizeTotal;
    }

    internal static unsafe void DestroyWrapper(void* A_0, char** A_1)
    {
    }

    /// <summary>
    /// The undo manager's first field is a GCHandle slot with the same layout as GcRootLog, so it
    /// is released the same way.
    /// </summary>
    internal static unsafe void DestroyUndoManager(CUndoManagerManaged* p) => FreeGcRootLog((GcRootLog*)p);

    /// <summary>
    /// Undo and redo support here is only a set of stubs: each of these methods ignores its
    /// arguments and returns the same fixed negative HRESULT.
    /// </summary>
    internal static unsafe int BeginUndoTransaction(CUndoManagerManaged* p, char* description) => unchecked((int)0x80004001);

    internal static unsafe int EndUndoTransaction(CUndoManagerManaged* p, [MarshalAs(UnmanagedType.U1)] bool commit)
        => unchecked((int)0x80004001);

    internal static unsafe int Undo(CUndoManagerManaged* p) => unchecked((int)0x80004001);

    internal static unsafe int Redo(CUndoManagerManaged* p) => unchecked((int)0x80004001);

    /// <summary>
    /// Same read as GetLog; the handle's target has to be an ILog or the cast throws.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe ILog GetLogTarget(GcRootLog* p) => (ILog)GCHandle.FromIntPtr(new IntPtr(*(Int32*)p)).Target;

    /// <summary>
    /// Replaces the target of an existing handle in place, so the slot value stays the same and
    /// other copies of it see the new logger.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe GcRootLog* SetLogTarget(GcRootLog* p, ILog t)
    {
        var handle = GCHandle.FromIntPtr(new IntPtr(*(Int32*)p));
        handle.Target = t;
        return p;
    }

    /// <summary>
    /// Creates a handle with a null target and stores it in the slot; this has to happen before
    /// SetLogTarget, GetLogTarget or FreeGcRootLog use that slot.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe GcRootLog* AllocGcRootLog(GcRootLog* p)
    {
        var handle = (IntPtr)GCHandle.Alloc(null);
        *(void**)p = handle.ToPointer();
        return (p);
    }

    /// <summary>
    /// Keeps both the exception that stopped the load and the one raised during cleanup, so neither
    /// is lost.
    /// </summary>
    internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException) => throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);

    internal static void ThrowModuleLoadException(string errorMessage) => throw new ModuleLoadException(errorMessage);

    internal static void ThrowModuleLoadException(string errorMessage, Exception innerException) => throw new ModuleLoadException(errorMessage, innerException);

    /// <summary>
    /// Adds the handler to the shared ModuleUninitializer, which raises it when the module is torn
    /// down.
    /// </summary>
    internal static void RegisterModuleUninitializer(EventHandler handler) => ModuleUninitializer._ModuleUninitializer.AddHandler(handler);

    /// <summary>
    /// Rebuilds a managed Guid field by field: a 32-bit value at offset 0, two 16-bit values at
    /// offsets 4 and 6, then eight single bytes from offset 8.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe Guid ToManagedGuid(_GUID* guid) => new Guid((uint)(*(int*)guid), *(ushort*)((int)guid + 4), *(ushort*)((int)guid + 6),
        *(byte*)((int)guid + 8), *(byte*)((int)guid + 9), *(byte*)((int)guid + 10), *(byte*)((int)guid + 11), *(byte*)((int)guid + 12),
        *(byte*)((int)guid + 13), *(byte*)((int)guid + 14), *(byte*)((int)guid + 15));

    /// <summary>
    /// Native DllMain reason values 0 and 1 report that managed code must not run yet; any other
    /// value allows it.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool __scrt_is_safe_for_managed_code()
    {
        var currentNativeStartupState = __scrt_native_dllmain_reason;
        switch (currentNativeStartupState)
        {
            case 0:
            case 1:
                return (false);
            default: return (true);
        }
    }

    /// <summary>
    /// Does no work; GC.KeepAlive on a constant is all the body contains, and 0 is returned to the
    /// caller of the domain callback.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe int NoOpDomainCallback(void* cookie)
    {
        GC.KeepAlive(Int32.MaxValue);
        return 0;
    }

    /// <summary>
    /// True when native startup is done and no native exit callback is registered, or when it was
    /// done earlier, no native init callback is registered and the startup state is back to
    /// uninitialized.
    /// </summary>
    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsCrtInitialized() =>
        (IsNativeInitialized() && !_nativeExitRegistered) ||
        (WasNativeInitialized() && !_nativeInitRegistered && __scrt_current_native_startup_state ==
         __scrt_native_startup_state.__scrt_uninitialized);

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsFinalizeCalled() => _finalizeCalled;

    internal static void ResetInitialized()
    {
        _initialized = 0;
    }

    internal static void ResetUninitialized()
    {
        _uninitialized = 0;
    }

    internal static void ResetPureManagedFlag()
    {
        __scrt_is_ucrtbase_definitely_pure_managed = false;
    }

    internal static void ResetDomainProgress()
    {
        __domainProgress = Progress.NotStarted;
    }

    internal static void ResetClrProgress()
    {
        __clrProgress = Progress.NotStarted;
    }

    internal static void ResetPureManagedProgress()
    {
        _pureManagedProgress = Progress.NotStarted;
    }

    internal static void ResetManagedProgress() => _managedProgress = Progress.NotStarted;

    /// <summary>
    /// The error message is set before the work starts, so a failure inside
    /// InitializeDefaultDomainCore is reported with this stage's text.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe void InitializeDefaultAppDomain(LanguageSupport* p)
    {
        SetErrorMessage((GcRootString*)p, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        InitializeDefaultDomainCore();
    }

    /// <summary>
    /// As above, the message names this stage in case the registration throws.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void RegisterUnloadEvents(LanguageSupport* p)
    {
        SetErrorMessage((GcRootString*)p, "The C++ module failed to load during registration for the unload events.\n");
        RegisterModuleUninitializer(DomainUnload);
    }

    [SecurityCritical]
    internal static void InvokeAppExitCallback()
    {
        _app_exit_callback();
    }

    /// <summary>
    /// Runs the exit callback and clears the registration flag. _cexit is called at most once,
    /// because _shouldCallCexit is cleared after the startup state is reset.
    /// </summary>
    [SecurityCritical]
    internal static unsafe int NativeExitCallback(void* cookie)
    {
        _exit_callback();
        _nativeExitRegistered = false;
        if (_shouldCallCexit)
        {
            _cexit();
            __scrt_current_native_startup_state = __scrt_native_startup_state.__scrt_uninitialized;
            _shouldCallCexit = false;
        }

        _nativeInitRegistered = false;
        return 0;
    }

    /// <summary>
    /// Registered through RegisterUnloadEvents. The Interlocked.Exchange lets only the first call
    /// after initialization go on, even when several unload events fire.
    /// </summary>
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [PrePrepareMethod]
    internal static void DomainUnload(object A_0, EventArgs A_1)
    {
        if (_initialized != 0 && Interlocked.Exchange(ref _uninitialized, 1) == 0)
        {
            // The count is decremented before the app exit callback, and the final exit callback
            // runs only when this call took the count to zero, so the last domain out performs the
            // native teardown.
            var isLastThreadInDomain = (Interlocked.Decrement(ref _domainCount) == 0);

            InvokeAppExitCallback();

            if (isLastThreadInDomain)
            {
                RunExitCallback();
            }
        }
    }

    /// <summary>
    /// Undoes the domain count taken in Initialize after a failed load. Any exception thrown here
    /// is wrapped together with the one that stopped the load.
    /// </summary>
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [DebuggerStepThrough]
    internal static unsafe void Cleanup(LanguageSupport* p, Exception innerException)
    {
        try
        {
            var isLastThreadInDomain = (Interlocked.Decrement(ref _domainCount) == 0);

            InvokeAppExitCallback();

            if (isLastThreadInDomain)
            {
                RunExitCallback();
            }
        }
        catch (Exception nestedException)
        {
            ThrowNestedModuleLoadException(innerException, nestedException);
        }
        catch
        {
            ThrowNestedModuleLoadException(innerException, null);
        }
    }

    /// <summary>
    /// Allocates the error-message handle first; Initialize and the stage methods write to it
    /// through SetErrorMessage.
    /// </summary>
    [SecurityCritical]
    internal static unsafe LanguageSupport* ConstructLanguageSupport(LanguageSupport* p)
    {
        AllocGcRootString((GcRootString*)p);
        return p;
    }

    /// <summary>
    /// Releases the handle made by ConstructLanguageSupport, after which GetErrorMessage on this
    /// object is no longer valid.
    /// </summary>
    [SecurityCritical]
    internal static unsafe void DestroyLanguageSupport(LanguageSupport* p)
    {
        FreeGcRootString((GcRootString*)p);
    }

    /// <summary>
    /// Sets a default message, counts this domain, then runs the language-support setup. On failure
    /// it undoes the count and rethrows as ModuleLoadException, carrying the message of the stage
    /// that failed.
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void Initialize(LanguageSupport* p)
    {
        bool fGlobalThreadCountIncremented = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            SetErrorMessage((GcRootString*)p, "The C++ module failed to load.\n");
            RuntimeHelpers.PrepareConstrainedRegions();
            // The increment sits in a finally block of a constrained region so that the increment
            // and the flag are set together and a thread abort cannot split them.
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref _domainCount);
                fGlobalThreadCountIncremented = true;
            }

            InitializeLanguageSupport(p);
        }
        catch (Exception e)
        {
            // Cleanup runs only when the count was really incremented, so a failure before the
            // increment does not decrement a count this call never raised.
            if (fGlobalThreadCountIncremented)
                Cleanup(p, e);

            // The message read here is the last one set by a stage, for example the
            // default-appdomain text when that step failed.
            ThrowModuleLoadException(GetErrorMessage((GcRootString*)p), e);
        }
        catch
        {
            if (fGlobalThreadCountIncremented)
                Cleanup(p, null);

            ThrowModuleLoadException(GetErrorMessage((GcRootString*)p), null);
        }
    }

    /// <summary>
    /// The slot holds a GCHandle value as a 32-bit integer; its target is the string stored last by
    /// SetErrorMessage.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe string GetErrorMessage(GcRootString* p) => (string)GCHandle.FromIntPtr(new IntPtr(*(Int32*)p)).Target;

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe GcRootString* SetErrorMessage(GcRootString* p, string t)
    {
        var handle = GCHandle.FromIntPtr(new IntPtr(*(Int32*)p));
        handle.Target = t;
        return p;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeGcRootString(GcRootString* p)
    {
        var handle = GCHandle.FromIntPtr(new IntPtr(*(Int32*)p));
        handle.Free();
        *(Int32*)p = 0;
    }

    /// <summary>
    /// Creates a handle with a null target; SetErrorMessage later changes only its target, so the
    /// slot value stays stable.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe GcRootString* AllocGcRootString(GcRootString* p)
    {
        var handle = (IntPtr)GCHandle.Alloc(null);
        *(void**)p = handle.ToPointer();
        return (p);
    }

    /// <summary>
    /// Returns a boxed GCHandle rebuilt from the stored value, or null when no lock has been
    /// created.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe ValueType AtExitLockHandle()
    {
        if (_atExitLock != null)
            return (ValueType)GCHandle.FromIntPtr(new IntPtr(_atExitLock));
        return null;
    }

    /// <summary>
    /// Clears the stored handle before AtExitLockSetCore stores the new value.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void AtExitLockSet(object value)
    {
        _atExitLock = null;
        AtExitLockSetCore(value);
    }

    /// <summary>
    /// True when AtExitLockGet returns a lock object.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AtExitLockIsInitialized() => (AtExitLockGet() == null ? 0 : 1) != 0;

    /// <summary>
    /// The first reference creates the lock object and resets the count before the increment, so
    /// the count starts at 1.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void AtExitLockAddRef()
    {
        if (!AtExitLockIsInitialized())
        {
            AtExitLockSet(new object());
            _atExitLockRefCount = 0;
        }

        _atExitLockRefCount = _atExitLockRefCount + 1;
    }

    /// <summary>
    /// Dropping the last reference destroys the lock, so AddRef and RemoveRef calls must be
    /// balanced.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void AtExitLockRemoveRef()
    {
        _atExitLockRefCount = _atExitLockRefCount - 1;
        if (_atExitLockRefCount == 0)
        {
            AtExitLockDestruct();
        }
    }

    /// <summary>
    /// Takes a reference and reports whether the lock now exists; the exit-list setup below goes
    /// ahead only when it does.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AtExitLockInitialize()
    {
        AtExitLockAddRef();
        return AtExitLockIsInitialized();
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void AtExitLockUninitialize() => AtExitLockRemoveRef();

    /// <summary>
    /// Allocates 128 bytes for 32 function-pointer entries of 4 bytes each. Begin and end start out
    /// as the same encoded pointer, which marks the list empty. Returns 1 on success and 0 when the
    /// lock could not be set up.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe int _initatexit_m()
    {
        const bool shouldProceed = true;
        int result = 0;
        if (AtExitLockInitialize() == shouldProceed)
        {
            IntPtr start = Marshal.AllocHGlobal(128);
            __onexitbegin_m = (delegate*<void>*)EncodePointer(start.ToPointer());
            __onexitend_m = __onexitbegin_m;
            __exit_list_size_m = 32;
            result = 1;
        }

        return result;
    }

    /// <summary>
    /// Same setup for the app-domain exit list, except that it returns 1 even when the lock setup
    /// fails and no list is allocated.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe int _initatexit_app_domain()
    {
        const bool shouldProceed = true;
        if (AtExitLockInitialize() == shouldProceed)
        {
            IntPtr start = Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = (delegate*<void>*)EncodePointer(start.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32;
        }

        return 1;
    }

    /// <summary>
    /// ThisModule only serves as an anchor, so its module handle is the handle of the module that
    /// contains this code.
    /// </summary>
    [DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle() => typeof(ThisModule).Module.ModuleHandle;

    /// <summary>
    /// Treats the pointer value as a metadata method token, resolves it within this module and
    /// returns the method's native entry point.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
    {
        var ptr = GetThisModuleHandle().ResolveMethodHandle((int)methodToken).GetFunctionPointer();
        return (delegate*<void*>)ptr.ToPointer();
    }
}
