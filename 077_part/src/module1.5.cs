/*
 * Translates native configuration and status codes into object-model enum values, address text and
 * filter labels, and reads or writes raw native records at fixed byte offsets. Pointers are stored
 * and read as 32-bit ints throughout, so field offsets step by 4 bytes. Many records share a
 * three-int layout whose first word is a base pointer. The init methods zero those words, and the
 * release methods tear a record down by calling DestroyRange, in some cases NodeMapMoveRange, then
 * FreeMemory on the base, before zeroing all three words. GCHandle slots work in pairs: an
 * allocate method stores a handle value in the slot and the matching free method releases it and
 * zeroes the slot.
 */
using System;
using System.Runtime.InteropServices;
using Cyteza.Ets.Xml.ObjectModel;

internal partial class Module1
{

	/// <summary>
	/// Chooses a flavour from the resource kind and the index stored in the config block. It
	/// returns null when the index is zero or when no case matches. A first config int of 10 is
	/// checked before the kind, and it takes precedence: with that header, index 1 gives 3 whatever
	/// the kind, so kind 4 with index 1 yields 3, not 27.
	/// </summary>
	internal static unsafe HawkConfigurationDataResourceResourceTypeFlavour?
		 GetResourceTypeFlavour(NativeResourceKind kind, ConfigBlock* config)
	{
		// The index is the fifth int of the block (byte offset 16), read as unsigned, so a
		// negative stored value becomes a large index that matches no case and leads to null.
		var flavourIndex = (uint)*((int*)config + 4);

		if (flavourIndex == 0)
		{
			return null;
		}

		// Only indexes 1 and 2 return here. Any other index falls through to the kind switch, so
		// with header 10, kind 12 and index 3 still give 10.
		if (*(int*)config == 10)
		{
			switch (flavourIndex)
			{
				case 1:
					{
						return (HawkConfigurationDataResourceResourceTypeFlavour)3;
					}
				case 2:
					{
						return (HawkConfigurationDataResourceResourceTypeFlavour)4;
					}
			}
		}

		// Each kind maps its indexes to a run of consecutive values. For kind 12, index n gives
		// 7+n, so index 3 gives 10. For kind 14, index n gives 13+n, so index 7 gives 20. An index
		// beyond a kind's run breaks out of the switch and returns null.
		switch ((int)kind)
		{
			case 1:
				{
					if (flavourIndex == 1)
					{
						return (HawkConfigurationDataResourceResourceTypeFlavour)2;
					}

					break;
				}
			case 3:
				{
					if (flavourIndex == 1)
					{
						return (HawkConfigurationDataResourceResourceTypeFlavour)26;
					}

					break;
				}
			case 4:
				{
					switch (flavourIndex)
					{
						case 1:
							{
								return (HawkConfigurationDataResourceResourceTypeFlavour)27;
							}
						case 2:
							{
								return (HawkConfigurationDataResourceResourceTypeFlavour)28;
							}
					}

					break;
				}
			// These ten kinds share one mapping: index 1 gives 21 and index 2 gives 22.
			case 5:
			case 6:
			case 9:
			case 10:
			case 18:
			case 19:
			case 23:
			case 24:
			case 47:
			case 48:
				{
					switch (flavourIndex)
					{
						case 1:
							{
								return (HawkConfigurationDataResourceResourceTypeFlavour)21;
							}
						case 2:
							{
								return (HawkConfigurationDataResourceResourceTypeFlavour)22;
							}
					}

					break;
				}
			case 8:
				{
					switch (flavourIndex)
					{
						case 1:
							{
								return (HawkConfigurationDataResourceResourceTypeFlavour)5;
							}

						case 2:
							{
								return (HawkConfigurationDataResourceResourceTypeFlavour)6;
							}

						case 3:
							{
								return (HawkConfigurationDataResourceResourceTypeFlavour)7;
							}
					}

					break;
				}
			case 12:
				{
					switch (flavourIndex)
					{
						case 1:
							{
								return (HawkConfigurationDataResourceResourceTypeFlavour)8;
							}
						case 2:
							{
								return (HawkConfigurationDataResourceResourceTypeFlavour)9;
							}
						case 3:
							{
								return (HawkConfigurationDataResourceResourceTypeFlavour)10;
							}
						case 4:
							{
								return (HawkConfigurationDataResourceResourceTypeFlavour)11;
							}
						case 5:
							{
								return (HawkConfigurationDataResourceResourceTypeFlavour)12;
							}
						case 6:
							{
								return (HawkConfigurationDataResourceResourceTypeFlavour)13;
							}
					}

					break;
				}
			case 14:
				{
					switch (flavourIndex)
					{
						case 1:
							{
								return (HawkConfigurationDataResourceResourceTypeFlavour)14;
							}
						case 2:
							{
								return (HawkConfigurationDataResourceResourceTypeFlavour)15;
							}
						case 3:
							{
								return (HawkConfigurationDataResourceResourceTypeFlavour)16;
							}
						case 4:
							{
								return (HawkConfigurationDataResourceResourceTypeFlavour)17;
							}
						case 5:
							{
								return (HawkConfigurationDataResourceResourceTypeFlavour)18;
							}
						case 6:
							{
								return (HawkConfigurationDataResourceResourceTypeFlavour)19;
							}
						case 7:
							{
								return (HawkConfigurationDataResourceResourceTypeFlavour)20;
							}
					}

					break;
				}
			// These four kinds share one mapping: indexes 1 to 3 give 23 to 25.
			case 20:
			case 21:
			case 25:
			case 26:
				{
					switch (flavourIndex)
					{
						case 1:
							{
								return (HawkConfigurationDataResourceResourceTypeFlavour)23;
							}
						case 2:
							{
								return (HawkConfigurationDataResourceResourceTypeFlavour)24;
							}
						case 3:
							{
								return (HawkConfigurationDataResourceResourceTypeFlavour)25;
							}
					}

					break;
				}
			case 28:
				{
					if (flavourIndex == 1)
					{
						return (HawkConfigurationDataResourceResourceTypeFlavour)29;
					}

					break;
				}
			case 31:
				{
					if (flavourIndex == 1)
					{
						return (HawkConfigurationDataResourceResourceTypeFlavour)30;
					}

					break;
				}
			case 32:
				{
					if (flavourIndex == 1)
					{
						return (HawkConfigurationDataResourceResourceTypeFlavour)31;
					}

					break;
				}
			// These four kinds share one mapping: index 1 gives 37 and index 2 gives 38.
			case 33:
			case 34:
			case 35:
			case 36:
				{
					switch (flavourIndex)
					{
						case 1:
							{
								return (HawkConfigurationDataResourceResourceTypeFlavour)37;
							}
						case 2:
							{
								return (HawkConfigurationDataResourceResourceTypeFlavour)38;
							}
					}

					break;
				}
			case 39:
				{
					switch (flavourIndex)
					{
						case 1:
							{
								return (HawkConfigurationDataResourceResourceTypeFlavour)33;
							}
						case 2:
							{
								return (HawkConfigurationDataResourceResourceTypeFlavour)34;
							}
					}

					break;
				}
			case 42:
				{
					if (flavourIndex == 1)
					{
						return (HawkConfigurationDataResourceResourceTypeFlavour)32;
					}

					break;
				}
			case 43:
				{
					switch (flavourIndex)
					{
						case 1:
							{
								return (HawkConfigurationDataResourceResourceTypeFlavour)35;
							}
						case 2:
							{
								return (HawkConfigurationDataResourceResourceTypeFlavour)36;
							}
					}

					break;
				}
			// Both kinds accept only index 1, which gives 39.
			case 59:
			case 60:
				{
					if (flavourIndex == 1)
					{
						return (HawkConfigurationDataResourceResourceTypeFlavour)39;
					}

					break;
				}
		}

		return null;
	}

