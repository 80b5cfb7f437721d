/*
 * Low-level helpers that treat native memory as 32-bit words: slots that hold a GCHandle, raw
 * pointer holders, growable arrays of 12-byte and 16-byte elements, linked tree nodes, and tagged
 * values that are compared by tag. An array is three words (begin at offset 0, end at 4, capacity
 * end at 8), and its allocator marker sits at offset 12. The count, index, grow, pop and clear
 * helpers all read or rewrite those words, and iterators are single pointer words moved in whole
 * elements. A GCHandle slot must be filled by AllocGcHandle before any get, set or free helper
 * reads it.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using log4net;


internal partial class Module1
{
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeGcHandle(GcHandleK* holder)
	{
		// The slot holds the handle as a 32-bit word, so it is widened back to an IntPtr before
		// the GCHandle is rebuilt from it.
		IntPtr handlePointer = new IntPtr((void*)(*(uint*)holder));
		GCHandle handle = GCHandle.FromIntPtr(handlePointer);
		// Freeing releases the handle's hold on its target, and zeroing the slot afterwards leaves
		// no stale handle value behind for a later free or read.
		handle.Free();
		*(int*)holder = 0;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool PointerEquals(ReferenceComparer* left, ReferenceOperand* right)
	{
		// True only when the pointer word stored at left equals the address of right itself. The
		// stored word is compared with right, not with the word right points at.
		return ((*(uint*)left == (uint)right) ? 1 : 0) != 0;
	}
	internal unsafe static GcHandleB* AllocGcHandle(GcHandleB* holder, object target)
	{
		// GCHandle.Alloc with no type argument makes a normal handle, which keeps the target alive
		// until FreeGcHandle is called on the same slot.
		IntPtr handlePointer = (IntPtr)GCHandle.Alloc(target);
		*(int*)holder = (int)handlePointer.ToPointer();
		// The holder is returned so the call can be chained, and its first word now carries the
		// handle value truncated to 32 bits.
		return holder;
	}
	internal unsafe static HandleArray* ClearPointer(HandleArray* slot)
	{
		*(int*)slot = 0;
		// Only the first 32-bit word is cleared, which matches every holder here storing a single
		// pointer at offset 0.
		return slot;
	}
	internal unsafe static ArrayRef* ClearPointer(ArrayRef* slot)
	{
		*(int*)slot = 0;
		return slot;
	}
	internal unsafe static DelegateArray* ClearPointer(DelegateArray* slot)
	{
		*(int*)slot = 0;
		return slot;
	}
	internal unsafe static Ba7Holder* ClearPointer(Ba7Holder* slot)
	{
		*(int*)slot = 0;
		return slot;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool PointerNotEquals(Ba7Holder* left, ViewHandle* right)
	{
		// Negation of the PointerEquals test for the same pair of types: it compares the pointer
		// word stored at left with the address of right.
		return ((*(uint*)left == (uint)right) == false) ? true : false;
	}
	internal unsafe static ArraySlot* ClearPointer(ArraySlot* slot)
	{
		*(int*)slot = 0;
		return slot;
	}
	internal unsafe static HandleOperand* ReadPointer(ArraySlot* slot)
	{
		// Returns the pointer stored in the slot without changing it; PointerNotEquals below
		// compares that same word.
		return *(HandleOperand**)slot;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool PointerNotEquals(ArraySlot* left, HandleOperand* right)
	{
		return ((*(uint*)left == (uint)right) == false) ? true : false;
	}
	internal unsafe static ArrayHandle2* ClearPointer(ArrayHandle2* slot)
	{
		*(int*)slot = 0;
		return slot;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool PointerEquals(ArrayHandle2* left, HandleOperandB* right)
	{
		return ((*(uint*)left == (uint)right) ? 1 : 0) != 0;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool PointerEquals(Ba7Holder* left, ViewHandle* right)
	{
		return ((*(uint*)left == (uint)right) ? 1 : 0) != 0;
	}
	[SpecialName]
	internal unsafe static NativeCopyMarkerC* Passthrough(NativeCopyMarkerC* target, NativeCopyMarkerC* source)
	{
		// Copies nothing and ignores source, so assigning one marker to another leaves target's
		// memory untouched.
		return target;
	}
	internal unsafe static uint IncrementCounter(cf4* counter)
	{
		*(int*)((byte*)counter + 16) += 1;
		// The counter lives at byte offset 16 of the block, and the value returned is the one
		// after the increment, so a first call on a zeroed block returns 1.
		return (uint)(*(int*)((byte*)counter + 16));
	}
	internal unsafe static void ReleaseResource(b84* holder)
	{
		// Passes the stored pointer to Module1.e and then zeroes the word, so a second call sees a
		// null word rather than the old pointer.
		Module1.e(*(void**)holder);
		*(int*)holder = 0;
	}
	internal unsafe static b84* ClearPointer(b84* holder)
	{
		*(int*)holder = 0;
		return holder;
	}
	internal unsafe static void ReleaseResource(a1t* holder)
	{
		Module1.e(*(void**)holder);
		*(int*)holder = 0;
	}
	internal unsafe static char* GetCharPointer(a1t* holder)
	{
		// Reads the stored character pointer. AsCharPointerPointer instead returns the slot's own
		// address, which lets a callee write a new pointer into it.
		return *(char**)holder;
	}
	internal unsafe static char** AsCharPointerPointer(a1t* holder)
	{
		return (char**)holder;
	}
	internal unsafe static a1t* ClearPointer(a1t* holder)
	{
		*(int*)holder = 0;
		return holder;
	}
	internal unsafe static void FreeAndClear(a1t* holder)
	{
		Module1.e(*(void**)holder);
		*(int*)holder = 0;
	}
	internal unsafe static int ZeroStatus(ResettableHandle* handle)
	{
		// Always 0, whatever the handle holds.
		return 0;
	}
	internal unsafe static void ReleaseRaw(void* memory)
	{
		Module1.e(memory);
	}
	internal unsafe static uint InvokeNative(uint code, void* buffer, uint bufferSize, uint flags, char* text, uint textLength, sbyte** output)
	{
		// Forwards all seven arguments unchanged to Module1.a and returns its result as is.
		return Module1.a(code, buffer, bufferSize, flags, text, textLength, output);
	}
	[SpecialName]
	internal unsafe static NativeCopyMarkerD* Passthrough(NativeCopyMarkerD* target, NativeCopyMarkerD* source)
	{
		return target;
	}
	internal unsafe static void ForwardRelease(bhp* holder)
	{
		// Reinterprets the holder as a HandleReleaser and hands it to Module1.c without reading it
		// here.
		Module1.c((HandleReleaser*)holder);
	}
	internal unsafe static void Noop(ResettableHandle* handle)
	{
	}
	internal unsafe static uint DecrementRef(int* count)
	{
		*count += -1;
		// The decrement is done in place and the new value is returned unsigned. A count that
		// drops from 0 to -1 comes back as 4294967295, not as a negative number.
		return *(uint*)count;
	}
	internal unsafe static uint DecrementRef(ResettableHandle* handle)
	{
		(*(int*)handle)--;
		return *(uint*)handle;
	}
	internal unsafe static uint IncrementRef(int* count)
	{
		*count += 1;
		// Returns the value after the increment, so callers can tell a first reference (result 1)
		// from a later one.
		return *(uint*)count;
	}
	internal unsafe static uint IncrementRef(ResettableHandle* handle)
	{
		(*(int*)handle)++;
		return *(uint*)handle;
	}
	internal unsafe static cdm* ClearPointer(cdm* slot)
	{
		*(int*)slot = 0;
		return slot;
	}
	internal unsafe static NativeComTarget* ReadPointer(NativeComRef* reference)
	{
		return *(NativeComTarget**)reference;
	}
	internal unsafe static NativeComTarget** AsPointerPointer(NativeComRef* reference)
	{
		return (NativeComTarget**)reference;
	}
	internal unsafe static NativeComRef* ClearPointer(NativeComRef* reference)
	{
		*(int*)reference = 0;
		return reference;
	}
	internal unsafe static string ReadBstr(HandleSlot* slot)
	{
		// The slot stores a BSTR pointer as a 32-bit word, and a zero word means no string.
		uint bstr = *(uint*)slot;
		string result;
		if (!((int)bstr != 0))
		{
			result = null;
		}
		else
		{
			IntPtr ptr = new IntPtr((void*)bstr);
			// Marshal.PtrToStringBSTR copies the characters into a new managed string. The native
			// BSTR stays in the slot and is not freed here.
			result = Marshal.PtrToStringBSTR(ptr);
		}
		return result;
	}
	internal unsafe static void ReleaseInnerRef(px* holder)
	{
		// The reference count this affects lives at byte offset 4 of the holder. The NativeStatus
		// overloads use offset 20, so each holder type has its own fixed offset.
		Module1.bwn((int*)((byte*)holder + 4));
	}
	internal unsafe static void AcquireInnerRef(px* holder)
	{
		Module1.buv((int*)((byte*)holder + 4));
	}
	internal unsafe static void ReleaseInnerRef(NativeStatus* status)
	{
		Module1.bwn((int*)((byte*)status + 20));
	}
	internal unsafe static void AcquireInnerRef(NativeStatus* status)
	{
		Module1.buv((int*)((byte*)status + 20));
	}
	internal static ErrorKind MapEnumValue(DeviceId value)
	{
		ErrorKind result;
		// Each DeviceId from 0 to 11 maps to the ErrorKind one higher: for example, 4 gives 5. Any
		// value outside that range falls to the default and gives 1, the same as DeviceId 0, so
		// the result cannot tell the two apart.
		switch (value)
		{
		case (DeviceId)0:
			result = (ErrorKind)1;
			break;
		case (DeviceId)1:
			result = (ErrorKind)2;
			break;
		case (DeviceId)2:
			result = (ErrorKind)3;
			break;
		case (DeviceId)3:
			result = (ErrorKind)4;
			break;
		case (DeviceId)4:
			result = (ErrorKind)5;
			break;
		case (DeviceId)5:
			result = (ErrorKind)6;
			break;
		case (DeviceId)6:
			result = (ErrorKind)7;
			break;
		case (DeviceId)7:
			result = (ErrorKind)8;
			break;
		case (DeviceId)8:
			result = (ErrorKind)9;
			break;
		case (DeviceId)9:
			result = (ErrorKind)10;
			break;
		case (DeviceId)10:
			result = (ErrorKind)11;
			break;
		case (DeviceId)11:
			result = (ErrorKind)12;
			break;
		default:
			result = (ErrorKind)1;
			break;
		}
		return result;
	}
	internal unsafe static aar* AllocateBlock(bew* block)
	{
		// Passes the block's first word, the address at offset 4, and a size argument of 28 to
		// Module1.a, then casts the returned pointer to aar.
		return (aar*)Module1.a((uint*)block, (void**)((byte*)block + 4), 28u);
	}
	internal unsafe static int CheckResult(NativeFormatOptions* options, uint code, int result)
	{
		// Only negative results are passed to Module1.b with the options and code. Zero and
		// positive results go straight back, and the value returned is never changed.
		if (result < 0)
		{
			Module1.b(options, code, result);
		}
		return result;
	}
	internal unsafe static int NoFailure(RefCounter* counter, ErrorInfo2* error)
	{
		// Always reports 0 and ignores both arguments.
		return 0;
	}
	internal unsafe static wo* ReadPointer(anr* holder)
	{
		return *(wo**)holder;
	}
	[SecuritySafeCritical]
	internal unsafe static ILog GetLogger(LoggerSlot* slot)
	{
		// Rebuilds the GCHandle from the 32-bit word stored in the slot.
		IntPtr handlePointer = new IntPtr((void*)(*(uint*)slot));
		GCHandle handle = GCHandle.FromIntPtr(handlePointer);
		// A target of another type makes the cast throw InvalidCastException. A null target comes
		// back as null.
		return (ILog)handle.Target;
	}
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static GcHandleJ* SetHandleTarget(GcHandleJ* holder, b8o target)
	{
		IntPtr handlePointer = new IntPtr((void*)(*(uint*)holder));
		GCHandle handle = GCHandle.FromIntPtr(handlePointer);
		// Retargets the existing handle in place, so the slot keeps the same handle value and no
		// new handle is allocated. The slot must already hold a live handle.
		handle.Target = target;
		return holder;
	}
	[SecuritySafeCritical]
	internal unsafe static b8o GetHandleTarget(GcHandleJ* holder)
	{
		IntPtr handlePointer = new IntPtr((void*)(*(uint*)holder));
		GCHandle handle = GCHandle.FromIntPtr(handlePointer);
		// Same steps as FetchHandleTarget for this slot type; both rebuild the handle and cast its
		// target to b8o.
		return (b8o)handle.Target;
	}
	[SecuritySafeCritical]
	internal unsafe static b8o FetchHandleTarget(GcHandleJ* holder)
	{
		IntPtr handlePointer = new IntPtr((void*)(*(uint*)holder));
		GCHandle handle = GCHandle.FromIntPtr(handlePointer);
		return (b8o)handle.Target;
	}
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static GcHandleK* SetHandleTarget(GcHandleK* holder, d0 target)
	{
		IntPtr handlePointer = new IntPtr((void*)(*(uint*)holder));
		GCHandle handle = GCHandle.FromIntPtr(handlePointer);
		handle.Target = target;
		return holder;
	}
	[SecuritySafeCritical]
	internal unsafe static d0 GetHandleTarget(GcHandleK* holder)
	{
		IntPtr handlePointer = new IntPtr((void*)(*(uint*)holder));
		GCHandle handle = GCHandle.FromIntPtr(handlePointer);
		return (d0)handle.Target;
	}
	[SecuritySafeCritical]
	internal unsafe static d0 FetchHandleTarget(GcHandleK* holder)
	{
		IntPtr handlePointer = new IntPtr((void*)(*(uint*)holder));
		GCHandle handle = GCHandle.FromIntPtr(handlePointer);
		return (d0)handle.Target;
	}
	/// <summary>
	/// Sets begin, end and capacity end all to zero, which is the empty state that DisposeVector,
	/// CountElements12 and IsInRange all expect.
	/// </summary>
	internal unsafe static alv* InitVector(alv* vector)
	{
		*(int*)vector = 0;
		*(int*)((byte*)vector + 4) = 0;
		*(int*)((byte*)vector + 8) = 0;
		return vector;
	}
	internal unsafe static void DisposeVector(alv* vector)
	{
		// A zero begin word means no storage was ever taken, so the two release calls are skipped
		// for an empty array.
		if (*(int*)vector != 0)
		{
			// Module1.a receives the whole array and Module1.j then receives the begin pointer;
			// both calls happen before the three words are zeroed.
			Module1.a((NativeLock*)vector);
			Module1.j(*(void**)vector);
		}
		*(int*)vector = 0;
		*(int*)((byte*)vector + 4) = 0;
		*(int*)((byte*)vector + 8) = 0;
	}
	internal unsafe static uint CountElements12(alv* vector)
	{
		// Each element is 12 bytes. For example, begin 0x1000 and end 0x1030 give 48 bytes, which
		// is 4 elements.
		return (uint)((*(int*)((byte*)vector + 4) - *(int*)vector) / 12);
	}
	internal unsafe static VariantHeader* ElementAt(alv* vector, uint index)
	{
		// No bounds check: the address is computed in 32-bit unsigned arithmetic as begin plus
		// index times 12, so an index of 3 on begin 0x1000 gives 0x1024.
		return (VariantHeader*)(index * 12u + *(uint*)vector);
	}
	internal unsafe static ab* ClearPointer(ab* slot)
	{
		*(int*)slot = 0;
		return slot;
	}
	internal unsafe static RequestHandle* ReadPointer(a5t* holder)
	{
		return *(RequestHandle**)holder;
	}
	internal unsafe static RequestHandle** AsPointerPointer(a5t* holder)
	{
		return (RequestHandle**)holder;
	}
	internal unsafe static aoj* ReadTargetPointer(a5t* holder)
	{
		return *(aoj**)holder;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool PointerNotEquals(a5t* holder, RequestHandle* request)
	{
		// True when the pointer word in the holder differs from the address of request;
		// PointerEquals for the same types is its exact opposite.
		return ((*(uint*)holder == (uint)request) == false) ? true : false;
	}
	internal unsafe static uint GetZeroCount(l7* source)
	{
		// Always returns 0, and GetZeroFlag below does the same.
		return 0u;
	}
	internal unsafe static uint GetZeroFlag(l7* source)
	{
		return 0u;
	}
	internal unsafe static int ReturnNotImplemented(l7* source, GuidBlock* interfaceId, void** result)
	{
		// Always returns this fixed negative code and never writes to result. A caller that treats
		// any negative value as failure always sees failure.
		return -2147467262;
	}
	internal unsafe static art* InitVector(art* vector)
	{
		*(int*)vector = 0;
		*(int*)((byte*)vector + 4) = 0;
		*(int*)((byte*)vector + 8) = 0;
		return vector;
	}
	internal unsafe static void DisposeVector(art* vector)
	{
		if (*(int*)vector != 0)
		{
			Module1.a((NativeLock*)vector);
			Module1.j(*(void**)vector);
		}
		*(int*)vector = 0;
		*(int*)((byte*)vector + 4) = 0;
		*(int*)((byte*)vector + 8) = 0;
	}
	/// <summary>
	/// Copies the begin word into the iterator; GetEnd copies the end word, so the two iterators
	/// bound the live elements.
	/// </summary>
	internal unsafe static bu1* GetBegin(art* vector, bu1* iterator)
	{
		*(int*)iterator = *(int*)vector;
		return iterator;
	}
	internal unsafe static bu1* GetEnd(art* vector, bu1* iterator)
	{
		*(int*)iterator = *(int*)((byte*)vector + 4);
		return iterator;
	}
	internal unsafe static uint CountElements16(art* vector)
	{
		// The shift by 4 divides the byte span by the 16-byte element size. For example, a span of
		// 64 bytes gives 4.
		return (uint)(*(int*)((byte*)vector + 4) - *(int*)vector >> 4);
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsEmpty(art* vector)
	{
		// Empty exactly when begin equals end, which includes the all-zero state set by
		// InitVector.
		return ((*(int*)vector == *(int*)((byte*)vector + 4)) ? 1 : 0) != 0;
	}
	internal unsafe static RefCounter.c* ElementAt(art* vector, uint index)
	{
		return (RefCounter.c*)(index * 16u + *(uint*)vector);
	}
	internal unsafe static void PopBack(art* vector)
	{
		uint end = *(uint*)((byte*)vector + 4);
		// On an empty array the end word is left alone, so popping never moves end below begin.
		if (*(uint*)vector != end)
		{
			*(int*)((byte*)vector + 4) = (int)end - 16;
		}
	}
	internal unsafe static RefCounter.c* ReadPointer(bu1* iterator)
	{
		return *(RefCounter.c**)iterator;
	}
	internal unsafe static RefCounter.c* ReadCurrent(bu1* iterator)
	{
		return *(RefCounter.c**)iterator;
	}
	internal unsafe static bu1* AdvanceIterator(bu1* iterator)
	{
		*(int*)iterator += 16;
		return iterator;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool PointerNotEquals(bqw* left, bqw* right)
	{
		// Unlike the pointer-versus-address overloads, this compares the pointer words stored in
		// both iterators.
		return ((*(uint*)left == (uint)(*(int*)right)) == false) ? true : false;
	}
	internal unsafe static void ClearNodes(alz* nodes)
	{
		Module1.c((NativeAllocator*)nodes);
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsInRange(alv* vector, VariantHeader* element)
	{
		// Uses unsigned compares for begin <= element < end. The end address itself is outside the
		// range, so for an empty array every pointer is out of range.
		return (uint)element < *(uint*)((byte*)vector + 4) && *(uint*)vector <= (uint)element;
	}
	internal unsafe static void ClearVector(alv* vector)
	{
		if (*(int*)vector != 0)
		{
			Module1.a((NativeLock*)vector);
			Module1.j(*(void**)vector);
		}
		*(int*)vector = 0;
		*(int*)((byte*)vector + 4) = 0;
		*(int*)((byte*)vector + 8) = 0;
	}
	/// <summary>
	/// Does nothing with any of its arguments.
	/// </summary>
	internal unsafe static void NoopCopy(alv* vector, VariantHeader* first, VariantHeader* last)
	{
	}
	internal unsafe static clz* InitBuffer(clz* buffer, NativeCopyMarkerE* allocator)
	{
		*(int*)buffer = 0;
		*(int*)((byte*)buffer + 4) = 0;
		*(int*)((byte*)buffer + 8) = 0;
		return buffer;
	}
	internal unsafe static void Noop(clz* buffer)
	{
	}
	internal unsafe static NativeCopyMarkerE* Passthrough(NativeCopyMarkerE* allocator)
	{
		return allocator;
	}
	[SpecialName]
	internal unsafe static NativeCopyMarkerE* Passthrough(NativeCopyMarkerE* target, NativeCopyMarkerE* source)
	{
		// Returns target untouched and copies nothing from source.
		return target;
	}
	internal unsafe static a5t* ClearPointer(a5t* holder)
	{
		*(int*)holder = 0;
		return holder;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool PointerEquals(a5t* holder, RequestHandle* request)
	{
		return ((*(uint*)holder == (uint)request) ? 1 : 0) != 0;
	}
	internal unsafe static void NoopCopy(art* vector, RefCounter.c* first, RefCounter.c* last)
	{
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsInRange(art* vector, RefCounter.c* element)
	{
		// Same half-open range test as the 12-byte overload, applied to the 16-byte array.
		return (uint)element < *(uint*)((byte*)vector + 4) && *(uint*)vector <= (uint)element;
	}
	internal unsafe static void ClearVector(art* vector)
	{
		if (*(int*)vector != 0)
		{
			Module1.a((NativeLock*)vector);
			Module1.j(*(void**)vector);
		}
		*(int*)vector = 0;
		*(int*)((byte*)vector + 4) = 0;
		*(int*)((byte*)vector + 8) = 0;
	}
	internal unsafe static void NoopCopy2(art* vector, RefCounter.c* first, RefCounter.c* last)
	{
	}
	internal unsafe static e3* InitBuffer(e3* buffer, NativeCopyMarkerF* allocator)
	{
		*(int*)buffer = 0;
		*(int*)((byte*)buffer + 4) = 0;
		*(int*)((byte*)buffer + 8) = 0;
		return buffer;
	}
	internal unsafe static void Noop(e3* buffer)
	{
	}
	internal unsafe static NativeCopyMarkerF* Passthrough(NativeCopyMarkerF* allocator)
	{
		return allocator;
	}
	[SpecialName]
	internal unsafe static NativeCopyMarkerF* Passthrough(NativeCopyMarkerF* target, NativeCopyMarkerF* source)
	{
		return target;
	}
	internal unsafe static bu1* SetPointer(bu1* iterator, RefCounter.c* element, NativeLock* owner)
	{
		*(int*)iterator = (int)element;
		return iterator;
	}
	internal unsafe static bu1* Advance(bu1* iterator, int count)
	{
		*(int*)iterator += count * 16;
		return iterator;
	}
	internal unsafe static RefCounter.c* ReadPointer(bqw* iterator)
	{
		return *(RefCounter.c**)iterator;
	}
	internal unsafe static bqw* AdvanceIterator(bqw* iterator)
	{
		*(int*)iterator += 16;
		return iterator;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool PointerEquals(bqw* left, bqw* right)
	{
		return ((*(uint*)left == (uint)(*(int*)right)) ? 1 : 0) != 0;
	}
	internal unsafe static void FreeStorage(NativeSlotInfo* info)
	{
		// Passes the pointer stored at offset 4 of the info block to Module1.j.
		Module1.j(*(void**)((byte*)info + 4));
	}
	internal unsafe static uint CapacityCount(alv* vector)
	{
		// Capacity in elements is the span from begin to capacity end divided by 12. For example,
		// a span of 120 bytes gives 10.
		return (uint)((*(int*)((byte*)vector + 8) - *(int*)vector) / 12);
	}
	internal unsafe static uint MaxElementCount(alv* vector)
	{
		// 357913941 times 12 is 4294967292, the largest multiple of 12 within the 32-bit unsigned
		// range. The element count is therefore capped so that the byte size still fits in 32
		// bits.
		return 357913941u;
	}
	internal unsafe static void NoopCopy2(alv* vector, VariantHeader* first, VariantHeader* last)
	{
	}
	internal unsafe static uint GrowCapacity(alv* vector, uint required)
	{
		// Grows by half of the current capacity. For example, capacity 10 gives 15: a request for
		// 12 returns 15, while a request for 20 returns 20.
		int capacity = (*(int*)((byte*)vector + 8) - *(int*)vector) / 12;
		uint half = (uint)((uint)capacity >> 1);
		uint grown;
		// If adding half would pass the 357913941 cap, grown becomes 0, so the later test always
		// picks the requested count instead.
		if (357913941 - half < (uint)capacity)
		{
			grown = 0u;
		}
		else
		{
			grown = (uint)(capacity + half);
		}
		uint candidate = grown;
		uint result;
		// The requested count wins whenever growth falls short of it; the request itself is not
		// checked against the cap here.
		if ((uint)grown < required)
		{
			result = required;
		}
		else
		{
			result = candidate;
		}
		return result;
	}
	internal unsafe static void FreeBuffer(NativeCopyMarkerE* allocator, VariantHeader* buffer, uint count)
	{
		// Passes the buffer to Module1.j; the allocator and count arguments are not read.
		Module1.j(buffer);
	}
	internal unsafe static uint CapacityCount16(art* vector)
	{
		return (uint)(*(int*)((byte*)vector + 8) - *(int*)vector >> 4);
	}
	internal unsafe static uint MaxElementCount(art* vector)
	{
		// 268435455 times 16 is 4294967280, so this cap keeps the byte size of a 16-byte array
		// within 32 bits.
		return 268435455u;
	}
	internal unsafe static uint GrowCapacity(art* vector, uint required)
	{
		// Same growth rule as the 12-byte overload, but counts are measured in 16-byte elements
		// and capped at 268435455.
		int capacity = *(int*)((byte*)vector + 8) - *(int*)vector >> 4;
		uint half = (uint)((uint)capacity >> 1);
		uint grown;
		if (268435455 - half < (uint)capacity)
		{
			grown = 0u;
		}
		else
		{
			grown = (uint)(capacity + half);
		}
		uint candidate = grown;
		uint result;
		if ((uint)grown < required)
		{
			result = required;
		}
		else
		{
			result = candidate;
		}
		return result;
	}
	internal unsafe static void FreeBuffer(NativeCopyMarkerF* allocator, RefCounter.c* buffer, uint count)
	{
		Module1.j(buffer);
	}
	internal unsafe static bu1* Retreat(bu1* iterator, int count)
	{
		*(int*)iterator += count * -16;
		return iterator;
	}
	internal unsafe static bqw* SetPointer(bqw* iterator, RefCounter.c* element, NativeLock* owner)
	{
		*(int*)iterator = (int)element;
		return iterator;
	}
	internal unsafe static bqw* Advance(bqw* iterator, int count)
	{
		*(int*)iterator += count * 16;
		return iterator;
	}
	internal unsafe static void Noop(bqw* left, bqw* right)
	{
	}
	internal unsafe static NativeBlockRef2* GetRootPointer(NativeAllocator* allocator, NativeBlockRef2* result)
	{
		*(int*)result = *(int*)((byte*)allocator + 4);
		return result;
	}
	internal unsafe static void FreeBuffer(NativeHashSlot* slot, PageSet.PageSetNode* node, uint count)
	{
		Module1.j(node);
	}
	internal unsafe static VariantHeader* AllocateElements(NativeCopyMarkerE* allocator, uint count)
	{
		// Passes only the count and a zero second argument to Module1.a; the allocator marker is
		// not read.
		return Module1.a(count, 0);
	}
	internal unsafe static uint MaxElementCount(NativeCopyMarkerE* allocator)
	{
		return 357913941u;
	}
	internal unsafe static RefCounter.c* AllocateElements(NativeCopyMarkerF* allocator, uint count)
	{
		return Module1.a(count, 0);
	}
	internal unsafe static uint MaxElementCount(NativeCopyMarkerF* allocator)
	{
		return 268435455u;
	}
	internal unsafe static PageSet.PageSetNode** GetRootSlot(NativeAllocator* allocator)
	{
		// Returns the pointer stored at offset 4 of the allocator, the same word that
		// GetRootPointer copies.
		return *(PageSet.PageSetNode***)((byte*)allocator + 4);
	}
	internal unsafe static NativeBlockRef2* SetPointer(NativeBlockRef2* reference, PageSet.PageSetNode* node, NativeSlotInfo* info)
	{
		*(int*)reference = (int)node;
		return reference;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool PointerEquals(NativeSlotRef* left, NativeSlotRef* right)
	{
		// Compares the node pointers stored in both references. PointerNotEquals below uses !=
		// directly rather than negating this method.
		return ((*(uint*)left == (uint)(*(int*)right)) ? 1 : 0) != 0;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool PointerNotEquals(NativeSlotRef* left, NativeSlotRef* right)
	{
		return ((*(uint*)left != (uint)(*(int*)right)) ? 1 : 0) != 0;
	}
	/// <summary>
	/// Frees a chain of nodes. It recurses into the subtree linked at offset 8 and walks
	/// iteratively down the link at offset 0, so recursion depth follows only the offset-8 links.
	/// The walk stops at a node whose byte at offset 21 is nonzero, and that node is not passed to
	/// Module1.j.
	/// </summary>
	internal unsafe static void DestroyTree(NativeAllocator* allocator, PageSet.PageSetNode* node)
	{
		PageSet.PageSetNode* current = node;
		if (*((sbyte*)node + 21) == 0)
		{
			do
			{
				// The offset-8 subtree is handled before the current node is passed on, so its
				// link is still readable when the recursive call runs.
				Module1.DestroyTree(allocator, *(PageSet.PageSetNode**)((byte*)current + 8));
				// The offset-0 link is read before the node goes to Module1.j, so the walk never
				// reads from a node after handing it off.
				current = *(PageSet.PageSetNode**)current;
				Module1.j(node);
				node = current;
			}
			while (*((sbyte*)current + 21) == 0);
		}
	}
	internal unsafe static PageSet.PageSetNode** GetHeadSlot(NativeAllocator* allocator)
	{
		// Address of the word at offset 8 inside the root block. GetLeftSlot returns the word at
		// offset 4 of the same block.
		return (PageSet.PageSetNode**)(*(byte**)((byte*)allocator + 4) + 8);
	}
	internal unsafe static PageSet.PageSetNode** GetLeftSlot(NativeAllocator* allocator)
	{
		return (PageSet.PageSetNode**)(*(byte**)((byte*)allocator + 4) + 4);
	}
	internal unsafe static sbyte* GetColorFlag(PageSet.PageSetNode* node)
	{
		// Flag byte at offset 20 of a node.
		return (sbyte*)((byte*)node + 20);
	}
	internal unsafe static sbyte* GetCounterAt12Copy(PageSet.PageSetNode* node)
	{
		// Despite the name, this returns the byte at offset 21, the same byte DestroyTree tests to
		// stop its walk.
		return (sbyte*)((byte*)node + 21);
	}
	internal unsafe static PageSet.PageSetNode** AsSlot(PageSet.PageSetNode* node)
	{
		return (PageSet.PageSetNode**)node;
	}
	internal unsafe static PageSet.PageSetNode** GetIsNilPtr(PageSet.PageSetNode* node)
	{
		// Despite the name, this returns the link word at offset 4; AsSlot returns offset 0 and
		// AsLinkSlot returns offset 8.
		return (PageSet.PageSetNode**)((byte*)node + 4);
	}
	internal unsafe static PageSet.PageSetNode** AsLinkSlot(PageSet.PageSetNode* node)
	{
		return (PageSet.PageSetNode**)((byte*)node + 8);
	}
	internal unsafe static NativeLocation* GetValueAddress(PageSet.PageSetNode* node)
	{
		// Each node's payload starts at byte 12, after the three 4-byte link words.
		return (NativeLocation*)((byte*)node + 12);
	}
	internal unsafe static NativeSlotRef* SetPointer(NativeSlotRef* reference, PageSet.PageSetNode* node, NativeSlotInfo* info)
	{
		*(int*)reference = (int)node;
		return reference;
	}
	internal unsafe static NativeSlotRef* FreeTreeHandle(NativeSlotRef* reference)
	{
		// Hands the reference, reinterpreted as a TreeRoot, to Module1.cgg and returns it for
		// chaining.
		Module1.cgg((TreeRoot*)reference);
		return reference;
	}
	internal unsafe static PageSet.PageSetNode* ReadPointer(TreeRoot* root)
	{
		return *(PageSet.PageSetNode**)root;
	}
	internal unsafe static TreeRoot* SetPointer(TreeRoot* root, PageSet.PageSetNode* node, NativeSlotInfo* info)
	{
		*(int*)root = (int)node;
		return root;
	}
	internal unsafe static void ClearPointerSlot(ExtraHandle** slot)
	{
		*(int*)slot = 0;
	}
	internal unsafe static void ClearUint(uint* value)
	{
		*(int*)value = 0;
	}
	internal unsafe static VariantHeader* Passthrough(VariantHeader* element)
	{
		return element;
	}
	internal unsafe static RefCounter.c* ReturnSelf(RefCounter.c* element)
	{
		return element;
	}
	internal unsafe static void Noop(NativeCopyMarkerF* allocator, RefCounter.c* element)
	{
	}
	internal unsafe static void NoopCopy(RefCounter.c* first, RefCounter.c* last, NativeCopyMarkerF* allocator)
	{
	}
	internal unsafe static VariantHeader* EmplaceElement(alv* vector, VariantHeader* first, VariantHeader* last, VariantHeader* destination)
	{
		CopyTag tag = default(CopyTag);
		// The allocator marker is taken from offset 12 of the array, just past its three pointer
		// words. It is passed with a default CopyTag to Module1.a, whose result is returned.
		return Module1.a(first, last, destination, (NativeCopyMarkerE*)((byte*)vector + 12), 0, tag);
	}
	internal unsafe static void Noop(VariantHeader* first, VariantHeader* last, NativeCopyMarkerE* allocator)
	{
	}
	internal unsafe static RefCounter.c* EmplaceElement(art* vector, RefCounter.c* first, RefCounter.c* last, RefCounter.c* destination)
	{
		CopyTag tag = default(CopyTag);
		return Module1.a(first, last, destination, (NativeCopyMarkerF*)((byte*)vector + 12), 0, tag);
	}
	internal unsafe static NativeLocation* Passthrough(NativeLocation* location)
	{
		return location;
	}
	internal unsafe static void Noop(NativeCopyMarkerG* allocator, NativeLocation* location)
	{
	}
	internal unsafe static void NoopCopy(NativeCopyMarkerG* allocator, NativeLocation* location)
	{
	}
	internal unsafe static void NoopCopy(NativeCopyMarkerF* allocator, RefCounter.c* element)
	{
	}
	internal unsafe static uint ReleaseInnerCount(b2o* holder)
	{
		// Returns the result of Module1.bwn on the count at offset 4, converted to unsigned. The
		// csb overload uses offset 20 instead.
		return (uint)Module1.bwn((int*)((byte*)holder + 4));
	}
	internal unsafe static uint ReleaseInnerCount(csb* holder)
	{
		return (uint)Module1.bwn((int*)((byte*)holder + 20));
	}
	internal unsafe static AllocatorHandle* Passthrough(AllocatorHandle* allocator, bu1* iterator)
	{
		return allocator;
	}
	internal unsafe static void FillRange(RefCounter.c* first, RefCounter.c* last, RefCounter.c* value, AllocatorHandle allocator)
	{
		// The allocator argument is not read; Module1.a gets the range, the value and two zero
		// arguments.
		Module1.a(first, last, value, 0, 0);
	}
	internal unsafe static void SkipElements(bu1* iterator, int count)
	{
		*(int*)iterator += count * 16;
	}
	internal unsafe static VariantHeader* Identity(VariantHeader* element)
	{
		return element;
	}
	internal unsafe static VariantHeader* ReturnSelf(VariantHeader* element)
	{
		return element;
	}
	internal unsafe static RefCounter.c* Passthrough(RefCounter.c* element)
	{
		return element;
	}
	internal unsafe static RefCounter.c* Identity(RefCounter.c* element)
	{
		return element;
	}
	internal unsafe static CopyTag DefaultCompare(RefCounter.c* first, RefCounter.c* last)
	{
		// Always the default CopyTag, whatever the range.
		CopyTag result = default(CopyTag);
		return result;
	}
	internal unsafe static void NoopCopy(RefCounter.c* first, RefCounter.c* last, NativeCopyMarkerF* allocator, CopyTag tag)
	{
	}
	internal unsafe static VariantHeader* EmplaceElement(VariantHeader* first, VariantHeader* last, VariantHeader* destination, NativeCopyMarkerE* allocator)
	{
		CopyTag tag = default(CopyTag);
		// Same call as the array overload above, but the caller supplies the allocator marker
		// directly.
		return Module1.a(first, last, destination, allocator, 0, tag);
	}
	internal unsafe static CopyTag DefaultCompare(VariantHeader* first, VariantHeader* last)
	{
		CopyTag result = default(CopyTag);
		return result;
	}
	internal unsafe static void NoopCopy(VariantHeader* first, VariantHeader* last, NativeCopyMarkerE* allocator, CopyTag tag)
	{
	}
	internal unsafe static RefCounter.c* EmplaceElement(RefCounter.c* first, RefCounter.c* last, RefCounter.c* destination, NativeCopyMarkerF* allocator)
	{
		CopyTag tag = default(CopyTag);
		return Module1.a(first, last, destination, allocator, 0, tag);
	}
	internal unsafe static void Noop(NativeLocation* location)
	{
	}
	internal unsafe static void Noop(RefCounter.c* element)
	{
	}
	internal unsafe static RefCounter.c* ReadPointerValue(bu1* iterator)
	{
		return *(RefCounter.c**)iterator;
	}
	internal unsafe static int* NullIntPointer(RefCounter.c* element)
	{
		// Always null, whatever element is passed.
		return null;
	}
	internal unsafe static RefCounter.c* NullPointer(RefCounter.c* element)
	{
		return null;
	}
	internal unsafe static void SkipElements(bu1* iterator, int count, AllocatorHandle allocator)
	{
		*(int*)iterator += count * 16;
	}
	internal unsafe static RefCounter.c* Forward(RefCounter.c* element)
	{
		return element;
	}
	internal unsafe static VariantHeader* NullPointer(VariantHeader* element)
	{
		return null;
	}
	internal unsafe static void Noop(NativeCopyMarkerE* allocator, VariantHeader* element)
	{
	}
	internal unsafe static void NoopCopy(NativeCopyMarkerE* allocator, VariantHeader* element)
	{
	}
	internal unsafe static int CountBetween(bu1* left, bqw* right)
	{
		// Arithmetic shift, so a right iterator ahead of left gives a negative count. For example,
		// 0x1000 minus 0x1040 gives -4.
		return *(int*)left - *(int*)right >> 4;
	}
	internal unsafe static int CountBetween(bqw* left, bqw* right)
	{
		return *(int*)left - *(int*)right >> 4;
	}
	internal unsafe static void Noop(VariantHeader* element)
	{
	}
	internal unsafe static VariantHeader* Echo(VariantHeader* element)
	{
		return element;
	}
	internal unsafe static RefCounter.c* Echo(RefCounter.c* element)
	{
		return element;
	}
	internal unsafe static RefCounter.c* Mirror(RefCounter.c* element)
	{
		return element;
	}
	internal unsafe static int CompareVariant(ErrorInfo* variant, ComparableHandle* source)
	{
		// Reinterprets the variant as a ComparableHandle and returns the result of Module1.a
		// unchanged; CompareOrThrow uses the same call but also acts on failure.
		return Module1.a((ComparableHandle*)variant, source);
	}
	internal unsafe static void CompareOrThrow(ErrorInfo* variant, ComparableHandle* source)
	{
		// On a negative result, the tag word at offset 0 is set to 10 and the result is stored at
		// offset 8, both before Module1.c is called.
		int result = Module1.a((ComparableHandle*)variant, source);
		if (result < 0)
		{
			*(short*)variant = 10;
			*(int*)((byte*)variant + 8) = result;
			Module1.c(result);
		}
	}
	internal unsafe static ErrorInfo* AssignVariant(ErrorInfo* target, ErrorInfo* source)
	{
		// Self-assignment is skipped, so passing the same pointer twice neither calls Module1.a
		// nor changes the tag.
		if (target != source)
		{
			int result = Module1.a((ComparableHandle*)target, (ComparableHandle*)source);
			if (result < 0)
			{
				*(short*)target = 10;
				*(int*)((byte*)target + 8) = result;
				Module1.c(result);
			}
		}
		return target;
	}
	internal unsafe static int CompareVariantValues(ErrorInfo* variant, ComparableHandle* left, ComparableHandle* right, uint localeId, uint flags)
	{
		// Switches on the tag word minus 16, so tags 16, 18, 19 and 21 select the compared types
		// sbyte, ushort, uint and ulong. Each case returns 0 for less, 1 for equal and 2 for
		// greater, using the values at offset 8.
		switch (*(ushort*)variant - 16)
		{
		case 0:
		{
			sbyte leftValue = *(sbyte*)((byte*)left + 8);
			sbyte rightValue = *(sbyte*)((byte*)right + 8);
			if (leftValue == rightValue)
			{
				return 1;
			}
			// Signed compare: left -1 and right 1 gives 0, meaning less.
			return (leftValue <= rightValue) ? 0 : 2;
		}
		case 2:
		{
			ushort leftValue = *(ushort*)((byte*)left + 8);
			ushort rightValue = *(ushort*)((byte*)right + 8);
			if (leftValue == rightValue)
			{
				return 1;
			}
			return (leftValue <= rightValue) ? 0 : 2;
		}
		case 3:
		{
			uint leftValue = *(uint*)((byte*)left + 8);
			uint rightValue = *(uint*)((byte*)right + 8);
			if (leftValue == rightValue)
			{
				return 1;
			}
			return (leftValue <= rightValue) ? 0 : 2;
		}
		case 5:
		{
			ulong leftValue = *(ulong*)((byte*)left + 8);
			ulong rightValue = *(ulong*)((byte*)right + 8);
			if (leftValue == rightValue)
			{
				return 1;
			}
			return (leftValue > rightValue) ? 2 : 0;
		}
		}
		// Any other tag, including 17 and 20, goes to Module1.a with the locale and flags.
		return Module1.a(left, right, localeId, flags);
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool VariantEquals(ErrorInfo* variant, ComparableHandle* other)
	{
		ushort type = *(ushort*)variant;
		// Two values both tagged 1 count as equal without looking at their contents.
		if (type == 1 && *(ushort*)other == 1)
		{
			return true;
		}
		if (type != *(ushort*)other)
		{
			return false;
		}
		// Passes the variant as both the tag source and the left operand, with a fixed 1024 for
		// the locale argument and 0 for flags. The compare is reached only when both tags match,
		// and the values are equal only when it returns 1.
		return Module1.CompareVariantValues(variant, (ComparableHandle*)variant, other, 1024u, 0u) == 1;
	}
	internal unsafe static uint GetBstrLength(HandleSlot* slot)
	{
		// Passes the stored character pointer to Module1.c and returns its result.
		return Module1.c(*(char**)slot);
	}
	internal unsafe static char** AsCharPointerPointer(HandleSlot* slot)
	{
		return (char**)slot;
	}
	internal unsafe static HandleSlot* ClearPointer(HandleSlot* slot)
	{
		*(int*)slot = 0;
		return slot;
	}
	internal unsafe static void ReleaseInnerRef(NativeHeader* header)
	{
		// Same offset-4 count as ReleaseInnerRef for px, reached through a NativeHeader.
		Module1.bwn((int*)((byte*)header + 4));
	}
}
