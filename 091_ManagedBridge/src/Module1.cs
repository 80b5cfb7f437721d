/*
 * Static helpers that let native code drive a managed bus library: native structs keep GCHandle
 * values in 4-byte fields at fixed byte offsets, and small helpers turn such a field back into its
 * managed object, replace its target, or free it. Memory goes through Allocate and Deallocate,
 * which must see the same count and element size, because blocks of 4096 bytes or more carry a
 * 32-byte-aligned header that Deallocate checks. The connect methods store a Bus in the accessor,
 * register connection events, connect and then hand the Bus to the scanner, turning exceptions
 * into integer codes; memory-manager methods forward to a private object behind a handle.
 * Container and string-buffer helpers walk native layouts by byte offset, with 56-byte device
 * records. The last part tracks module load and unload with interlocked counters and keeps encoded
 * exit-callback lists that grow under a shared lock.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using Cyteza.Bus.Common;
using Cyteza.Bus.Common.Configuration;
using Cyteza.Bus.Common.Exceptions;
using Cyteza.Falcon.ManufacturerSdk;
using log4net.Config;
using ManagedBridge;

internal partial class Module1
{
    /// <summary>
    /// FixedAddressValueType keeps each of these static value-type fields at one address for its
    /// whole lifetime, so native code can hold pointers to them; the Progress and int fields are
    /// read and reset by the load and unload methods at the end of the class.
    /// </summary>
    [FixedAddressValueType]
    internal static a.bq ModuleState;

    [FixedAddressValueType]
    internal static b.Progress InitializedVtables;

    /// <summary>
    /// The first DomainUnload sets this to 1 through Interlocked.Exchange; any later unload event
    /// sees the old value 1 and skips the exit callbacks until ResetUninitialized puts it back to
    /// 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int Uninitialized;

    [FixedAddressValueType]
    internal static b.Progress InitializedNative;

    /// <summary>
    /// DomainUnload does nothing while this is 0; ResetInitialized sets it to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int Initialized;

    [FixedAddressValueType]
    internal static b.Progress InitializedPerProcess;

    [FixedAddressValueType]
    internal static bool IsDefaultDomain;

    [FixedAddressValueType]
    internal static b.Progress InitializedPerAppDomain;

    /// <summary>
    /// Encoded end of the app-domain exit list, one slot past the last registered callback; it and
    /// the begin pointer are written only through EncodePointer and read back through
    /// DecodePointer, and equal values mean an empty list.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitend_app_domain;

    /// <summary>
    /// Raw GCHandle value for the exit-callback lock object; GetAtExitLock wraps it back into a
    /// GCHandle, and null means no handle is stored.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe void* AtExitLockHandle;

    /// <summary>
    /// Number of InitializeAtExitLock calls not yet matched by ReleaseAtExitLock; it restarts at 0
    /// whenever a fresh lock object is created, and dropping to 0 on release calls xs.
    /// </summary>
    [FixedAddressValueType]
    internal static int AtExitLockRefCount;

    /// <summary>
    /// Capacity of the app-domain exit list counted in 4-byte entries, not bytes;
    /// _initatexit_app_domain sets it to 32 for its 128-byte block and _atexit_helper raises it
    /// when the list grows.
    /// </summary>
    [FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;

    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;

    /// <summary>
    /// DecodePointer reverses EncodePointer; _atexit_helper uses the pair so the exit lists are
    /// stored in the static fields only in encoded form.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void* DecodePointer(void* _Ptr);

    [DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SuppressUnmanagedCodeSecurity]
    [SecurityCritical]
    public unsafe static extern void* EncodePointer(void* _Ptr);

    /// <summary>
    /// Native entry points follow, each declared with the calling convention it expects; callers
    /// here depend only on these signatures, so a changed parameter list must match the native side
    /// exactly.
    /// </summary>
    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _invalid_parameter_noinfo_noreturn();

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int WideCharToMultiByte(uint p0, uint p1, char* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int __CxxQueryExceptionSize();

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* ye(uint p0);

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxDetectRethrow(void* p0);

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void delete(void* p0, uint p1);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void delete(void* p0);

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __std_exception_copy(__std_exception_data* p0, __std_exception_data* p1);

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void yf(sbyte* p0);

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void yg();

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void yh(sbyte* p0);

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void yi();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* @new(uint p0);

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

    /// <summary>
    /// memmove copies p2 bytes and gives correct results even when the two ranges overlap.
    /// </summary>
    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* memmove(void* p0, void* p1, uint p2);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void yj(void* p0, uint p1);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void yj(void* p0);

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __std_exception_destroy(__std_exception_data* p0);

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int _purecall();

    /// <summary>
    /// ThisCall declarations take the object instance as their first pointer parameter; the stream
    /// and buffer helpers below pass the cast native object there.
    /// </summary>
    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool yk(std.ios_base* p0);

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int yl(std.ios_base* p0);

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int ym(std.ios_base* p0, int p1, int p2);

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe long yn(std.ios_base* p0);

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe long yn(std.ios_base* p0, long p1);

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void yo(std.ak* p0);

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.al* yp(std.al* p0, int p1);

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void yq(std.am* p0);

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void yr(std.an* p0);

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.ak* ys(std.ak* p0, std.am* p1, int p2);

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* yt(std.am* p0);

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void yu(std.am* p0, sbyte* p1, sbyte* p2, sbyte* p3);

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void yu(std.am* p0, sbyte* p1, sbyte* p2);

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void yv(std.am* p0, int p1);

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* yw(std.am* p0);

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void yx(std.am* p0, sbyte* p1, sbyte* p2, sbyte* p3);

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void yy(std.am* p0, int p1);

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* yz(std.am* p0);

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* za(std.am* p0);

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* zb(std.am* p0);

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* zc(std.am* p0);

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* zd(std.am* p0);

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.an* ze(std.an* p0);

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte zf(std.an* p0);

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.am* zg(std.an* p0);

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void zh(std.an* p0, int p1, [MarshalAs(UnmanagedType.U1)] bool p2);

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.al* zi(std.al* p0);

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void zj(std.al* p0);

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.am* zk(std.am* p0);

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.al* zl(std.an* p0);

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int zm(std.am* p0, sbyte p1);

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe long zn(std.am* p0, sbyte* p1, long p2);

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte zf(std.an* p0, sbyte p1);

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.ce* zo(std.ce* p0, long p1);

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool zp();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* _getFiberPtrId();

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _cexit();

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void Sleep(uint p0);

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void abort();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void __security_init_cookie();

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    [DllImport("", EntryPoint = null, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void terminate();

    /// <summary>
    /// Has an empty body: this two-pointer overload releases nothing, so the memory stays with
    /// whoever allocated it.
    /// </summary>
    internal unsafe static void delete(void* A_0, void* A_1)
    {
    }

    internal unsafe static void* Allocate(uint _Count, uint _Sz, [MarshalAs(UnmanagedType.U1)] bool _Try_aligned_allocation)
    {
        // A zero count returns null before any size arithmetic, so empty requests allocate
        // nothing.
        if (_Count == 0u)
        {
            return null;
        }
        // Checks that _Count * _Sz fits in 32 bits before multiplying; _Sz 56 with _Count
        // 80,000,000 fails because uint.MaxValue / 56 is 76,695,844, and yi is called instead.
        if (uint.MaxValue / _Sz < _Count)
        {
            yi();
        }
        void* result;
        uint size = _Count * _Sz;
        // Only requests that asked for it and need at least 4096 bytes take the over-aligned path;
        // smaller ones go straight to @new.
        if (_Try_aligned_allocation && 4096u <= size)
        {
            // Adds room for up to 31 bytes of alignment slack plus 4 bytes holding the raw
            // pointer; the next check catches the sum wrapping past uint.MaxValue.
            uint blockSize = size + 35u;
            if (blockSize <= size)
            {
                yi();
            }
            uint block = (uint)@new(blockSize);
            if (block == 0u)
            {
                _invalid_parameter_noinfo_noreturn();
            }
            // Rounds up to a 32-byte boundary with at least 4 bytes of gap and stores the raw
            // block just below the result; for block 0x1008, 0x1008 + 35 = 0x102B masks to 0x1020,
            // the gap is 24 bytes, and 0x1008 is written at 0x101C.
            result = (void*)((block + 35u) & 4294967264u);
            *(int*)((nint)result - 4) = (int)block;
        }
        else
        {
            // Plain path: a null result from @new goes to _invalid_parameter_noinfo_noreturn
            // rather than being returned.
            result = @new(size);
            if (result == null)
            {
                _invalid_parameter_noinfo_noreturn();
            }
        }
        return result;
    }

    /// <summary>
    /// Releases memory from Allocate; the total _Count * _Sz decides the path, so any block of 4096
    /// bytes or more is expected to carry the header written by Allocate's aligned path.
    /// </summary>
    internal unsafe static void Deallocate(void* _Ptr, uint _Count, uint _Sz)
    {
        // Same overflow test as Allocate, so a count and size that could never have been allocated
        // are rejected.
        if (_Count > uint.MaxValue / _Sz)
        {
            _invalid_parameter_noinfo_noreturn();
        }
        if (4096u <= _Count * _Sz)
        {
            // The pointer must sit on a 32-byte boundary, as Allocate's mask produces.
            if (((nint)_Ptr & 31) != 0)
            {
                _invalid_parameter_noinfo_noreturn();
            }
            // Reads back the raw block Allocate stored 4 bytes below the pointer; it has to lie
            // below the pointer itself.
            uint block = (uint)(*(int*)((nint)_Ptr - 4));
            if (!(block < (nuint)_Ptr))
            {
                _invalid_parameter_noinfo_noreturn();
            }
            // The gap must be 4 to 35 bytes, the only range Allocate's rounding can produce; with
            // 0x1020 and 0x1008 the gap is 24 and passes.
            uint offset = (uint)(int)((nint)_Ptr - (int)block);
            if (4u > offset)
            {
                _invalid_parameter_noinfo_noreturn();
            }
            if (offset > 35u)
            {
                _invalid_parameter_noinfo_noreturn();
            }
            // The raw block, not the aligned pointer, is what goes to delete.
            _Ptr = (void*)block;
        }
        delete(_Ptr);
    }

    /// <summary>
    /// true loads log4net settings from the application configuration through XmlConfigurator;
    /// false resets the default repository to its unconfigured state.
    /// </summary>
    internal static void EnableLogging([MarshalAs(UnmanagedType.U1)] bool enable)
    {
        if (enable)
        {
            XmlConfigurator.Configure();
            return;
        }
        log4net.LogManager.GetRepository().ResetConfiguration();
    }

    /// <summary>
    /// Builds the 12-byte private object with vw and writes it into t's first field, then sets the
    /// second field to 0; if vw throws, constructed stays false and the finally block frees the raw
    /// memory before the exception moves on.
    /// </summary>
    internal unsafe static CytezaAccessor* CytezaAccessorCtor(CytezaAccessor* t)
    {
        CytezaAccessorPrivate* memory = (CytezaAccessorPrivate*)@new(12u);
        bool constructed = false;
        CytezaAccessorPrivate* accessor;
        try
        {
            // A null result from @new is not treated as an error: the accessor field is then
            // stored as null.
            if (memory != null)
            {
                accessor = vw(memory);
            }
            else
            {
                accessor = null;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)memory, 12u);
            }
        }
        *(int*)t = (int)accessor;
        *(int*)((nint)t + 4) = 0;
        return t;
    }

    /// <summary>
    /// Order matters: the Bus is disconnected and the scanner at offset 4 released with jh while
    /// the private object at offset 0 still exists, because the Bus is reached through it; only
    /// then is that object torn down with vx and its 12 bytes freed.
    /// </summary>
    internal unsafe static void CytezaAccessorDtor(CytezaAccessor* t)
    {
        // The accessor's first field is a GCHandle to the Bus, so a non-null target means a
        // connect method stored a Bus.
        if (GetBusTarget((ac*)*(int*)t) != null)
        {
            GetBus((ac*)*(int*)t).Disconnect();
        }
        DeviceScanner* scanner = (DeviceScanner*)*(int*)((nint)t + 4);
        if (scanner != null)
        {
            jh(scanner, 1u);
        }
        CytezaAccessorPrivate* accessor = (CytezaAccessorPrivate*)*(int*)t;
        if (accessor != null)
        {
            vx(accessor);
            delete((void*)accessor, 12u);
        }
    }

    internal unsafe static void DestroyString(std.s* t)
    {
        kh((std.af*)t);
    }

    internal unsafe static ManagedBridge.Monitor* CytezaAccessorCreateMonitor(CytezaAccessor* t)
    {
        ManagedBridge.Monitor* memory = (ManagedBridge.Monitor*)@new(8u);
        bool constructed = false;
        ManagedBridge.Monitor* monitor;
        try
        {
            if (memory != null)
            {
                monitor = MonitorCtor(memory, (CytezaAccessorPrivate*)*(int*)t);
            }
            else
            {
                monitor = null;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)memory, 8u);
            }
        }
        return monitor;
    }

    internal static void SetEnabledFlag([MarshalAs(UnmanagedType.U1)] bool enable)
    {
        fy = enable;
    }

    /// <summary>
    /// Sets the cancellation flag on the scanner's private object; the scanner pointer is read from
    /// offset 4 of t.
    /// </summary>
    internal unsafe static void CytezaAccessorCancelDeviceDiscovery(CytezaAccessor* t)
    {
        DeviceScannerCancel((DeviceScanner*)*(int*)((nint)t + 4));
    }

    /// <summary>
    /// Return codes: 0 connected, 1 when a Bus is already present or NotSupportedException is
    /// raised, 2 for any other exception; every exception is written to standard error first.
    /// </summary>
    internal unsafe static int CytezaAccessorConnectUsb(CytezaAccessor* t, sbyte* range)
    {
        if (GetBusTarget((ac*)*(int*)t) != null)
        {
            return 1;
        }
        IndividualAddress individualAddress;
        try
        {
            // new string(sbyte*) reads a zero-terminated byte string with the system default code
            // page, and the explicit cast turns it into an IndividualAddress; any exception from
            // the cast lands in the catch blocks below.
            individualAddress = (IndividualAddress)new string(range);
            // The steps run in this order: store the Bus, register connection events on it,
            // connect, then give it to the scanner, so the handlers are attached before Connect
            // runs.
            SetBus((ac*)*(int*)t, new Bus(UsbConnectorParameters.FromAddress(individualAddress)));
            RegisterConnectionEvents((CytezaAccessorPrivate*)*(int*)t);
            GetBus((ac*)*(int*)t).Connect();
            CytezaAccessorAttachScanner(t);
            return 0;
        }
        catch (NotSupportedException ex)
        {
            LogException(ex);
            return 1;
        }
        catch (ConnectorException ex)
        {
            LogException(ex);
            return 2;
        }
        catch (NoResponseReceivedException ex)
        {
            LogException(ex);
            return 2;
        }
        catch (Exception ex)
        {
            LogException(ex);
            return 2;
        }
    }

    /// <summary>
    /// Same return codes and step order as CytezaAccessorConnectUsb, but for an IP tunnelling
    /// connection to address and port.
    /// </summary>
    internal unsafe static int CytezaAccessorConnectIp(CytezaAccessor* t, sbyte* address, int port)
    {
        if (GetBusTarget((ac*)*(int*)t) != null)
        {
            return 1;
        }
        try
        {
            // The port is cast to ushort, so values outside 0 to 65535 wrap; 70000 becomes 4464.
            SetBus((ac*)*(int*)t, new Bus(new CytezaIpTunnelingConnectorParameters(new string(address), (ushort)port, false)));
            RegisterConnectionEvents((CytezaAccessorPrivate*)*(int*)t);
            GetBus((ac*)*(int*)t).Connect();
            CytezaAccessorAttachScanner(t);
            return 0;
        }
        catch (NotSupportedException ex)
        {
            LogException(ex);
            return 1;
        }
        catch (ConnectorException ex)
        {
            LogException(ex);
            return 2;
        }
        catch (NoResponseReceivedException ex)
        {
            LogException(ex);
            return 2;
        }
        catch (Exception ex)
        {
            LogException(ex);
            return 2;
        }
    }

    /// <summary>
    /// Returns false when no Bus is stored; otherwise calls Disconnect and returns true, with the
    /// handle still pointing at the Bus afterwards.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool CytezaAccessorDisconnect(CytezaAccessor* t)
    {
        if (GetBusTarget((ac*)*(int*)t) == null)
        {
            return false;
        }
        GetBus((ac*)*(int*)t).Disconnect();
        return true;
    }

    /// <summary>
    /// Passes the accessor's current Bus, possibly null, to the scanner at offset 4 of t.
    /// </summary>
    internal unsafe static void CytezaAccessorAttachScanner(CytezaAccessor* t)
    {
        DeviceScannerSetBus((DeviceScanner*)*(int*)((nint)t + 4), GetBusTarget((ac*)*(int*)t));
    }

    internal unsafe static void FreeNativeBuffer(msclr.interop.details.ab* t)
    {
        yj((void*)*(int*)t);
    }

    /// <summary>
    /// Reads the GCHandle value stored in the first 4 bytes and returns its target as a Bus; the
    /// field must hold an allocated handle. GetBusTarget below does exactly the same.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static Bus GetBus(ac* t)
    {
        nint handlePtr = new System.IntPtr(*(int*)t);
        GCHandle handle = (GCHandle)handlePtr;
        return (Bus)handle.Target;
    }

    [SecuritySafeCritical]
    internal unsafe static Bus GetBusTarget(ac* t)
    {
        nint handlePtr = new System.IntPtr(*(int*)t);
        GCHandle handle = (GCHandle)handlePtr;
        return (Bus)handle.Target;
    }

    /// <summary>
    /// Replaces the target of the existing handle rather than allocating a new one, and returns t.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static ac* SetBus(ac* t, Bus value)
    {
        nint handlePtr = new System.IntPtr(*(int*)t);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Target = value;
        return t;
    }

    /// <summary>
    /// Free must run once per allocated handle; zeroing the field afterwards leaves no stale handle
    /// value in the struct.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static void FreeScannerHandle(ad* t)
    {
        nint handlePtr = new System.IntPtr(*(int*)t);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)t = 0;
    }

    /// <summary>
    /// From here to DestroyObjectE, each non-empty helper forwards to a single teardown routine for
    /// the cast layout; DestroyTrivial has nothing to release.
    /// </summary>
    internal unsafe static void DestroyObjectA(std.z* t)
    {
        lt((std.ai*)t);
    }

    internal unsafe static void DestroyObjectB(std.y* t)
    {
        ls((std.ah*)t);
    }

    internal unsafe static void DestroyObjectC(std.x* t)
    {
        lr((std.ag*)t);
    }

    internal unsafe static void DestroyObjectD(std.w* t)
    {
        lm((std.aa*)t);
    }

    internal unsafe static void DestroyDeviceInfoVector(std.v* t)
    {
        TidyDeviceInfoVector(t);
    }

    internal unsafe static void DestroyTrivial(std.ao* t)
    {
    }

    /// <summary>
    /// Frees one 20-byte node whose address is the first field; 20 bytes is below 4096, so
    /// Deallocate takes the plain path.
    /// </summary>
    internal unsafe static void FreeTreeHead(std.aq* t)
    {
        Deallocate((void*)*(int*)t, 1u, 20u);
    }

    internal unsafe static void DestroyUIntVector(std.ar* t)
    {
        TidyUIntVector(t);
    }

    internal unsafe static void DestroyObjectE(std.ag* t)
    {
        lr(t);
    }

    /// <summary>
    /// The vector layout is three 4-byte pointers: first element, one past the last, and end of
    /// capacity, with 56-byte DeviceInfo elements.
    /// </summary>
    internal unsafe static void TidyDeviceInfoVector(std.v* t)
    {
        uint first = (uint)(*(int*)t);
        if (first != 0u)
        {
            DeviceInfo* last = (DeviceInfo*)*(int*)((nint)t + 4);
            DeviceInfo* current = (DeviceInfo*)first;
            while ((nint)current != (nint)last)
            {
                // Each live element gets mn with 0 before the storage goes, walking at the 56-byte
                // stride.
                mn(current, 0u);
                current = (DeviceInfo*)((nint)current + 56);
            }
            first = (uint)(*(int*)t);
            // The count passed is the capacity, (end - first) / 56, which must match what was
            // allocated; 100 slots make 5600 bytes, so Deallocate expects the aligned header. All
            // three pointers are then zeroed, so a second call finds first 0 and does nothing.
            Deallocate((void*)first, (uint)((*(int*)((nint)t + 8) - (int)first) / 56), 56u);
            *(int*)t = 0;
            *(int*)((nint)t + 4) = 0;
            *(int*)((nint)t + 8) = 0;
        }
    }

    /// <summary>
    /// These iterator helpers copy one pointer into result and return result; End copies the
    /// one-past-last pointer at offset 4, Begin the first pointer.
    /// </summary>
    internal unsafe static std.n* GetDeviceInfoVectorEnd(std.v* t, std.n* result)
    {
        *(int*)result = *(int*)((nint)t + 4);
        return result;
    }

    internal unsafe static std.n* GetDeviceInfoVectorBegin(std.v* t, std.n* result)
    {
        *(int*)result = *(int*)t;
        return result;
    }

    internal unsafe static void DestroyNodeValue(std.ap._Bxty* t)
    {
    }

    /// <summary>
    /// Three-way comparison of two byte ranges: bytes are compared as unsigned over the shorter
    /// length, and if all match the shorter range sorts first. "abc" against "abcd" gives -1, and a
    /// 0x80 byte sorts after 0x7F even though it is negative as sbyte.
    /// </summary>
    internal unsafe static int CompareChars(sbyte* _Left, uint _Left_size, sbyte* _Right, uint _Right_size)
    {
        uint count = (_Left_size < _Right_size) ? _Left_size : _Right_size;
        for (uint i = 0u; i < count; i++)
        {
            byte left = (byte)_Left[i];
            byte right = (byte)_Right[i];
            if (left < right)
            {
                return -1;
            }
            if (left > right)
            {
                return 1;
            }
        }
        if (_Left_size < _Right_size)
        {
            return -1;
        }
        return (_Left_size > _Right_size) ? 1 : 0;
    }

    /// <summary>
    /// Moves _Right's contents into t. The string layout keeps the size at offset 16 and the
    /// capacity at offset 20; a capacity under 16 means the characters sit inside the object,
    /// otherwise offset 0 holds a heap pointer.
    /// </summary>
    internal unsafe static void TakeStringContents(std.l* t, std.l* _Right)
    {
        if ((uint)(*(int*)((nint)_Right + 20)) < 16u)
        {
            // Inline case: copies size + 1 bytes so the terminator comes along; a size of 5 copies
            // 6 bytes.
            uint length = (uint)(*(int*)((nint)_Right + 16) + 1);
            if (length != 0u)
            {
                memmove((void*)t, (void*)_Right, length);
            }
        }
        else
        {
            // Heap case: t takes the pointer and _Right's pointer field is zeroed, leaving the
            // buffer with one owner.
            if (t != null)
            {
                *(int*)t = *(int*)_Right;
            }
            *(int*)_Right = 0;
        }
        *(int*)((nint)t + 16) = *(int*)((nint)_Right + 16);
        *(int*)((nint)t + 20) = *(int*)((nint)_Right + 20);
        // After size and capacity are copied across, _Right is passed to lg with false and 0.
        lg(_Right, false, 0u);
    }

    /// <summary>
    /// Frees one 12-byte node held in the first field.
    /// </summary>
    internal unsafe static void FreeSmallNode(std.az* t)
    {
        Deallocate((void*)*(int*)t, 1u, 12u);
    }

    internal unsafe static std.o* GetTreeHead(std.ae* t, std.o* result)
    {
        *(int*)result = *(int*)t;
        return result;
    }

    /// <summary>
    /// The element count for Deallocate is the capacity in bytes shifted right by 2 for 4-byte
    /// elements; first 0x2000 and end 0x2010 give 16 bytes, 4 elements.
    /// </summary>
    internal unsafe static void TidyUIntVector(std.ar* t)
    {
        uint first = (uint)(*(int*)t);
        if (first != 0u)
        {
            Deallocate((void*)first, (uint)((int)((uint)(*(int*)((nint)t + 8)) - first) >> 2), 4u);
            *(int*)t = 0;
            *(int*)((nint)t + 4) = 0;
            *(int*)((nint)t + 8) = 0;
        }
    }

    /// <summary>
    /// Frees a chain of 20-byte nodes: a nonzero byte at offset 13 ends the walk, and that node
    /// itself is not freed. The subtree at offset 8 is handled by recursion and the link at offset
    /// 0 by the loop, so stack depth follows only the offset-8 side.
    /// </summary>
    internal unsafe static void EraseTreeNodes(std.ae* t, std.ba* _Rootnode)
    {
        std.ba* node = _Rootnode;
        while (*(sbyte*)((nint)node + 13) == 0)
        {
            EraseTreeNodes(t, (std.ba*)*(int*)((nint)node + 8));
            node = (std.ba*)*(int*)node;
            // The next node is read before the current one is freed, since its link lives inside
            // the memory being released.
            Deallocate((void*)_Rootnode, 1u, 20u);
            _Rootnode = node;
        }
    }

    internal unsafe static void DestroyPointer(std.ax* t, sbyte** _Ptr)
    {
    }

    /// <summary>
    /// The stored value starts 4 bytes into the object.
    /// </summary>
    internal unsafe static void* GetValueAddress(std.bi* t)
    {
        return (void*)((nint)t + 4);
    }

    /// <summary>
    /// Hands *value to jx along with the same offset-4 slot that GetValueAddress returns.
    /// </summary>
    internal unsafe static void StoreDoubleValue(std.bi* t, double* value)
    {
        jx((ManagedBridge.c.__l9.m*)((nint)t + 4), *value);
    }

    /// <summary>
    /// The discovery client keeps its private-object handle 4 bytes in; the result is returned as
    /// the base AbstractDiscoveryClientPrivate type.
    /// </summary>
    internal unsafe static AbstractDiscoveryClientPrivate GetDiscoveryClientPrivate(IpDiscoveryClient* t)
    {
        return IpDiscoveryClientPrivateOf((bx*)((nint)t + 4));
    }

    /// <summary>
    /// Same as IpDiscoveryClientPrivateOf below: reads the handle in the first field and casts its
    /// target.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static IpDiscoveryClientPrivate GetIpDiscoveryClientPrivate(bx* t)
    {
        nint handlePtr = new System.IntPtr(*(int*)t);
        GCHandle handle = (GCHandle)handlePtr;
        return (IpDiscoveryClientPrivate)handle.Target;
    }

    [SecuritySafeCritical]
    internal unsafe static IpDiscoveryClientPrivate IpDiscoveryClientPrivateOf(bx* t)
    {
        nint handlePtr = new System.IntPtr(*(int*)t);
        GCHandle handle = (GCHandle)handlePtr;
        return (IpDiscoveryClientPrivate)handle.Target;
    }

    /// <summary>
    /// Calls ym with two fixed values on the stream and returns the same pointer, so the call can
    /// sit inline in a stream expression.
    /// </summary>
    internal unsafe static std.ios_base* HexManipulator(std.ios_base* _Iosbase)
    {
        ym(_Iosbase, 2048, 3584);
        return _Iosbase;
    }

    /// <summary>
    /// The part torn down starts 104 bytes into the object; ng runs on it before yr.
    /// </summary>
    internal unsafe static void DestroyStream(std.cc* t)
    {
        std.cc* stream = (std.cc*)((nint)t + 104);
        ng(stream);
        yr((std.an*)stream);
    }

    /// <summary>
    /// Writes the message and then the stack trace to standard error rather than to log4net, so the
    /// output appears even after EnableLogging(false); a null stack trace prints an empty line.
    /// </summary>
    internal static void LogException(Exception exception)
    {
        Console.Error.WriteLine(exception.Message);
        Console.Error.WriteLine(exception.StackTrace);
    }

    /// <summary>
    /// Copies length bytes from unmanaged memory into a new managed array; 0 yields an empty array,
    /// and a negative length throws when the array is created.
    /// </summary>
    internal unsafe static byte[] CopyToManagedArray(byte* data, int length)
    {
        byte[] array = new byte[length];
        System.IntPtr source = new System.IntPtr(data);
        Marshal.Copy(source, array, 0, length);
        return array;
    }

    /// <summary>
    /// Reads the bytes as a big-endian number, the last byte least significant; {0x01, 0x2C} gives
    /// 0x012C = 300, and an empty array gives 0.
    /// </summary>
    internal static int BytesToInt(byte[] bytes)
    {
        int result = 0;
        int index = bytes.Length - 1;
        if (index >= 0)
        {
            int shift = 0;
            do
            {
                // C# masks int shift counts to five bits, so with more than four bytes the shift
                // wraps and earlier bytes are added into low positions; four bytes starting with
                // 0x80 or more give a negative result.
                result = (bytes[index] << shift) + result;
                index--;
                shift += 8;
            }
            while (index >= 0);
        }
        return result;
    }

    /// <summary>
    /// Returns the next byte, or -1. The field at offset 56 holds a stored position and the field
    /// at offset 60 holds mode flags; flag value 4 being set rules out the refill branch.
    /// </summary>
    internal unsafe static int StringBufUnderflow(std.cd* t)
    {
        std.am* buffer = (std.am*)t;
        if (zc(buffer) == null)
        {
            return -1;
        }
        if ((nuint)zc(buffer) < (nuint)yz(buffer))
        {
            // The byte is returned as 0 to 255 so that a 0xFF byte cannot be confused with the -1
            // end marker.
            return (byte)(*zc(buffer));
        }
        // With flag 4 clear and za non-null, when za's position or the stored position at 56 lies
        // past zc's, the stored position is raised to za's if lower and yx is called with zd, zc
        // and it; raising only, never lowering, keeps offset 56 at the furthest position reached.
        if ((*(int*)((nint)t + 60) & 4) == 0 && za(buffer) != null)
        {
            if ((nuint)za(buffer) > (nuint)zc(buffer) || !((uint)(*(int*)((nint)t + 56)) <= (nuint)zc(buffer)))
            {
                if (!((uint)(*(int*)((nint)t + 56)) >= (nuint)za(buffer)))
                {
                    *(int*)((nint)t + 56) = (int)za(buffer);
                }
                yx(buffer, zd(buffer), zc(buffer), (sbyte*)*(int*)((nint)t + 56));
                return (byte)(*zc(buffer));
            }
        }
        return -1;
    }

    /// <summary>
    /// Steps back one position and optionally stores _Meta there; returns -1 when zc is null or not
    /// past zd, leaving nothing to step back over.
    /// </summary>
    internal unsafe static int StringBufPbackfail(std.cd* t, int _Meta)
    {
        std.am* buffer = (std.am*)t;
        if (zc(buffer) == null || (nuint)zc(buffer) <= (nuint)zd(buffer))
        {
            return -1;
        }
        if (_Meta != -1)
        {
            sbyte* previous = (sbyte*)((nint)zc(buffer) - 1);
            // A different character may be put back only when flag value 2 at offset 60 is clear.
            // Example: _Meta 'x' (120) with 'y' before zc gives -1 if the flag is set; otherwise
            // the position moves back, 'x' overwrites 'y', and 120 is returned.
            if ((sbyte)_Meta != *previous && (*(int*)((nint)t + 60) & 2) != 0)
            {
                return -1;
            }
        }
        yy(buffer, -1);
        if (_Meta != -1)
        {
            *zc(buffer) = (sbyte)_Meta;
        }
        // -1 means step back without storing; 0 is returned then, so success is not reported as
        // -1.
        if (_Meta == -1)
        {
            return 0;
        }
        return _Meta;
    }

    /// <summary>
    /// Flag value 1 at offset 60 marks a buffer this object allocated; only then is it freed, sized
    /// from zd's position to yw's (when za is non-null) or to yz's. All positions, the stored
    /// position at 56 and flag 1 are then cleared.
    /// </summary>
    internal unsafe static void StringBufTidy(std.cd* t)
    {
        std.am* buffer = (std.am*)t;
        if ((*(int*)((nint)t + 60) & 1) != 0)
        {
            sbyte* end;
            if (za(buffer) != null)
            {
                end = yw(buffer);
            }
            else
            {
                end = yz(buffer);
            }
            uint size = (uint)(int)((nint)end - (nint)zd(buffer));
            // _Sz is 1, so the byte count alone decides whether Deallocate expects the aligned
            // header; a buffer of 4096 bytes or more must have come from Allocate's aligned path.
            Deallocate((void*)zd(buffer), size, 1u);
        }
        yx(buffer, null, null, null);
        yu(buffer, null, null);
        *(int*)((nint)t + 56) = 0;
        *(int*)((nint)t + 60) &= -2;
    }

    /// <summary>
    /// Maps _Mode bits to a state value by fixed rules; traced through the branches, _Mode 1 gives
    /// 2, 3 gives 0, 0 gives 6, and 13 gives 26.
    /// </summary>
    internal unsafe static int StringBufGetState(std.cd* t, int _Mode)
    {
        int state = 0;
        int initial;
        if ((_Mode & 1) != 0)
        {
            initial = state;
        }
        else
        {
            initial = 4;
        }
        state = initial;
        if ((_Mode & 2) == 0)
        {
            state |= 2;
        }
        if ((_Mode & 8) != 0)
        {
            state |= 8;
        }
        if ((_Mode & 4) != 0)
        {
            state |= 0x10;
        }
        return state;
    }

    /// <summary>
    /// Both scanner helpers reach the private object through the handle in the scanner's first
    /// field; setting m_bus replaces whatever Bus it held, null included.
    /// </summary>
    internal unsafe static void DeviceScannerSetBus(DeviceScanner* t, Bus bus)
    {
        GetDeviceScannerPrivate((ad*)t).m_bus = bus;
    }

    internal unsafe static void DeviceScannerCancel(DeviceScanner* t)
    {
        GetDeviceScannerPrivate((ad*)t).m_deviceDiscoveryCancelled = true;
    }

    /// <summary>
    /// Only the handle is freed here; the 4-byte object itself is freed by its owner, as
    /// DeviceManagerDtor does.
    /// </summary>
    internal unsafe static void DeviceMemoryManagerDtor(DeviceMemoryManager* t)
    {
        FreeMemoryManagerHandle((cq*)t);
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void FreeMemoryManagerHandle(cq* t)
    {
        nint handlePtr = new System.IntPtr(*(int*)t);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)t = 0;
    }

    [SecuritySafeCritical]
    internal unsafe static DeviceScannerPrivate GetDeviceScannerPrivate(ad* t)
    {
        nint handlePtr = new System.IntPtr(*(int*)t);
        GCHandle handle = (GCHandle)handlePtr;
        return (DeviceScannerPrivate)handle.Target;
    }

    internal unsafe static void DestroyIndexVector(std.cr* t)
    {
        TidyIndexVector(t);
    }

    /// <summary>
    /// Move assignment: t's own storage is released first, then its three pointers take _Right's
    /// and _Right is zeroed, so destroying _Right afterwards frees nothing. Self-assignment is
    /// skipped because tidying first would destroy the source.
    /// </summary>
    internal unsafe static std.cr* MoveAssignIndexVector(std.cr* t, std.cr* _Right)
    {
        if ((nint)t != (nint)_Right)
        {
            TidyIndexVector(t);
            *(int*)t = *(int*)_Right;
            *(int*)((nint)t + 4) = *(int*)((nint)_Right + 4);
            *(int*)((nint)t + 8) = *(int*)((nint)_Right + 8);
            *(int*)_Right = 0;
            *(int*)((nint)_Right + 4) = 0;
            *(int*)((nint)_Right + 8) = 0;
        }
        return t;
    }

    /// <summary>
    /// Calls li with 0 and uint.MaxValue unless both pointers refer to the same string.
    /// </summary>
    internal unsafe static std.l* AssignString(std.l* t, std.l* _Right)
    {
        if ((nint)t != (nint)_Right)
        {
            li(t, _Right, 0u, uint.MaxValue);
        }
        return t;
    }

    /// <summary>
    /// Same layout and count rule as TidyUIntVector: 4-byte elements, count from capacity bytes
    /// shifted right by 2.
    /// </summary>
    internal unsafe static void TidyIndexVector(std.cr* t)
    {
        uint first = (uint)(*(int*)t);
        if (first != 0u)
        {
            Deallocate((void*)first, (uint)((int)((uint)(*(int*)((nint)t + 8)) - first) >> 2), 4u);
            *(int*)t = 0;
            *(int*)((nint)t + 4) = 0;
            *(int*)((nint)t + 8) = 0;
        }
    }

    /// <summary>
    /// Runs mn on each element but keeps the storage: only the one-past-last pointer is reset to
    /// first, so the capacity stays for reuse.
    /// </summary>
    internal unsafe static void ClearDeviceInfoVector(std.v* t)
    {
        DeviceInfo* last = (DeviceInfo*)*(int*)((nint)t + 4);
        DeviceInfo* current = (DeviceInfo*)*(int*)t;
        while ((nint)current != (nint)last)
        {
            mn(current, 0u);
            current = (DeviceInfo*)((nint)current + 56);
        }
        *(int*)((nint)t + 4) = *(int*)t;
    }

    internal unsafe static std.ct* GetVectorBegin(std.ar* t, std.ct* result)
    {
        *(int*)result = *(int*)t;
        return result;
    }

    /// <summary>
    /// DeviceInfo is 56 bytes: strings at offsets 0 and 24, then two 4-byte values at 48 and 52,
    /// which matches the stride the vector helpers use.
    /// </summary>
    internal unsafe static DeviceInfo* CopyAssignDeviceInfo(DeviceInfo* t, DeviceInfo* A_0)
    {
        AssignString((std.l*)t, (std.l*)A_0);
        AssignString((std.l*)((nint)t + 24), (std.l*)((nint)A_0 + 24));
        *(int*)((nint)t + 48) = *(int*)((nint)A_0 + 48);
        *(int*)((nint)t + 52) = *(int*)((nint)A_0 + 52);
        return t;
    }

    /// <summary>
    /// The default tag values carry no data; they only fill po's tag parameters.
    /// </summary>
    internal unsafe static std.be* UninitializedMove(std.be* _First, std.be* _Last, std.be* _Dest, std.bc* _Al)
    {
        std._Any_tag anyTag = default;
        std._General_ptr_iterator_tag iteratorTag = default;
        return po(_First, _Last, _Dest, _Al, iteratorTag, anyTag);
    }

    /// <summary>
    /// Hashes _Count bytes by XOR-ing each byte into the running value and then multiplying by a
    /// fixed odd constant, wrapping modulo 2^32; _Count 0 returns the starting constant.
    /// </summary>
    internal unsafe static uint FnvHash(byte* _First, uint _Count)
    {
        uint hash = 2166136261u;
        for (uint i = 0u; i < _Count; i++)
        {
            hash = (_First[i] ^ hash) * 16777619u;
        }
        return hash;
    }

    /// <summary>
    /// Element count from the byte span of the vector at the container's start; 168 bytes give 3.
    /// </summary>
    internal unsafe static int DeviceContainerSize(DeviceContainer* t)
    {
        return (*(int*)((nint)t + 4) - *(int*)t) / 56;
    }

    /// <summary>
    /// No bounds check: callers must keep index between 0 and DeviceContainerSize - 1.
    /// </summary>
    internal unsafe static DeviceInfo* DeviceContainerAt(DeviceContainer* t, int index)
    {
        return (DeviceInfo*)(index * 56 + *(int*)t);
    }

    /// <summary>
    /// Clears the DeviceInfo vector first, keeping its storage, then the structures at offsets 12,
    /// 44 and 52; for 12 and 52, lx runs on the part 4 bytes in and pb is called with 8.
    /// </summary>
    internal unsafe static void DeviceContainerClear(DeviceContainer* t)
    {
        ClearDeviceInfoVector((std.v*)t);
        std.af* firstMap = (std.af*)((nint)t + 12);
        lx((std.at*)((nint)firstMap + 4));
        pb(firstMap, 8u);
        lw((std.ae*)((nint)t + 44));
        std.af* secondMap = (std.af*)((nint)t + 52);
        lx((std.at*)((nint)secondMap + 4));
        pb(secondMap, 8u);
    }

    internal unsafe static std.o* GetTreeRoot(std.ae* t, std.o* result)
    {
        *(int*)result = *(int*)t;
        return result;
    }

    /// <summary>
    /// Appends a copy of *_Val. If _Val points into this vector, its index is saved before qi runs
    /// and the source is found again from the current first pointer, so it stays correct even if qi
    /// changes that pointer; with first 0x5000 and _Val 0x5038, the index is 1 and the source is
    /// first + 56.
    /// </summary>
    internal unsafe static void DeviceInfoVectorPushBack(std.v* t, DeviceInfo* _Val)
    {
        uint last = (uint)(*(int*)((nint)t + 4));
        bool inside = (nuint)_Val < last && (uint)(*(int*)t) <= (nuint)_Val;
        if (inside)
        {
            uint index = (uint)(int)(((nint)_Val - *(int*)t) / 56);
            // qi runs only when the vector is full, last equal to end of capacity. A null slot
            // skips the copy but the end pointer still advances by 56.
            if ((int)last == *(int*)((nint)t + 8))
            {
                qi(t, 1u);
            }
            DeviceInfo* slot = (DeviceInfo*)*(int*)((nint)t + 4);
            if (slot != null)
            {
                aak(slot, (DeviceInfo*)((int)(index * 56u) + *(int*)t));
            }
            *(int*)((nint)t + 4) = *(int*)((nint)t + 4) + 56;
        }
        else
        {
            if ((int)last == *(int*)((nint)t + 8))
            {
                qi(t, 1u);
            }
            DeviceInfo* slot = (DeviceInfo*)*(int*)((nint)t + 4);
            if (slot != null)
            {
                aak(slot, _Val);
            }
            *(int*)((nint)t + 4) = *(int*)((nint)t + 4) + 56;
        }
    }

    /// <summary>
    /// Both overloads copy the list's first field into result; they differ only in the iterator
    /// type written.
    /// </summary>
    internal unsafe static std.cv* GetListHead(std.at* t, std.cv* result)
    {
        *(int*)result = *(int*)t;
        return result;
    }

    internal unsafe static std.cz* GetListHead(std.at* t, std.cz* result)
    {
        *(int*)result = *(int*)t;
        return result;
    }

    /// <summary>
    /// Grows the bucket count once the load factor passes the maximum; layout: maximum load factor
    /// as a float at 0, element count at 8, bucket count at 28.
    /// </summary>
    internal unsafe static void RehashIfNeeded(std.af* t)
    {
        float maxLoadFactor = *(float*)t;
        uint bucketCount = (uint)(*(int*)((nint)t + 28));
        float loadFactor = (float)(uint)(*(int*)((nint)t + 8)) / (float)bucketCount;
        if (maxLoadFactor < loadFactor)
        {
            // Growth is eightfold below 512 buckets, twofold below 536,870,911, and none above.
            // Example: maximum 1.0, 8 buckets and 9 elements give 1.125, so 64 is passed to pb
            // before qx runs.
            uint newCount = bucketCount;
            if (newCount < 512u)
            {
                newCount <<= 3;
            }
            else if (newCount < 536870911u)
            {
                newCount <<= 1;
            }
            pb(t, newCount);
            qx(t);
        }
    }

    /// <summary>
    /// Copies the int range from _First up to _Last with memmove and returns the destination one
    /// past the last copied int; three ints copy 12 bytes and return _Dest + 3.
    /// </summary>
    internal unsafe static int* CopyInts(int* _First, int* _Last, int* _Dest)
    {
        uint size = (uint)(int)((nint)_Last - (nint)_First);
        memmove((void*)_Dest, (void*)_First, size);
        return (int*)((int)size + (nint)_Dest);
    }

    /// <summary>
    /// The four leading 4-byte fields are copied, but the string at offset 16 goes through
    /// MoveAssignString, so A_0's string contents are taken over rather than duplicated.
    /// </summary>
    internal unsafe static BasicDeviceInfo* CopyAssignBasicDeviceInfo(BasicDeviceInfo* t, BasicDeviceInfo* A_0)
    {
        *(int*)t = *(int*)A_0;
        *(int*)((nint)t + 4) = *(int*)((nint)A_0 + 4);
        *(int*)((nint)t + 8) = *(int*)((nint)A_0 + 8);
        *(int*)((nint)t + 12) = *(int*)((nint)A_0 + 12);
        MoveAssignString((std.l*)((nint)t + 16), (std.l*)((nint)A_0 + 16));
        return t;
    }

    /// <summary>
    /// Releases t's string with lg(true) first, then takes _Right's contents; self-assignment is
    /// skipped so a string never hands its contents to itself.
    /// </summary>
    internal unsafe static std.l* MoveAssignString(std.l* t, std.l* _Right)
    {
        if ((nint)t != (nint)_Right)
        {
            lg(t, true, 0u);
            TakeStringContents(t, _Right);
        }
        return t;
    }

    /// <summary>
    /// Both fields start at 0; the 8-byte IpDiscoveryClient built by mq goes in the second, and a
    /// throwing mq has its memory freed in the finally block. The first field stays 0 here.
    /// </summary>
    internal unsafe static AdapterDiscoverer* AdapterDiscovererCtor(AdapterDiscoverer* t)
    {
        *(int*)t = 0;
        *(int*)((nint)t + 4) = 0;
        IpDiscoveryClient* memory = (IpDiscoveryClient*)@new(8u);
        bool constructed = false;
        IpDiscoveryClient* client;
        try
        {
            if (memory != null)
            {
                client = mq(memory);
            }
            else
            {
                client = null;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)memory, 8u);
            }
        }
        *(int*)((nint)t + 4) = (int)client;
        return t;
    }

    /// <summary>
    /// Passes the client from offset 4 to oc.
    /// </summary>
    internal unsafe static void AdapterDiscovererInvoke(AdapterDiscoverer* t)
    {
        oc((IpDiscoveryClient*)*(int*)((nint)t + 4));
    }

    /// <summary>
    /// Allocates a normal GCHandle for a new DeviceMemoryManagerPrivate wrapping connection and
    /// stores its value in the first field; the handle keeps the private object alive until
    /// FreeMemoryManagerHandle releases it.
    /// </summary>
    internal unsafe static DeviceMemoryManager* DeviceMemoryManagerCtor(DeviceMemoryManager* t, DeviceConnection* connection)
    {
        System.IntPtr handlePtr = (System.IntPtr)GCHandle.Alloc(new DeviceMemoryManagerPrivate(connection));
        *(int*)t = (int)handlePtr.ToPointer();
        return t;
    }

    /// <summary>
    /// These wrappers forward to the private object behind the handle and let its exceptions
    /// propagate; among the memory-manager methods only ReadMemory catches them.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool SetProgMode(DeviceMemoryManager* t, [MarshalAs(UnmanagedType.U1)] bool status)
    {
        return GetMemoryManagerPrivate((cq*)t).setProgMode(status);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool SwitchProgMode(DeviceMemoryManager* t)
    {
        return GetMemoryManagerPrivate((cq*)t).switchProgMode();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool UnloadTable(DeviceMemoryManager* t, ObjectIndex table)
    {
        return GetMemoryManagerPrivate((cq*)t).unloadTable(table);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool LoadTable(DeviceMemoryManager* t, ObjectIndex table)
    {
        return GetMemoryManagerPrivate((cq*)t).loadTable(table);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool AllocTable(DeviceMemoryManager* t, ObjectIndex table, int startAddress, int size, [MarshalAs(UnmanagedType.U1)] bool withChecksum)
    {
        return GetMemoryManagerPrivate((cq*)t).allocTable(table, startAddress, size, withChecksum);
    }

    internal unsafe static byte[] AllocSystemBTable(DeviceMemoryManager* t, ObjectIndex table, int size, int readWriteAccess)
    {
        return GetMemoryManagerPrivate((cq*)t).allocSystemBTable(table, size, readWriteAccess);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool SetLoadedState(DeviceMemoryManager* t, ObjectIndex table, int startAddress)
    {
        return GetMemoryManagerPrivate((cq*)t).setLoadedState(table, startAddress);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool SetApplicationLoadedState(DeviceMemoryManager* t, int taskSegmentAddress, int taskControlSegmentAddress)
    {
        return GetMemoryManagerPrivate((cq*)t).setApplicationLoadedState(taskSegmentAddress, taskControlSegmentAddress);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool SetApplicationVersion(DeviceMemoryManager* t)
    {
        return GetMemoryManagerPrivate((cq*)t).setApplicationVersion();
    }

    internal unsafe static void SetVerifyMode(DeviceMemoryManager* t)
    {
        GetMemoryManagerPrivate((cq*)t).setVerifyMode();
    }

    /// <summary>
    /// Every exception is written to standard error and swallowed, so null means either a failed
    /// read or a null result from readMemory; callers must check for null.
    /// </summary>
    internal unsafe static byte[] ReadMemory(DeviceMemoryManager* t, int startAddress, int count)
    {
        byte[] result = null;
        try
        {
            result = GetMemoryManagerPrivate((cq*)t).readMemory(startAddress, count);
        }
        catch (ConnectionException ex)
        {
            LogException(ex);
        }
        catch (ArgumentException ex)
        {
            LogException(ex);
        }
        catch (CommunicationException ex)
        {
            LogException(ex);
        }
        catch (NoResponseReceivedException ex)
        {
            LogException(ex);
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool NeedsFullDownload(DeviceMemoryManager* t, int flagAddress)
    {
        return GetMemoryManagerPrivate((cq*)t).needsFullDownload(flagAddress);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool WriteDownloadFlag(DeviceMemoryManager* t, int flagAddress)
    {
        return GetMemoryManagerPrivate((cq*)t).writeDownloadFlag(flagAddress);
    }

    /// <summary>
    /// Prints a line to standard output and then calls writeProperty with fixed arguments; only
    /// index and data come from the caller.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool WriteControlBlockTable(DeviceMemoryManager* t, int index, byte[] data)
    {
        DeviceMemoryManagerPrivate memoryManager = GetMemoryManagerPrivate((cq*)t);
        Console.WriteLine("Write control block table");
        return memoryManager.writeProperty(4, 27, 24, index, 1, data, true);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool WriteMemory(DeviceMemoryManager* t, int startAddress, byte[] data, [MarshalAs(UnmanagedType.U1)] bool verify, Action<double> cb)
    {
        return GetMemoryManagerPrivate((cq*)t).writeMemory(startAddress, data, verify, cb);
    }

    /// <summary>
    /// The table value is passed as the first readProperty argument and nbElements as the last.
    /// </summary>
    internal unsafe static byte[] ReadControlBlockTable(DeviceMemoryManager* t, ObjectIndex table, int nbElements)
    {
        return GetMemoryManagerPrivate((cq*)t).readProperty((int)table, 27, PropertyDataType.Generic08, 1, nbElements);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool WriteLoadControl(DeviceMemoryManager* t, int address, int size)
    {
        // Address and size are written high byte first into positions 2 to 5, keeping only their
        // low 16 bits; address 0x4000 and size 0x0120 give 0x40, 0x00, 0x01, 0x20. The other bytes
        // are fixed.
        byte[] array = new byte[10]
        {
            3,
            0,
            (byte)(address >> 8),
            (byte)address,
            (byte)(size >> 8),
            (byte)size,
            byte.MaxValue,
            2,
            0,
            0
        };
        return GetMemoryManagerPrivate((cq*)t).writeControlProperty(3, 5, array);
    }

    internal unsafe static int ReadMaxApduLength(DeviceMemoryManager* t)
    {
        // The returned bytes are read as a big-endian number, so {0x00, 0xF8} gives 248; a null
        // result falls back to 15.
        byte[] array = GetMemoryManagerPrivate((cq*)t).readProperty(0, 56, PropertyDataType.UnsignedInt, 1, 1);
        return ((array != null) ? BytesToInt(array) : 15);
    }

    internal unsafe static int SetMaxApduLength(DeviceMemoryManager* t)
    {
        // Reads the value first and passes it to setMaximalApduLength, whose result is returned.
        return GetMemoryManagerPrivate((cq*)t).setMaximalApduLength(ReadMaxApduLength(t));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsInitialized(DeviceMemoryManager* t)
    {
        return GetMemoryManagerPrivate((cq*)t).isInit();
    }

    [SecuritySafeCritical]
    internal unsafe static DeviceMemoryManagerPrivate GetMemoryManagerPrivate(cq* t)
    {
        nint handlePtr = new System.IntPtr(*(int*)t);
        GCHandle handle = (GCHandle)handlePtr;
        return (DeviceMemoryManagerPrivate)handle.Target;
    }

    /// <summary>
    /// The memory manager at offset 8, built from a connection pointer, goes first (its handle,
    /// then its 4 bytes), before the 36-byte connection at offset 4 is torn down with sx and freed.
    /// </summary>
    internal unsafe static void DeviceManagerDtor(DeviceManager* t)
    {
        DeviceMemoryManager* memoryManager = (DeviceMemoryManager*)*(int*)((nint)t + 8);
        if (memoryManager != null)
        {
            FreeMemoryManagerHandle((cq*)memoryManager);
            delete((void*)memoryManager, 4u);
        }
        DeviceConnection* connection = (DeviceConnection*)*(int*)((nint)t + 4);
        if (connection != null)
        {
            sx(connection);
            delete((void*)connection, 36u);
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool DeviceManagerSwitchProgMode(DeviceManager* t)
    {
        // sv(t) gates both mode calls; when it is false they return false without reaching the
        // memory manager.
        if (sv(t))
        {
            return SwitchProgMode((DeviceMemoryManager*)*(int*)((nint)t + 8));
        }
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool DeviceManagerSetProgMode(DeviceManager* t, [MarshalAs(UnmanagedType.U1)] bool state)
    {
        if (sv(t))
        {
            return SetProgMode((DeviceMemoryManager*)*(int*)((nint)t + 8), state);
        }
        return false;
    }

    internal unsafe static void DeviceManagerDisconnect(DeviceManager* t)
    {
        DeviceConnectionClose((DeviceConnection*)*(int*)((nint)t + 4));
    }

    internal unsafe static Device GetDevice(DeviceConnection* t)
    {
        return GetDeviceObject((dc*)t);
    }

    internal unsafe static void DeviceConnectionClose(DeviceConnection* t)
    {
        // The byte at offset 32 is the open flag. When set, the Device behind the handle is
        // disposed and the handle target cleared; the flag is zeroed either way, so a repeated
        // call only rewrites 0.
        if (*(byte*)((nint)t + 32) != 0)
        {
            IDisposable disposable = GetDeviceObject((dc*)t);
            if (disposable != null)
            {
                disposable.Dispose();
            }
            SetDevice((dc*)t, null);
        }
        *(sbyte*)((nint)t + 32) = 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool DeviceConnectionIsOpen(DeviceConnection* t)
    {
        return *(byte*)((nint)t + 32) != 0;
    }

    internal unsafe static byte DeviceConnectionAuthorize(DeviceConnection* t, uint accessKey)
    {
        // sz(t, 0, false) must succeed before Authorize is called; otherwise 0 is returned.
        if (sz(t, 0, false))
        {
            return GetConnectedDevice((dc*)t).Authorize(accessKey);
        }
        return 0;
    }

    /// <summary>
    /// Restart and the APDU getter use the device handle in the connection's first field directly.
    /// </summary>
    internal unsafe static void DeviceConnectionRestart(DeviceConnection* t)
    {
        GetConnectedDevice((dc*)t).Restart();
    }

    internal unsafe static int DeviceConnectionGetApduLength(DeviceConnection* t)
    {
        return GetConnectedDevice((dc*)t).UsedApduLength;
    }

    /// <summary>
    /// Clamps the requested length to the Bus maximum and writes the result to both the device and
    /// the Bus; a request of 254 with a Bus maximum of 55 uses 55. The Bus handle sits 4 bytes into
    /// the connection.
    /// </summary>
    internal unsafe static int DeviceConnectionSetApduLength(DeviceConnection* t, int maxDeviceApduLength)
    {
        ac* bus = (ac*)((nint)t + 4);
        int length;
        if (maxDeviceApduLength < GetBus(bus).MaxApduLength)
        {
            length = maxDeviceApduLength;
        }
        else
        {
            length = GetBus(bus).MaxApduLength;
        }
        GetConnectedDevice((dc*)t).UsedApduLength = length;
        GetBus(bus).MaxUsedApduLength = length;
        return length;
    }

    /// <summary>
    /// Free helpers like this release the handle and zero the field; each must run once per
    /// allocated handle.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void FreeBusHandle(ac* t)
    {
        nint handlePtr = new System.IntPtr(*(int*)t);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)t = 0;
    }

    /// <summary>
    /// GetConnectedDevice and GetDeviceObject are identical: both cast the handle target in the
    /// first field to Device.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static Device GetConnectedDevice(dc* t)
    {
        nint handlePtr = new System.IntPtr(*(int*)t);
        GCHandle handle = (GCHandle)handlePtr;
        return (Device)handle.Target;
    }

    [SecuritySafeCritical]
    internal unsafe static Device GetDeviceObject(dc* t)
    {
        nint handlePtr = new System.IntPtr(*(int*)t);
        GCHandle handle = (GCHandle)handlePtr;
        return (Device)handle.Target;
    }

    /// <summary>
    /// Replaces the target of the existing device handle; DeviceConnectionClose passes null here
    /// after disposing.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static dc* SetDevice(dc* t, Device value)
    {
        nint handlePtr = new System.IntPtr(*(int*)t);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Target = value;
        return t;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static void FreeDeviceHandle(dc* t)
    {
        nint handlePtr = new System.IntPtr(*(int*)t);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)t = 0;
    }

    /// <summary>
    /// The status handler lives 8 bytes into Monitor_p and is reset with uf.
    /// </summary>
    internal unsafe static void MonitorPrivateRemoveStatusHandler(Monitor_p* t)
    {
        uf((std.dh*)((nint)t + 8));
    }

    /// <summary>
    /// The callback 48 bytes in is reset with ud before m_readDevicesInProgMode is cleared on the
    /// managed object behind the handle in the first field.
    /// </summary>
    internal unsafe static void MonitorPrivateStopProgModeWatch(Monitor_p* t)
    {
        ud((std.dg*)((nint)t + 48));
        GetMonitorPrivate((di*)t).m_readDevicesInProgMode = false;
    }

    [SecuritySafeCritical]
    internal unsafe static MonitorPrivate GetMonitorPrivate(di* t)
    {
        nint handlePtr = new System.IntPtr(*(int*)t);
        GCHandle handle = (GCHandle)handlePtr;
        return (MonitorPrivate)handle.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static void FreeMonitorHandle(di* t)
    {
        nint handlePtr = new System.IntPtr(*(int*)t);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)t = 0;
    }

    /// <summary>
    /// DestroyAddressCallback and ResetAddressCallback both run ud; the status variants both run
    /// uf.
    /// </summary>
    internal unsafe static void DestroyAddressCallback(std.df* t)
    {
        ud((std.dg*)t);
    }

    internal unsafe static void DestroyStatusCallback(std.de* t)
    {
        uf((std.dh*)t);
    }

    internal unsafe static void DestroyList(std.bw* t)
    {
        uh(t);
    }

    internal unsafe static void ResetAddressCallback(std.dg* t)
    {
        ud(t);
    }

    internal unsafe static void ResetStatusCallback(std.dh* t)
    {
        uf(t);
    }

    /// <summary>
    /// List iterators: End copies the field at offset 4, Begin the field at offset 0.
    /// </summary>
    internal unsafe static std.dd* GetListEnd(std.bw* t, std.dd* result)
    {
        *(int*)result = *(int*)((nint)t + 4);
        return result;
    }

    internal unsafe static std.dd* GetListBegin(std.bw* t, std.dd* result)
    {
        *(int*)result = *(int*)t;
        return result;
    }

    internal unsafe static ManagedBridge.Monitor* MonitorCtor(ManagedBridge.Monitor* t, CytezaAccessorPrivate* accessor)
    {
        *(int*)t = (int)accessor;
        Monitor_p* memory = (Monitor_p*)@new(88u);
        bool constructed = false;
        Monitor_p* monitor;
        try
        {
            if (memory != null)
            {
                monitor = tp(memory, GetBusTarget((ac*)accessor));
            }
            else
            {
                monitor = null;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)memory, 88u);
            }
        }
        *(int*)((nint)t + 4) = (int)monitor;
        return t;
    }

    /// <summary>
    /// va runs before the 88 bytes are freed; a null Monitor_p is skipped.
    /// </summary>
    internal unsafe static void MonitorDtor(ManagedBridge.Monitor* t)
    {
        Monitor_p* monitor = (Monitor_p*)*(int*)((nint)t + 4);
        if (monitor != null)
        {
            va(monitor);
            delete((void*)monitor, 88u);
        }
    }

    /// <summary>
    /// The four monitor methods forward to the Monitor_p held in the second field.
    /// </summary>
    internal unsafe static void MonitorSetStatusHandler(ManagedBridge.Monitor* t, std.de* cb)
    {
        tq((Monitor_p*)*(int*)((nint)t + 4), cb);
    }

    internal unsafe static void MonitorRemoveStatusHandler(ManagedBridge.Monitor* t)
    {
        MonitorPrivateRemoveStatusHandler((Monitor_p*)*(int*)((nint)t + 4));
    }

    internal unsafe static void MonitorWaitForPhysicalAddress(ManagedBridge.Monitor* t, std.df* cb)
    {
        ts((Monitor_p*)*(int*)((nint)t + 4), cb);
    }

    internal unsafe static void MonitorStopWaiting(ManagedBridge.Monitor* t)
    {
        MonitorPrivateStopProgModeWatch((Monitor_p*)*(int*)((nint)t + 4));
    }

    [SecuritySafeCritical]
    internal unsafe static AbstractDeviceConfigDownloaderPrivate GetDownloaderPrivate(dq* t)
    {
        nint handlePtr = new System.IntPtr(*(int*)t);
        GCHandle handle = (GCHandle)handlePtr;
        return (AbstractDeviceConfigDownloaderPrivate)handle.Target;
    }

    /// <summary>
    /// The handle must already exist from AllocDownloaderHandle; this only replaces its target.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static dq* SetDownloaderPrivate(dq* t, AbstractDeviceConfigDownloaderPrivate value)
    {
        nint handlePtr = new System.IntPtr(*(int*)t);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Target = value;
        return t;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static void FreeDownloaderHandle(dq* t)
    {
        nint handlePtr = new System.IntPtr(*(int*)t);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)t = 0;
    }

    /// <summary>
    /// Allocates a handle with a null target so the field is valid before SetDownloaderPrivate
    /// fills it.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal unsafe static dq* AllocDownloaderHandle(dq* t)
    {
        System.IntPtr handlePtr = (System.IntPtr)GCHandle.Alloc(null);
        *(int*)t = (int)handlePtr.ToPointer();
        return t;
    }

    internal unsafe static void DestroyEventVector(std.dr* t)
    {
        TidyEventVector(t);
    }

    /// <summary>
    /// 8-byte elements: the capacity in bytes is shifted right by 3 to get the count Deallocate
    /// needs.
    /// </summary>
    internal unsafe static void TidyEventVector(std.dr* t)
    {
        uint first = (uint)(*(int*)t);
        if (first != 0u)
        {
            Deallocate((void*)first, (uint)((int)((uint)(*(int*)((nint)t + 8)) - first) >> 3), 8u);
            *(int*)t = 0;
            *(int*)((nint)t + 4) = 0;
            *(int*)((nint)t + 8) = 0;
        }
    }

    internal unsafe static std.dp* GetEventVectorEnd(std.dr* t, std.dp* result)
    {
        *(int*)result = *(int*)((nint)t + 4);
        return result;
    }

    internal unsafe static std.dp* GetEventVectorBegin(std.dr* t, std.dp* result)
    {
        *(int*)result = *(int*)t;
        return result;
    }

    /// <summary>
    /// The accessor's second field holds the ConnectionEventHandler handle and its first the Bus
    /// handle; the handler registers on the current Bus.
    /// </summary>
    internal unsafe static void RegisterConnectionEvents(CytezaAccessorPrivate* t)
    {
        GetConnectionEventHandler((dv*)((nint)t + 4)).registerEvent(GetBusTarget((ac*)t));
    }

    [SecuritySafeCritical]
    internal unsafe static ConnectionEventHandler GetConnectionEventHandler(dv* t)
    {
        nint handlePtr = new System.IntPtr(*(int*)t);
        GCHandle handle = (GCHandle)handlePtr;
        return (ConnectionEventHandler)handle.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static void FreeConnectionEventHandle(dv* t)
    {
        nint handlePtr = new System.IntPtr(*(int*)t);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)t = 0;
    }

    /// <summary>
    /// Carries both the exception that failed the load and the one raised while cleaning up after
    /// it.
    /// </summary>
    internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException)
    {
        throw new b.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    }

    internal static void ThrowModuleLoadException(string errorMessage)
    {
        throw new b.ModuleLoadException(errorMessage);
    }

    internal static void ThrowModuleLoadException(string errorMessage, Exception innerException)
    {
        throw new b.ModuleLoadException(errorMessage, innerException);
    }

    internal static void RegisterModuleUninitializer(EventHandler handler)
    {
        b.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }

    /// <summary>
    /// Reads a native GUID field by field: 4 bytes, two 2-byte values, then 8 single bytes, in the
    /// machine's byte order.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static Guid ToManagedGuid(_GUID* guid)
    {
        return new Guid((uint)(*(int*)guid), *(ushort*)((nint)guid + 4), *(ushort*)((nint)guid + 6), *(byte*)((nint)guid + 8), *(byte*)((nint)guid + 9), *(byte*)((nint)guid + 10), *(byte*)((nint)guid + 11), *(byte*)((nint)guid + 12), *(byte*)((nint)guid + 13), *(byte*)((nint)guid + 14), *(byte*)((nint)guid + 15));
    }

    /// <summary>
    /// True when __scrt_native_dllmain_reason is above 1.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool __scrt_is_safe_for_managed_code()
    {
        return __scrt_native_dllmain_reason > 1u;
    }

    /// <summary>
    /// Ignores cookie and returns 0.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static int NoOpCallback(void* cookie)
    {
        GC.KeepAlive(2147483647);
        return 0;
    }

    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNativeInitNeeded()
    {
        return (wi() && !hw) || (wj() && !id && __scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ReadPerProcessFlag()
    {
        return hu;
    }

    /// <summary>
    /// These reset helpers each return one flag or progress field to its starting value and do
    /// nothing else.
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
        InitializedPerAppDomain = b.Progress.NotStarted;
    }

    internal static void ResetInitializedPerProcess()
    {
        InitializedPerProcess = b.Progress.NotStarted;
    }

    internal static void ResetInitializedVtables()
    {
        InitializedVtables = b.Progress.NotStarted;
    }

    internal static void ResetInitializedNative()
    {
        InitializedNative = b.Progress.NotStarted;
    }

    [SecuritySafeCritical]
    internal unsafe static void InitializeDefaultAppDomain(b.LanguageSupport* t)
    {
        // The message is set before the step so that, if wm throws, GetErrorMessage reports this
        // stage.
        SetErrorMessage((dw*)t, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        wm();
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void InitializeUninitializer(b.LanguageSupport* t)
    {
        // DomainUnload is registered here as an unload handler.
        SetErrorMessage((dw*)t, "The C++ module failed to load during registration for the unload events.\n");
        RegisterModuleUninitializer(new EventHandler(DomainUnload));
    }

    [SecurityCritical]
    internal static void RunAppDomainExitCallbacks()
    {
        _app_exit_callback();
    }

    /// <summary>
    /// Runs _exit_callback and clears hw; _cexit and the return to the uninitialized startup state
    /// happen only when ia is set, and id is cleared in every case.
    /// </summary>
    [SecurityCritical]
    internal unsafe static int NativeExitCallback(void* cookie)
    {
        _exit_callback();
        hw = false;
        if (ia)
        {
            _cexit();
            __scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
            ia = false;
        }
        id = false;
        return 0;
    }

    [PrePrepareMethod]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    internal static void DomainUnload(object A_0, EventArgs A_1)
    {
        // Runs only once Initialized is nonzero, and Interlocked.Exchange lets one unload event
        // through until Uninitialized is reset; that event runs the app-domain exit callbacks, and
        // xd only when hx drops to 0.
        if (Initialized != 0 && Interlocked.Exchange(ref Uninitialized, 1) == 0)
        {
            bool lastDomain = Interlocked.Decrement(ref hx) == 0;
            RunAppDomainExitCallbacks();
            if (lastDomain)
            {
                xd();
            }
        }
    }

    [DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    internal unsafe static void Cleanup(b.LanguageSupport* t, Exception innerException)
    {
        try
        {
            // Undoes the increment made in LanguageSupportInitialize; if cleanup itself throws,
            // the nested exception and the original are thrown together.
            bool lastDomain = Interlocked.Decrement(ref hx) == 0;
            RunAppDomainExitCallbacks();
            if (lastDomain)
            {
                xd();
            }
        }
        catch (Exception nestedException)
        {
            ThrowNestedModuleLoadException(innerException, nestedException);
        }
    }

    [SecurityCritical]
    internal unsafe static b.LanguageSupport* LanguageSupportCtor(b.LanguageSupport* t)
    {
        // Allocates the error-message handle with a null target; LanguageSupportDtor frees it.
        AllocErrorMessageHandle((dw*)t);
        return t;
    }

    [SecurityCritical]
    internal unsafe static void LanguageSupportDtor(b.LanguageSupport* t)
    {
        FreeErrorMessageHandle((dw*)t);
    }

    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void LanguageSupportInitialize(b.LanguageSupport* t)
    {
        // initialized records whether hx was incremented, so a failure undoes the increment only
        // when it happened.
        bool initialized = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            SetErrorMessage((dw*)t, "The C++ module failed to load.\n");
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                // The increment and the flag set sit in the finally block of a constrained region,
                // which a thread abort cannot interrupt, so the two stay in step.
                Interlocked.Increment(ref hx);
                initialized = true;
            }
            xa(t);
        }
        catch (Exception ex)
        {
            // The current error message names the stage that failed, since each stage sets it
            // before running, and becomes the ModuleLoadException text; if Cleanup throws, its
            // nested exception is thrown instead.
            if (initialized)
            {
                Cleanup(t, ex);
            }
            ThrowModuleLoadException(GetErrorMessage((dw*)t), ex);
        }
    }

    [SecuritySafeCritical]
    internal unsafe static string GetErrorMessage(dw* t)
    {
        nint handlePtr = new System.IntPtr(*(int*)t);
        GCHandle handle = (GCHandle)handlePtr;
        return (string)handle.Target;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static dw* SetErrorMessage(dw* t, string value)
    {
        nint handlePtr = new System.IntPtr(*(int*)t);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Target = value;
        return t;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static void FreeErrorMessageHandle(dw* t)
    {
        nint handlePtr = new System.IntPtr(*(int*)t);
        GCHandle handle = (GCHandle)handlePtr;
        handle.Free();
        *(int*)t = 0;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal unsafe static dw* AllocErrorMessageHandle(dw* t)
    {
        System.IntPtr handlePtr = (System.IntPtr)GCHandle.Alloc(null);
        *(int*)t = (int)handlePtr.ToPointer();
        return t;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static ValueType GetAtExitLock()
    {
        // Returns a boxed GCHandle, or null when no handle is stored; the ValueType return type is
        // what lets null stand for no lock.
        if (AtExitLockHandle != null)
        {
            nint handlePtr = new System.IntPtr(AtExitLockHandle);
            return GCHandle.FromIntPtr(handlePtr);
        }
        return null;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static void SetAtExitLock(object value)
    {
        // Clears the stored handle before xq receives the new lock object.
        AtExitLockHandle = null;
        xq(value);
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsAtExitLockInitialized()
    {
        return xr() != null;
    }

    /// <summary>
    /// Creates the lock object on first use and restarts the count; each call then adds one. Two
    /// initializations give 2, and two releases bring it to 0 and call xs.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void AddAtExitLockRef()
    {
        if (!IsAtExitLockInitialized())
        {
            SetAtExitLock(new object());
            AtExitLockRefCount = 0;
        }
        AtExitLockRefCount++;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void RemoveAtExitLockRef()
    {
        AtExitLockRefCount--;
        if (AtExitLockRefCount == 0)
        {
            xs();
        }
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void EnterAtExitLock()
    {
        // Enter and Exit lock the object returned by xr with System.Threading.Monitor and must be
        // paired on the same thread.
        System.Threading.Monitor.Enter(xr());
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void ExitAtExitLock()
    {
        System.Threading.Monitor.Exit(xr());
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryEnterAtExitLock()
    {
        // When no lock exists, nothing is locked and false is returned; _atexit_helper then
        // registers nothing.
        bool result = false;
        if (IsAtExitLockInitialized())
        {
            EnterAtExitLock();
            result = true;
        }
        return result;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryExitAtExitLock()
    {
        bool result = false;
        if (IsAtExitLockInitialized())
        {
            ExitAtExitLock();
            result = true;
        }
        return result;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool InitializeAtExitLock()
    {
        // Adds a reference and reports whether a lock object now exists.
        AddAtExitLockRef();
        return IsAtExitLockInitialized();
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void ReleaseAtExitLock()
    {
        RemoveAtExitLockRef();
    }

    /// <summary>
    /// Appends func to an encoded exit list under the exit lock, returning 0 on success and -1 when
    /// func is null, no lock exists, or memory runs out; the pointer parameters are the capacity in
    /// entries and the encoded end and begin.
    /// </summary>
    [SecurityCritical]
    internal unsafe static int _atexit_helper(delegate*<void> func, uint* __pexit_list_size, delegate*<void>** __ponexitend_e, delegate*<void>** __ponexitbegin_e)
    {
        delegate*<void> registered = null;
        if (func == null)
        {
            return -1;
        }
        if (TryEnterAtExitLock())
        {
            try
            {
                try
                {
                    delegate*<void>* begin = (delegate*<void>*)DecodePointer((void*)*(int*)__ponexitbegin_e);
                    delegate*<void>* end = (delegate*<void>*)DecodePointer((void*)*(int*)__ponexitend_e);
                    // used is the list's length in bytes; the list is full when capacity - 1 is
                    // below used / 4. With capacity 32 and 128 bytes used, 31 < 32, so it grows.
                    int used = (int)((nint)end - (nint)begin);
                    if ((uint)(*(int*)__pexit_list_size - 1) < ((uint)used >> 2))
                    {
                        try
                        {
                            // Growth adds the current byte size capped at 2048 and raises capacity
                            // by the entry count capped at 512, keeping the two in step: 32
                            // entries (128 bytes) become 64 (256 bytes), and 1024 entries (4096
                            // bytes) become 1536 (6144 bytes).
                            uint currentBytes = (uint)(*(int*)__pexit_list_size * 4);
                            uint growth = (currentBytes < 2048u) ? currentBytes : 2048u;
                            System.IntPtr resized = Marshal.ReAllocHGlobal(new System.IntPtr((void*)begin), new System.IntPtr((int)(currentBytes + growth)));
                            // end is rebuilt from its byte offset because the block may have
                            // moved.
                            end = (delegate*<void>*)((nint)resized.ToPointer() + used);
                            begin = (delegate*<void>*)resized.ToPointer();
                            uint currentSize = (uint)(*(int*)__pexit_list_size);
                            uint sizeGrowth = (512u < currentSize) ? 512u : currentSize;
                            *(int*)__pexit_list_size = (int)(currentSize + sizeGrowth);
                        }
                        catch (OutOfMemoryException)
                        {
                            // If the larger growth fails, a second attempt adds only 16 bytes,
                            // four entries, so 32 becomes 36 entries in 144 bytes; end keeps its
                            // offset from the old begin.
                            System.IntPtr resized = Marshal.ReAllocHGlobal(new System.IntPtr((void*)begin), new System.IntPtr(*(int*)__pexit_list_size * 4 + 16));
                            end = (delegate*<void>*)((nint)resized.ToPointer() - (nint)begin + (nint)end);
                            begin = (delegate*<void>*)resized.ToPointer();
                            *(int*)__pexit_list_size = *(int*)__pexit_list_size + 4;
                        }
                    }
                    *(int*)end = (int)func;
                    // The new entry is stored and both ends are encoded and written back only
                    // after any growth succeeded, so an out-of-memory failure leaves the stored
                    // list unchanged.
                    end = (delegate*<void>*)((nint)end + 4);
                    registered = func;
                    *(int*)__ponexitbegin_e = (int)EncodePointer((void*)begin);
                    *(int*)__ponexitend_e = (int)EncodePointer((void*)end);
                }
                catch (OutOfMemoryException)
                {
                }
            }
            finally
            {
                // The lock is released in finally whatever happened inside.
                TryExitAtExitLock();
            }
            // registered is set only after the store, so an out-of-memory path returns -1.
            if (registered != null)
            {
                return 0;
            }
        }
        return -1;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static int _initatexit_m()
    {
        // When the lock can be set up, a 128-byte block of 32 four-byte entries becomes an empty
        // list: ip and iu get the same encoded pointer, iq gets 32, and 1 is returned; otherwise 0
        // is returned and nothing is allocated.
        int result = 0;
        if (InitializeAtExitLock())
        {
            System.IntPtr list = Marshal.AllocHGlobal(128);
            ip = (delegate*<void>*)EncodePointer(list.ToPointer());
            iu = ip;
            iq = 32u;
            result = 1;
        }
        return result;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static int _initatexit_app_domain()
    {
        // Same setup for the app-domain list, except that 1 is returned even when the lock could
        // not be set up, in which case the list fields are left as they were.
        if (InitializeAtExitLock())
        {
            System.IntPtr list = Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = (delegate*<void>*)EncodePointer(list.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32u;
        }
        return 1;
    }

    [DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle()
    {
        // The module that defines b.ThisModule, used below to resolve method tokens.
        return typeof(b.ThisModule).Module.ModuleHandle;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
    {
        // The value passed in is treated as a metadata method token of this module; the resolved
        // method's native entry point is returned as a function pointer.
        ModuleHandle moduleHandle = GetThisModuleHandle();
        RuntimeMethodHandle methodHandle = moduleHandle.ResolveMethodHandle((int)methodToken);
        System.IntPtr functionPointer = methodHandle.GetFunctionPointer();
        return (delegate*<void*>)functionPointer.ToPointer();
    }
}