	/// <summary>
	/// Converts by numeric value alone, so both enums must keep the same underlying numbers.
	/// </summary>
	internal static ResourceAccessRights ToAccessRights(AccessRights rights)
	{
		return (ResourceAccessRights)rights;
	}

	/// <summary>
	/// Shifts the value up by one, so name 0 becomes index 1. No name maps to feature index 0.
	/// </summary>
	internal static FeatureIndex ToFeatureIndex(HawkConfigurationDataFeatureName name)
	{
		return (FeatureIndex)((int)name + 1);
	}

	/// <summary>
	/// Hands over ownership of the stored pointer. The slot is zeroed after the read, so a second
	/// call returns a null pointer instead of the same span twice.
	/// </summary>
	internal static unsafe NativeSpan2* TakePointer(SourceSlot* slot)
	{
		var value = *(int*)slot;
		*(int*)slot = 0;
		return (NativeSpan2*)value;
	}

	/// <summary>
	/// The pair is read as int slots, and the first buffer uses slots 0 and 1. The value in slot 1
	/// is passed to CountSetBits and cleared only when it is non-zero. Slot 0 is zeroed in every
	/// case.
	/// </summary>
	internal static unsafe void ReleaseFirstBuffer(BufferPair* pair)
	{
		var buffer = (uint)*((int*)pair + 1);

		if (buffer != 0)
		{
			CountSetBits(buffer);
			*((int*)pair + 1) = 0;
		}

		*(int*)pair = 0;
	}

