/*
 * Low-level helpers over raw memory for three kinds of data. The first is a UTF-16 string buffer
 * that keeps up to 7 characters inline (capacity 7) or, when its capacity at +20 is 8 or more, a
 * heap pointer at offset 0, with the length at +16. The second is 8-byte records with a byte at +0
 * and an int at +4. The third is 32-bit slots holding GCHandles, through which native structures
 * reach a DeviceTask, callbacks, a message string or an ILog. A slot must be allocated before its
 * target is set or read, and freed last. The progress and log entry points read those handles,
 * forward to the managed objects and return 0.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using log4net;

internal partial class Module1
{
	/// <summary>
	/// The marker argument is not read; the call forwards to CopyElements with a default tag.
	/// </summary>
	internal static unsafe ComValue* CopyEntries(ComValue* first, ComValue* last, ComValue* dest, NativeCopyMarkerA* marker)
	{
		CopyTag tag = default(CopyTag);
		return CopyElements(first, last, dest, tag);
	}

	/// <summary>
	/// Copies each 8-byte record in [first, last) as two fields: the byte at +0 and the int at +4.
	/// It returns the position just past the last record written, so calls can be chained. Equal
	/// first and last copies nothing and returns dest unchanged.
	/// </summary>
	internal static unsafe ComValue* CopyElements(ComValue* first, ComValue* last, ComValue* dest, CopyTag tag)
	{
		while (first != last)
		{
			*(byte*)dest = *(byte*)first;
			*(int*)((byte*)dest + 4) = *(int*)((byte*)first + 4);
			// Both pointers advance by the 8-byte record size, so last must lie a whole number of
			// records past first, or the loop never meets it.
			dest = (ComValue*)((byte*)dest + 8);
			first = (ComValue*)((byte*)first + 8);
		}
		return dest;
	}

	/// <summary>
	/// Despite the name, the string part is moved. The int key at +0 is copied, the string at +4 is
	/// set to the empty inline state, and then MoveString takes the source's characters, leaving
	/// the source string empty.
	/// </summary>
	internal static unsafe SmallString* InitStringFromCopy(SmallString* target, SmallString* source)
	{
		*(int*)target = *(int*)source;
		// The header is set before MoveString runs because MoveString frees heap storage whenever
		// the capacity field is 8 or more. Uninitialized memory could otherwise be freed.
		NativeBuffer* text = (NativeBuffer*)((byte*)target + 4);
		*(int*)((byte*)text + 20) = 7;
		*(int*)((byte*)text + 16) = 0;
		*(short*)text = 0;
		MoveString(text, (NativeBuffer*)((byte*)source + 4));
		return target;
	}

	/// <summary>
	/// Copy-constructs an entry in place: a byte at +0, then a tree-like structure at +4 via
	/// ConstructTreeCopy. The flag pattern runs PlacementDelete only when the try block is left by
	/// an exception before the copy completed.
	/// </summary>
	internal static unsafe void CopySlotWithRollback(NativeCopyMarkerB* marker, BlockRecord.BlockEntry* target, BlockRecord.BlockEntry* source)
	{
		BlockRecord.BlockEntry* original = target;
		bool constructed = false;
		try
		{
			// A null target skips the copy but still counts as constructed, so no cleanup runs.
			if (target != null)
			{
				*(byte*)target = *(byte*)source;
				ConstructTreeCopy((CallContext*)((byte*)target + 4), (CallContext*)((byte*)source + 4));
			}
			// Reached only if ConstructTreeCopy returned normally; an exception from it leaves the
			// flag false for the finally block.
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				PlacementDelete((void*)original, (void*)target);
			}
		}
	}

	internal static unsafe ComValue* CopyPair2(ComValue* target, ComValue* source)
	{
		*(byte*)target = *(byte*)source;
		*(int*)((byte*)target + 4) = *(int*)((byte*)source + 4);
		return target;
	}

	/// <summary>
	/// Builds a slot from a 32-bit key and a string moved out of source. The source buffer ends
	/// with length and capacity 0.
	/// </summary>
	internal static unsafe StringSlot* InitStringSlotMove(StringSlot* target, uint* key, NativeBuffer* source)
	{
		*(int*)target = *(int*)key;
		NativeBuffer* text = (NativeBuffer*)((byte*)target + 4);
		*(int*)((byte*)text + 20) = 7;
		*(int*)((byte*)text + 16) = 0;
		*(short*)text = 0;
		MoveString(text, source);
		return target;
	}

	internal static unsafe AllocTag MakeDefaultRange(byte* first, byte* last)
	{
		return default(AllocTag);
	}

	/// <summary>
	/// Computes the byte count from last minus first, hands it to MemMove, and returns the address
	/// count bytes past what MemMove returns. For example, 12 bytes copied to dest gives dest + 12
	/// when MemMove returns dest.
	/// </summary>
	internal static unsafe byte* CopyBytesAdvance(byte* first, byte* last, byte* dest, ByteTag2* tag, AllocTag allocTag)
	{
		uint count = (uint)(last - first);
		return (byte*)MemMove((void*)dest, (void*)first, count) + count;
	}

	internal static unsafe int* GetNullIntPointer(byte* pointer)
	{
		return null;
	}

	/// <summary>
	/// Adds the byte distance between the two pointers to *offset. The allocator tag is not used.
	/// </summary>
	internal static unsafe void AdjustOffset(byte* first, byte* last, int* offset, AllocatorHandle tag)
	{
		*offset += (int)(last - first);
	}

	internal static unsafe void AdvancePointer(byte** pointer, int offset, AllocatorHandle tag)
	{
		*pointer += offset;
	}

	internal static unsafe BlockRecord.BlockEntry* ReturnSlotRef(BlockRecord.BlockEntry* entry)
	{
		return entry;
	}

	internal static unsafe ComValue* ReturnPairRef(ComValue* pair)
	{
		return pair;
	}

	internal static unsafe uint* ReturnUintRef(uint* value)
	{
		return value;
	}

	internal static unsafe uint* ReturnUintPtr(uint* value)
	{
		return value;
	}

	/// <summary>
	/// Exchanges the two bytes through a temporary; equal pointers leave the value unchanged.
	/// </summary>
	internal static unsafe void SwapByteValues(byte* left, byte* right)
	{
		byte b = *left;
		*left = *right;
		*right = b;
	}

	/// <summary>
	/// Same construct-or-rollback pattern as CopySlotWithRollback, applied to an 8-byte flag/value
	/// record.
	/// </summary>
	internal static unsafe void CopyPairWithRollback2(NativeCopyMarkerA* marker, ComValue* target, ComValue* source)
	{
		ComValue* original = target;
		bool constructed = false;
		try
		{
			if (target != null)
			{
				*(byte*)target = *(byte*)source;
				*(int*)((byte*)target + 4) = *(int*)((byte*)source + 4);
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				PlacementDelete((void*)original, (void*)target);
			}
		}
	}

	internal static unsafe void SwapByteValuesAlt(byte* left, byte* right)
	{
		byte b = *left;
		*left = *right;
		*right = b;
	}

	internal static unsafe ComValue* ReturnPairPtr(ComValue* pair)
	{
		return pair;
	}

	internal static unsafe void CopyPairGuarded(NativeCopyMarkerA* marker, ComValue* target, ComValue* source)
	{
		ComValue* original = target;
		bool constructed = false;
		try
		{
			if (target != null)
			{
				*(byte*)target = *(byte*)source;
				*(int*)((byte*)target + 4) = *(int*)((byte*)source + 4);
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				PlacementDelete((void*)original, (void*)target);
			}
		}
	}

	internal static unsafe byte* ReturnBytePtr(byte* pointer)
	{
		return pointer;
	}

	internal static unsafe ComValue* CopyPairInto(ComValue* target, ComValue* source)
	{
		*(byte*)target = *(byte*)source;
		*(int*)((byte*)target + 4) = *(int*)((byte*)source + 4);
		return target;
	}

	/// <summary>
	/// Fills a record with the same layout as ComValue: the flag byte at +0 and the 32-bit value at
	/// +4.
	/// </summary>
	internal static unsafe BoolUintPair* InitFlagPair(BoolUintPair* pair, bool* flag, uint* value)
	{
		*(byte*)pair = *(byte*)flag;
		*(int*)((byte*)pair + 4) = *(int*)value;
		return pair;
	}

	internal static unsafe NativeCopyMarkerD* ReturnCharSource(NativeCopyMarkerD* source)
	{
		return source;
	}

	/// <summary>
	/// Puts the target into the empty inline state without freeing it, then moves source in. The
	/// target is treated as raw storage, so earlier heap contents are not released here.
	/// </summary>
	internal static unsafe NativeBuffer* AssignStringMoved(NativeBuffer* target, NativeBuffer* source)
	{
		*(int*)((byte*)target + 20) = 7;
		*(int*)((byte*)target + 16) = 0;
		*(short*)target = 0;
		MoveString(target, source);
		return target;
	}

	/// <summary>
	/// Writes the empty inline header: capacity 7, length 0 and a NUL first character. Any heap
	/// pointer previously held is overwritten without being freed.
	/// </summary>
	internal static unsafe NativeBuffer* ResetStringBuffer(NativeBuffer* buffer)
	{
		*(int*)((byte*)buffer + 20) = 7;
		*(int*)((byte*)buffer + 16) = 0;
		*(short*)buffer = 0;
		return buffer;
	}

	internal static unsafe NativeBuffer* ReturnStringBuffer(NativeBuffer* buffer)
	{
		return buffer;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AlwaysEqual(NativeCopyMarkerD* left, NativeCopyMarkerD* right)
	{
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool NeverEqual(NativeCopyMarkerD* left, NativeCopyMarkerD* right)
	{
		return false;
	}

	internal static unsafe NativeCopyMarkerD* SelectSecondSource(NativeBuffer* buffer, NativeCopyMarkerD* source)
	{
		return source;
	}

	/// <summary>
	/// Passes start 0 and the largest possible count to AssignRange, so the source is taken from
	/// its first character onward.
	/// </summary>
	internal static unsafe NativeBuffer* CopySubstring(NativeBuffer* target, NativeBuffer* source)
	{
		return AssignRange(target, source, 0U, uint.MaxValue);
	}

	internal static unsafe NativeBuffer* CopyWholeString(NativeBuffer* target, NativeBuffer* source)
	{
		return AssignRange(target, source, 0U, uint.MaxValue);
	}

	/// <summary>
	/// Transfers ownership of source's characters into target. Afterwards the source has length 0
	/// and capacity 0. Self-assignment is a no-op.
	/// </summary>
	internal static unsafe NativeBuffer* MoveString(NativeBuffer* target, NativeBuffer* source)
	{
		// Without this check, the target's heap block, which is also the source's, would be freed
		// before it is read.
		if (target != source)
		{
			// A capacity of 8 or more means offset 0 holds a heap pointer that the target owns and
			// must release first.
			if (8U <= (uint)*(int*)((byte*)target + 20))
			{
				FreeMemory((void*)*(int*)target);
			}
			*(int*)((byte*)target + 20) = 7;
			*(int*)((byte*)target + 16) = 0;
			*(short*)target = 0;
			// An inline source is copied by value: length * 2 + 2 bytes, covering the characters
			// plus the terminator. A length of 3 copies 8 bytes. A heap source instead hands over
			// its pointer, and its pointer field is zeroed so the block has a single owner.
			if ((uint)*(int*)((byte*)source + 20) < 8U)
			{
				MemMove((void*)target, (void*)source, (uint)(*(int*)((byte*)source + 16) * 2 + 2));
			}
			else
			{
				*(int*)target = *(int*)source;
				*(int*)source = 0;
			}
			*(int*)((byte*)target + 16) = *(int*)((byte*)source + 16);
			*(int*)((byte*)target + 20) = *(int*)((byte*)source + 20);
			*(int*)((byte*)source + 16) = 0;
			*(int*)((byte*)source + 20) = 0;
		}
		// Length and capacity are copied after the data, so a heap capacity of 8 or more on the
		// target marks the stolen pointer as owned.
		return target;
	}

	/// <summary>
	/// Moves a 32-bit handle value and zeroes the source, so only the target still holds it.
	/// </summary>
	internal static unsafe HandleSlot* TransferHandle(HandleSlot* target, HandleSlot* source)
	{
		*(int*)target = *(int*)source;
		*(int*)source = 0;
		return target;
	}

	internal static unsafe NativeHandleValue* GetHandleValue(HandleBox* box)
	{
		return (NativeHandleValue*)*(int*)box;
	}

	internal static unsafe NativeHandleEntry** AsHandleRef(HandleBox* box)
	{
		return (NativeHandleEntry**)box;
	}

	internal static unsafe HandleBox* ClearHandleBox(HandleBox* box)
	{
		*(int*)box = 0;
		return box;
	}

	internal static unsafe ClearableSlot* ClearSlot(ClearableSlot* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal static unsafe sbyte* SkipBytes(sbyte* text, int count)
	{
		return SkipAnsiStrings(text, count);
	}

	internal static unsafe NativeRefTarget* GetRefHandle(RefBox* box)
	{
		return (NativeRefTarget*)*(int*)box;
	}

	internal static unsafe NativeRefEntry** AsRefArray(RefBox* box)
	{
		return (NativeRefEntry**)box;
	}

	internal static unsafe RefBox* ClearRefBox(RefBox* box)
	{
		*(int*)box = 0;
		return box;
	}

	internal static unsafe TokenSlot* ClearTokenSlot(TokenSlot* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal static unsafe void NoOpWrite(uint value, sbyte* text)
	{
	}

	internal static unsafe NodeHandle* GetBufferHandleValue(BufferHandle2* handle)
	{
		return (NodeHandle*)*(int*)handle;
	}

	/// <summary>
	/// Releases heap storage if the buffer owns any, then leaves the buffer in the empty inline
	/// state so it can be reused or released again without a second free.
	/// </summary>
	internal static unsafe void ReleaseStringBuffer(NativeBuffer* buffer)
	{
		if (8U <= (uint)*(int*)((byte*)buffer + 20))
		{
			FreeMemory((void*)*(int*)buffer);
		}
		*(int*)((byte*)buffer + 20) = 7;
		*(int*)((byte*)buffer + 16) = 0;
		*(short*)buffer = 0;
	}

	internal static unsafe SourceSlot2* BindSource(SourceSlot2* slot, NativeCopyMarkerD* source)
	{
		return slot;
	}

	internal static unsafe NativeCopyMarkerD* AsSourceRef(NativeCopyMarkerD* source)
	{
		return source;
	}

	internal static unsafe void ReleaseSource(SourceSlot2* slot)
	{
	}

	/// <summary>
	/// Tells whether pointer lies inside the buffer's current characters. The range is [data, data
	/// + length), so the terminator position does not count. A null pointer yields false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsPointerInString(NativeBuffer* buffer, char* pointer)
	{
		if (pointer != null)
		{
			uint capacity = (uint)*(int*)((byte*)buffer + 20);
			// The same test used everywhere else picks the data address: a capacity of 8 or more
			// reads the heap pointer at offset 0, otherwise the characters start at the buffer
			// itself.
			char* data = 8U <= capacity ? (char*)*(int*)buffer : (char*)buffer;
			if (pointer >= data && data + *(int*)((byte*)buffer + 16) > pointer)
			{
				return true;
			}
		}
		return false;
	}

	internal static unsafe uint GetStringLength(NativeBuffer* buffer)
	{
		return (uint)*(int*)((byte*)buffer + 16);
	}

	/// <summary>
	/// count &lt;&lt; 1 converts UTF-16 characters to bytes; 5 characters become 10 bytes.
	/// </summary>
	internal static unsafe char* ResizeCharBuffer(char* target, char* source, uint count)
	{
		return (char*)MemMove((void*)target, (void*)source, count << 1);
	}

	internal static unsafe char* ReallocChars(char* target, char* source, uint count)
	{
		return (char*)MemMove((void*)target, (void*)source, count << 1);
	}

	internal static unsafe uint MaxCapacity(NativeCopyMarkerD* source)
	{
		return 2147483647U;
	}

	internal static unsafe uint MaxSizeLimit(NativeBuffer* buffer)
	{
		return 2147483646U;
	}

	internal static unsafe char* AllocateChars(NativeCopyMarkerD* source, uint count)
	{
		return AllocateArray(count, (char*)null);
	}

	internal static unsafe void FreeChars(NativeCopyMarkerD* source, char* chars, uint count)
	{
		FreeMemory((void*)chars);
	}

	internal static unsafe void CopyChar(char* target, char* source)
	{
		*(ushort*)target = *(ushort*)source;
	}

	/// <summary>
	/// Stores the new length and writes a NUL at data[length]. The caller keeps length within the
	/// current capacity.
	/// </summary>
	internal static unsafe void SetLength(NativeBuffer* buffer, uint length)
	{
		*(int*)((byte*)buffer + 16) = (int)length;
		char* data;
		if (8U <= (uint)*(int*)((byte*)buffer + 20))
		{
			data = (char*)*(int*)buffer;
		}
		else
		{
			data = (char*)buffer;
		}
		*(short*)(data + length) = 0;
	}

	internal static unsafe uint GetCharLength(char* text)
	{
		char* end = text;
		while (*(short*)end != 0)
		{
			end++;
		}
		return (uint)(end - text);
	}

	/// <summary>
	/// Measures text up to its NUL and hands the text and its length to AssignChars on the existing
	/// buffer.
	/// </summary>
	internal static unsafe NativeBuffer* AppendString(NativeBuffer* buffer, char* text)
	{
		char* end = text;
		while (*(short*)end != 0)
		{
			end++;
		}
		uint length = (uint)(end - text);
		return AssignChars(buffer, text, length);
	}

	/// <summary>
	/// Writes the empty inline header first, so the buffer is treated as freshly constructed before
	/// AssignChars fills it with the NUL-terminated text.
	/// </summary>
	internal static unsafe NativeBuffer* AssignString(NativeBuffer* buffer, char* text)
	{
		*(int*)((byte*)buffer + 20) = 7;
		*(int*)((byte*)buffer + 16) = 0;
		*(short*)buffer = 0;
		char* end = text;
		while (*(short*)end != 0)
		{
			end++;
		}
		uint length = (uint)(end - text);
		AssignChars(buffer, text, length);
		return buffer;
	}

	internal static unsafe char* AsCharPointer(char* text)
	{
		return text;
	}

	/// <summary>
	/// Stores the range at +56 and +60, then clamps the current position at +44 into it. The
	/// minimum is checked first, so if minimum exceeds maximum the position ends at maximum.
	/// </summary>
	internal static unsafe void SetProgressRange(ProgressState* state, int minimum, int maximum)
	{
		*(int*)((byte*)state + 56) = minimum;
		*(int*)((byte*)state + 60) = maximum;
		if (*(int*)((byte*)state + 44) < minimum)
		{
			*(int*)((byte*)state + 44) = minimum;
		}
		if (*(int*)((byte*)state + 44) > maximum)
		{
			*(int*)((byte*)state + 44) = maximum;
		}
	}

	/// <summary>
	/// The int at +40 is a GCHandle whose target becomes the DeviceTask that receives later
	/// progress calls.
	/// </summary>
	internal static unsafe void SetProgressSink(ProgressState* state, DeviceTask task)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)((byte*)state + 40));
		handle.Target = task;
	}

	/// <summary>
	/// Maps step out of total onto the stored range, keeps the latest message, records the status
	/// and forwards all three to the DeviceTask. A status of 9 is reported as finished. The method
	/// always returns 0.
	/// </summary>
	internal static unsafe int ReportProgressMessage(ProgressState* state, uint step, uint total, uint status, char* message)
	{
		// A total of 0 leaves the position unchanged and avoids dividing by zero. With min 10, max
		// 110, step 1 and total 2, the position becomes 100 * 1 / 2 + 10 = 60.
		if (total != 0U)
		{
			uint minimum = (uint)*(int*)((byte*)state + 56);
			*(int*)((byte*)state + 44) = (int)((uint)((*(int*)((byte*)state + 60) - (int)minimum) * (int)step) / total + minimum);
		}
		// A null message keeps the string already held by the handle at +52, so the previous
		// message is reported again.
		if (message != null)
		{
			string text = new string(message);
			GCHandle messageHandle = (GCHandle)new IntPtr(*(int*)((byte*)state + 52));
			messageHandle.Target = text;
		}
		*(int*)((byte*)state + 48) = (int)status;
		bool finished = status == 9U;
		GCHandle currentMessage = (GCHandle)new IntPtr(*(int*)((byte*)state + 52));
		string current = (string)currentMessage.Target;
		GCHandle taskHandle = (GCHandle)new IntPtr(*(int*)((byte*)state + 40));
		((DeviceTask)taskHandle.Target).UpdateProgress(*(int*)((byte*)state + 44), current, finished);
		return 0;
	}

	/// <summary>
	/// Forwards the step and the raw data pointer to the DeviceTask. The size argument is not
	/// passed on.
	/// </summary>
	internal static unsafe int ReportProgressData(ProgressState* state, int step, ProgressData* data, uint size)
	{
		GCHandle taskHandle = (GCHandle)new IntPtr(*(int*)((byte*)state + 40));
		((DeviceTask)taskHandle.Target).ReportData(step, data);
		return 0;
	}

	internal static unsafe int ResetProgressResult(ProgressState* state, uint* result)
	{
		*(int*)result = 0;
		return 0;
	}

	/// <summary>
	/// Runs DestroyBlock, then frees the memory only when bit 0 of flags is set. The same address
	/// is returned in both cases.
	/// </summary>
	internal static unsafe void* FreeBlock(BlockHandle2* block, uint flags)
	{
		DestroyBlock(block);
		if ((flags & 1U) != 0U)
		{
			FreeMemory((void*)block);
		}
		return (void*)block;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe CallbackSlotB* SetCallbackB(CallbackSlotB* slot, DeviceTask.TaskFilterCallback callback)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)slot);
		handle.Target = callback;
		return slot;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe CallbackSlotA* SetCallbackA(CallbackSlotA* slot, DeviceTask.TaskCallback callback)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)slot);
		handle.Target = callback;
		return slot;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe PinnedHandleSlot* SetReceiver(PinnedHandleSlot* slot, LoadDeviceTask receiver)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)slot);
		handle.Target = receiver;
		return slot;
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static unsafe GcHandleSlot* AllocHandle(GcHandleSlot* slot)
	{
		// The handle starts with a null target and is stored as a 32-bit int; the Set* methods
		// later replace its target in place.
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(int*)slot = value.ToInt32();
		return slot;
	}

	/// <summary>
	/// Frees the handle and zeroes the slot, so the slot must not be read through a handle again
	/// until AllocHandle runs.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeHandle(GcHandleSlot* slot)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)slot);
		handle.Free();
		*(int*)slot = 0;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe GcHandleSlot* SetHandleTarget(GcHandleSlot* slot, DeviceTask task)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)slot);
		handle.Target = task;
		return slot;
	}

	internal static unsafe MarkerSlot* ClearMarker(MarkerSlot* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal static unsafe NativeProcedure** AsProcArray(ProcSlot* slot)
	{
		return (NativeProcedure**)slot;
	}

	internal static unsafe ProcSlot* ClearCollection(ProcSlot* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	/// <summary>
	/// Reads the count through ReadCount at offset 8 of the counter.
	/// </summary>
	internal static unsafe uint GetCharCount(CharCounter* counter)
	{
		return (uint)ReadCount((int*)((byte*)counter + 8));
	}

	internal static unsafe void DisposeBufferToken(BufferToken* token)
	{
	}

	internal static unsafe void ResetBufferToken(BufferToken* token)
	{
	}

	internal static unsafe uint GetStringSize(NativeBuffer* buffer)
	{
		return (uint)*(int*)((byte*)buffer + 16);
	}

	internal static unsafe uint GetZeroMask(LogAdapter* adapter)
	{
		return 0U;
	}

	internal static unsafe uint GetZeroCount(LogAdapter* adapter)
	{
		return 0U;
	}

	internal static unsafe NativeFormatOptions* AsNativeRef(NativeFormatOptions* options)
	{
		return options;
	}

	/// <summary>
	/// Converts a NUL-terminated byte string, trims trailing CR and LF, and writes it to the ILog
	/// held at +4 at the matching level. Without a logger the message goes to Trace. Failures while
	/// logging are caught, and only the first one is reported. The method always returns 0.
	/// </summary>
	internal static unsafe int WriteLogMessage(LogAdapter* adapter, LogLevel level, sbyte* text)
	{
		string raw;
		// A null text gives a null string, which returns early with nothing logged.
		if (text == null)
		{
			raw = null;
		}
		else
		{
			sbyte* end = text;
			while (*end != 0)
			{
				end++;
			}
			int length = (int)(end - text);
			raw = BytesToString(text, (uint)length);
		}
		if (raw == null)
		{
			return 0;
		}
		string message = raw.TrimEnd(new char[] { '\r', '\n' });
		GCHandle handle = (GCHandle)new IntPtr(*(int*)((byte*)adapter + 4));
		ILog logger = (ILog)handle.Target;
		// A slot whose handle target is null falls back to Trace, so messages are not lost before
		// SetLogger runs.
		if (logger == null)
		{
			Trace.WriteLine(message);
			return 0;
		}
		try
		{
			// Debug and Verbose both go to Debug. Any level not listed, including error levels,
			// goes to Error.
			switch (level)
			{
			case LogLevel.Fatal:
				logger.Fatal(message);
				break;
			case LogLevel.Warning:
				logger.Warn(message);
				break;
			case LogLevel.Info:
				logger.Info(message);
				break;
			case LogLevel.Debug:
			case LogLevel.Verbose:
				logger.Debug(message);
				break;
			default:
				logger.Error(message);
				break;
			}
		}
		catch (EntryPointNotFoundException ex)
		{
			Trace.WriteLine(message);
			// The byte at +8 is a one-shot flag shared with GetLevelEnabledFlag. Only the first
			// failure is described, so repeated errors don't flood the output.
			if (*((byte*)adapter + 8) == 0)
			{
				*((byte*)adapter + 8) = 1;
				Trace.WriteLine(ex.Message);
				Trace.WriteLine(ex.TypeName);
			}
		}
		catch (Exception ex2)
		{
			Trace.WriteLine(message);
			// The exception text is sent to the same logger inside its own try, and a second
			// failure there goes to Trace instead of escaping into native code.
			if (*((byte*)adapter + 8) == 0)
			{
				*((byte*)adapter + 8) = 1;
				try
				{
					logger.Error(ex2.Message);
				}
				catch (Exception ex3)
				{
					Trace.WriteLine(ex3.Message);
				}
			}
		}
		return 0;
	}

	/// <summary>
	/// Writes -1 when the logger has the level enabled and 0 otherwise. Levels map the same way as
	/// in WriteLogMessage. A missing logger or any exception writes 0, and the method always
	/// returns 0.
	/// </summary>
	internal static unsafe int GetLevelEnabledFlag(LogAdapter* adapter, LogLevel level, short* enabled)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)((byte*)adapter + 4));
		ILog logger = (ILog)handle.Target;
		if (logger == null)
		{
			*enabled = 0;
			return 0;
		}
		try
		{
			switch (level)
			{
			case LogLevel.Fatal:
				*enabled = (short)(logger.IsFatalEnabled ? -1 : 0);
				break;
			case LogLevel.Warning:
				*enabled = (short)(logger.IsWarnEnabled ? -1 : 0);
				break;
			case LogLevel.Info:
				*enabled = (short)(logger.IsInfoEnabled ? -1 : 0);
				break;
			case LogLevel.Debug:
			case LogLevel.Verbose:
				*enabled = (short)(logger.IsDebugEnabled ? -1 : 0);
				break;
			default:
				*enabled = (short)(logger.IsErrorEnabled ? -1 : 0);
				break;
			}
		}
		catch (Exception ex)
		{
			if (*((byte*)adapter + 8) == 0)
			{
				*((byte*)adapter + 8) = 1;
				try
				{
					logger.Error(ex.Message);
				}
				catch (Exception ex2)
				{
					Trace.WriteLine(ex2.Message);
				}
			}
			*enabled = 0;
		}
		return 0;
	}

	/// <summary>
	/// Same allocate, set target and free order as AllocHandle, used for the logger slot that
	/// WriteLogMessage reads at +4.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe LoggerSlot* AllocLoggerHandle(LoggerSlot* slot)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(int*)slot = value.ToInt32();
		return slot;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeLoggerHandle(LoggerSlot* slot)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)slot);
		handle.Free();
		*(int*)slot = 0;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe LoggerSlot* SetLogger(LoggerSlot* slot, ILog logger)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)slot);
		handle.Target = logger;
		return slot;
	}

	[SecuritySafeCritical]
	internal static unsafe ILog GetLogger2(LoggerSlot* slot)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)slot);
		return (ILog)handle.Target;
	}

	/// <summary>
	/// Returns null for a null pointer; otherwise the new string reads up to the first NUL.
	/// </summary>
	internal static unsafe string ToManagedString(char* text)
	{
		string result;
		if (text == null)
		{
			result = null;
		}
		else
		{
			result = new string(text);
		}
		return result;
	}

	/// <summary>
	/// Ignores every argument, leaves *result unwritten and returns a fixed negative constant.
	/// </summary>
	internal static unsafe int NotImplementedResult(NodeMemory* memory, char* first, char* second, int* result)
	{
		return -2147467263;
	}

	/// <summary>
	/// Walks a block of NUL-terminated entries that ends with an empty entry. An entry with a
	/// separator whose key equals name yields the integer parsed after '='. An entry without a
	/// separator that equals name exactly yields its index. An empty block, or no match, yields 0.
	/// </summary>
	internal static unsafe int FindEnvironmentVariable(char* block, char* name)
	{
		int index = 0;
		if (*(ushort*)block == 0)
		{
			return 0;
		}
		while (true)
		{
			// FindChar's result is taken as the separator of the current entry, and the key length
			// is measured from the entry start to it.
			char* separator = FindChar(block, '=');
			if (separator != null)
			{
				char* nameEnd = name;
				while (*(short*)nameEnd != 0)
				{
					nameEnd++;
				}
				int keyLength = (int)(separator - block);
				if (nameEnd - name == keyLength)
				{
					// Keys are compared byte by byte over keyLength * 2 bytes, so the match is
					// exact and case-sensitive. For the block "A=5", "B", name "A" parses 5, while
					// name "B" returns index 1.
					uint byteCount = (uint)(keyLength << 1);
					byte* left = (byte*)name;
					byte* right = (byte*)block;
					bool equal = true;
					for (uint i = 0U; i < byteCount; i++)
					{
						if (left[i] != right[i])
						{
							equal = false;
							break;
						}
					}
					if (equal)
					{
						return ParseInteger(separator + 1, null, 0);
					}
				}
			}
			else
			{
				char* left = name;
				char* right = block;
				while (*(short*)left == *(short*)right)
				{
					if (*(short*)left == 0)
					{
						return index;
					}
					left++;
					right++;
				}
			}
			// index counts entries, whether or not they have a separator, so the returned index is
			// the entry's position in the block.
			index++;
			char* end = block;
			while (*(short*)end != 0)
			{
				end++;
			}
			block = end + 1;
			// A NUL right after an entry's terminator marks the end of the block.
			if (*(ushort*)block == 0)
			{
				return 0;
			}
		}
	}

	/// <summary>
	/// Advances past up to count NUL-terminated strings but stops at an empty string, the
	/// end-of-list marker. For "ab", "c", "" and count 5, it returns a pointer to the empty string
	/// after two steps. A count of 0 or less returns text unchanged.
	/// </summary>
	internal static unsafe char* SkipStrings(char* text, int count)
	{
		while (count > 0)
		{
			count--;
			if (*(ushort*)text == 0)
			{
				break;
			}
			char* end = text;
			do
			{
				end++;
			}
			while (*(short*)end != 0);
			text = end + 1;
		}
		return text;
	}
}
