/*
 * Low-level helpers over native memory that read and write fields at fixed byte offsets of structs
 * passed by pointer. Some of them are pass-throughs that return their argument unchanged. Several
 * slot types hold a GCHandle value as a 32-bit int, following one lifecycle: an Alloc helper
 * creates the handle with no target, Set and Get helpers replace or read the target, and a Free
 * helper releases it and zeroes the slot. Other groups copy and compare zero-terminated 16-bit
 * strings, adjust counters, and copy single chars or nodes with a rollback call if the write
 * throws. A progress reporter forwards percentages and text to a managed sink reached through a
 * handle at offset 36.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
	/// <summary>
	/// Reads the first character of source and then returns result unchanged; record is not used.
	/// </summary>
	internal unsafe static z0* ReturnFirstPointer(z0* result, NativeChar* source, rr* record)
	{
		NativeChar value = *source;
		return result;
	}

	/// <summary>
	/// Ignores the allocator and forwards count to a with a zero second argument, returning the
	/// pointer a yields.
	/// </summary>
	internal unsafe static z0.a* CreateFromOffset(b91* allocator, uint count)
	{
		return a(count, 0);
	}

	/// <summary>
	/// Stores the node pointer's address, truncated to 32 bits, in the first int of target; tag is
	/// ignored.
	/// </summary>
	internal unsafe static ae5* SetIntValue(ae5* target, cfh.a* node, wg* tag)
	{
		*(int*)target = (int)node;
		return target;
	}

	/// <summary>
	/// Hands the object to cuh viewed as a cbj and returns the same address so the caller can chain
	/// the call.
	/// </summary>
	internal unsafe static rv* FinalizeNativeObject(rv* target)
	{
		cuh((cbj*)target);
		return target;
	}

	internal unsafe static a8h* PassThroughHeader(a8h* target, NativeChar value)
	{
		return target;
	}

	internal unsafe static ao5* PassThroughAddress(ao5* target, NativeChar value)
	{
		return target;
	}

	internal unsafe static ushort* GetCharPointer(ushort* chars)
	{
		return chars;
	}

	/// <summary>
	/// The two-argument a overload derives a value from the tree and converter, which is passed
	/// with tree, result and position to the four-argument a; result is returned for chaining.
	/// </summary>
	internal unsafe static bs8* CopyWithConverter(aom* tree, bs8* result, bcu position, cpg* converter)
	{
		a(tree, result, position, a((wg*)tree, converter));
		return result;
	}

	internal unsafe static ushort* GetCharStart(ushort* chars)
	{
		return chars;
	}

	/// <summary>
	/// Copies one 16-bit char into destination when destination is non-null; buffer is not used.
	/// The done flag is set only after the write, so if the write throws, the finally block passes
	/// the start and current destination to b before the exception continues; on success nothing is
	/// undone.
	/// </summary>
	internal unsafe static void AssignCharOrRollback(NativeCharBuffer* buffer, ushort* destination, ushort* source)
	{
		ushort* original = destination;
		bool done = false;
		try
		{
			if (destination != null)
			{
				*destination = *source;
			}
			done = true;
		}
		finally
		{
			if (!done)
			{
				b((void*)original, (void*)destination);
			}
		}
	}

	internal unsafe static ushort* GetCharEnd(ushort* chars)
	{
		return chars;
	}

	internal unsafe static void AssignCharOrRollbackCopy(NativeCharBuffer* buffer, ushort* destination, ushort* source)
	{
		ushort* original = destination;
		bool done = false;
		try
		{
			if (destination != null)
			{
				*destination = *source;
			}
			done = true;
		}
		finally
		{
			if (!done)
			{
				b((void*)original, (void*)destination);
			}
		}
	}

	internal unsafe static void AssignCharOrRollbackPinned(NativeCharBuffer* buffer, ushort* destination, ushort* source)
	{
		ushort* original;
		// Destination is captured before the try, so the rollback in finally receives the address
		// held on entry.
		void* rawDestination = (void*)destination;
		original = destination;
		bool done = false;
		try
		{
			if (destination != null)
			{
				*destination = *source;
			}
			done = true;
		}
		finally
		{
			if (!done)
			{
				b((void*)original, rawDestination);
			}
		}
	}

	/// <summary>
	/// Same steps as CopyWithConverter, for the b3l tree, rv position and bnl converter types.
	/// </summary>
	internal unsafe static a1h* CopyWithConverterHandle(b3l* tree, a1h* result, rv position, bnl* converter)
	{
		a(tree, result, position, a((no*)tree, converter));
		return result;
	}

	internal unsafe static b0c* PassThroughSegment(b0c* segment)
	{
		return segment;
	}

	internal unsafe static void ApplySegment(a6j* target, b0c* segment)
	{
	}

	/// <summary>
	/// Reinterprets the segment address as a char pointer without reading any memory.
	/// </summary>
	internal unsafe static ushort* CastToCharPointer(b0c* segment)
	{
		return (ushort*)segment;
	}

	internal unsafe static ushort* CastNodeToCharPointer(bnl* node)
	{
		return (ushort*)node;
	}

	internal unsafe static uint* GetUintPointer(uint* value)
	{
		return value;
	}

	internal unsafe static cks.a* GetDataAddress(cks.a* data)
	{
		return data;
	}

	/// <summary>
	/// The byte count is the char distance times two: 5 chars from first to last gives 10 bytes.
	/// The return adds those bytes to the pointer ddk returns, so when ddk returns destination, the
	/// result points one past the copied chars, ready for the next append. first must not follow
	/// last, because the difference is cast to uint. vector is unused.
	/// </summary>
	internal unsafe static ushort* CopyCharRangeAdvance(be6* vector, ushort* first, ushort* last, ushort* destination)
	{
		uint byteCount = (uint)((last - first) * 2);
		return (ushort*)((byte*)ddk((void*)destination, (void*)first, byteCount) + byteCount);
	}

	internal unsafe static bnl* PassThroughNode(bnl* node)
	{
		return node;
	}

	internal unsafe static void TouchRecordNode(rr* record, bnl* node)
	{
	}

	internal unsafe static fv* PassThroughFv(fv* target, a6j* source)
	{
		return target;
	}

	internal unsafe static b91* PassThroughB91(b91* target, rr* source)
	{
		return target;
	}

	internal unsafe static void ApplySegmentPair(a6j* target, b0c* segment)
	{
	}

	internal unsafe static void AssignCharChecked(NativeCharBuffer* buffer, ushort* destination, ushort* source)
	{
		ushort* original;
		void* rawDestination = (void*)destination;
		original = destination;
		bool done = false;
		try
		{
			if (destination != null)
			{
				*destination = *source;
			}
			done = true;
		}
		finally
		{
			if (!done)
			{
				b((void*)original, rawDestination);
			}
		}
	}

	internal unsafe static void AssignCharCheckedNull(NativeCharBuffer* buffer, ushort* destination, ushort* source)
	{
		ushort* original = destination;
		bool done = false;
		try
		{
			if (destination != null)
			{
				*destination = *source;
			}
			done = true;
		}
		finally
		{
			if (!done)
			{
				b((void*)original, (void*)destination);
			}
		}
	}

	internal unsafe static void TouchRecordNodeAlt(rr* record, bnl* node)
	{
	}

	/// <summary>
	/// Reads the 32-bit count stored at byte offset 8 of the tree and returns it as unsigned.
	/// </summary>
	internal unsafe static uint GetAomCount(aom* tree)
	{
		return (uint)(*(int*)((byte*)tree + 8));
	}

	internal unsafe static uint GetB3lCount(b3l* tree)
	{
		return (uint)(*(int*)((byte*)tree + 8));
	}

	/// <summary>
	/// Zeroes only the first int of target; any further fields are left as they are.
	/// </summary>
	internal unsafe static bcu* ClearBcuValue(bcu* target)
	{
		*(int*)target = 0;
		return target;
	}

	internal unsafe static bcu* ReleaseBcu(bcu* target)
	{
		cuu((ae5*)target);
		return target;
	}

	internal unsafe static rv* ClearRvValue(rv* target)
	{
		*(int*)target = 0;
		return target;
	}

	internal unsafe static rv* ReleaseRv(rv* target)
	{
		cuy((cbj*)target);
		return target;
	}

	/// <summary>
	/// Returns a fixed constant that does not depend on tree; GetMaxCountA6j returns the same
	/// value.
	/// </summary>
	internal unsafe static uint GetMaxCount(aom* tree)
	{
		return 214748364u;
	}

	internal unsafe static uint GetMaxSize(b3l* tree)
	{
		// Fixed constant that does not depend on tree; GetMaxSizeRr returns the same value.
		return 536870911u;
	}

	internal unsafe static ae5* ClearAe5Value(ae5* target)
	{
		*(int*)target = 0;
		return target;
	}

	internal unsafe static bs8* DisposeBs8(bs8* target)
	{
		cuu((ae5*)target);
		return target;
	}

	internal unsafe static cbj* ClearCbjValue(cbj* target)
	{
		*(int*)target = 0;
		return target;
	}

	internal unsafe static a1h* DisposeA1h(a1h* target)
	{
		cuy((cbj*)target);
		return target;
	}

	internal unsafe static uint GetMaxCountA6j(a6j* target)
	{
		return 214748364u;
	}

	internal unsafe static uint GetMaxSizeRr(rr* record)
	{
		return 536870911u;
	}

	internal unsafe static cpg* PassThroughCpg(cpg* target)
	{
		return target;
	}

	internal unsafe static CpuRef* PassThroughAobWithBs8(CpuRef* target, bs8* source)
	{
		return target;
	}

	internal unsafe static ushort* PassThroughCharPointer(ushort* chars)
	{
		return chars;
	}

	internal unsafe static void AssignCharRollbackBackup(NativeCharBuffer* buffer, ushort* destination, ushort* source)
	{
		ushort* original = destination;
		bool done = false;
		try
		{
			if (destination != null)
			{
				*destination = *source;
			}
			done = true;
		}
		finally
		{
			if (!done)
			{
				b((void*)original, (void*)destination);
			}
		}
	}

	internal unsafe static ushort* GetCharCursor(ushort* chars)
	{
		return chars;
	}

	internal unsafe static bnl* PassThroughNodeCursor(bnl* node)
	{
		return node;
	}

	internal unsafe static CpuRef* PassThroughAobWithA1h(CpuRef* target, a1h* source)
	{
		return target;
	}

	internal unsafe static bs8* PassThroughBs8(bs8* target)
	{
		return target;
	}

	/// <summary>
	/// Same range copy and pointer advance as CopyCharRangeAdvance; buffer is not used.
	/// </summary>
	internal unsafe static ushort* CopyCharsAndAdvance(ushort* first, ushort* last, ushort* destination, NativeCharBuffer* buffer)
	{
		uint byteCount = (uint)((last - first) * 2);
		return (ushort*)((byte*)ddk((void*)destination, (void*)first, byteCount) + byteCount);
	}

	internal unsafe static a1h* PassThroughA1h(a1h* target)
	{
		return target;
	}

	internal unsafe static void TouchSegmentOnly(b0c* segment)
	{
	}

	internal unsafe static void AssignCharBuffer(ushort* destination, ushort* source)
	{
		ushort* original;
		void* rawDestination = (void*)destination;
		original = destination;
		bool done = false;
		try
		{
			if (destination != null)
			{
				*destination = *source;
			}
			done = true;
		}
		finally
		{
			if (!done)
			{
				b((void*)original, rawDestination);
			}
		}
	}

	internal unsafe static void TouchNodeOnly(bnl* node)
	{
	}

	internal unsafe static bs8* PassThroughBs8Alt(bs8* target)
	{
		return target;
	}

	internal unsafe static a1h* PassThroughA1hAlt(a1h* target)
	{
		return target;
	}

	internal unsafe static bs8* ReleaseBs8(bs8* target)
	{
		cuf((ae5*)target);
		return target;
	}

	internal unsafe static a1h* ReleaseA1h(a1h* target)
	{
		cuh((cbj*)target);
		return target;
	}

	/// <summary>
	/// Copies a node field by field: the 16-bit value at offset 0 and the int at offset 4, leaving
	/// bytes 2 and 3 of destination untouched. If the copy throws, b is called with the start and
	/// current destination, as in the char assign helpers.
	/// </summary>
	internal unsafe static void CopyNodeWithRollback(rr* record, bnl* destination, bnl* source)
	{
		bnl* original = destination;
		bool done = false;
		try
		{
			if (destination != null)
			{
				*(ushort*)destination = *(ushort*)source;
				*(int*)((byte*)destination + 4) = *(int*)((byte*)source + 4);
			}
			done = true;
		}
		finally
		{
			if (!done)
			{
				b((void*)original, (void*)destination);
			}
		}
	}

	/// <summary>
	/// Returns null for every input.
	/// </summary>
	internal unsafe static ushort* GetNullCharPointer(ushort* chars)
	{
		return null;
	}

	/// <summary>
	/// Copies the same way as CopyCharsAndAdvance. limit and tag are not consulted, so destination
	/// must already have room for last minus first chars.
	/// </summary>
	internal unsafe static ushort* CopyCharsWithLimit(ushort* first, ushort* last, ushort* destination, NativeCharBuffer* buffer, ushort* limit, AllocTag tag)
	{
		uint byteCount = (uint)((last - first) * 2);
		return (ushort*)((byte*)ddk((void*)destination, (void*)first, byteCount) + byteCount);
	}

	internal unsafe static void CopyNodeSafe(rr* record, bnl* destination, bnl* source)
	{
		bnl* original = destination;
		bool done = false;
		try
		{
			if (destination != null)
			{
				*(ushort*)destination = *(ushort*)source;
				*(int*)((byte*)destination + 4) = *(int*)((byte*)source + 4);
			}
			done = true;
		}
		finally
		{
			if (!done)
			{
				b((void*)original, (void*)destination);
			}
		}
	}

	/// <summary>
	/// Same two-field copy as CopyNodeValue's rollback variants, but without a null check or
	/// rollback, so target and source must both be valid.
	/// </summary>
	internal unsafe static bnl* CopyNodeValue(bnl* target, bnl* source)
	{
		*(ushort*)target = *(ushort*)source;
		*(int*)((byte*)target + 4) = *(int*)((byte*)source + 4);
		return target;
	}

	/// <summary>
	/// Packs a 16-bit key at offset 0 and a 32-bit value at offset 4, the same layout the node copy
	/// helpers move.
	/// </summary>
	internal unsafe static bdc* WriteCharAndUint(bdc* target, ushort* key, uint* value)
	{
		*(ushort*)target = *key;
		*(int*)((byte*)target + 4) = *(int*)value;
		return target;
	}

	internal unsafe static ushort* GetCharBase(ushort* chars)
	{
		return chars;
	}

	internal unsafe static ushort* GetCharBaseAlt(ushort* chars)
	{
		return chars;
	}

	internal unsafe static cks.a* AddRef(cks.a* data)
	{
		return data;
	}

	/// <summary>
	/// Increments the int at byte offset 4 with a plain, non-atomic read-modify-write;
	/// DecrementRefCount adds -1 to the same field.
	/// </summary>
	internal unsafe static void IncrementRefCount(TextBuffer* buffer)
	{
		*(int*)((byte*)buffer + 4) = *(int*)((byte*)buffer + 4) + 1;
	}

	internal unsafe static void DecrementRefCount(TextBuffer* buffer)
	{
		*(int*)((byte*)buffer + 4) = *(int*)((byte*)buffer + 4) + -1;
	}

	internal unsafe static void DecrementHandleCount(ComHost* host)
	{
		// Passes the address of the int at byte offset 16 to bwn; IncrementHandleCount passes the
		// same field to buv.
		bwn((int*)((byte*)host + 16));
	}

	internal unsafe static void IncrementHandleCount(ComHost* host)
	{
		buv((int*)((byte*)host + 16));
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeGcHandle(HandleSlot2* slot)
	{
		// Rebuilds the GCHandle from the 32-bit value stored in the slot. After Free, the slot is
		// zeroed, so it no longer holds the released handle value.
		IntPtr handlePtr = new IntPtr(*(int*)slot);
		GCHandle handle = (GCHandle)handlePtr;
		handle.Free();
		*(int*)slot = 0;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static HandleSlot2* SetGcHandleTarget(HandleSlot2* slot, ServiceEvents target)
	{
		// Replaces the target of the handle already stored in the slot, so the slot must hold a
		// live handle from one of the Alloc helpers.
		IntPtr handlePtr = new IntPtr(*(int*)slot);
		GCHandle handle = (GCHandle)handlePtr;
		handle.Target = target;
		return slot;
	}

	internal unsafe static a2y* ClearPointerValue(a2y* target)
	{
		*(int*)target = 0;
		return target;
	}

	internal unsafe static PointerHolder** CastToPointerToPointer(xr* slot)
	{
		return (PointerHolder**)slot;
	}

	/// <summary>
	/// Reads the stored pointer, zeroes the slot, and returns the old value, so the slot gives up
	/// the pointer and the caller now holds it.
	/// </summary>
	internal unsafe static PointerHolder* TakeIntAndClear(xr* slot)
	{
		int result = *(int*)slot;
		*(int*)slot = 0;
		return (PointerHolder*)result;
	}

	internal unsafe static ArrayItem* TakeIntAndClearArf(ArrayRef* slot)
	{
		int result = *(int*)slot;
		*(int*)slot = 0;
		return (ArrayItem*)result;
	}

	internal unsafe static xr* ClearXrValue(xr* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	/// <summary>
	/// Increments the int at offset 4 and returns the new value; a count of 3 returns 4.
	/// </summary>
	internal unsafe static uint IncrementAndGet(a1b* counter)
	{
		*(int*)((byte*)counter + 4) = *(int*)((byte*)counter + 4) + 1;
		return (uint)(*(int*)((byte*)counter + 4));
	}

	internal unsafe static uint GetHandleCount(bfn* counter)
	{
		// Returns the result of bwn on the int at byte offset 16, reinterpreted as unsigned.
		return (uint)bwn((int*)((byte*)counter + 16));
	}

	internal unsafe static void ReleaseAqu(TextBuffer* buffer)
	{
		// Passes the int at byte offset 16 of the buffer to ddo.
		ddo(*(int*)((byte*)buffer + 16));
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal unsafe static a9b* AllocGcHandle(a9b* slot)
	{
		// Allocates a normal GCHandle with a null target and stores its value as a 32-bit int. A
		// Set helper fills the target later, and the matching Free helper releases it.
		IntPtr handlePtr = (IntPtr)GCHandle.Alloc(null);
		*(int*)slot = (int)handlePtr.ToPointer();
		return slot;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeGcHandleA9b(a9b* slot)
	{
		IntPtr handlePtr = new IntPtr(*(int*)slot);
		GCHandle handle = (GCHandle)handlePtr;
		handle.Free();
		*(int*)slot = 0;
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal unsafe static j5* AllocGcHandleJ5(j5* slot)
	{
		IntPtr handlePtr = (IntPtr)GCHandle.Alloc(null);
		*(int*)slot = (int)handlePtr.ToPointer();
		return slot;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeGcHandleJ5(j5* slot)
	{
		IntPtr handlePtr = new IntPtr(*(int*)slot);
		GCHandle handle = (GCHandle)handlePtr;
		handle.Free();
		*(int*)slot = 0;
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal unsafe static bf3* AllocGcHandleBf3(bf3* slot)
	{
		IntPtr handlePtr = (IntPtr)GCHandle.Alloc(null);
		*(int*)slot = (int)handlePtr.ToPointer();
		return slot;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeGcHandleBf3(bf3* slot)
	{
		IntPtr handlePtr = new IntPtr(*(int*)slot);
		GCHandle handle = (GCHandle)handlePtr;
		handle.Free();
		*(int*)slot = 0;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static bw7* AllocGcHandleBw7(bw7* slot)
	{
		IntPtr handlePtr = (IntPtr)GCHandle.Alloc(null);
		*(int*)slot = (int)handlePtr.ToPointer();
		return slot;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeGcHandleBw7(bw7* slot)
	{
		IntPtr handlePtr = new IntPtr(*(int*)slot);
		GCHandle handle = (GCHandle)handlePtr;
		handle.Free();
		*(int*)slot = 0;
	}

	[SecuritySafeCritical]
	internal unsafe static cob[] GetGcHandleTargetCobArray(bw7* slot)
	{
		IntPtr handlePtr = new IntPtr(*(int*)slot);
		GCHandle handle = (GCHandle)handlePtr;
		// Casts the handle's target to cob[]; a target of another type throws
		// InvalidCastException, and a null target yields null.
		return (cob[])handle.Target;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static v8* AllocGcHandleV8(v8* slot)
	{
		IntPtr handlePtr = (IntPtr)GCHandle.Alloc(null);
		*(int*)slot = (int)handlePtr.ToPointer();
		return slot;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeGcHandleV8(v8* slot)
	{
		IntPtr handlePtr = new IntPtr(*(int*)slot);
		GCHandle handle = (GCHandle)handlePtr;
		handle.Free();
		*(int*)slot = 0;
	}

	internal unsafe static void SetGcHandleTargetAt36(bre* reporter, bf2 sink)
	{
		// The reporter keeps its GCHandle value at byte offset 36. This swaps the bf2 sink that
		// handle points to, which ReportProgress later reads.
		IntPtr handlePtr = new IntPtr(*(int*)((byte*)reporter + 36));
		GCHandle handle = (GCHandle)handlePtr;
		handle.Target = sink;
	}

	internal unsafe static void IncrementProgressCount(bre* reporter)
	{
		bwn((int*)((byte*)reporter + 4));
	}

	internal unsafe static void DecrementProgressCount(bre* reporter)
	{
		buv((int*)((byte*)reporter + 4));
	}

	internal unsafe static int ReportProgress(bre* reporter, uint current, uint total, uint reserved, char* message)
	{
		// A zero total skips the percentage step. Otherwise current times 100 over total is sent
		// to the sink; 25 of 200 gives 12.5.
		if (total != 0)
		{
			IntPtr handlePtr = new IntPtr(*(int*)((byte*)reporter + 36));
			GCHandle handle = (GCHandle)handlePtr;
			((bf2)handle.Target).SetProgressPercent((double)current * 100.0 / (double)total);
		}
		if (message != null)
		{
			// The message is read as zero-terminated chars into a managed string, and the handle
			// at offset 36 is fetched again to send it as progress text.
			string progressText = new string(message);
			IntPtr textHandlePtr = new IntPtr(*(int*)((byte*)reporter + 36));
			GCHandle textHandle = (GCHandle)textHandlePtr;
			((bf2)textHandle.Target).SetProgressText(progressText);
		}
		// Always reports 0, whatever the sink does; reserved is never read.
		return 0;
	}

	internal unsafe static int CancelProgress(bre* reporter)
	{
		// CancelProgress and ReportStep do no work and return 0.
		return 0;
	}

	internal unsafe static int ReportStep(bre* reporter, int step, ProgressData* data, uint size)
	{
		return 0;
	}

	/// <summary>
	/// Writes 0 into the caller's state and returns 0.
	/// </summary>
	internal unsafe static int GetProgressState(bre* reporter, uint* state)
	{
		*(int*)state = 0;
		return 0;
	}

	internal unsafe static cof* PassThroughCof(cof* target)
	{
		return target;
	}

	internal unsafe static void InvokeSetReconstructionContext(cof* target, a45 context)
	{
		// Loads an assembly by its simple name and resolves a type from it; passing true makes
		// GetType throw if the type is missing.
		Type managedType = Assembly.Load("Hawk").GetType("Cyteza.Ets.Compatibility.Hawk.HawkManaged", true);
		object[] arguments = new object[1]
		{
			context
		};
		// Calls the public static SetReconstructionContext by reflection, with context as its only
		// argument; the target pointer is not used.
		managedType.InvokeMember("SetReconstructionContext", BindingFlags.Static | BindingFlags.Public | BindingFlags.InvokeMethod, null, null, arguments);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasHandleValue(ArrayRef* slot, ArrayItem* item)
	{
		// Compares the stored 32-bit value with the item's address truncated to 32 bits.
		return *(int*)slot == (int)item;
	}

	internal unsafe static ty* GetPointerField(ArraySlot* slot)
	{
		return (ty*)(*(int*)slot);
	}

	[SecuritySafeCritical]
	internal unsafe static a62 GetGcHandleTargetA62(GcHandleE* slot)
	{
		IntPtr handlePtr = new IntPtr(*(int*)slot);
		GCHandle handle = (GCHandle)handlePtr;
		return (a62)handle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static a9b* SetGcHandleTargetString(a9b* slot, string target)
	{
		IntPtr handlePtr = new IntPtr(*(int*)slot);
		GCHandle handle = (GCHandle)handlePtr;
		handle.Target = target;
		return slot;
	}

	[SecuritySafeCritical]
	internal unsafe static string GetGcHandleTargetString(a9b* slot)
	{
		IntPtr handlePtr = new IntPtr(*(int*)slot);
		GCHandle handle = (GCHandle)handlePtr;
		return (string)handle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static j5* SetGcHandleTargetRy(j5* slot, ry target)
	{
		IntPtr handlePtr = new IntPtr(*(int*)slot);
		GCHandle handle = (GCHandle)handlePtr;
		handle.Target = target;
		return slot;
	}

	[SecuritySafeCritical]
	internal unsafe static ry GetGcHandleTargetRy(j5* slot)
	{
		IntPtr handlePtr = new IntPtr(*(int*)slot);
		GCHandle handle = (GCHandle)handlePtr;
		return (ry)handle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static bf3* SetGcHandleTargetA45(bf3* slot, a45 target)
	{
		IntPtr handlePtr = new IntPtr(*(int*)slot);
		GCHandle handle = (GCHandle)handlePtr;
		handle.Target = target;
		return slot;
	}

	[SecuritySafeCritical]
	internal unsafe static a45 GetGcHandleTargetA45(bf3* slot)
	{
		IntPtr handlePtr = new IntPtr(*(int*)slot);
		GCHandle handle = (GCHandle)handlePtr;
		return (a45)handle.Target;
	}

	[SecuritySafeCritical]
	internal unsafe static a45 GetGcHandleTargetA45Alt(bf3* slot)
	{
		IntPtr handlePtr = new IntPtr(*(int*)slot);
		GCHandle handle = (GCHandle)handlePtr;
		return (a45)handle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static bw7* SetGcHandleTargetCobArray(bw7* slot, cob[] target)
	{
		IntPtr handlePtr = new IntPtr(*(int*)slot);
		GCHandle handle = (GCHandle)handlePtr;
		handle.Target = target;
		return slot;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static v8* SetGcHandleTargetAy7(v8* slot, ay7 target)
	{
		IntPtr handlePtr = new IntPtr(*(int*)slot);
		GCHandle handle = (GCHandle)handlePtr;
		handle.Target = target;
		return slot;
	}

	[SecuritySafeCritical]
	internal unsafe static ay7 GetGcHandleTargetAy7(v8* slot)
	{
		IntPtr handlePtr = new IntPtr(*(int*)slot);
		GCHandle handle = (GCHandle)handlePtr;
		return (ay7)handle.Target;
	}

	[SecuritySafeCritical]
	internal unsafe static ay7 GetGcHandleTargetAy7Alt(v8* slot)
	{
		IntPtr handlePtr = new IntPtr(*(int*)slot);
		GCHandle handle = (GCHandle)handlePtr;
		return (ay7)handle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static cqr* SetGcHandleTargetBf2(cqr* slot, bf2 target)
	{
		IntPtr handlePtr = new IntPtr(*(int*)slot);
		GCHandle handle = (GCHandle)handlePtr;
		handle.Target = target;
		return slot;
	}

	internal unsafe static uint GetHandleCountBfr(bfr* counter)
	{
		return (uint)bwn((int*)((byte*)counter + 4));
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeGcHandleCqr(cqr* slot)
	{
		IntPtr handlePtr = new IntPtr(*(int*)slot);
		GCHandle handle = (GCHandle)handlePtr;
		handle.Free();
		*(int*)slot = 0;
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal unsafe static cqr* AllocGcHandleCqr(cqr* slot)
	{
		IntPtr handlePtr = (IntPtr)GCHandle.Alloc(null);
		*(int*)slot = (int)handlePtr.ToPointer();
		return slot;
	}

	internal unsafe static int ForwardToEnumerator(bw2* enumerator, ExtraHandle* handle)
	{
		// Passes the object header embedded at byte offset 40 of the enumerator to a, together
		// with handle.
		return a((ComObject2.ObjectHeader*)((byte*)enumerator + 40), handle);
	}

	internal unsafe static int ForwardToEnumeratorIndexed(bw2* enumerator, ExtraHandle* handle, int index)
	{
		// Uses b on the same embedded header at offset 40; index is not passed on.
		return b((ComObject2.ObjectHeader*)((byte*)enumerator + 40), handle);
	}

	internal unsafe static HandleSlot* AssignBstr(HandleSlot* slot, sbyte* source)
	{
		// A null source leaves the slot zero. Otherwise b converts source with length -1 and
		// stores the result. A non-null result returns at once; a null result calls c with an
		// error code and, if c returns, the slot is zeroed.
		if (source != null)
		{
			char* text = b(source, -1);
			*(int*)slot = (int)text;
			if (text != null)
			{
				return slot;
			}
			c(-2147024882);
		}
		*(int*)slot = 0;
		return slot;
	}

	internal unsafe static void ReleaseTs(ts* target)
	{
		a((bga*)target);
	}

	internal unsafe static int CompareWithHandle(StringBuilderSlot* slot, char* text)
	{
		// A null text calls c with an error code before the string stored in the slot is compared
		// through ddp.
		if (text == null)
		{
			c(-2147467259);
		}
		return ddp((char*)(*(int*)slot), text);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool TestStringEquals(StringBuilderSlot* slot, char* text)
	{
		if (text == null)
		{
			c(-2147467259);
		}
		int result;
		// The result is true when the ordinal comparison is non-zero, meaning the strings differ,
		// and false when they match.
		if (CompareStringsOrdinal((char*)(*(int*)slot), text) == 0)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return (byte)result != 0;
	}

	internal unsafe static int CompareCharsOrdinal(StringBuilderSlot* slot, char* text)
	{
		if (text == null)
		{
			c(-2147467259);
		}
		return CompareStringsOrdinal((char*)(*(int*)slot), text);
	}

	internal unsafe static aej* ResetBuffer(aej* buffer)
	{
		c((bkc*)buffer);
		return buffer;
	}

	internal static void ResetStaticState()
	{
	}

	internal unsafe static int FormatCharBuffer(ary* buffer, char* source, uint length)
	{
		// Treats the buffer as a char array with capacity 64 and passes it with source and length
		// to a, returning a's result.
		return a((char*)buffer, 64u, source, length);
	}

	internal unsafe static int GetBufferLength(bkc* buffer)
	{
		return *(int*)((byte*)buffer + 8);
	}

	internal unsafe static int ReleaseBufferCount(bkc* buffer)
	{
		// Passes the count at byte offset 8 to buv and returns its result; AcquireBufferCount does
		// the same with bwn, and GetBufferLength reads that field directly.
		return buv((int*)((byte*)buffer + 8));
	}

	internal unsafe static int AcquireBufferCount(bkc* buffer)
	{
		return bwn((int*)((byte*)buffer + 8));
	}

	internal unsafe static int CompareStringsOrdinal(char* left, char* right)
	{
		// Walks two zero-terminated 16-bit strings. One cursor runs over right, and left is
		// reached through the fixed byte offset between the strings, so one increment advances
		// both. Chars are compared as signed shorts, so values from 0x8000 upward order below
		// ASCII.
		char* current = right;
		short leftChar = *(short*)left;
		short rightChar = *(short*)right;
		// Returns 1 at the first position where left is larger and 0 when both end together. It
		// returns -1 as soon as left is smaller, including when left ends first: "ab" against "ac"
		// returns -1 at the second char.
		if (leftChar >= rightChar)
		{
			int offset = (int)((byte*)left - (byte*)right);
			do
			{
				if (leftChar > rightChar)
				{
					return 1;
				}
				if (leftChar == 0)
				{
					return 0;
				}
				current++;
				leftChar = *(short*)((byte*)current + offset);
				rightChar = *(short*)current;
			}
			while (leftChar >= rightChar);
		}
		return -1;
	}

	internal unsafe static int CompareStrings(char* left, char* right)
	{
		return ddp(left, right);
	}

	internal unsafe static int HasCharPointer(char* text, uint length)
	{
		int result;
		// Returns 1 for any non-null pointer and 0 for null; length is never inspected.
		if (text == null)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result;
	}

	internal unsafe static EntryHandle* GetCjlReference(cjl* list)
	{
		// Reads the 32-bit pointer stored at byte offset 4 of the list.
		return (EntryHandle*)(*(int*)((byte*)list + 4));
	}

	internal unsafe static void ResetAno(ano* target)
	{
	}

	internal unsafe static void ResetRange(uint first, uint last)
	{
		// Forwards the range to a with zero for the last two arguments.
		a(first, last, 0u, 0);
	}

	internal unsafe static void ResetBufferPointer(bkc* buffer)
	{
		b(buffer);
	}

	internal unsafe static void ResetAejBuffer(aej* buffer)
	{
		b((bkc*)buffer);
	}

	internal unsafe static void RegisterCallback()
	{
		// Passes the address of the static method b4 to b as an unmanaged function pointer.
		b((delegate*<void>)(&b4));
	}

	internal unsafe static void SetIntAt(int* target, int value)
	{
		*target = value;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsZeroValue(adq* value)
	{
		return *(int*)value == 0;
	}

	internal unsafe static BlockRecord.BlockEntry* AddRef(BlockRecord.BlockEntry* entry)
	{
		*(sbyte*)entry = 0;
		// Zeroes the first byte of entry and then the three ints of the call context that starts
		// at offset 4, bytes 4 to 15.
		CallContext* context = (CallContext*)((byte*)entry + 4);
		*(int*)context = 0;
		*(int*)((byte*)context + 4) = 0;
		*(int*)((byte*)context + 8) = 0;
		return entry;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsA8oDefault(BlockRecord* record)
	{
		// Kind 0, and any kind other than 1, count as default; kind 1 counts only when the ints at
		// offsets 4 and 8 are equal.
		uint kind = (uint)(*(int*)record);
		if (kind == 0)
		{
			return true;
		}
		if (kind == 1)
		{
			return *(int*)((byte*)record + 4) == *(int*)((byte*)record + 4 + 4);
		}
		return true;
	}

	internal unsafe static void DecrementCuCount(cu* counter)
	{
		// Applies bwn to the int at byte offset 8; IncrementCuCount applies buv to the same field.
		bwn((int*)((byte*)counter + 8));
	}

	internal unsafe static void IncrementCuCount(cu* counter)
	{
		buv((int*)((byte*)counter + 8));
	}

	internal unsafe static void ResetRnBuffer(rn* buffer)
	{
		// Passes the buffer to c viewed as a TreeHeader.
		c((TreeHeader*)buffer);
	}

	internal unsafe static n3* InitializeN3Handle(n3* handle)
	{
		*(int*)handle = -1;
		// The handle is set to -1 first, so the release helpers skip it when ai3 is false and a
		// never runs.
		if (ai3)
		{
			a(handle);
		}
		return handle;
	}

	internal unsafe static void ReleaseN3(n3* handle)
	{
		uint value = (uint)(*(int*)handle);
		// -1 read as uint is uint.MaxValue, the empty marker. A live value goes to b and the field
		// is reset to -1, so repeated calls release only once.
		if (value != uint.MaxValue)
		{
			b(value);
			*(int*)handle = -1;
		}
	}

	internal unsafe static void ReleaseN3Alt(n3* handle)
	{
		uint value = (uint)(*(int*)handle);
		if (value != uint.MaxValue)
		{
			b(value);
			*(int*)handle = -1;
		}
	}

	/// <summary>
	/// Always writes the trace's first 16-bit value to blob offset 2 and sets the blob's 16-bit
	/// field at offset 0 to 2. If flags has a bit of 0x30000 and the value at trace offset 8 is
	/// non-zero, that value goes to blob offset 4 with the field set to 4. A non-zero value at
	/// trace offset 16 then goes to offset 8 with the field set to 7, and flags stay unchanged.
	/// </summary>
	internal unsafe static void SetFlagsFromAbu(bly* target, ComBlob* blob, TraceHandle* trace, uint* flags)
	{
		*(ushort*)((byte*)blob + 2) = *(ushort*)trace;
		*(short*)blob = 2;
		uint flagValue = (uint)(*(int*)flags);
		if ((flagValue & 0x30000u) != 0)
		{
			// Without either flag bit, or with a zero value here, execution falls through to clear
			// bit 0x20000, since -131073 equals ~0x20000; flags 0x30000 become 0x10000.
			ushort secondValue = *(ushort*)((byte*)trace + 8);
			if (secondValue != 0)
			{
				*(ushort*)((byte*)blob + 4) = secondValue;
				*(short*)blob = 4;
				ushort thirdValue = *(ushort*)((byte*)trace + 16);
				if (thirdValue != 0)
				{
					*(ushort*)((byte*)blob + 8) = thirdValue;
					*(short*)blob = 7;
				}
				return;
			}
		}
		*(int*)flags = (int)flagValue & -131073;
	}

	internal unsafe static int SetFlagsFromAbuOverload(bly* target, DescriptorValue* descriptor, NativeFlags2* options, NativeComTarget* comTarget, ComBlob* blob, TraceHandle* trace, uint mode, SlotRef* slot, ap8* context, uint* flags)
	{
		// Forwards every argument unchanged to the ten-argument a overload and returns its result.
		return a(target, descriptor, options, comTarget, blob, trace, mode, slot, context, flags);
	}
}
