/*
 * Connects native memory layouts to managed objects through raw pointer helpers. These cover
 * fixed-offset reads and writes, reference-count adjustments, pointer-slot accessors, and GCHandle
 * slots whose stored 32-bit value is turned back into a GCHandle to reach the managed object
 * behind it. Pair and value copies move a byte at offset 0 and an int at offset 4, and call
 * PlacementFree on the target only if the copy throws. Variant headers are compared and converted
 * to VariantDescriptor by their leading kind integer. Text helpers measure NUL-terminated UTF-16
 * strings before handing them on, and buffer helpers check a header 16 bytes before the character
 * pointer before growing it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using System.Xml.Linq;

internal partial class Module1
{
	internal unsafe static void DestroyPairRange(ComValue* first, ComValue* last, NativeCopyMarkerA* marker)
	{
	}

	/// <summary>
	/// Builds the marker from the context pointer plus 12 bytes and forwards to
	/// CopyPairsFromSlotsTagged with a default CopyTag. A caller holding only a context reaches the
	/// same copy path as CopyPairsFromSlots.
	/// </summary>
	internal unsafe static ComValue* CopyPairsFromContext(CallContext* context, IntSlot first, IntSlot last, ComValue* destination)
	{
		CopyTag value = default(CopyTag);
		IntSlot lastSlot = last;
		IntSlot firstSlot = first;
		return CopyPairsFromSlotsTagged(firstSlot, lastSlot, destination, (NativeCopyMarkerA*)((byte*)context + 12), value);
	}

	internal unsafe static CopyTag GetCopyTag(ComValue* first, ComValue* last)
	{
		return default(CopyTag);
	}

	internal unsafe static void DestroyPairRangeTagged(ComValue* first, ComValue* last, NativeCopyMarkerA* marker, CopyTag tag)
	{
	}

	/// <summary>
	/// Same path as CopyPairsFromContext, except the caller supplies the marker directly; the tag
	/// passed on is default(CopyTag).
	/// </summary>
	internal unsafe static ComValue* CopyPairsFromSlots(IntSlot first, IntSlot last, ComValue* destination, NativeCopyMarkerA* marker)
	{
		CopyTag value = default(CopyTag);
		return CopyPairsFromSlotsTagged(first, last, destination, marker, value);
	}

	/// <summary>
	/// Compares the first 32-bit values of the two slots and returns the opposite of SlotEquals.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool SlotNotEquals(IntSlot* left, IntSlot* right)
	{
		return (int)((*(int*)left == *(int*)right) ? 1u : 0u) == 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool SlotEquals(IntSlot* left, IntSlot* right)
	{
		return *(int*)left == *(int*)right;
	}

	internal unsafe static void SlotNoop(IntSlot* left, IntSlot* right)
	{
	}

	internal unsafe static void DestroyPair(NativeCopyMarkerA* marker, ComValue* value)
	{
	}

	internal unsafe static CopyTag GetSlotCopyTag(IntSlot* slot, ComValue** value)
	{
		return default(CopyTag);
	}

	/// <summary>
	/// Copies the byte at offset 0 and the int at offset 4 from source into target when target is
	/// non-null. The flag is set only after the copy finishes, so the finally block calls
	/// PlacementFree on target only when the copy throws. A null target skips the copy and still
	/// sets the flag, so nothing is freed.
	/// </summary>
	internal unsafe static void ConstructPair(NativeCopyMarkerA* marker, ComValue* target, ComValue* source)
	{
		ComValue* value = target;
		void* value2 = target;
		bool flag = false;
		try
		{
			if (target != null)
			{
				*(byte*)target = *(byte*)source;
				*(int*)((byte*)target + 4) = *(int*)((byte*)source + 4);
			}
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				PlacementFree(value, value2);
			}
		}
	}

	/// <summary>
	/// Runs the same copy and cleanup sequence as ConstructPair; the flag rule there applies here
	/// too.
	/// </summary>
	internal unsafe static void ConstructPairCopy(NativeCopyMarkerA* marker, ComValue* target, ComValue* source)
	{
		ComValue* value = target;
		void* value2 = target;
		bool flag = false;
		try
		{
			if (target != null)
			{
				*(byte*)target = *(byte*)source;
				*(int*)((byte*)target + 4) = *(int*)((byte*)source + 4);
			}
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				PlacementFree(value, value2);
			}
		}
	}

	internal unsafe static void DestroyPairAlt(NativeCopyMarkerA* marker, ComValue* value)
	{
	}

	/// <summary>
	/// Reads the pointer stored at the start of the slot as the current ComValue; AdvanceSlot moves
	/// the same stored pointer forward.
	/// </summary>
	internal unsafe static ComValue* ReadSlot(IntSlot* slot)
	{
		void* result = *(void**)slot;
		return (ComValue*)result;
	}

	/// <summary>
	/// Adds 8 to the integer stored in the slot, which moves the held pointer by 8 bytes. That span
	/// covers the byte at 0 and the int at 4 that the pair copies move per element. A slot holding
	/// 0x1000 makes the next ReadSlot yield 0x1008.
	/// </summary>
	internal unsafe static IntSlot* AdvanceSlot(IntSlot* slot)
	{
		*(int*)slot += 8;
		return slot;
	}

	internal unsafe static ComValue* ComValueIdentity(ComValue* value)
	{
		return value;
	}

	/// <summary>
	/// Performs the same guarded copy as ConstructPair, without a marker argument.
	/// </summary>
	internal unsafe static void ConstructComValue(ComValue* target, ComValue* source)
	{
		ComValue* value = target;
		void* value2 = target;
		bool flag = false;
		try
		{
			if (target != null)
			{
				*(byte*)target = *(byte*)source;
				*(int*)((byte*)target + 4) = *(int*)((byte*)source + 4);
			}
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				PlacementFree(value, value2);
			}
		}
	}

	internal unsafe static void DestroyComValue(ComValue* value)
	{
	}

	/// <summary>
	/// Passes the pair straight to ReleaseFormatInfo, reinterpreting it as NativeFormatInfo.
	/// </summary>
	internal unsafe static void ReleaseBufferPair(BufferPair* pair)
	{
		ReleaseFormatInfo((NativeFormatInfo*)pair);
	}

	internal unsafe static void ReleaseCallbackHandle(CallbackHandle* handle)
	{
	}

	internal unsafe static void DisposeRecord(NativeRecord* record)
	{
		ReleaseRecord(record);
	}

	/// <summary>
	/// Copies source into target through CopyRecordFrom, reinterpreting source as CallbackHandle.
	/// It returns target so the call can be chained like an assignment.
	/// </summary>
	internal unsafe static NativeRecord* AssignRecord(NativeRecord* target, NativeRecord* source)
	{
		CopyRecordFrom(target, (CallbackHandle*)source);
		return target;
	}

	/// <summary>
	/// Returns false as soon as the leading kinds differ. For kind 11 the byte at offset 11 must
	/// also match, then the ushorts at offsets 4 and 6. Kinds 4, 5 and 12 require only those two
	/// ushorts, and every other kind is equal once the kinds match. Example: two kind-5 headers
	/// with ushorts 7 and 9 each but different ints at offset 8 give true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool VariantHeaderEquals(VariantHeader* left, VariantHeader* right)
	{
		int num = *(int*)left;
		if (num != *(int*)right)
		{
			return false;
		}
		switch (num - 1)
		{
		case 10:
			if (*((byte*)left + 11) != *((byte*)right + 11))
			{
				return false;
			}
			break;
		case 3:
		case 4:
		case 11:
			break;
		default:
			return true;
		}
		bool flag = *(ushort*)((byte*)left + 4) == *(ushort*)((byte*)right + 4);
		bool flag3 = *(ushort*)((byte*)left + 6) == *(ushort*)((byte*)right + 6);
		if (flag && flag3)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Increments the count at offset 8. ReleaseRefSlot decrements the same field, so the two calls
	/// must be made in matching pairs.
	/// </summary>
	internal unsafe static void AddRefSlot(RefCountedSlot* slot)
	{
		IncrementCount((int*)((byte*)slot + 8));
	}

	internal unsafe static void ReleaseRefSlot(RefCountedSlot* slot)
	{
		DecrementCount((int*)((byte*)slot + 8));
	}

	internal unsafe static int GetSlotStatus(RefCountedSlot* slot)
	{
		return 0;
	}

	internal unsafe static void NoopSlot(RefCountedSlot* slot)
	{
	}

	internal unsafe static SlotRef* SlotRefIdentity(SlotRef* slot)
	{
		return slot;
	}

	internal unsafe static HandleRef* HandleRefIdentity(HandleRef* handle)
	{
		return handle;
	}

	/// <summary>
	/// Frees the string whose pointer sits in the first int, then zeroes it. A second call
	/// therefore passes 0 to FreeNativeString rather than the already freed pointer.
	/// </summary>
	internal unsafe static void ReleaseComBuffer(ComBuffer* buffer)
	{
		FreeNativeString(*(int*)buffer);
		*(int*)buffer = 0;
	}

	internal unsafe static void ReleaseComBlock(ComBlock* block)
	{
		FreeNativeString(*(int*)block);
		*(int*)block = 0;
	}

	/// <summary>
	/// Converts a non-null NUL-terminated pointer to a managed string and passes null on as null.
	/// It then defers to the string overload of AddDifference.
	/// </summary>
	internal unsafe static void AddDifference(DeviceInfo* info, DeviceInfo.DeviceOptions* options, char* message)
	{
		string value;
		if (message != null)
		{
			string text = new string(message);
			value = text;
		}
		else
		{
			value = null;
		}
		AddDifference(info, options, value);
	}

	internal unsafe static BindResult BindTarget(NativeSpan2* span, NativeComTarget* target, ComHandle mode)
	{
		return BindTargetCore(span, target, mode);
	}

	/// <summary>
	/// Increments the count at offset 16 of the context; ReleaseContext decrements that same field.
	/// </summary>
	internal unsafe static void AddRefContext(ContextHandle2* context)
	{
		IncrementCount((int*)((byte*)context + 16));
	}

	internal unsafe static void ReleaseContext(ContextHandle2* context)
	{
		DecrementCount((int*)((byte*)context + 16));
	}

	/// <summary>
	/// Maps the leading kind minus 2 onto a DeviceId, so kinds 2 to 12 become Kind1 to Kind11 in
	/// order. Any other kind leaves the default Kind with no field marked specified. First is read
	/// as a ushort at offset 4, Second at offset 6 and Value at offset 8, each with its Specified
	/// flag set. Kinds 8, 9 and 10 carry no fields.
	/// </summary>
	internal unsafe static VariantDescriptor ToVariantDescriptor(VariantHeader* header)
	{
		VariantDescriptor cox = new VariantDescriptor();
		switch (*(int*)header - 2)
		{
		case 0:
			cox.Kind = DeviceId.Kind1;
			cox.Value = (uint)(*(int*)((byte*)header + 8));
			cox.ValueSpecified = true;
			break;
		case 1:
			cox.Kind = DeviceId.Kind2;
			cox.Value = (uint)(*(int*)((byte*)header + 8));
			cox.ValueSpecified = true;
			break;
		case 2:
			cox.Kind = DeviceId.Kind3;
			cox.First = *(ushort*)((byte*)header + 4);
			cox.FirstSpecified = true;
			cox.Second = *(ushort*)((byte*)header + 6);
			cox.SecondSpecified = true;
			cox.Value = (uint)(*(int*)((byte*)header + 8));
			cox.ValueSpecified = true;
			break;
		case 3:
			cox.Kind = DeviceId.Kind4;
			cox.First = *(ushort*)((byte*)header + 4);
			cox.FirstSpecified = true;
			cox.Second = *(ushort*)((byte*)header + 6);
			cox.SecondSpecified = true;
			cox.Value = (uint)(*(int*)((byte*)header + 8));
			cox.ValueSpecified = true;
			break;
		case 4:
			cox.Kind = DeviceId.Kind5;
			cox.Value = (uint)(*(int*)((byte*)header + 8));
			cox.ValueSpecified = true;
			break;
		case 5:
			cox.Kind = DeviceId.Kind6;
			cox.Value = (uint)(*(int*)((byte*)header + 8));
			cox.ValueSpecified = true;
			break;
		case 6:
			cox.Kind = DeviceId.Kind7;
			break;
		case 7:
			cox.Kind = DeviceId.Kind8;
			break;
		case 8:
			cox.Kind = DeviceId.Kind9;
			break;
		case 9:
			cox.Kind = DeviceId.Kind10;
			cox.First = *(ushort*)((byte*)header + 4);
			cox.FirstSpecified = true;
			cox.Second = *(ushort*)((byte*)header + 6);
			cox.SecondSpecified = true;
			// For kind 11 the int at offset 8 is split: its byte at offset 11 goes to Extra and
			// its low 24 bits go to Value. On a little-endian machine, 0x12345678 gives Extra 0x12
			// and Value 0x345678.
			cox.Extra = *((byte*)header + 8 + 3);
			cox.Value = (uint)(*(int*)((byte*)header + 8) & 0xFFFFFF);
			cox.ValueSpecified = true;
			break;
		case 10:
			cox.Kind = DeviceId.Kind11;
			cox.First = *(ushort*)((byte*)header + 4);
			cox.FirstSpecified = true;
			cox.Second = *(ushort*)((byte*)header + 6);
			cox.SecondSpecified = true;
			cox.Value = (uint)(*(int*)((byte*)header + 8));
			cox.ValueSpecified = true;
			break;
		}
		return cox;
	}

	/// <summary>
	/// Reinterprets the number as the enum with no range check, so undefined values pass through
	/// unchanged.
	/// </summary>
	internal static VariantType ToVariantType(uint value)
	{
		return (VariantType)(int)value;
	}

	internal static DeviceKind ToDeviceKind(uint value)
	{
		return (DeviceKind)(int)value;
	}

	/// <summary>
	/// Primary and Tertiary both map to ComStatus.Primary and Secondary maps to Secondary. Any
	/// other mode yields None.
	/// </summary>
	internal static ComStatus ToComStatus(ComHandle mode)
	{
		ComHandle handle = mode;
		if (handle == ComHandle.Primary || handle == ComHandle.Tertiary)
		{
			return ComStatus.Primary;
		}
		if (handle == ComHandle.Secondary)
		{
			return ComStatus.Secondary;
		}
		return ComStatus.None;
	}

	/// <summary>
	/// Adjusts the count at offset 4; ReleaseCacheSlot decrements the same field.
	/// </summary>
	internal unsafe static void AddRefCacheSlot(CacheSlot* slot)
	{
		IncrementCount((int*)((byte*)slot + 4));
	}

	internal unsafe static void ReleaseCacheSlot(CacheSlot* slot)
	{
		DecrementCount((int*)((byte*)slot + 4));
	}

	/// <summary>
	/// Stores the options pointer as a 32-bit value in the int at offset 36 of the slot and reports
	/// 0.
	/// </summary>
	internal unsafe static int SetOptions(CacheSlot* slot, DeviceInfo.DeviceOptions* options)
	{
		*(int*)((byte*)slot + 36) = (int)options;
		return 0;
	}

	internal unsafe static NativeObject* ObjectRefIdentity(NativeObject* value)
	{
		return value;
	}

	/// <summary>
	/// Uses offset 12 of the block as its count, shared with ReleaseBlockRef.
	/// </summary>
	internal unsafe static void AddRefBlock(GcHandleBlock* block)
	{
		IncrementCount((int*)((byte*)block + 12));
	}

	internal unsafe static void ReleaseBlockRef(GcHandleBlock* block)
	{
		DecrementCount((int*)((byte*)block + 12));
	}

	/// <summary>
	/// Returns a fixed negative HRESULT, so callers see this query as failed; GetTypeInfo and
	/// GetIDsOfNames do the same.
	/// </summary>
	internal unsafe static int GetTypeInfoCount(GcHandleBlock* block, uint* count)
	{
		return -2147467263;
	}

	internal unsafe static int GetTypeInfo(GcHandleBlock* block, uint index, uint locale, NativeTypeInfo** typeInfo)
	{
		return -2147467263;
	}

	internal unsafe static int GetIDsOfNames(GcHandleBlock* block, GuidBlock* riid, char** names, uint count, uint locale, int* dispIds)
	{
		return -2147467263;
	}

	/// <summary>
	/// Calls InitVariant on the result first, so it is initialized on both return paths. Only
	/// dispatch id 0 succeeds: it copies the int at offset 40 of the block into offset 8 of the
	/// result, writes 3 into the leading 16-bit field and returns 0. Any other id returns a fixed
	/// negative HRESULT.
	/// </summary>
	internal unsafe static int Invoke(GcHandleBlock* block, int dispId, GuidBlock* riid, uint locale, ushort flags, NativeDispParams* parameters, ComparableHandle* result, NativeExcepInfo* exceptionInfo, uint* argumentError)
	{
		InitVariant(result);
		if (dispId == 0)
		{
			*(int*)((byte*)result + 8) = *(int*)((byte*)block + 40);
			*(short*)result = 3;
			return 0;
		}
		return -2147418113;
	}

	/// <summary>
	/// Clears only the first int of the info and returns the same pointer.
	/// </summary>
	internal unsafe static DeviceInfo* ResetDeviceInfo(DeviceInfo* info)
	{
		*(int*)info = 0;
		return info;
	}

	/// <summary>
	/// Reads the device kind from offset 64 of the options and a GCHandle value from offset 496;
	/// the cast throws if that handle's target is not a DeviceCatalog. Each string the catalog's
	/// CompareDevice yields goes to AddDifference and switches the result to "Different". A null or
	/// empty sequence leaves "OK", and the finally block disposes the enumerator even if
	/// AddDifference throws.
	/// </summary>
	internal unsafe static string CompareDevice(DeviceInfo* info, DeviceInfo.DeviceOptions* options)
	{
		string text = "OK";
		DeviceKind kind = (DeviceKind)(*(int*)((byte*)options + 64));
		IntPtr data = new IntPtr(*(int*)((byte*)options + 496));
		GCHandle gCHandle = (GCHandle)data;
		IEnumerable<string> enumerable = ((DeviceCatalog)gCHandle.Target).CompareDevice(kind, (CompareContext)null);
		if (enumerable != null)
		{
			IEnumerator<string> enumerator = enumerable.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					string current = enumerator.Current;
					AddDifference(info, options, current);
					text = "Different";
				}
			}
			finally
			{
				((IDisposable)enumerator)?.Dispose();
			}
		}
		return text;
	}

	internal unsafe static SafeHandleSlot* InitSafeArraySlot(SafeHandleSlot* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	/// <summary>
	/// Unlocks and then destroys the safe array held in the slot. The slot is zeroed only when both
	/// calls return non-negative status. A zero slot is left alone, and any failure status is
	/// discarded.
	/// </summary>
	internal unsafe static void DestroySafeArraySlotQuiet(SafeHandleSlot* slot)
	{
		uint num = (uint)(*(int*)slot);
		if ((num != 0 && UnlockSafeArray(num) >= 0 && DestroySafeArray(*(int*)slot) >= 0) ? true : false)
		{
			*(int*)slot = 0;
		}
	}

	/// <summary>
	/// Compares the handle's stored 32-bit value with the extra pointer as an integer; HandleEquals
	/// is the positive form. The other Equals and NotEquals pairs below follow the same pattern for
	/// their types.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HandleNotEquals(NativeHandle* handle, ExtraHandle* extra)
	{
		return (int)((*(int*)handle == (int)extra) ? 1u : 0u) == 0;
	}

	internal unsafe static HandleRef** GetHandleRefAddress(HandleSlot3* slot)
	{
		return (HandleRef**)slot;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HandleSlotNotEquals(HandleSlot3* slot, HandleRef* handle)
	{
		return (int)((*(int*)slot == (int)handle) ? 1u : 0u) == 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HandleSlotEquals(HandleSlot3* slot, HandleRef* handle)
	{
		return *(int*)slot == (int)handle;
	}

	internal unsafe static ResetSlot* InitResetSlot(ResetSlot* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal unsafe static SlotRef** GetSlotRefAddress(HandleArray2* array)
	{
		return (SlotRef**)array;
	}

	internal unsafe static HandleArrayItem* GetHandleArrayItem(HandleArray2* array)
	{
		void* result = *(void**)array;
		return (HandleArrayItem*)result;
	}

	/// <summary>
	/// Returns the result of IncrementCount on the field at offset 8, converted to uint.
	/// </summary>
	internal unsafe static uint AddRefCountedBlock(RefCountedBlock* block)
	{
		return (uint)IncrementCount((int*)((byte*)block + 8));
	}

	internal unsafe static ZeroSlotF* InitZeroSlotF(ZeroSlotF* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	/// <summary>
	/// Turns the stored 32-bit value into a GCHandle and casts its target, which throws when the
	/// target is not a ManagedTarget. The Get and Read accessors below for other target types work
	/// the same way.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static ManagedTarget GetManagedTarget(GcHandleA* handle)
	{
		IntPtr data = new IntPtr(*(int*)handle);
		GCHandle gCHandle = (GCHandle)data;
		return (ManagedTarget)gCHandle.Target;
	}

	[SecuritySafeCritical]
	internal unsafe static ManagedTarget ReadManagedTarget(GcHandleA* handle)
	{
		IntPtr data = new IntPtr(*(int*)handle);
		GCHandle gCHandle = (GCHandle)data;
		return (ManagedTarget)gCHandle.Target;
	}

	/// <summary>
	/// Replaces the GCHandle's target in place without disposing the previous one, unlike
	/// ReplaceGcSlotTarget, and returns the handle.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static GcHandleB* AssignGcHandleTarget(GcHandleB* handle, object target)
	{
		IntPtr data = new IntPtr(*(int*)handle);
		GCHandle gCHandle = (GCHandle)data;
		gCHandle.Target = target;
		return handle;
	}

	[SecuritySafeCritical]
	internal unsafe static object GetGcHandleTarget(GcHandleB* handle)
	{
		IntPtr data = new IntPtr(*(int*)handle);
		GCHandle gCHandle = (GCHandle)data;
		return gCHandle.Target;
	}

	[SecuritySafeCritical]
	internal unsafe static GcTarget GetGcTarget(GcHandleC* handle)
	{
		IntPtr data = new IntPtr(*(int*)handle);
		GCHandle gCHandle = (GCHandle)data;
		return (GcTarget)gCHandle.Target;
	}

	internal unsafe static NativeCallable* GetCallable(HandleArray* array)
	{
		void* result = *(void**)array;
		return (NativeCallable*)result;
	}

	internal unsafe static CallableEntry* GetCallableEntry(HandleArray* array)
	{
		void* result = *(void**)array;
		return (CallableEntry*)result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CallableNotEquals(HandleArray* array, NativeCallable* callable)
	{
		return (int)((*(int*)array == (int)callable) ? 1u : 0u) == 0;
	}

	internal unsafe static DelegateItem* GetDelegateItem(DelegateArray* array)
	{
		void* result = *(void**)array;
		return (DelegateItem*)result;
	}

	internal unsafe static DelegateEntry* GetDelegateEntry(DelegateArray* array)
	{
		void* result = *(void**)array;
		return (DelegateEntry*)result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool DelegateNotEquals(DelegateArray* array, DelegateItem* item)
	{
		return (int)((*(int*)array == (int)item) ? 1u : 0u) == 0;
	}

	/// <summary>
	/// Zeroes the stored pointer, so ReleaseComBuffer, which frees and zeroes that same value,
	/// starts from an empty slot.
	/// </summary>
	internal unsafe static ComBuffer* InitComBuffer(ComBuffer* buffer)
	{
		*(int*)buffer = 0;
		return buffer;
	}

	/// <summary>
	/// Frees the string pointer held in the slot and then zeroes it; ClearStringSlot performs
	/// identical steps.
	/// </summary>
	internal unsafe static void FreeStringSlot(StringSlot3* slot)
	{
		FreeNativeString(*(int*)slot);
		*(int*)slot = 0;
	}

	internal unsafe static char* GetStringSlotValue(StringSlot3* slot)
	{
		void* result = *(void**)slot;
		return (char*)result;
	}

	internal unsafe static char** GetStringSlotAddress(StringSlot3* slot)
	{
		return (char**)slot;
	}

	internal unsafe static void ClearStringSlot(StringSlot3* slot)
	{
		FreeNativeString(*(int*)slot);
		*(int*)slot = 0;
	}

	internal unsafe static ViewHandle* GetViewHandle(Ba7Holder* holder)
	{
		void* result = *(void**)holder;
		return (ViewHandle*)result;
	}

	internal unsafe static ViewHandle** GetViewHandleAddress(Ba7Holder* holder)
	{
		return (ViewHandle**)holder;
	}

	internal unsafe static HandleOperand** GetOperandAddress(ArraySlot* slot)
	{
		return (HandleOperand**)slot;
	}

	/// <summary>
	/// Goes through ReplaceGcSlotTarget, so a previous IDisposable target is disposed before the
	/// new one is stored; SetGcSlot does the same.
	/// </summary>
	internal unsafe static GcSlot* AssignGcSlot(GcSlot* slot, object target)
	{
		ReplaceGcSlotTarget(slot, target);
		return slot;
	}

	internal unsafe static object GetGcSlotTarget(GcSlot* slot)
	{
		IntPtr data = new IntPtr(*(int*)slot);
		GCHandle gCHandle = (GCHandle)data;
		return gCHandle.Target;
	}

	internal unsafe static object ReadGcSlotTarget(GcSlot* slot)
	{
		IntPtr data = new IntPtr(*(int*)slot);
		GCHandle gCHandle = (GCHandle)data;
		return gCHandle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static GcHandleD* SetSessionTarget(GcHandleD* handle, SessionTarget target)
	{
		IntPtr data = new IntPtr(*(int*)handle);
		GCHandle gCHandle = (GCHandle)data;
		gCHandle.Target = target;
		return handle;
	}

	[SecuritySafeCritical]
	internal unsafe static SessionTarget GetSessionTarget(GcHandleD* handle)
	{
		IntPtr data = new IntPtr(*(int*)handle);
		GCHandle gCHandle = (GCHandle)data;
		return (SessionTarget)gCHandle.Target;
	}

	[SecuritySafeCritical]
	internal unsafe static SessionTarget ReadSessionTarget(GcHandleD* handle)
	{
		IntPtr data = new IntPtr(*(int*)handle);
		GCHandle gCHandle = (GCHandle)data;
		return (SessionTarget)gCHandle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static GcHandleE* SetTrackedObject(GcHandleE* handle, TrackedObject target)
	{
		IntPtr data = new IntPtr(*(int*)handle);
		GCHandle gCHandle = (GCHandle)data;
		gCHandle.Target = target;
		return handle;
	}

	[SecuritySafeCritical]
	internal unsafe static TrackedObject GetTrackedObject(GcHandleE* handle)
	{
		IntPtr data = new IntPtr(*(int*)handle);
		GCHandle gCHandle = (GCHandle)data;
		return (TrackedObject)gCHandle.Target;
	}

	[SecuritySafeCritical]
	internal unsafe static GcTargetB GetGcTargetB(GcHandleF* handle)
	{
		IntPtr data = new IntPtr(*(int*)handle);
		GCHandle gCHandle = (GCHandle)data;
		return (GcTargetB)gCHandle.Target;
	}

	[SecuritySafeCritical]
	internal unsafe static GcTargetB ReadGcTargetB(GcHandleF* handle)
	{
		IntPtr data = new IntPtr(*(int*)handle);
		GCHandle gCHandle = (GCHandle)data;
		return (GcTargetB)gCHandle.Target;
	}

	internal unsafe static HandleOperandB** GetOperandBAddress(ArrayHandle2* array)
	{
		return (HandleOperandB**)array;
	}

	internal unsafe static ArrayElement* GetArrayElement(ArrayHandle2* array)
	{
		void* result = *(void**)array;
		return (ArrayElement*)result;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static GcHandleH* SetDeviceCatalog(GcHandleH* handle, DeviceCatalog catalog)
	{
		IntPtr data = new IntPtr(*(int*)handle);
		GCHandle gCHandle = (GCHandle)data;
		gCHandle.Target = catalog;
		return handle;
	}

	[SecuritySafeCritical]
	internal unsafe static DeviceCatalog GetDeviceCatalog(GcHandleH* handle)
	{
		IntPtr data = new IntPtr(*(int*)handle);
		GCHandle gCHandle = (GCHandle)data;
		return (DeviceCatalog)gCHandle.Target;
	}

	[SecuritySafeCritical]
	internal unsafe static DeviceCatalog ReadDeviceCatalog(GcHandleH* handle)
	{
		IntPtr data = new IntPtr(*(int*)handle);
		GCHandle gCHandle = (GCHandle)data;
		return (DeviceCatalog)gCHandle.Target;
	}

	[SecuritySafeCritical]
	internal unsafe static XElement GetElement(GcHandleI* handle)
	{
		IntPtr data = new IntPtr(*(int*)handle);
		GCHandle gCHandle = (GCHandle)data;
		return (XElement)gCHandle.Target;
	}

	internal unsafe static ZeroSlot* InitZeroSlot(ZeroSlot* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal unsafe static NativeCursor** GetCursorAddress(RefArraySlot* slot)
	{
		return (NativeCursor**)slot;
	}

	internal unsafe static CursorEntry* GetCursorEntry(RefArraySlot* slot)
	{
		void* result = *(void**)slot;
		return (CursorEntry*)result;
	}

	internal unsafe static ZeroSlotB* InitZeroSlotB(ZeroSlotB* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal unsafe static NativeObject* GetObjectRef(ObjectRefSlot* slot)
	{
		void* result = *(void**)slot;
		return (NativeObject*)result;
	}

	internal unsafe static NativeObject** GetObjectRefAddress(ObjectRefSlot* slot)
	{
		return (NativeObject**)slot;
	}

	internal unsafe static ZeroSlotC* InitZeroSlotC(ZeroSlotC* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal unsafe static RefEntry* GetRefEntry(RefHandleSlot* slot)
	{
		void* result = *(void**)slot;
		return (RefEntry*)result;
	}

	internal unsafe static RefEntry** GetRefEntryAddress(RefHandleSlot* slot)
	{
		return (RefEntry**)slot;
	}

	internal unsafe static RefEntryView* GetRefEntryView(RefHandleSlot* slot)
	{
		void* result = *(void**)slot;
		return (RefEntryView*)result;
	}

	internal unsafe static ZeroSlotD* InitZeroSlotD(ZeroSlotD* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal unsafe static ViewPtrHandle* GetViewPtrHandle(RefHandleB* handle)
	{
		void* result = *(void**)handle;
		return (ViewPtrHandle*)result;
	}

	internal unsafe static ViewPtrHandle** GetViewPtrHandleAddress(RefHandleB* handle)
	{
		return (ViewPtrHandle**)handle;
	}

	internal unsafe static ViewEntry* GetViewEntry(RefHandleB* handle)
	{
		void* result = *(void**)handle;
		return (ViewEntry*)result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ViewPtrNotEquals(RefHandleB* handle, ViewPtrHandle* view)
	{
		return (int)((*(int*)handle == (int)view) ? 1u : 0u) == 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ViewPtrEquals(RefHandleB* handle, ViewPtrHandle* view)
	{
		return *(int*)handle == (int)view;
	}

	internal unsafe static ZeroSlotE* InitZeroSlotE(ZeroSlotE* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal unsafe static ViewRefHandle* GetViewRefHandle(RefHandleC* handle)
	{
		void* result = *(void**)handle;
		return (ViewRefHandle*)result;
	}

	internal unsafe static ViewRefHandle** GetViewRefHandleAddress(RefHandleC* handle)
	{
		return (ViewRefHandle**)handle;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ViewRefNotEquals(RefHandleC* handle, ViewRefHandle* view)
	{
		return (int)((*(int*)handle == (int)view) ? 1u : 0u) == 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ViewRefEquals(RefHandleC* handle, ViewRefHandle* view)
	{
		return *(int*)handle == (int)view;
	}

	internal unsafe static ushort GetSafeArrayVarType(SafeHandleSlot* slot)
	{
		return 8;
	}

	/// <summary>
	/// Returns 0 for an empty slot. Otherwise it returns the first negative status from
	/// UnlockSafeArray or DestroySafeArray. The slot is cleared only after both succeed, so a
	/// failed step leaves the handle stored.
	/// </summary>
	internal unsafe static int DestroySafeArraySlot(SafeHandleSlot* slot)
	{
		int num = 0;
		uint num2 = (uint)(*(int*)slot);
		if (num2 != 0)
		{
			num = UnlockSafeArray(num2);
			if (num >= 0)
			{
				num = DestroySafeArray(*(int*)slot);
				if (num >= 0)
				{
					*(int*)slot = 0;
				}
			}
		}
		return num;
	}

	/// <summary>
	/// Locks the array held in the slot and returns the status; UnlockSafeArraySlot is the matching
	/// call.
	/// </summary>
	internal unsafe static int LockSafeArraySlot(SafeHandleSlot* slot)
	{
		return LockSafeArray(*(int*)slot);
	}

	/// <summary>
	/// Counts UTF-16 units up to the NUL terminator, counting null text as 0, and sets the
	/// builder's text with that length; "abc" gives 3. AssignText and SetText measure the same way.
	/// </summary>
	internal unsafe static StringBuilderSlot* AssignChars(StringBuilderSlot* builder, char* text)
	{
		int num;
		if (text != null)
		{
			char* ptr = text;
			if (*(short*)text != 0)
			{
				do
				{
					ptr++;
				}
				while (*(short*)ptr != 0);
			}
			num = (int)(ptr - text);
		}
		else
		{
			num = 0;
		}
		SetTextWithLength((ArrayHandle*)builder, text, num);
		return builder;
	}

	/// <summary>
	/// Accepts the resource only when it is non-null and its upper 16 bits are zero; the low 16
	/// bits then become the id, so 0x0065 becomes 101. The method returns true for any such value
	/// whether or not FindStringResource finds an entry, and only a found entry is loaded into the
	/// builder. Any other pointer returns false and leaves the builder untouched.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool LoadStringResource(StringBuilderSlot* builder, void* resource)
	{
		bool result = false;
		if (resource != null && ((uint)resource & 0xFFFF0000u) == 0)
		{
			uint num = (ushort)resource;
			EntryHandle* res = FindStringResource(num, 0);
			if (res != null)
			{
				LoadStringFromEntry(builder, res, num);
			}
			result = true;
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HandleEquals(NativeHandle* handle, ExtraHandle* extra)
	{
		return *(int*)handle == (int)extra;
	}

	internal unsafe static HandleArray2* InitHandleArray2(HandleArray2* array)
	{
		*(int*)array = 0;
		return array;
	}

	internal unsafe static PointerWrapper* InitPointerWrapper(PointerWrapper* wrapper)
	{
		*(int*)wrapper = 0;
		return wrapper;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CallableEquals(HandleArray* array, NativeCallable* callable)
	{
		return *(int*)array == (int)callable;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool DelegateEquals(DelegateArray* array, DelegateItem* item)
	{
		return *(int*)array == (int)item;
	}

	internal unsafe static ComBlock* InitComBlock(ComBlock* block)
	{
		*(int*)block = 0;
		return block;
	}

	internal unsafe static GcSlot* SetGcSlot(GcSlot* slot, object target)
	{
		ReplaceGcSlotTarget(slot, target);
		return slot;
	}

	/// <summary>
	/// Returns true when the GCHandle held in the slot has a non-null target.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasGcSlotTarget(GcSlot* slot)
	{
		IntPtr data = new IntPtr(*(int*)slot);
		GCHandle gCHandle = (GCHandle)data;
		if (gCHandle.Target != null)
		{
			return true;
		}
		return false;
	}

	internal unsafe static RefArraySlot* InitRefArraySlot(RefArraySlot* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal unsafe static ObjectRefSlot* InitObjectRefSlot(ObjectRefSlot* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal unsafe static RefHandleSlot* InitRefHandleSlot(RefHandleSlot* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal unsafe static RefHandleB* InitRefHandleB(RefHandleB* handle)
	{
		*(int*)handle = 0;
		return handle;
	}

	internal unsafe static RefHandleC* InitRefHandleC(RefHandleC* handle)
	{
		*(int*)handle = 0;
		return handle;
	}

	internal unsafe static int UnlockSafeArraySlot(SafeHandleSlot* slot)
	{
		return UnlockSafeArray((uint)(*(int*)slot));
	}

	/// <summary>
	/// Returns 0 when no entry matches the id; otherwise returns whatever LoadStringFromEntry
	/// reports.
	/// </summary>
	internal unsafe static int LoadString(StringBuilderSlot* builder, uint id)
	{
		EntryHandle* res = FindStringResource(id, 0);
		if (res == null)
		{
			return 0;
		}
		return LoadStringFromEntry(builder, res, id);
	}

	internal unsafe static ArrayHandle* AssignText(ArrayHandle* buffer, char* text)
	{
		int num;
		if (text != null)
		{
			char* ptr = text;
			if (*(short*)text != 0)
			{
				do
				{
					ptr++;
				}
				while (*(short*)ptr != 0);
			}
			num = (int)(ptr - text);
		}
		else
		{
			num = 0;
		}
		SetTextWithLength(buffer, text, num);
		return buffer;
	}

	internal unsafe static StringSlot3* InitStringSlot(StringSlot3* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	/// <summary>
	/// Does nothing when the handle already holds this exact object, compared by reference.
	/// Otherwise a non-null current target that implements IDisposable is disposed before the new
	/// target is stored. This order matters, because once the handle holds the new target the old
	/// object is no longer reachable through it. The handle value is re-read from the slot before
	/// each step.
	/// </summary>
	internal unsafe static void ReplaceGcSlotTarget(GcSlot* slot, object target)
	{
		IntPtr data = new IntPtr(*(int*)slot);
		GCHandle gCHandle = (GCHandle)data;
		if (gCHandle.Target == target)
		{
			return;
		}
		IntPtr data2 = new IntPtr(*(int*)slot);
		GCHandle gCHandle2 = (GCHandle)data2;
		if (gCHandle2.Target != null)
		{
			IntPtr data3 = new IntPtr(*(int*)slot);
			GCHandle gCHandle3 = (GCHandle)data3;
			if (gCHandle3.Target is IDisposable)
			{
				((IDisposable)gCHandle3.Target).Dispose();
			}
		}
		IntPtr data4 = new IntPtr(*(int*)slot);
		GCHandle gCHandle4 = (GCHandle)data4;
		gCHandle4.Target = target;
	}

	internal unsafe static void SetText(ArrayHandle* buffer, char* text)
	{
		int num;
		if (text != null)
		{
			char* ptr = text;
			if (*(short*)text != 0)
			{
				do
				{
					ptr++;
				}
				while (*(short*)ptr != 0);
			}
			num = (int)(ptr - text);
		}
		else
		{
			num = 0;
		}
		SetTextWithLength(buffer, text, num);
	}

	internal unsafe static EntryHandle* FindStringEntry(uint id)
	{
		return FindStringResource(id, 0);
	}

	/// <summary>
	/// Rejects a negative length through ThrowHResult. The header lies 16 bytes before the
	/// character pointer. The OR of (1 minus the int at header offset 12) and (the int at offset 8
	/// minus length) is negative when either difference is negative. So GrowBuffer runs when the
	/// offset-12 value exceeds 1 or the offset-8 value is below length. Example: values 1 and 10
	/// with length 12 give 0 | -2, so it grows; length 8 gives 0 | 2, so it does not.
	/// </summary>
	internal unsafe static char* GetBuffer(ArrayHandle* buffer, int length)
	{
		if (length < 0)
		{
			ThrowHResult(-2147024809);
		}
		ArrayHeader* ptr = (ArrayHeader*)(*(int*)buffer - 16);
		if (((1 - *(int*)((byte*)ptr + 12)) | (*(int*)((byte*)ptr + 8) - length)) < 0)
		{
			GrowBuffer(buffer, length);
		}
		// Read after the check so the returned pointer reflects any change GrowBuffer made to the
		// handle.
		void* result = *(void**)buffer;
		return (char*)result;
	}

	/// <summary>
	/// Walks to the NUL terminator and returns the number of chars before it; a null pointer and an
	/// empty string both give 0.
	/// </summary>
	internal unsafe static int CountChars(char* text)
	{
		if (text == null)
		{
			return 0;
		}
		char* ptr = text;
		if (*(short*)text != 0)
		{
			do
			{
				ptr++;
			}
			while (*(short*)ptr != 0);
		}
		return (int)(ptr - text);
	}

	internal unsafe static char* GetChars(ArrayHandle* buffer)
	{
		void* result = *(void**)buffer;
		return (char*)result;
	}

	/// <summary>
	/// Capacity and count are in chars and are doubled into byte sizes for CopyMemoryChecked.
	/// Copying 5 chars into a 16-char buffer passes 32 and 10.
	/// </summary>
	internal unsafe static void CopyChars(char* destination, uint capacity, char* source, int count)
	{
		CopyMemoryChecked((void*)destination, capacity << 1, (void*)source, (uint)(count << 1));
	}

	/// <summary>
	/// Applies the same negative-length check and the same growth condition as GetBuffer, then
	/// returns the current character pointer.
	/// </summary>
	internal unsafe static char* PrepareBuffer(ArrayHandle* buffer, int length)
	{
		if (length < 0)
		{
			ThrowHResult(-2147024809);
		}
		ArrayHeader* ptr = (ArrayHeader*)(*(int*)buffer - 16);
		if (((1 - *(int*)((byte*)ptr + 12)) | (*(int*)((byte*)ptr + 8) - length)) < 0)
		{
			GrowBuffer(buffer, length);
		}
		void* result = *(void**)buffer;
		return (char*)result;
	}
}