	/// <summary>
	/// Same steps as the first-buffer variant, applied to slots 2 and 3 (byte offsets 8 and 12).
	/// </summary>
	internal static unsafe void ReleaseSecondBuffer(BufferPair* pair)
	{
		var buffer = (uint)*((int*)pair + 3);

		if (buffer != 0)
		{
			CountSetBits(buffer);
			*((int*)pair + 3) = 0;
		}

		*((int*)pair + 2) = 0;
	}

	/// <summary>
	/// Same steps again, applied to slots 4 and 5 (byte offsets 16 and 20).
	/// </summary>
	internal static unsafe void ReleaseThirdBuffer(BufferPair* pair)
	{
		var buffer = (uint)*((int*)pair + 5);

		if (buffer != 0)
		{
			CountSetBits(buffer);
			*((int*)pair + 5) = 0;
		}

		*((int*)pair + 4) = 0;
	}

	/// <summary>
	/// Passes the address of the int at byte offset 16 of the storage block to the counter helper.
	/// </summary>
	internal static unsafe void ResetStorage(StorageBlock* storage)
	{
		ReleaseStorageCounter((int*)storage + 4);
	}

	/// <summary>
	/// Works on the same offset-16 counter as ResetStorage, but through the clear helper instead of
	/// the release helper.
	/// </summary>
	internal static unsafe void ClearStorage(StorageBlock* storage)
	{
		ClearStorageCounter((int*)storage + 4);
	}

	/// <summary>
	/// Returns 1 for any storage block and never reads it.
	/// </summary>
	internal static unsafe int GetStorageVersion(StorageBlock* storage)
	{
		return 1;
	}

	/// <summary>
	/// Returns its argument unchanged. The other Identity methods below do the same.
	/// </summary>
	internal static unsafe DataPointer* IdentityDataPointer(DataPointer* pointer)
	{
		return pointer;
	}

	internal static unsafe BlockHandle* IdentityResourcePointer(BlockHandle* pointer)
	{
		return pointer;
	}

	internal static unsafe NodeHandle* IdentityValuePointer(NodeHandle* pointer)
	{
		return pointer;
	}

	internal static unsafe SlotPointer* IdentitySlotPointer(SlotPointer* pointer)
	{
		return pointer;
	}

	/// <summary>
	/// Values 1 to 3 keep their number, and every other status, including 0, becomes 0.
	/// </summary>
	internal static ComHandle MapModeToResult(ComStatus status)
	{
		switch (status)
		{
			case (ComStatus)1:
				{
					return (ComHandle)1;
				}
			case (ComStatus)2:
				{
					return (ComHandle)2;
				}
			case (ComStatus)3:
				{
					return (ComHandle)3;
				}
		}

		return (ComHandle)0;
	}

	/// <summary>
	/// MarshalAs U1 makes the bool cross to native code as a single byte. The test reads only the
	/// byte at offset 5 of the record.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool HasFlagAtOffset5(FlagRecord* record)
	{
		return *((byte*)record + 5) != 0;
	}

	/// <summary>
	/// Reads the int at byte offset 16 as unsigned, so a stored -1 comes back as 4294967295.
	/// </summary>
	internal static unsafe uint GetFirstCount(CountRecord* record)
	{
		return (uint)*((int*)record + 4);
	}

	/// <summary>
	/// Reads the int at byte offset 20, the word just after the one GetFirstCount reads.
	/// </summary>
	internal static unsafe uint GetSecondCount(CountRecord* record)
	{
		return (uint)*((int*)record + 5);
	}

	/// <summary>
	/// Zeroes the first int, then the three-int inserter that starts at byte 4, so bytes 0 to 15
	/// end up zero. It returns the same pointer, so the call can be chained.
	/// </summary>
	internal static unsafe BlockRecord* InitializeEmptyBlock(BlockRecord* block)
	{
		*(int*)block = 0;

		var inserter = (NodeInserter*)((byte*)block + 4);
		*(int*)inserter = 0;
		*((int*)inserter + 1) = 0;
		*((int*)inserter + 2) = 0;

		return block;
	}

	/// <summary>
	/// Despite its name, this method releases the three-int record at byte 4 of the entry. It
	/// destroys and frees the memory only when the base word is non-zero, and then zeroes all three
	/// words.
	/// </summary>
	internal static unsafe void GetDataAddress(BlockRecord.BlockEntry* entry)
	{
		var context = (CallContext*)((byte*)entry + 4);

		if (*(int*)context != 0)
		{
			DestroyRange((NativeLock*)context);

			// The free has to come after DestroyRange, because DestroyRange is handed the record
			// that still holds the base address.
			FreeMemory((void*)*(int*)context);
		}

		*(int*)context = 0;
		*((int*)context + 1) = 0;
		*((int*)context + 2) = 0;
	}

