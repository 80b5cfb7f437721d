/*
 * Low-level helpers over raw native layouts where every pointer is read and written as a 32-bit
 * int. They cover a byte-wise address matcher with an optional mask and a packed-field mode, and
 * GCHandle lookups that recover managed filter callbacks, task callbacks and tasks from native
 * words. Three growable arrays share one layout of three ints: begin at offset 0, end at 4 and
 * capacity end at 8. These are CallContext with 8-byte ComValue elements, NodeInserter with
 * 20-byte BlockEntry elements and UintAllocator with 4-byte elements, and size, capacity,
 * membership, iteration and push-back are all computed from those words. SafeBuffer keeps its data
 * pointer at offset 0 and uses inline space at offset 4 for requests of 128 bytes or less, while
 * red-black nodes carry a key followed by a string starting at offset 12.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
    /// <summary>
    /// Compares value against reference. In mode 2 only the first two bytes of each are read and
    /// length is ignored: the top five bits of byte 0 form a main field, and the low three bits of
    /// byte 0 followed by the top two bits of byte 1 form a five-bit middle field. Any other mode
    /// compares length bytes, masked per byte when a mask is given, and length 0 returns true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool MatchAddress(byte* value, byte* mask, byte* reference, uint length, uint mode)
    {
        // Only mode 2 takes this branch; mode 1 and every other value fall through to the byte
        // comparison below.
        if ((mode != 1) && (mode == 2))
        {
            byte referenceHigh = *reference;
            byte referenceMain = (byte)(referenceHigh >> 3);
            byte valueHigh = *value;
            byte valueMain = (byte)(valueHigh >> 3);
            // A null mask keeps all five bits of each field; otherwise the mask bytes are split
            // into fields the same way as the data.
            byte mainMask = ((mask == null) ? (byte)0x1F : (byte)(*mask >> 3));
            // Example: reference bytes 0x2A, 0x80 give main 0x2A >> 3 = 5 and middle (0xA8 & 0x1C)
            // | (0x80 >> 6) = 8 | 2 = 10.
            byte referenceMiddle = (byte)(((byte)(referenceHigh << 2 & 0x1C)) | (*(reference + 1) >> 6));
            byte valueMiddle = (byte)(((byte)(valueHigh << 2 & 0x1C)) | (*(value + 1) >> 6));
            byte middleMask = ((mask == null) ? (byte)0x1F : (byte)((*mask & 7) << 2 | *(mask + 1) >> 6));
            // The main fields must be equal under the mask before the middle field is looked at.
            if (((byte)(mainMask & referenceMain)) != ((byte)(mainMask & valueMain)))
            {
                return false;
            }
            // The middle field is an ordering test, not equality: with a reference middle of 10, a
            // value middle of 10 or less matches and 11 does not.
            return ((byte)(middleMask & referenceMiddle)) >= ((byte)(middleMask & valueMiddle));
        }
        // Without a mask every byte must be equal, and the first mismatch returns false.
        if (mask == null)
        {
            for (uint index = 0; index < length; index++)
            {
                if (value[index] != reference[index])
                {
                    return false;
                }
            }
            return true;
        }
        for (uint index = 0; index < length; index++)
        {
            // Only bits set in the mask byte take part, so a zero mask byte makes that position
            // always match.
            byte bits = mask[index];
            if (((byte)(value[index] & bits)) != ((byte)(reference[index] & bits)))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Passes the pointer held in the holder's first word to h, then clears that word so the holder
    /// no longer refers to it.
    /// </summary>
    internal unsafe static void ReleaseAc(ac* holder)
    {
        h((void*)*(int*)holder);
        *(int*)holder = 0;
    }

    /// <summary>
    /// Runs the managed filter recorded in a native entry. The entry holds a GCHandle to a
    /// TaskFilterCallback at offset 16 and one to a LoadDeviceTask at offset 24. When the filter
    /// target is non-null, the callback is called with the task and a ByteTagHandle built from
    /// target and tag. A null target or a false return yields false and leaves result untouched.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool InvokeTaskFilter(bly* owner, bly.a* entry, char* text, NativeComTarget* target, SlotRef* slot, uint* result, byte tag)
    {
        GCHandle filterHandle = (GCHandle)new IntPtr(*(int*)((byte*)entry + 16));
        if (filterHandle.Target != null)
        {
            ByteTagHandle tagHandle = new ByteTagHandle(target, tag);
            GCHandle taskHandle = (GCHandle)new IntPtr(*(int*)((byte*)entry + 24));
            LoadDeviceTask task = (LoadDeviceTask)taskHandle.Target;
            GCHandle callbackHandle = (GCHandle)new IntPtr(*(int*)((byte*)entry + 16));
            uint filterResult;
            if (((DeviceTask.TaskFilterCallback)callbackHandle.Target)(task, tagHandle, out filterResult))
            {
                // uint.MaxValue acts as a no-value reply: the filter still counts as handled and
                // true is returned, but result keeps its prior contents.
                if (filterResult != uint.MaxValue)
                {
                    *result = filterResult;
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns 0 for every entry and address; DefaultFilterResult2 and DefaultFilterResult1 below
    /// do the same.
    /// </summary>
    internal unsafe static int DefaultFilterResult3(bly.a* entry, ushort address)
    {
        return 0;
    }

    internal unsafe static int DefaultFilterResult2(bly.a* entry, ushort address)
    {
        return 0;
    }

    internal unsafe static int DefaultFilterResult1(bly.a* entry, ushort address)
    {
        return 0;
    }

    internal unsafe static a5f* ReadHandleBox(HandleBox* box)
    {
        return (a5f*)*(int*)box;
    }

    /// <summary>
    /// Zeroes the begin, end and capacity-end words, the empty state that GetCapacity,
    /// IsInsideComValues and PushBackComValue read as holding no elements.
    /// </summary>
    internal unsafe static CallContext* InitCallContext(CallContext* context)
    {
        *(int*)context = 0;
        *(int*)((byte*)context + 4) = 0;
        *(int*)((byte*)context + 8) = 0;
        return context;
    }

    /// <summary>
    /// Appends a copy of item at the end of the ComValue array, calling a(context, 1u) first when
    /// end has reached capacity end. Each ComValue is 8 bytes, a byte at offset 0 and an int at
    /// offset 4, and only those two fields are copied before end moves forward by 8.
    /// </summary>
    internal unsafe static void PushBackComValue(CallContext* context, ComValue* item)
    {
        uint end = (uint)*(int*)((byte*)context + 4);
        // When item points into the array itself, its position is kept as an index, because the
        // begin pointer is read again after a(context, 1u). The source is then rebuilt from that
        // index, so the copy reads from the array as it stands after the call.
        if (((uint)item < end) && ((uint)*(int*)context <= (uint)item))
        {
            // The index is the byte offset divided by 8; for example, an item 24 bytes past begin
            // has index 3.
            int index = ((int)item - *(int*)context) >> 3;
            if ((int)end == *(int*)((byte*)context + 8))
            {
                a(context, 1u);
            }
            ComValue* source = (ComValue*)(index * 8 + *(int*)context);
            ComValue* slot = (ComValue*)*(int*)((byte*)context + 4);
            // constructed becomes true only after the copy. If the copy throws, the finally passes
            // the slot to b and the end word is never advanced, so the array size is unchanged.
            bool constructed = false;
            try
            {
                if (slot != null)
                {
                    *(byte*)slot = *(byte*)source;
                    *(int*)((byte*)slot + 4) = *(int*)((byte*)source + 4);
                }
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    b((void*)slot, (void*)slot);
                }
            }
            *(int*)((byte*)context + 4) = *(int*)((byte*)context + 4) + 8;
        }
        else
        {
            // Here item lies outside the array, so its address does not depend on the begin
            // pointer and is read directly after any growth.
            if ((int)end == *(int*)((byte*)context + 8))
            {
                a(context, 1u);
            }
            ComValue* slot = (ComValue*)*(int*)((byte*)context + 4);
            bool constructed = false;
            try
            {
                if (slot != null)
                {
                    *(byte*)slot = *(byte*)item;
                    *(int*)((byte*)slot + 4) = *(int*)((byte*)item + 4);
                }
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    b((void*)slot, (void*)slot);
                }
            }
            *(int*)((byte*)context + 4) = *(int*)((byte*)context + 4) + 8;
        }
    }

    /// <summary>
    /// Writes the current end word into carrier, which is the position one past the last element.
    /// </summary>
    internal unsafe static HeadCarrier* StoreEndTo(CallContext* context, HeadCarrier* carrier)
    {
        *(int*)carrier = *(int*)((byte*)context + 4);
        return carrier;
    }

    internal unsafe static ComValue* ComValueAt(CallContext* context, uint index)
    {
        // Computes begin + index * 8 with no bounds check; an index equal to the count gives the
        // end address.
        return (ComValue*)((int)(index * 8u) + *(int*)context);
    }

    /// <summary>
    /// Same arithmetic as ComValueAt.
    /// </summary>
    internal unsafe static ComValue* ConstComValueAt(CallContext* context, uint index)
    {
        return (ComValue*)((int)(index * 8u) + *(int*)context);
    }

    internal unsafe static void InsertComValues(CallContext* context, IntSlot position, uint count, ComValue* value)
    {
        a(context, position, count, value);
    }

    /// <summary>
    /// Copies the begin word of the BlockEntry array into the iterator; GetBlockEnd below copies
    /// the end word instead.
    /// </summary>
    internal unsafe static bl3* GetBlockBegin(NodeInserter* inserter, bl3* iterator)
    {
        *(int*)iterator = *(int*)inserter;
        return iterator;
    }

    internal unsafe static bl3* GetBlockEnd(NodeInserter* inserter, bl3* iterator)
    {
        *(int*)iterator = *(int*)((byte*)inserter + 4);
        return iterator;
    }

    internal unsafe static uint GetEntryCount(NodeInserter* inserter)
    {
        // Count is (end - begin) / 20 because each BlockEntry takes 20 bytes; for example, 60
        // bytes in use gives 3.
        return (uint)((*(int*)((byte*)inserter + 4) - *(int*)inserter) / 20);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsBlockEmpty(NodeInserter* inserter)
    {
        // Empty exactly when begin equals end, which includes the all-zero state.
        return *(int*)inserter == *(int*)((byte*)inserter + 4);
    }

    /// <summary>
    /// Returns begin + index * 20 without checking index against the count.
    /// </summary>
    internal unsafe static BlockRecord.BlockEntry* EntryAt(NodeInserter* inserter, uint index)
    {
        return (BlockRecord.BlockEntry*)((int)(index * 20u) + *(int*)inserter);
    }

    internal unsafe static BlockRecord.BlockEntry* ConstEntryAt(NodeInserter* inserter, uint index)
    {
        return (BlockRecord.BlockEntry*)((int)(index * 20u) + *(int*)inserter);
    }

    /// <summary>
    /// Follows the same append scheme as PushBackComValue for 20-byte BlockEntry elements, growing
    /// with cwx(inserter, 1u). The entry's leading byte is copied directly, while the
    /// CallContext-shaped part at offset 4 is passed with its source to b instead of being copied
    /// word by word.
    /// </summary>
    internal unsafe static void PushBackEntry(NodeInserter* inserter, BlockRecord.BlockEntry* item)
    {
        uint end = (uint)*(int*)((byte*)inserter + 4);
        if (((uint)item < end) && ((uint)*(int*)inserter <= (uint)item))
        {
            // An item inside the array is tracked by index (byte offset / 20), so the source can
            // be recomputed from the begin pointer after cwx runs.
            int index = ((int)item - *(int*)inserter) / 20;
            if ((int)end == *(int*)((byte*)inserter + 8))
            {
                cwx(inserter, 1u);
            }
            BlockRecord.BlockEntry* source = (BlockRecord.BlockEntry*)(index * 20 + *(int*)inserter);
            BlockRecord.BlockEntry* slot = (BlockRecord.BlockEntry*)*(int*)((byte*)inserter + 4);
            // If either copy throws, the finally passes the slot to b and end stays where it was.
            bool constructed = false;
            try
            {
                if (slot != null)
                {
                    *(byte*)slot = *(byte*)source;
                    b((CallContext*)((byte*)slot + 4), (CallContext*)((byte*)source + 4));
                }
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    b((void*)slot, (void*)slot);
                }
            }
            *(int*)((byte*)inserter + 4) = *(int*)((byte*)inserter + 4) + 20;
        }
        else
        {
            if ((int)end == *(int*)((byte*)inserter + 8))
            {
                cwx(inserter, 1u);
            }
            void* slot = (void*)*(int*)((byte*)inserter + 4);
            bool constructed = false;
            try
            {
                if (slot != null)
                {
                    *(byte*)slot = *(byte*)item;
                    b((CallContext*)((byte*)slot + 4), (CallContext*)((byte*)item + 4));
                }
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    b(slot, slot);
                }
            }
            *(int*)((byte*)inserter + 4) = *(int*)((byte*)inserter + 4) + 20;
        }
    }

    internal unsafe static void InsertEntries(NodeInserter* inserter, b9c position, uint count, BlockRecord.BlockEntry* value)
    {
        a(inserter, position, count, value);
    }

    internal unsafe static BlockRecord.BlockEntry* DerefEntryIterator(bl3* iterator)
    {
        return (BlockRecord.BlockEntry*)*(int*)iterator;
    }

    /// <summary>
    /// Steps the iterator forward by one 20-byte BlockEntry.
    /// </summary>
    internal unsafe static bl3* AdvanceEntryIterator(bl3* iterator)
    {
        *(int*)iterator = *(int*)iterator + 20;
        return iterator;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool EntryCursorsDiffer(b9c* left, b9c* right)
    {
        // Compares only the stored pointer words.
        return *(int*)left != *(int*)right;
    }

    /// <summary>
    /// Converts the int in the slot into a GCHandle and casts its target to TaskFilterCallback. A
    /// zero word makes the GCHandle conversion throw InvalidOperationException, and a target of
    /// another type makes the cast throw InvalidCastException.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static DeviceTask.TaskFilterCallback GetFilterCallback(CallbackSlotB* slot)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)slot);
        return (DeviceTask.TaskFilterCallback)handle.Target;
    }

    /// <summary>
    /// Same lookup as GetFilterCallback.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static DeviceTask.TaskFilterCallback PeekFilterCallback(CallbackSlotB* slot)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)slot);
        return (DeviceTask.TaskFilterCallback)handle.Target;
    }

    /// <summary>
    /// Same GCHandle lookup as GetFilterCallback, with the target cast to TaskCallback.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static DeviceTask.TaskCallback GetTaskCallback(CallbackSlotA* slot)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)slot);
        return (DeviceTask.TaskCallback)handle.Target;
    }

    [SecuritySafeCritical]
    internal unsafe static DeviceTask.TaskCallback PeekTaskCallback(CallbackSlotA* slot)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)slot);
        return (DeviceTask.TaskCallback)handle.Target;
    }

    /// <summary>
    /// Same GCHandle lookup, with the target cast to LoadDeviceTask.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static LoadDeviceTask GetLoadDeviceTask(PinnedHandleSlot* slot)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)slot);
        return (LoadDeviceTask)handle.Target;
    }

    /// <summary>
    /// Copies the word at offset 4 of the tree header into handle.
    /// </summary>
    internal unsafe static CpuHandle* GetTreeBegin(TreeHeader* tree, CpuHandle* handle)
    {
        *(int*)handle = *(int*)((byte*)tree + 4);
        return handle;
    }

    internal unsafe static uint GetMpCount(mp* value)
    {
        // Passes the address of the word at offset 8 to bwn and returns that result as unsigned.
        return (uint)bwn((int*)((byte*)value + 8));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool TreeRootsDiffer(TreeRootHolder* left, TreeRootHolder* right)
    {
        return *(int*)left != *(int*)right;
    }

    /// <summary>
    /// Sets up storage for size bytes. Sizes of 128 bytes or less use the inline space that starts
    /// at offset 4 of the SafeBuffer, and larger sizes go through AllocateBuffer. For example, size
    /// 100 points the data word at buffer + 4, while size 200 allocates. The data word is zeroed
    /// before that choice.
    /// </summary>
    internal unsafe static SafeBuffer* InitSafeBuffer(SafeBuffer* buffer, uint size)
    {
        *(int*)buffer = 0;
        uint checkedSize = 0;
        ulong requested = size;
        if (requested <= 4294967295UL)
        {
            checkedSize = (uint)requested;
        }
        else
        {
            c(-2147024362);
        }
        if (checkedSize > 0x80)
        {
            AllocateBuffer(buffer, checkedSize);
        }
        else
        {
            *(int*)buffer = (int)((byte*)buffer + 4);
        }
        return buffer;
    }

    internal unsafe static void DisposeSafeBuffer(SafeBuffer* buffer)
    {
        // Only storage outside the inline area is passed on for release; a buffer whose data word
        // still points at offset 4 needs nothing freed.
        if (*(int*)buffer != (int)((byte*)buffer + 4))
        {
            FreeSafeBufferStorage(buffer);
        }
    }

    internal unsafe static sbyte* GetSafeBufferData(SafeBuffer* buffer)
    {
        // Returns whichever storage is current, inline or allocated.
        return (sbyte*)*(int*)buffer;
    }

    internal unsafe static NativeCursor* ReadCursor(RefArraySlot* slot)
    {
        return (NativeCursor*)*(int*)slot;
    }

    internal unsafe static ac* ZeroAc(ac* holder)
    {
        *(int*)holder = 0;
        return holder;
    }

    /// <summary>
    /// Same steps as ReleaseAc for a cfj holder.
    /// </summary>
    internal unsafe static void ReleaseCfj(cfj* holder)
    {
        h((void*)*(int*)holder);
        *(int*)holder = 0;
    }

    internal unsafe static b2w* GetCfjData(cfj* holder)
    {
        return (b2w*)*(int*)holder;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool TryAllocateCfj(cfj* holder, uint size)
    {
        // The result of b(size) is stored in the holder even when it is null, so after a false
        // return the holder reads as zero.
        void* memory = b(size);
        *(int*)holder = (int)memory;
        return memory != null;
    }

    internal unsafe static ckt* ReadAn1(an1* holder)
    {
        return (ckt*)*(int*)holder;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool An1Differs(an1* holder, ckt* value)
    {
        return *(int*)holder != (int)value;
    }

    internal unsafe static bls* ZeroBls(bls* holder)
    {
        *(int*)holder = 0;
        return holder;
    }

    internal unsafe static ce1** AsPointerSlot(blb* holder)
    {
        return (ce1**)holder;
    }

    internal unsafe static aoc* ReadBlb(blb* holder)
    {
        return (aoc*)*(int*)holder;
    }

    /// <summary>
    /// Zeroes the begin, end and capacity-end words of the uint array.
    /// </summary>
    internal unsafe static UintAllocator* InitUintAllocator(UintAllocator* allocator)
    {
        *(int*)allocator = 0;
        *(int*)((byte*)allocator + 4) = 0;
        *(int*)((byte*)allocator + 8) = 0;
        return allocator;
    }

    /// <summary>
    /// When begin is non-zero, the holder, viewed as a NativeLock, is passed to a, and the begin
    /// pointer is passed to j. All three words are then zeroed in every case, so calling this on an
    /// empty or already cleared array only rewrites zeros.
    /// </summary>
    internal unsafe static void ClearUintVector(UintAllocator* allocator)
    {
        if (*(int*)allocator != 0)
        {
            a((NativeLock*)allocator);
            j((void*)*(int*)allocator);
        }
        *(int*)allocator = 0;
        *(int*)((byte*)allocator + 4) = 0;
        *(int*)((byte*)allocator + 8) = 0;
    }

    internal unsafe static PointerHolder2* GetUintBegin(UintAllocator* allocator, PointerHolder2* cursor)
    {
        *(int*)cursor = *(int*)allocator;
        return cursor;
    }

    internal unsafe static PointerHolder2* GetUintEnd(UintAllocator* allocator, PointerHolder2* cursor)
    {
        *(int*)cursor = *(int*)((byte*)allocator + 4);
        return cursor;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsUintVectorEmpty(UintAllocator* allocator)
    {
        // Empty when begin equals end.
        return *(int*)allocator == *(int*)((byte*)allocator + 4);
    }

    /// <summary>
    /// Appends *item to the 4-byte element array with the same scheme as PushBackComValue, growing
    /// with b(allocator, 1u) when end equals capacity end. An item inside the array is found again
    /// by index after growth, using byte offset &gt;&gt; 2; for example, an item 8 bytes past begin
    /// is index 2.
    /// </summary>
    internal unsafe static void PushBackUint(UintAllocator* allocator, uint* item)
    {
        uint end = (uint)*(int*)((byte*)allocator + 4);
        if (((uint)item < end) && ((uint)*(int*)allocator <= (uint)item))
        {
            int index = ((int)item - *(int*)allocator) >> 2;
            if ((int)end == *(int*)((byte*)allocator + 8))
            {
                b(allocator, 1u);
            }
            uint* source = (uint*)(index * 4 + *(int*)allocator);
            uint* slot = (uint*)*(int*)((byte*)allocator + 4);
            // If the copy throws, the slot goes to b and end is not advanced.
            bool constructed = false;
            try
            {
                if (slot != null)
                {
                    *slot = *source;
                }
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    b((void*)slot, (void*)slot);
                }
            }
            *(int*)((byte*)allocator + 4) = *(int*)((byte*)allocator + 4) + 4;
        }
        else
        {
            // An item outside the array is read directly after any growth.
            if ((int)end == *(int*)((byte*)allocator + 8))
            {
                b(allocator, 1u);
            }
            uint* slot = (uint*)*(int*)((byte*)allocator + 4);
            bool constructed = false;
            try
            {
                if (slot != null)
                {
                    *slot = *item;
                }
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    b((void*)slot, (void*)slot);
                }
            }
            *(int*)((byte*)allocator + 4) = *(int*)((byte*)allocator + 4) + 4;
        }
    }

    internal unsafe static uint* DerefUint(PointerHolder2* cursor)
    {
        return (uint*)*(int*)cursor;
    }

    /// <summary>
    /// Moves the cursor forward by one uint (4 bytes).
    /// </summary>
    internal unsafe static PointerHolder2* AdvanceUint(PointerHolder2* cursor)
    {
        *(int*)cursor = *(int*)cursor + 4;
        return cursor;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool AghEquals(agh* left, agh* right)
    {
        return *(int*)left == *(int*)right;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool AghDiffers(agh* left, agh* right)
    {
        return *(int*)left != *(int*)right;
    }

    /// <summary>
    /// Empties the string that follows the 4-byte key. Its NativeBuffer keeps a capacity word at
    /// offset 20, a length word at offset 16 and data at offset 0. At capacity 8 or more, the code
    /// treats offset 0 as a pointer and passes it to j; below that, nothing is released. Afterwards
    /// capacity is 7, length is 0 and the first 16-bit character is 0.
    /// </summary>
    internal unsafe static void ResetSmallString(SmallString* value)
    {
        NativeBuffer* text = (NativeBuffer*)((byte*)value + 4);
        if (8u <= (uint)*(int*)((byte*)text + 20))
        {
            j((void*)*(int*)text);
        }
        *(int*)((byte*)text + 20) = 7;
        *(int*)((byte*)text + 16) = 0;
        *(short*)text = 0;
    }

    /// <summary>
    /// Same reset as ResetSmallString, applied to a StringSlot.
    /// </summary>
    internal unsafe static void ResetStringSlot(StringSlot* value)
    {
        NativeBuffer* text = (NativeBuffer*)((byte*)value + 4);
        if (8u <= (uint)*(int*)((byte*)text + 20))
        {
            j((void*)*(int*)text);
        }
        *(int*)((byte*)text + 20) = 7;
        *(int*)((byte*)text + 16) = 0;
        *(short*)text = 0;
    }

    internal unsafe static uint GetCapacity(CallContext* context)
    {
        // Capacity in elements is (capacity end - begin) >> 3; for example, 64 bytes reserved
        // gives 8.
        return (uint)((*(int*)((byte*)context + 8) - *(int*)context) >> 3);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsInsideComValues(CallContext* context, ComValue* item)
    {
        // Half-open test for begin <= item < end, so the end address itself and anything in the
        // spare capacity count as outside.
        return ((uint)item < (uint)*(int*)((byte*)context + 4)) && ((uint)*(int*)context <= (uint)item);
    }

    internal unsafe static void DestroyComValues(CallContext* context, ComValue* first, ComValue* last)
    {
    }

    internal unsafe static NativeCopyMarkerA* IdentityMarkerA(NativeCopyMarkerA* marker)
    {
        return marker;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsInsideBlock(NodeInserter* inserter, BlockRecord.BlockEntry* item)
    {
        // Same half-open range test for 20-byte entries.
        return ((uint)item < (uint)*(int*)((byte*)inserter + 4)) && ((uint)*(int*)inserter <= (uint)item);
    }

    internal unsafe static void DestroyEntries(NodeInserter* inserter, BlockRecord.BlockEntry* first, BlockRecord.BlockEntry* last)
    {
    }

    internal unsafe static HeadCarrier* SetHeadCarrier(HeadCarrier* carrier, ComValue* value, NativeLock* owner)
    {
        *(int*)carrier = (int)value;
        return carrier;
    }

    internal unsafe static bl3* SetEntryIterator(bl3* iterator, BlockRecord.BlockEntry* entry, NativeLock* owner)
    {
        *(int*)iterator = (int)entry;
        return iterator;
    }

    internal unsafe static BlockRecord.BlockEntry* ReadEntryIterator(bl3* iterator)
    {
        return (BlockRecord.BlockEntry*)*(int*)iterator;
    }

    internal unsafe static b9c* AdvanceEntryCursor(b9c* cursor)
    {
        *(int*)cursor = *(int*)cursor + 20;
        return cursor;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool EntryCursorsEqual(b9c* left, b9c* right)
    {
        return *(int*)left == *(int*)right;
    }

    internal unsafe static CpuHandle* FindInTree(TreeHeader* tree, CpuHandle* result, uint* key)
    {
        *(int*)result = (int)a(tree, key);
        return result;
    }

    internal unsafe static wj* FindTreeRange(TreeHeader* tree, wj* result, uint* key)
    {
        // Lets a fill result for key and returns the same pointer.
        a(tree, result, key);
        return result;
    }

    internal unsafe static void FreeRootRef(RootRef* root)
    {
        // Passes the word at offset 4 of root to j.
        j((void*)*(int*)((byte*)root + 4));
    }

    internal unsafe static uint* GetNodeKey(RedBlackTree.RedBlackNode* node)
    {
        // The key is the first word of the node payload at offset 12, which is why GetNodeValue
        // returns this same address as a SmallString that begins with the key.
        return (uint*)((byte*)node + 12);
    }

    internal unsafe static NativeCopyMarkerC* IdentityMarkerC(NativeCopyMarkerC* marker)
    {
        return marker;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool KeyLess(Key* comparer, uint* left, uint* right)
    {
        // Orders keys by plain unsigned comparison; for example, 3 comes before 10.
        return *left < *right;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool TreeRootsEqual(TreeRootHolder* left, TreeRootHolder* right)
    {
        return *(int*)left == *(int*)right;
    }

    internal unsafe static RedBlackTree.RedBlackNode* ReadRootNode(RootPointer* root)
    {
        return (RedBlackTree.RedBlackNode*)*(int*)root;
    }

    internal unsafe static CpuHandle* SetCpuNode(CpuHandle* handle, RedBlackTree.RedBlackNode* node, RootRef* root)
    {
        *(int*)handle = (int)node;
        return handle;
    }

    internal unsafe static SmallString* GetCpuValue(CpuHandle* handle)
    {
        // A node's payload starts 12 bytes in, so this gives the key-and-string pair of the node
        // that the handle holds.
        return (SmallString*)(*(int*)handle + 12);
    }

    /// <summary>
    /// Builds the key and string pair in place. The key word goes to offset 0, and the string at
    /// offset 4 is first put into the empty state that ResetSmallString leaves (capacity 7, length
    /// 0, zero first character). MoveString then fills it from source.
    /// </summary>
    internal unsafe static SmallString* ConstructSmallString(SmallString* target, uint* key, NativeBuffer* source)
    {
        *(int*)target = *(int*)key;
        NativeBuffer* text = (NativeBuffer*)((byte*)target + 4);
        *(int*)((byte*)text + 20) = 7;
        *(int*)((byte*)text + 16) = 0;
        *(short*)text = 0;
        MoveString(text, source);
        return target;
    }

    /// <summary>
    /// Uses the same sizing as InitSafeBuffer, but does not zero the data word first and returns
    /// the data pointer; for example, size 128 stays inline and 129 allocates.
    /// </summary>
    internal unsafe static sbyte* AllocateSafeBuffer(SafeBuffer* buffer, uint size)
    {
        uint checkedSize = 0;
        ulong requested = size;
        if (requested <= 4294967295UL)
        {
            checkedSize = (uint)requested;
        }
        else
        {
            c(-2147024362);
        }
        if (checkedSize > 0x80)
        {
            AllocateBuffer(buffer, checkedSize);
        }
        else
        {
            *(int*)buffer = (int)((byte*)buffer + 4);
        }
        return (sbyte*)*(int*)buffer;
    }

    internal unsafe static void FreeSafeBufferStorage(SafeBuffer* buffer)
    {
        // DisposeSafeBuffer calls this only when the data word is not the inline area at offset 4.
        h((void*)*(int*)buffer);
    }

    internal unsafe static cfj* ZeroCfj(cfj* holder)
    {
        *(int*)holder = 0;
        return holder;
    }

    internal unsafe static void FreeCfj(cfj* holder)
    {
        // Same steps as ReleaseCfj.
        h((void*)*(int*)holder);
        *(int*)holder = 0;
    }

    internal unsafe static jt* ZeroJt(jt* holder)
    {
        *(int*)holder = 0;
        return holder;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool An1Equals(an1* holder, ckt* value)
    {
        return *(int*)holder == (int)value;
    }

    internal unsafe static blb* ZeroBlb(blb* holder)
    {
        *(int*)holder = 0;
        return holder;
    }

    internal unsafe static void DestroyUints(UintAllocator* allocator, uint* first, uint* last)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsInsideUints(UintAllocator* allocator, uint* item)
    {
        return ((uint)item < (uint)*(int*)((byte*)allocator + 4)) && ((uint)*(int*)allocator <= (uint)item);
    }

    internal unsafe static void ReleaseUintVector(UintAllocator* allocator)
    {
        // Same steps as ClearUintVector: a and j run only for a non-zero begin, then all three
        // words are zeroed.
        if (*(int*)allocator != 0)
        {
            a((NativeLock*)allocator);
            j((void*)*(int*)allocator);
        }
        *(int*)allocator = 0;
        *(int*)((byte*)allocator + 4) = 0;
        *(int*)((byte*)allocator + 8) = 0;
    }

    internal unsafe static void DestroyUintRange(UintAllocator* allocator, uint* first, uint* last)
    {
    }

    internal unsafe static aas* InitAas(aas* holder, NativeCopyMarkerM* marker)
    {
        *(int*)holder = 0;
        *(int*)((byte*)holder + 4) = 0;
        *(int*)((byte*)holder + 8) = 0;
        return holder;
    }

    internal unsafe static void DisposeAas(aas* holder)
    {
    }

    internal unsafe static PointerHolder2* SetUintCursor(PointerHolder2* cursor, uint* value, NativeLock* owner)
    {
        *(int*)cursor = (int)value;
        return cursor;
    }

    internal unsafe static uint* DerefAgh(agh* cursor)
    {
        return (uint*)*(int*)cursor;
    }

    internal unsafe static agh* AdvanceAgh(agh* cursor)
    {
        *(int*)cursor = *(int*)cursor + 4;
        return cursor;
    }

    internal unsafe static void VerifyAghRange(agh* left, agh* right)
    {
    }

    /// <summary>
    /// Picks a new element capacity: the current capacity plus half of it, or required if that is
    /// larger. When adding the half would pass 536870911, the grown value is 0, so required is
    /// returned. For example, capacity 10 grows to 15, which is returned for required 12, while
    /// required 20 returns 20; capacity 0 returns required.
    /// </summary>
    internal unsafe static uint GrowCapacity(CallContext* context, uint required)
    {
        uint capacity = (uint)((*(int*)((byte*)context + 8) - *(int*)context) >> 3);
        uint half = capacity >> 1;
        uint grown;
        if (536870911u - half < capacity)
        {
            grown = 0;
        }
        else
        {
            grown = half + capacity;
        }
        uint result = grown;
        if (grown < required)
        {
            result = required;
        }
        return result;
    }

    /// <summary>
    /// Hands first, count and value to a together with the marker area at offset 12 of context. It
    /// returns the address just past the filled range, so count 3 gives first + 24 bytes.
    /// </summary>
    internal unsafe static ComValue* FillComValues(CallContext* context, ComValue* first, uint count, ComValue* value)
    {
        CopyTag tag = default(CopyTag);
        a(first, count, value, (NativeCopyMarkerA*)((byte*)context + 12), 0, tag);
        return (ComValue*)((byte*)first + (int)(count * 8u));
    }

    internal unsafe static uint GetBlockCapacity(NodeInserter* inserter)
    {
        return (uint)((*(int*)((byte*)inserter + 8) - *(int*)inserter) / 20);
    }

    internal unsafe static uint GetBlockMaxSize(NodeInserter* inserter)
    {
        // Fixed upper bound on the BlockEntry count, the same limit that GrowBlockCapacity checks
        // against.
        return 214748364u;
    }

    /// <summary>
    /// Applies the same growth rule as GrowCapacity to 20-byte entries with limit 214748364. For
    /// example, capacity 4 grows to 6, which is returned for required 5, while required 9 returns
    /// 9.
    /// </summary>
    internal unsafe static uint GrowBlockCapacity(NodeInserter* inserter, uint required)
    {
        uint capacity = (uint)((*(int*)((byte*)inserter + 8) - *(int*)inserter) / 20);
        uint half = capacity >> 1;
        uint grown;
        if (214748364u - half < capacity)
        {
            grown = 0;
        }
        else
        {
            grown = half + capacity;
        }
        uint result = grown;
        if (grown < required)
        {
            result = required;
        }
        return result;
    }

    /// <summary>
    /// Works like FillComValues for 20-byte entries, with the marker at offset 12 of the inserter;
    /// count 2 returns first + 40 bytes.
    /// </summary>
    internal unsafe static BlockRecord.BlockEntry* FillEntries(NodeInserter* inserter, BlockRecord.BlockEntry* first, uint count, BlockRecord.BlockEntry* value)
    {
        CopyTag tag = default(CopyTag);
        a(first, count, value, (NativeCopyMarkerB*)((byte*)inserter + 12), 0, tag);
        return (BlockRecord.BlockEntry*)((byte*)first + (int)(count * 20u));
    }

    internal unsafe static BlockRecord.BlockEntry* AllocateEntries(NativeCopyMarkerB* marker, uint count)
    {
        // Requests storage for count entries from a(count, 0) and returns it as a BlockEntry
        // pointer.
        return (BlockRecord.BlockEntry*)a(count, 0);
    }

    internal unsafe static b9c* SetEntryCursor(b9c* cursor, BlockRecord.BlockEntry* entry, NativeLock* owner)
    {
        *(int*)cursor = (int)entry;
        return cursor;
    }

    internal unsafe static BlockRecord.BlockEntry* ReadEntryCursor(b9c* cursor)
    {
        return (BlockRecord.BlockEntry*)*(int*)cursor;
    }

    internal unsafe static void VerifyEntryCursors(b9c* left, b9c* right)
    {
    }

    internal unsafe static SmallString* GetNodeValue(RedBlackTree.RedBlackNode* node)
    {
        // Same address as GetNodeKey, viewed as the SmallString that starts with the key.
        return (SmallString*)((byte*)node + 12);
    }

    internal unsafe static void DeallocateNodes(BufferHandle* buffer, RedBlackTree.RedBlackNode* node, uint count)
    {
        // Passes node to j whatever the count.
        j((void*)node);
    }

    internal unsafe static TreeRootHolder* SetRootHolderNode(TreeRootHolder* holder, RedBlackTree.RedBlackNode* node, RootRef* root)
    {
        *(int*)holder = (int)node;
        return holder;
    }

    internal unsafe static SmallString* GetRootHolderValue(TreeRootHolder* holder)
    {
        return (SmallString*)(*(int*)holder + 12);
    }

    /// <summary>
    /// Same in-place construction as ConstructSmallString, applied to a StringSlot.
    /// </summary>
    internal unsafe static StringSlot* ConstructStringSlot(StringSlot* target, uint* key, NativeBuffer* source)
    {
        *(int*)target = *(int*)key;
        NativeBuffer* text = (NativeBuffer*)((byte*)target + 4);
        *(int*)((byte*)text + 20) = 7;
        *(int*)((byte*)text + 16) = 0;
        *(short*)text = 0;
        MoveString(text, source);
        return target;
    }

    /// <summary>
    /// Makes the same inline-or-allocate choice as AllocateSafeBuffer without the size range check;
    /// sizes up to 128 bytes stay inline.
    /// </summary>
    internal unsafe static sbyte* AllocateUncheckedSafeBuffer(SafeBuffer* buffer, uint size)
    {
        if (size > 0x80)
        {
            AllocateBuffer(buffer, size);
        }
        else
        {
            *(int*)buffer = (int)((byte*)buffer + 4);
        }
        return (sbyte*)*(int*)buffer;
    }

    internal unsafe static an1* ZeroAn1(an1* holder)
    {
        *(int*)holder = 0;
        return holder;
    }

    internal unsafe static uint GetUintCapacity(UintAllocator* allocator)
    {
        // Capacity in uints is (capacity end - begin) >> 2; for example, 40 bytes gives 10.
        return (uint)((*(int*)((byte*)allocator + 8) - *(int*)allocator) >> 2);
    }

    internal unsafe static uint GetUintCount(UintAllocator* allocator)
    {
        // Count in uints is (end - begin) >> 2.
        return (uint)((*(int*)((byte*)allocator + 4) - *(int*)allocator) >> 2);
    }

    internal unsafe static uint GetUintMaxSize(UintAllocator* allocator)
    {
        // Upper bound on the element count, the same limit that GrowUintCapacity checks against.
        return 1073741823u;
    }

    /// <summary>
    /// Applies the same growth rule as GrowCapacity to 4-byte elements with limit 1073741823.
    /// Capacity 2 grows to 3, while capacity 1 gives a half of 0 and stays 1, so any larger
    /// required value decides the result.
    /// </summary>
    internal unsafe static uint GrowUintCapacity(UintAllocator* allocator, uint required)
    {
        uint capacity = (uint)((*(int*)((byte*)allocator + 8) - *(int*)allocator) >> 2);
        uint half = capacity >> 1;
        uint grown;
        if (1073741823u - half < capacity)
        {
            grown = 0;
        }
        else
        {
            grown = half + capacity;
        }
        uint result = grown;
        if (grown < required)
        {
            result = required;
        }
        return result;
    }

    internal unsafe static void DeallocateUints(NativeCopyMarkerM* marker, uint* items, uint count)
    {
        // Passes items to j whatever the count.
        j((void*)items);
    }

    internal unsafe static agh* SetAghCursor(agh* cursor, uint* value, NativeLock* owner)
    {
        *(int*)cursor = (int)value;
        return cursor;
    }

    internal unsafe static uint GetEntryMaxSize(NativeCopyMarkerB* marker)
    {
        // Same bound as GetBlockMaxSize.
        return 214748364u;
    }
}