	/// <summary>
	/// Tears down the inserter at byte 4 of the block. The marker at byte 12 of the inserter (block
	/// byte 16) sits just past its three words.
	/// </summary>
	internal static unsafe void ReleaseOwnedBuffer(BlockRecord* block)
	{
		var inserter = (NodeInserter*)((byte*)block + 4);

		if (*(int*)inserter != 0)
		{
			DestroyRange((NativeLock*)inserter);

			var tag = default(CopyTag);

			// Moves the range between the begin word and the end word through the marker while the
			// memory is still allocated. It then frees the begin address.
			NodeMapMoveRange((BlockRecord.BlockEntry*)*(int*)inserter, (BlockRecord.BlockEntry*)*((int*)inserter + 1), (NativeCopyMarkerB*)((byte*)inserter + 12), tag);

			FreeMemory((void*)*(int*)inserter);
		}

		*(int*)inserter = 0;
		*((int*)inserter + 1) = 0;
		*((int*)inserter + 2) = 0;
	}

	/// <summary>
	/// Only 255, 1, 2, 3 and 191 have labels. Any other filter, including 0, returns an empty
	/// string.
	/// </summary>
	internal static string GetFilterLabel(ushort filter)
	{
		switch (filter)
		{
			case 255:
				{
					return "all";
				}
			case 1:
				{
					return "par";
				}
			case 2:
				{
					return "grp";
				}
			case 3:
				{
					return "par,grp";
				}
			case 191:
				{
					return "ap1";
				}
		}

		return "";
	}

	/// <summary>
	/// Codes 0 to 7 map to fixed kinds, for example 6 to 11 and 7 to 12. Any larger code falls back
	/// to 1.
	/// </summary>
	internal static ErrorKind MapCodeToKind(uint code)
	{
		switch (code)
		{
			case 0:
				{
					return (ErrorKind)2;
				}
			case 1:
				{
					return (ErrorKind)6;
				}
			case 2:
				{
					return (ErrorKind)7;
				}
			case 3:
				{
					return (ErrorKind)3;
				}
			case 4:
				{
					return (ErrorKind)4;
				}
			case 5:
				{
					return (ErrorKind)5;
				}
			case 6:
				{
					return (ErrorKind)11;
				}
			case 7:
				{
					return (ErrorKind)12;
				}
		}

		return (ErrorKind)1;
	}

	/// <summary>
	/// Places high in bits 8 to 15 and low in bits 0 to 7. The extension byte is added at bits 16
	/// to 23 only for types 3 and 7. For example, type 3 with high 0x12, low 0x34 and extension 5
	/// gives 0x051234, while type 1 with the same bytes gives 0x1234.
	/// </summary>
	internal static uint PackAddress(uint type, byte high, byte low, byte extension)
	{
		var address = (uint)(ushort)(high << 8) | low;

		if (type == 3 || type == 7)
		{
			address = address | ((uint)extension << 16);
		}

		return address;
	}

	/// <summary>
	/// The resolver is optional. When it is absent or returns null, the 16 bits are split as 5/3/8.
	/// For example, 0x1203 gives 2 for the top five bits, 2 for bits 8 to 10 and 3 for the low
	/// byte, so the text is 2/2/3.
	/// </summary>
	internal static string FormatAddress(ushort address, AddressNameResolver resolver)
	{
		string name = null;

		if (resolver != null)
		{
			name = resolver(address);
		}

		if (name == null)
		{
			name = ((uint)address >> 11).ToString() + "/" + (((uint)address >> 8) & 7).ToString() + "/" + (address & 255).ToString();
		}

		return name;
	}

	/// <summary>
	/// Zeroes the three words and returns the same pointer, which leaves the inserter in the empty
	/// state that ReleaseBlock treats as nothing to free.
	/// </summary>
	internal static unsafe NodeInserter* InitializeBlock(NodeInserter* inserter)
	{
		*(int*)inserter = 0;
		*((int*)inserter + 1) = 0;
		*((int*)inserter + 2) = 0;

		return inserter;
	}

	/// <summary>
	/// Uses the same teardown as ReleaseOwnedBuffer, applied directly to an inserter. Because the
	/// words are zeroed afterwards, a second call skips the free and only writes zeros again.
	/// </summary>
	internal static unsafe void ReleaseBlock(NodeInserter* inserter)
	{
		if (*(int*)inserter != 0)
		{
			DestroyRange((NativeLock*)inserter);

			var tag = default(CopyTag);

			NodeMapMoveRange((BlockRecord.BlockEntry*)*(int*)inserter, (BlockRecord.BlockEntry*)*((int*)inserter + 1), (NativeCopyMarkerB*)((byte*)inserter + 12), tag);

			FreeMemory((void*)*(int*)inserter);
		}

		*(int*)inserter = 0;
		*((int*)inserter + 1) = 0;
		*((int*)inserter + 2) = 0;
	}

	/// <summary>
	/// Returns the pointer stored in the wrapper, while GetPointerSlot below returns the address of
	/// that storage so the caller can overwrite it.
	/// </summary>
	internal static unsafe DataPointer* ReadPointer(PointerWrapper* wrapper)
	{
		return (DataPointer*)*(int*)wrapper;
	}

	internal static unsafe DataPointer** GetPointerSlot(PointerWrapper* wrapper)
	{
		return (DataPointer**)wrapper;
	}

	/// <summary>
	/// Allocates a GCHandle with a null target and stores its IntPtr value as an int in the slot.
	/// The slot has to be passed later to FreeGcHandle, or the handle stays allocated.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecuritySafeCritical]
	internal static unsafe CallbackSlotB* AllocateGcHandle(CallbackSlotB* slot)
	{
		var handle = System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc(null));

		*(int*)slot = (int)handle.ToPointer();

		return slot;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static unsafe void FreeGcHandle(CallbackSlotB* slot)
	{
		// Rebuilds the handle from the stored int. The slot must still hold the value written by
		// the matching allocate call, so freeing the same slot twice would hand a zero value to
		// FromIntPtr.
		var handle = new System.IntPtr(*(int*)slot);

		var target = System.Runtime.InteropServices.GCHandle.FromIntPtr(handle);
		target.Free();

		*(int*)slot = 0;
	}

	/// <summary>
	/// Follows the same allocate steps as AllocateGcHandle, for a different slot type.
	/// FreeTrackedHandle is its matching free.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe CallbackSlotA* AllocateTrackedHandle(CallbackSlotA* slot)
	{
		var handle = System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc(null));

		*(int*)slot = (int)handle.ToPointer();

		return slot;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static unsafe void FreeTrackedHandle(CallbackSlotA* slot)
	{
		var handle = new System.IntPtr(*(int*)slot);

		var target = System.Runtime.InteropServices.GCHandle.FromIntPtr(handle);
		target.Free();

		*(int*)slot = 0;
	}

	/// <summary>
	/// Follows the same allocate steps again, and it too uses GCHandle.Alloc with a null target.
	/// FreePinnedHandle is its matching free.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecuritySafeCritical]
	internal static unsafe PinnedHandleSlot* AllocatePinnedHandle(PinnedHandleSlot* slot)
	{
		var handle = System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc(null));

		*(int*)slot = (int)handle.ToPointer();

		return slot;
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe void FreePinnedHandle(PinnedHandleSlot* slot)
	{
		var handle = new System.IntPtr(*(int*)slot);

		var target = System.Runtime.InteropServices.GCHandle.FromIntPtr(handle);
		target.Free();

		*(int*)slot = 0;
	}

	internal static unsafe Ba7Record* ReadBa7Pointer(Ba7Holder* holder)
	{
		return (Ba7Record*)*(int*)holder;
	}

	/// <summary>
	/// Zeroes the three words of the buffer record, giving the empty state that ReleaseBuffer
	/// skips.
	/// </summary>
	internal static unsafe BufferRecord* InitializeBuffer(BufferRecord* buffer)
	{
		*(int*)buffer = 0;
		*((int*)buffer + 1) = 0;
		*((int*)buffer + 2) = 0;

		return buffer;
	}

	/// <summary>
	/// Unlike the inserter teardown, this one frees the base after DestroyRange without moving any
	/// range, and then zeroes all three words.
	/// </summary>
	internal static unsafe void ReleaseBuffer(BufferRecord* buffer)
	{
		if (*(int*)buffer != 0)
		{
			DestroyRange((NativeLock*)buffer);

			FreeMemory((void*)*(int*)buffer);
		}

		*(int*)buffer = 0;
		*((int*)buffer + 1) = 0;
		*((int*)buffer + 2) = 0;
	}

	/// <summary>
	/// Adds a byte offset to the stored base address. For example, base 0x1000 with offset 16 gives
	/// 0x1010. The caller keeps the offset within the buffer.
	/// </summary>
	internal static unsafe byte* GetBufferOffset(BufferRecord* buffer, uint offset)
	{
		return (byte*)(*(int*)buffer + (int)offset);
	}

	internal static unsafe CqhRecord* ReadCqhPointer(AfjRecord* record)
	{
		return (CqhRecord*)*(int*)record;
	}

	/// <summary>
	/// Copies only the first int of the source into the target and returns the target.
	/// </summary>
	internal static unsafe TargetRecord* CopyIntoTarget(CopySource* source, TargetRecord* target)
	{
		*(int*)target = *(int*)source;

		return target;
	}

	internal static unsafe ComparableValue2* CopyIntoComparable(CopySource* source, ComparableValue2* target)
	{
		*(int*)target = *(int*)source;

		return target;
	}

	/// <summary>
	/// Tests the second int of the source (byte offset 4), not the first.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool IsEmptyAt4(CopySource* source)
	{
		return *((int*)source + 1) == 0;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool IsNotEqualComparable(ComparableValue2* left, ComparableValue2* right)
	{
		return *(int*)left != *(int*)right;
	}

	/// <summary>
	/// Follows the stored pointer and returns the address 8 bytes into the memory it points at, not
	/// 8 bytes into the cell itself.
	/// </summary>
	internal static unsafe NativeSpan* GetPayloadAt8(NativeCell* cell)
	{
		return (NativeSpan*)(*(int*)cell + 8);
	}

	/// <summary>
	/// Copies the record's second int into the stream's first word.
	/// </summary>
	internal static unsafe NativeStream* CopyFieldAt4(IndexedRecord* record, NativeStream* stream)
	{
		*(int*)stream = *((int*)record + 1);

		return stream;
	}

	/// <summary>
	/// Tests the third int of the record (byte offset 8), which GetCountAt8 reads as a count.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool IsEmptyAt8(IndexedRecord* record)
	{
		return *((int*)record + 2) == 0;
	}

	/// <summary>
	/// Returns the address 12 bytes into the memory that the stream's first word points at.
	/// </summary>
	internal static unsafe uint* GetCounterPointer(NativeStream* stream)
	{
		return (uint*)(*(int*)stream + 12);
	}

	/// <summary>
	/// Delegates to ClearHandleWrapper, treating the stream as a handle wrapper, and returns the
	/// same pointer.
	/// </summary>
	internal static unsafe NativeStream* ClearReference(NativeStream* stream)
	{
		ClearHandleWrapper((HandleWrapper*)stream);

		return stream;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool IsEqualReference(NativeStream* left, NativeStream* right)
	{
		return *(int*)left == *(int*)right;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool IsNotEqualReference(NativeStream* left, NativeStream* right)
	{
		return *(int*)left != *(int*)right;
	}

	internal static unsafe TargetHolder* CopyIntoTargetHolder(CountHolder* source, TargetHolder* target)
	{
		*(int*)target = *(int*)source;

		return target;
	}

	internal static unsafe uint GetCountAt4(CountHolder* holder)
	{
		return (uint)*((int*)holder + 1);
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool IsNotEqualValue(NativeHandleRef* left, NativeHandleRef* right)
	{
		return *(int*)left != *(int*)right;
	}

	/// <summary>
	/// Like GetPayloadAt8, this skips 8 bytes into the memory the holder points at.
	/// </summary>
	internal static unsafe EntryBody* GetEntryPointer(EntryHolder* holder)
	{
		return (EntryBody*)(*(int*)holder + 8);
	}

	/// <summary>
	/// Performs the same teardown as ReleaseBlock.
	/// </summary>
	internal static unsafe void DisposeBlock(NodeInserter* inserter)
	{
		if (*(int*)inserter != 0)
		{
			DestroyRange((NativeLock*)inserter);

			var tag = default(CopyTag);

			NodeMapMoveRange((BlockRecord.BlockEntry*)*(int*)inserter, (BlockRecord.BlockEntry*)*((int*)inserter + 1), (NativeCopyMarkerB*)((byte*)inserter + 12), tag);

			FreeMemory((void*)*(int*)inserter);
		}

		*(int*)inserter = 0;
		*((int*)inserter + 1) = 0;
		*((int*)inserter + 2) = 0;
	}

	/// <summary>
	/// The marker is not used. Only the three words of the buffer are zeroed.
	/// </summary>
	internal static unsafe SourceBuffer* InitializeSourceBuffer(SourceBuffer* buffer, NativeCopyMarkerB* marker)
	{
		*(int*)buffer = 0;
		*((int*)buffer + 1) = 0;
		*((int*)buffer + 2) = 0;

		return buffer;
	}

	internal static unsafe void DoNothingSourceBuffer(SourceBuffer* buffer)
	{
	}

	internal static unsafe NativeCopyMarkerB* IdentityEntryHandle(NativeCopyMarkerB* marker)
	{
		return marker;
	}

	internal static unsafe void ReleaseCachedBuffer(BufferRecord* buffer)
	{
		if (*(int*)buffer != 0)
		{
			DestroyRange((NativeLock*)buffer);

			FreeMemory((void*)*(int*)buffer);
		}

		*(int*)buffer = 0;
		*((int*)buffer + 1) = 0;
		*((int*)buffer + 2) = 0;
	}

	internal static unsafe SourceHolder* InitializeSourceHolder(SourceHolder* holder, ByteTag2* tag)
	{
		*(int*)holder = 0;
		*((int*)holder + 1) = 0;
		*((int*)holder + 2) = 0;

		return holder;
	}

	internal static unsafe void DoNothingSourceHolder(SourceHolder* holder)
	{
	}

	internal static unsafe ByteTag2* IdentityHandleRecord(ByteTag2* tag)
	{
		return tag;
	}

	/// <summary>
	/// Returns the target and ignores the source. The other Combine methods below behave the same
	/// way.
	/// </summary>
	internal static unsafe ByteTag2* CombineHandleRecord(ByteTag2* target, ByteTag2* source)
	{
		return target;
	}

	internal static unsafe PlainRecord* ResetPlainRecord(PlainRecord* record)
	{
		*(int*)record = 0;

		return record;
	}

	/// <summary>
	/// Frees the pointer held in the first word but does not zero it, so the caller must not free
	/// it again.
	/// </summary>
	internal static unsafe void ReleaseTargetResource(NativeContext* context)
	{
		FreeMemory((void*)*(int*)context);
	}

	/// <summary>
	/// Returns the entry's own address retyped as a pointer to its first field, which holds a
	/// pointer.
	/// </summary>
	internal static unsafe EntryCollection.ClbHandle** GetValueAddress(EntryCollection.ClbHandle* entry)
	{
		return (EntryCollection.ClbHandle**)entry;
	}

	internal static unsafe NativeCopyMarkerK* IdentityParentRecord(NativeCopyMarkerK* marker)
	{
		return marker;
	}

	internal static unsafe NativeCopyMarkerK* CombineParentRecord(NativeCopyMarkerK* target, NativeCopyMarkerK* source)
	{
		return target;
	}

	/// <summary>
	/// Stores the entry's address as the comparable's value. The context is not used.
	/// </summary>
	internal static unsafe ComparableValue2* SetComparableValue(ComparableValue2* value, EntryCollection.ClbHandle* entry, NativeContext* context)
	{
		*(int*)value = (int)entry;

		return value;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool IsEqualComparable(ComparableValue2* left, ComparableValue2* right)
	{
		return *(int*)left == *(int*)right;
	}

	internal static unsafe NativeSpan* GetCellPayload(NativeCell* cell)
	{
		return (NativeSpan*)(*(int*)cell + 8);
	}

	internal static unsafe uint GetCountAt8(IndexedRecord* record)
	{
		return (uint)*((int*)record + 2);
	}

	/// <summary>
	/// Writes the pointer returned by FindIndexedEntry into the stream's first word.
	/// </summary>
	internal static unsafe NativeStream* ComputeIndexedPointer(IndexedRecord* record, NativeStream* stream, uint* key)
	{
		*(void**)stream = FindIndexedEntry(record, key);

		return stream;
	}

	/// <summary>
	/// FillIndexedResult writes straight into the caller's result, which is returned so the call
	/// can be chained.
	/// </summary>
	internal static unsafe IndexedResult* ComputeIndexedResult(IndexedRecord* record, IndexedResult* result, uint* key)
	{
		FillIndexedResult(record, result, key);

		return result;
	}

	/// <summary>
	/// Reads the record's second int as a pointer to a table entry pointer.
	/// </summary>
	internal static unsafe NativeTree.HandleTableEntry** GetSecondPointer(IndexedRecord* record)
	{
		return (NativeTree.HandleTableEntry**)*((int*)record + 1);
	}

	/// <summary>
	/// Frees the pointer held in the second word of the info record without zeroing it.
	/// </summary>
	internal static unsafe void ReleaseTableReference(NativeSizeInfo2* info)
	{
		FreeMemory((void*)*((int*)info + 1));
	}

	/// <summary>
	/// Returns the same address as GetCounterAt12Copy, so a write through one is visible through
	/// the other.
	/// </summary>
	internal static unsafe uint* GetColorFlag(NativeTree.HandleTableEntry* entry)
	{
		return (uint*)((byte*)entry + 12);
	}

	internal static unsafe uint* GetCounterAt12Copy(NativeTree.HandleTableEntry* entry)
	{
		return (uint*)((byte*)entry + 12);
	}

	internal static unsafe NativeCopyMarkerM* IdentityRangeRecord(NativeCopyMarkerM* marker)
	{
		return marker;
	}

	/// <summary>
	/// Compares the unsigned values, so 1 counts as less than 4294967295. The comparer is not used.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool IsLessThan(ComparerRecord* comparer, uint* left, uint* right)
	{
		return *left < *right;
	}

	/// <summary>
	/// Stores the entry address in the stream's first word. The size info is not used.
	/// </summary>
	internal static unsafe NativeStream* SetHandleTableEntry(NativeStream* stream, NativeTree.HandleTableEntry* entry, NativeSizeInfo2* info)
	{
		*(int*)stream = (int)entry;

		return stream;
	}

	internal static unsafe NativeTree.HandleTableEntry* ReadHandleTableEntry(HandleWrapper* wrapper)
	{
		return (NativeTree.HandleTableEntry*)*(int*)wrapper;
	}

	internal static unsafe TargetRecord* SetTargetRecord(TargetRecord* target, EntryCollection.ClbHandle* entry, NativeContext* context)
	{
		*(int*)target = (int)entry;

		return target;
	}

	internal static unsafe void ReleaseReleasableTarget(NativeFlags* flags)
	{
		FreeMemory((void*)*(int*)flags);
	}

	internal static unsafe AssociationRecord.AssociationEntry** GetValueAddress(AssociationRecord.AssociationEntry* entry)
	{
		return (AssociationRecord.AssociationEntry**)entry;
	}

	internal static unsafe NativeCopyMarkerL* IdentityOptionRecord(NativeCopyMarkerL* marker)
	{
		return marker;
	}

	internal static unsafe NativeCopyMarkerL* CombineOptionRecord(NativeCopyMarkerL* target, NativeCopyMarkerL* source)
	{
		return target;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool IsEqualValue(NativeHandleRef* left, NativeHandleRef* right)
	{
		return *(int*)left == *(int*)right;
	}

	internal static unsafe EntryBody* GetEntryBody(EntryHolder* holder)
	{
		return (EntryBody*)(*(int*)holder + 8);
	}

	/// <summary>
	/// Stores the entry address in the holder. The flags argument is not used.
	/// </summary>
	internal static unsafe TargetHolder* SetTargetHolder(TargetHolder* holder, AssociationRecord.AssociationEntry* entry, NativeFlags* flags)
	{
		*(int*)holder = (int)entry;

		return holder;
	}

	/// <summary>
	/// Moves the entries from first to last through the marker at byte 12 of the inserter, without
	/// destroying or freeing anything.
	/// </summary>
	internal static unsafe void CopyBlockRange(NodeInserter* inserter, BlockRecord.BlockEntry* first, BlockRecord.BlockEntry* last)
	{
		var tag = default(CopyTag);

		NodeMapMoveRange(first, last, (NativeCopyMarkerB*)((byte*)inserter + 12), tag);
	}

	/// <summary>
	/// Frees the entry memory. The marker and count are not used.
	/// </summary>
	internal static unsafe void ReleaseEntryHandle(NativeCopyMarkerB* marker, BlockRecord.BlockEntry* entry, uint count)
	{
		FreeMemory((void*)entry);
	}

	internal static unsafe AfjRecord* ResetAfj(AfjRecord* record)
	{
		*(int*)record = 0;

		return record;
	}

	/// <summary>
	/// Returns the address of the field at byte 4 of the entry, the word after the one
	/// GetValueAddress exposes.
	/// </summary>
	internal static unsafe EntryCollection.ClbHandle** GetNodeTreeRight(EntryCollection.ClbHandle* entry)
	{
		return (EntryCollection.ClbHandle**)((byte*)entry + 4);
	}

	/// <summary>
	/// Returns the address 8 bytes into the entry, past its two pointer-sized words.
	/// </summary>
	internal static unsafe NativeSpan* GetDataAddress(EntryCollection.ClbHandle* entry)
	{
		return (NativeSpan*)((byte*)entry + 8);
	}

	internal static unsafe EntryCollection* AttachParentRecord(EntryCollection* collection, NativeCopyMarkerK* marker)
	{
		return collection;
	}

	/// <summary>
	/// Frees the entry. The table and count are not used.
	/// </summary>
	internal static unsafe void ReleaseClbEntry(EntryTable* table, EntryCollection.ClbHandle* entry, uint count)
	{
		FreeMemory((void*)entry);
	}

	/// <summary>
	/// Passes count and 0 to AllocateEntries and retypes the result as an entry pointer.
	/// </summary>
	internal static unsafe EntryCollection.ClbHandle* CreateEntryAt(EntryTable* table, uint count)
	{
		return (EntryCollection.ClbHandle*)AllocateEntries(count, 0);
	}
}
