/*
 * Low-level helpers that work on native memory through raw pointers and fixed byte offsets.
 * Pointers are stored in 32-bit int or uint fields. They decode byte and word ranges, compute a
 * record's formatted size from its count, and format a 16-bit group address as text. They also
 * manage native strings, wide-character buffers and single-pointer slots. A set of map helpers
 * reads a tree of nodes with int keys and handle values through a header node, and the file ends
 * by turning a tagged native header into a ResourceLocation. No static state is shared; every
 * method acts only on the pointers it is given, so callers must pass memory laid out at the
 * offsets used here.
 */
using System;

internal partial class Module1
{
    /// <summary>
    /// Byte 0 of data is the range start, widened to uint; the codec pointer is not read.
    /// </summary>
    internal static unsafe uint GetRangeStart(ByteRangeCodec* codec, byte* data) => (uint)(*data);

    /// <summary>
    /// Byte 1 of data is the range end, taken as stored with no adjustment, unlike the offset
    /// codecs below.
    /// </summary>
    internal static unsafe uint GetRangeEnd(ByteRangeCodec* codec, byte* data) => (uint)(*(data + 1));

    /// <summary>
    /// Same two-byte layout as the ByteRangeCodec pair above, and the codec argument is ignored
    /// here too.
    /// </summary>
    internal static unsafe uint GetRangeStart(ByteRangeCodecAlt* codec, byte* data) => (uint)(*data);

    internal static unsafe uint GetRangeEnd(ByteRangeCodecAlt* codec, byte* data) => (uint)(*(data + 1));

    /// <summary>
    /// Fills two optional two-byte bounds from the format info. A null lower or upper pointer
    /// simply skips that half.
    /// </summary>
    internal static unsafe int WriteFormatBounds(FormatCodec* codec, byte* lower, byte* upper, NativeFormatInfo* info, NativeFormatOptions* options)
    {
        // lower[0] takes info byte 9, and lower[1] takes the low byte of the int at info+8, so the
        // two bytes land in reverse order of their position in info.
        if (lower != null)
        {
            *lower = *(byte*)((ulong)info + 9UL);
            *(sbyte*)((ulong)lower + 1UL) = (sbyte)(*(int*)((ulong)info + 8UL));
        }

        // The upper bound is always the fixed pair 0xFF, 0xFF, whatever info and options hold.
        if (upper != null)
        {
            *upper = unchecked((byte)(sbyte)-1);
            *(sbyte*)((ulong)upper + 1UL) = unchecked((sbyte)-1);
        }

        // There is no failure path; the result is always zero.
        return 0;
    }

    internal static unsafe uint GetRangeStart(OffsetByteRangeCodec* codec, byte* data) => (uint)(*data);

    /// <summary>
    /// The end is the codec's int at offset 12 plus the length in data byte 1, minus one. For
    /// example, a base of 10 and a length of 4 give an end of 13. A length of 0 gives one less than
    /// the base.
    /// </summary>
    internal static unsafe uint GetRangeEnd(OffsetByteRangeCodec* codec, byte* data) => (uint)(*(int*)((ulong)codec + 12UL) + *(data + 1) - 1);

    /// <summary>
    /// The start is the big-endian 16-bit value in data bytes 0 and 1. For example, bytes 01 02
    /// give 258.
    /// </summary>
    internal static unsafe uint GetRangeStart(OffsetWordRangeCodec* codec, byte* data) => (uint)(ushort)(*data << 8) | (uint)(*(data + 1));

    /// <summary>
    /// The end is the base at codec+12 plus the big-endian length in data bytes 2 and 3, minus one.
    /// For example, a base of 100 and bytes 00 05 give 104. The sum is unsigned, so a zero length
    /// with a zero base wraps to uint.MaxValue.
    /// </summary>
    internal static unsafe uint GetRangeEnd(OffsetWordRangeCodec* codec, byte* data) => (uint)(*(int*)((ulong)codec + 12UL)) + ((uint)(ushort)(*(data + 2) << 8) | (uint)(*(data + 3))) - 1u;

    /// <summary>
    /// These three accessors read the record's int fields at offsets 8, 12 and 24; GetFormattedSize
    /// uses the same offsets.
    /// </summary>
    internal static unsafe uint GetBaseOffset(CountRecord* record) => (uint)(*(int*)((ulong)record + 8UL));

    internal static unsafe uint GetElementSize(CountRecord* record) => (uint)(*(int*)((ulong)record + 12UL));

    internal static unsafe uint GetFixedCount(CountRecord* record) => (uint)(*(int*)((ulong)record + 24UL));

    /// <summary>
    /// The size is the byte at record+4 plus the base at +8. Each element beyond the fixed count,
    /// taken from the info int at +16, adds one element size. For example, with byte 2, base 6, a
    /// fixed count of 1, a count of 3 and an element size of 4, the result is 8 + 2*4 = 16. The
    /// sizeInfo argument is not read.
    /// </summary>
    internal static unsafe uint GetFormattedSize(CountRecord* record, NativeFormatInfo* info, NativeSizeInfo* sizeInfo)
    {
        uint size = (uint)(*(byte*)((ulong)record + 4UL) + *(int*)((ulong)record + 8UL));
        uint count = (uint)(*(int*)((ulong)info + 16UL));
        uint fixedCount = (uint)(*(int*)((ulong)record + 24UL));
        // When the count is at or below the fixed count, nothing is added, so the subtraction
        // below never goes negative.
        if (count > fixedCount)
        {
            size = (count - fixedCount) * (uint)(*(int*)((ulong)record + 12UL)) + size;
        }

        return size;
    }

    /// <summary>
    /// A non-null resolver gets the first chance to name the address. Returning null from it falls
    /// back to the numeric form.
    /// </summary>
    internal static string FormatGroupAddress(ushort address, AddressNameResolver resolver)
    {
        string text = null;
        if (resolver != null)
        {
            text = resolver(address);
        }

        if (text == null)
        {
            // The top 5 bits, the next 3 bits and the low 8 bits are joined with slashes. For
            // example, 0x0A03 gives 1 >> 11, then (10 & 7) = 2, then 3, so the text is "1/2/3".
            text = string.Format("{0}/{1}/{2}", address >> 11, (address >> 8) & 7, address & 0xFF);
        }

        return text;
    }

    /// <summary>
    /// Hands the stored pointer to the caller and zeroes the slot, so the slot no longer refers to
    /// it.
    /// </summary>
    internal static unsafe CharacterSource* DetachValue(SafeHandleSlot* slot)
    {
        // The current value is passed to e before it is read and cleared.
        e(*(int*)slot);
        int value = *(int*)slot;
        *(int*)slot = 0;
        return (CharacterSource*)value;
    }

    internal static unsafe HandleSlot* GetHandleSlot(SafeHandleSlot* slot, int index)
    {
        return cne(slot, index);
    }

    /// <summary>
    /// Fills an empty slot with a new array. Both bounds and a nonzero dimension count are
    /// required, or an invalid-argument style code is returned. The element type 8 is passed to a
    /// unchanged.
    /// </summary>
    internal static unsafe int CreateStringArray(SafeHandleSlot* slot, NativeSafeArray* bounds, uint dimensions)
    {
        // A slot that already holds a value is left untouched and the call fails at once.
        if (*(int*)slot != 0)
        {
            return -2147467259;
        }

        if (bounds != null && dimensions != 0)
        {
            CharacterSource* array = a((ushort)8, dimensions, bounds);
            *(int*)slot = (int)array;
            // The slot has already been set to the null result here, so a failed allocation leaves
            // it zero and a later call can pass the check above.
            if (array == null)
            {
                return -2147024882;
            }

            // On success the method returns whatever d reports for the new array.
            return d(array);
        }

        return -2147024809;
    }

    /// <summary>
    /// Returns null for a null pointer. Otherwise it counts bytes up to the terminating zero and
    /// passes the text and that count to cdj; the count does not include the terminator.
    /// </summary>
    internal static unsafe string AnsiToManagedString(sbyte* text)
    {
        if (text == null)
        {
            return null;
        }

        sbyte* end = text;
        // An empty string skips the scan, so end stays at text and the length is 0.
        if (*text != 0)
        {
            do
            {
                end++;
            }
            while (*end != 0);
        }

        int length = (int)((int)end - (int)text);
        return cdj(text, (uint)length);
    }

    /// <summary>
    /// Lengths above int.MaxValue are rejected before the cast to int could turn them negative. The
    /// call passes a null output with size zero, and its result is used as the character count.
    /// </summary>
    internal static unsafe uint GetWideCharCount(sbyte* text, uint length)
    {
        if (length > int.MaxValue)
        {
            throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
        }

        uint num = (uint)a(3u, 0u, text, (int)length, null, 0);
        // A zero result only counts as a failure when there was input, so an empty string gives 0
        // + 1 = 1.
        if (num == 0 && length != 0)
        {
            throw new ArgumentException("Conversion from MultiByte to WideChar failed.  Please check the content of the string and/or locale settings.");
        }

        // One extra slot is added for the terminating zero.
        return num + 1;
    }

    /// <summary>
    /// Stores the pointer returned by ddq in the buffer's first field and returns the same buffer
    /// for chaining.
    /// </summary>
    internal static unsafe WideCharBuffer* AllocateWideBuffer(WideCharBuffer* buffer, uint count)
    {
        // Two bytes are requested per character. A count above int.MaxValue asks for uint.MaxValue
        // bytes instead, because the shift would wrap; for example, 0x80000001 << 1 gives just 2.
        uint byteCount = ((count > int.MaxValue) ? uint.MaxValue : (count << 1));
        *(int*)buffer = (int)ddq(byteCount);
        return buffer;
    }

    /// <summary>
    /// Passes the stored pointer to k; the field itself is not cleared, so calling this twice hands
    /// k the same value again.
    /// </summary>
    internal static unsafe void FreeWideBuffer(WideCharBuffer* buffer)
    {
        k(*(int*)buffer);
    }

    /// <summary>
    /// Converts sourceLength bytes into target and then writes a zero terminator after the
    /// converted characters. Both lengths must fit in an int.
    /// </summary>
    internal static unsafe void ConvertToWideChars(char* target, uint targetLength, sbyte* source, uint sourceLength)
    {
        if (targetLength > int.MaxValue || sourceLength > int.MaxValue)
        {
            throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
        }

        uint num = (uint)a(3u, 0u, source, (int)sourceLength, target, (int)targetLength);
        // The result must leave room for the terminator, so num >= targetLength fails. A zero
        // result is only accepted when targetLength is 1, the size that holds just the terminator.
        if (num >= targetLength || (num == 0 && targetLength != 1))
        {
            throw new ArgumentException("Conversion from MultiByte to WideChar failed.  Please check the content of the string and/or locale settings.");
        }

        *(ushort*)((ulong)(num << 1) + (ulong)target) = 0;
    }

    internal static unsafe char* GetWideChars(WideCharBuffer* buffer)
    {
        return (char*)(*(int*)buffer);
    }

    /// <summary>
    /// Writes first at offset 0 and second at offset 4, then returns the same pair.
    /// </summary>
    internal static unsafe UIntIntPair* InitPair(UIntIntPair* pair, uint first, int second)
    {
        *(uint*)pair = first;
        *(int*)((ulong)pair + 4UL) = second;
        return pair;
    }

    /// <summary>
    /// Like DetachValue but with no call before reading: the caller gets the pointer and the slot
    /// is zeroed.
    /// </summary>
    internal static unsafe char* DetachString(HandleSlot* slot)
    {
        int value = *(int*)slot;
        *(int*)slot = 0;
        return (char*)value;
    }

    /// <summary>
    /// Replaces the slot's string with a copy of text made by d, or clears it when text is null.
    /// The old value is passed to ddo first.
    /// </summary>
    internal static unsafe HandleSlot* AssignChars(HandleSlot* slot, char* text)
    {
        uint current = *(uint*)slot;
        // Assigning the string the slot already holds does nothing, so the current value is never
        // passed to ddo and then copied.
        if (text != (char*)current)
        {
            ddo(current);
            if (text != null)
            {
                char* copy = d(text);
                *(uint*)slot = (uint)copy;
                // The null copy has already been stored, so the slot is zero when c is called with
                // the failure code.
                if (copy == null)
                {
                    c(-2147024882);
                }
            }
            else
            {
                *(int*)slot = 0;
            }
        }

        return slot;
    }

    /// <summary>
    /// Each holder helper casts the holder to its record type. Release passes it to c, and compare
    /// passes the other record first and the holder second.
    /// </summary>
    internal static unsafe void ReleaseBlockHolder(BlockHolder* holder)
    {
        c((BlockRecord*)holder);
    }

    internal static unsafe int CompareBlockHolder(BlockHolder* holder, BlockRecord* other)
    {
        return a(other, (BlockRecord*)holder);
    }

    internal static unsafe BlockHolder* AssignBlockHolder(BlockHolder* holder, BlockRecord* other)
    {
        // Self-assignment is skipped, so the holder is never released and then copied from itself.
        // Otherwise the current contents are released before a copies other in.
        if ((void*)other != (void*)holder)
        {
            c((BlockRecord*)holder);
            a((BlockRecord*)holder, other);
        }

        return holder;
    }

    internal static unsafe void ReleaseRecordHolder(RecordHolder* holder)
    {
        b((RecordData*)holder);
    }

    internal static unsafe int CompareRecordHolder(RecordHolder* holder, RecordData* other)
    {
        return a(other, (RecordData*)holder);
    }

    /// <summary>
    /// Same pattern as AssignBlockHolder, using b to release and a to copy the RecordData contents.
    /// </summary>
    internal static unsafe RecordHolder* AssignRecordHolder(RecordHolder* holder, RecordData* other)
    {
        if ((void*)other != (void*)holder)
        {
            b((RecordData*)holder);
            a((RecordData*)holder, other);
        }

        return holder;
    }

    internal static unsafe int CompareBufferPair(BufferPair* pair, NativeFormatInfo* other)
    {
        return a(other, (NativeFormatInfo*)pair);
    }

    /// <summary>
    /// Same self-check, release-then-copy order as the holders above, applied to the pair viewed as
    /// NativeFormatInfo.
    /// </summary>
    internal static unsafe BufferPair* AssignBufferPair(BufferPair* pair, NativeFormatInfo* other)
    {
        if ((void*)other != (void*)pair)
        {
            b((NativeFormatInfo*)pair);
            a((NativeFormatInfo*)pair, other);
        }

        return pair;
    }

    internal static unsafe void ReleaseNodeMapHolder(NodeMapHolder* holder)
    {
        c((NodeMap*)holder);
    }

    /// <summary>
    /// These pass-through helpers return their argument unchanged.
    /// </summary>
    internal static unsafe PointerToken* PassThroughPointerToken(PointerToken* token)
    {
        return token;
    }

    internal static unsafe LinkHandle* PassThroughLinkHandle(LinkHandle* handle)
    {
        return handle;
    }

    internal static unsafe DelegateItem* PassThroughDelegateItem(DelegateItem* item)
    {
        return item;
    }

    /// <summary>
    /// Zeroes all 16 bytes of classId as four ints and reports zero; the block is not read.
    /// </summary>
    internal static unsafe int GetEmptyClassId(GcHandleBlock* block, ClassIdValue* classId)
    {
        *(int*)classId = 0;
        *(int*)((ulong)classId + 4UL) = 0;
        *(int*)((ulong)classId + 8UL) = 0;
        *(int*)((ulong)classId + 12UL) = 0;
        return 0;
    }

    /// <summary>
    /// Always returns the same negative failure code, whatever arguments are given.
    /// </summary>
    internal static unsafe int RejectClassId(GcHandleBlock* block, ClassIdValue classId)
    {
        return -2147467263;
    }

    /// <summary>
    /// Always returns 1 without reading its arguments.
    /// </summary>
    internal static unsafe int ReturnFalseResult(GcHandleBlock* block, GuidBlock* guid)
    {
        return 1;
    }

    /// <summary>
    /// The end iterator points at the map's header node, the pointer kept at map+4.
    /// </summary>
    internal static unsafe MapIterator* MapEnd(NodeMap* map, MapIterator* result)
    {
        *(uint*)result = *(uint*)((ulong)map + 4UL);
        return result;
    }

    internal static unsafe ZeroableSlot* ClearSlotValue(ZeroableSlot* slot)
    {
        *(int*)slot = 0;
        return slot;
    }

    /// <summary>
    /// Iterators are equal exactly when they hold the same node pointer in their first field.
    /// </summary>
    internal static unsafe bool IteratorNotEquals(MapConstIterator* left, MapConstIterator* right)
    {
        return ((*(uint*)left != *(uint*)right) ? true : false) != false;
    }

    /// <summary>
    /// A node's entry starts 12 bytes in, after the left, parent and right pointers at offsets 0, 4
    /// and 8.
    /// </summary>
    internal static unsafe MapEntry* GetIteratorValue(MapIteratorBase* iterator)
    {
        return (MapEntry*)(*(uint*)iterator + 12);
    }

    /// <summary>
    /// Stores the node pointer that a returns for the key. When nothing matches, it can be compared
    /// against MapEnd.
    /// </summary>
    internal static unsafe MapIterator* MapFind(NodeMap* map, MapIterator* result, int* key)
    {
        *(uint*)result = (uint)a(map, key);
        return result;
    }

    internal static unsafe InsertResult* MapInsert(NodeMap* map, InsertResult* result, int* key)
    {
        a(map, result, key);
        return result;
    }

    /// <summary>
    /// Passes the int at offset 4 to j. InsertAt views a NodeMap as its allocator, and in a NodeMap
    /// that offset holds the header node.
    /// </summary>
    internal static unsafe void ReleaseAllocator(NodeAllocator* allocator)
    {
        j(*(int*)((ulong)allocator + 4UL));
    }

    /// <summary>
    /// The key is the first int of the entry, so it sits at node+12.
    /// </summary>
    internal static unsafe int* GetNodeKey(MapTraits.Node* node)
    {
        return (int*)((ulong)node + 12UL);
    }

    internal static unsafe NativeCopyMarkerJ* PassThroughCopyMarker(NativeCopyMarkerJ* marker)
    {
        return marker;
    }

    /// <summary>
    /// Keys are ordered by plain signed int comparison, so negative keys sort before positive ones.
    /// </summary>
    internal static unsafe bool KeyLess(KeyComparer* comparer, int* left, int* right)
    {
        return ((*left < *right) ? true : false) != false;
    }

    internal static unsafe bool IteratorEquals(MapConstIterator* left, MapConstIterator* right)
    {
        return ((*(uint*)left == *(uint*)right) ? true : false) != false;
    }

    internal static unsafe MapEntry* GetIteratorValueConst(MapIteratorBase* iterator)
    {
        return (MapEntry*)(*(uint*)iterator + 12);
    }

    internal static unsafe MapTraits.Node* GetIteratorNode(MapIteratorBase* iterator)
    {
        return (MapTraits.Node*)(*(uint*)iterator);
    }

    internal static unsafe MapIterator* InitIterator(MapIterator* iterator, MapTraits.Node* node, NodeAllocator* allocator)
    {
        *(uint*)iterator = (uint)node;
        return iterator;
    }

    internal static unsafe MapEntry* GetIteratorEntry(MapIterator* iterator)
    {
        return (MapEntry*)(*(uint*)iterator + 12);
    }

    /// <summary>
    /// An entry is 8 bytes: the key at offset 0 and the value pointer stored as a 32-bit int at
    /// offset 4.
    /// </summary>
    internal static unsafe MapEntry* InitEntry(MapEntry* entry, int* key, GcHandleBlock** value)
    {
        *(int*)entry = *key;
        *(int*)((ulong)entry + 4UL) = *(int*)value;
        return entry;
    }

    internal static unsafe MapEntry* GetNodeEntry(MapTraits.Node* node)
    {
        return (MapEntry*)((ulong)node + 12UL);
    }

    internal static unsafe NativeCopyMarkerJ* AssignFrom(NativeCopyMarkerJ* marker, NativeCopyMarkerJ* other)
    {
        return marker;
    }

    /// <summary>
    /// The count is ignored, and the node is freed with j on its own.
    /// </summary>
    internal static unsafe void FreeNode(NodeStorage* storage, MapTraits.Node* node, uint count)
    {
        j((void*)node);
    }

    internal static unsafe MapConstIterator* InitConstIterator(MapConstIterator* iterator, MapTraits.Node* node, NodeAllocator* allocator)
    {
        *(uint*)iterator = (uint)node;
        return iterator;
    }

    internal static unsafe MapEntry* GetConstIteratorEntry(MapConstIterator* iterator)
    {
        return (MapEntry*)(*(uint*)iterator + 12);
    }

    internal static unsafe MapEntryRef* InitEntryRef(MapEntryRef* entry, int* key, GcHandleBlock** value)
    {
        *(int*)entry = *key;
        *(int*)((ulong)entry + 4UL) = *(int*)value;
        return entry;
    }

    /// <summary>
    /// Frees every node under node, without freeing node's parent or the map's header. Nodes whose
    /// byte 21 is nonzero mark the end of a branch and are never freed.
    /// </summary>
    internal static unsafe void EraseSubtree(NodeMap* map, MapTraits.Node* node)
    {
        MapTraits.Node* next = node;
        if (*(sbyte*)((ulong)node + 21UL) == 0)
        {
            do
            {
                // The right subtree is freed by recursion, and the left branch is walked by the
                // loop, so recursion only goes as deep as the right links.
                EraseSubtree(map, (MapTraits.Node*)(*(uint*)((ulong)next + 8UL)));
                // The left child is read before the node is freed, because the pointer cannot be
                // read from freed memory.
                next = (MapTraits.Node*)(*(uint*)next);
                j((void*)node);
                node = next;
            }
            while (*(sbyte*)((ulong)next + 21UL) == 0);
        }
    }

    /// <summary>
    /// The header's three link fields double as map-wide slots: offset 0 is read as the leftmost
    /// node, offset 4 as the root and offset 8 as the rightmost node.
    /// </summary>
    internal static unsafe MapTraits.Node** GetLeftmostSlot(NodeMap* map)
    {
        return (MapTraits.Node**)(*(uint*)((ulong)map + 4UL));
    }

    internal static unsafe MapTraits.Node** GetRightmostSlot(NodeMap* map)
    {
        return (MapTraits.Node**)(*(uint*)((ulong)map + 4UL) + 8);
    }

    internal static unsafe MapTraits.Node** GetRootSlot(NodeMap* map)
    {
        return (MapTraits.Node**)(*(uint*)((ulong)map + 4UL) + 4);
    }

    /// <summary>
    /// Byte 20 of a node is read as its color, and byte 21 as the nil flag that EraseSubtree tests.
    /// </summary>
    internal static unsafe sbyte* GetNodeColor(MapTraits.Node* node)
    {
        return (sbyte*)((ulong)node + 20UL);
    }

    internal static unsafe sbyte* GetNodeIsNil(MapTraits.Node* node)
    {
        return (sbyte*)((ulong)node + 21UL);
    }

    internal static unsafe MapTraits.Node** GetLeftSlot(MapTraits.Node* node)
    {
        return (MapTraits.Node**)node;
    }

    internal static unsafe MapTraits.Node** GetParentSlot(MapTraits.Node* node)
    {
        return (MapTraits.Node**)((ulong)node + 4UL);
    }

    internal static unsafe MapTraits.Node** GetRightSlot(MapTraits.Node* node)
    {
        return (MapTraits.Node**)((ulong)node + 8UL);
    }

    internal static unsafe MapTraits* InitMapTraits(MapTraits* traits, KeyComparer* comparer, NativeCopyMarkerJ* marker)
    {
        return traits;
    }

    /// <summary>
    /// The count is passed straight to a with a second argument of 0.
    /// </summary>
    internal static unsafe MapTraits.Node* AllocateNode(NodeStorage* storage, uint count)
    {
        return (MapTraits.Node*)a(count, 0);
    }

    internal static unsafe MapConstIterator* ResetConstIterator(MapConstIterator* iterator)
    {
        cny((MapIteratorBase*)iterator);
        return iterator;
    }

    internal static unsafe MapIteratorBase* InitIteratorBase(MapIteratorBase* iterator, MapTraits.Node* node, NodeAllocator* allocator)
    {
        *(uint*)iterator = (uint)node;
        return iterator;
    }

    internal static unsafe ComparerHolder* InitComparerHolder(ComparerHolder* holder, KeyComparer comparer)
    {
        return holder;
    }

    /// <summary>
    /// The node for entry is built first by a, with the map viewed as its allocator, and then
    /// placed with the hint.
    /// </summary>
    internal static unsafe MapIterator* InsertAt(NodeMap* map, MapIterator* result, MapConstIterator hint, MapEntry* entry)
    {
        a(map, result, hint, a((NodeAllocator*)map, entry));
        return result;
    }

    internal static unsafe int* GetEntryKey(MapEntry* entry)
    {
        return (int*)entry;
    }

    internal static unsafe GcHandleBlock** PassThroughHandlePointer(GcHandleBlock** value)
    {
        return value;
    }

    internal static unsafe MapEntry* PassThroughEntry(MapEntry* entry)
    {
        return entry;
    }

    internal static unsafe void DestroyEntry(NativeCopyMarkerJ* marker, MapEntry* entry)
    {
    }

    internal static unsafe NodeStorage* InitNodeStorage(NodeStorage* storage, NativeCopyMarkerJ* marker)
    {
        return storage;
    }

    internal static unsafe void DestroyEntryAlt(NativeCopyMarkerJ* marker, MapEntry* entry)
    {
    }

    /// <summary>
    /// The element count is the int at map+8.
    /// </summary>
    internal static unsafe uint GetMapSize(NodeMap* map)
    {
        return (uint)(*(int*)((ulong)map + 8UL));
    }

    internal static unsafe MapConstIterator* ClearConstIterator(MapConstIterator* iterator)
    {
        *(int*)iterator = 0;
        return iterator;
    }

    internal static unsafe MapConstIterator* InitConstIteratorDefault(MapConstIterator* iterator)
    {
        coh((MapIteratorBase*)iterator);
        return iterator;
    }

    /// <summary>
    /// Returns a fixed limit that does not depend on the map; GetMaxSize returns the same constant.
    /// </summary>
    internal static unsafe uint GetMapMaxSize(NodeMap* map)
    {
        return 536870911u;
    }

    internal static unsafe MapIteratorBase* ClearIteratorBase(MapIteratorBase* iterator)
    {
        *(int*)iterator = 0;
        return iterator;
    }

    internal static unsafe MapIterator* InitIteratorDefault(MapIterator* iterator)
    {
        coh((MapIteratorBase*)iterator);
        return iterator;
    }

    internal static unsafe uint GetMaxSize(NativeCopyMarkerJ* marker)
    {
        return 536870911u;
    }

    internal static unsafe MapEntry* PassThroughEntryAlt(MapEntry* entry)
    {
        return entry;
    }

    internal static unsafe CpuRef* PassThroughCpuRefIterator(CpuRef* reference, MapIterator* iterator)
    {
        return reference;
    }

    internal static unsafe MapIterator* PassThroughIterator(MapIterator* iterator)
    {
        return iterator;
    }

    internal static unsafe void DestroyEntryValue(MapEntry* entry)
    {
    }

    internal static unsafe MapIterator* PassThroughIteratorAlt(MapIterator* iterator)
    {
        return iterator;
    }

    internal static unsafe MapIterator* ResetIterator(MapIterator* iterator)
    {
        cny((MapIteratorBase*)iterator);
        return iterator;
    }

    /// <summary>
    /// Copies the key and value from source into target when target is not null. The flag is set
    /// only after the copy, so if the copy throws, the finally block passes the same target pointer
    /// twice to b.
    /// </summary>
    internal static unsafe void ConstructEntry(NativeCopyMarkerJ* marker, MapEntry* target, MapEntry* source)
    {
        MapEntry* allocated = target;
        bool constructed = false;
        try
        {
            if (target != null)
            {
                *(int*)target = *(int*)source;
                *(int*)((ulong)target + 4UL) = *(int*)((ulong)source + 4UL);
            }

            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                b((void*)allocated, (void*)target);
            }
        }
    }

    /// <summary>
    /// Identical to ConstructEntry.
    /// </summary>
    internal static unsafe void ConstructEntryAlt(NativeCopyMarkerJ* marker, MapEntry* target, MapEntry* source)
    {
        MapEntry* allocated = target;
        bool constructed = false;
        try
        {
            if (target != null)
            {
                *(int*)target = *(int*)source;
                *(int*)((ulong)target + 4UL) = *(int*)((ulong)source + 4UL);
            }

            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                b((void*)allocated, (void*)target);
            }
        }
    }

    /// <summary>
    /// Copies both 4-byte fields with no null check, so target and source must both be valid.
    /// </summary>
    internal static unsafe MapEntry* CopyEntry(MapEntry* target, MapEntry* source)
    {
        *(int*)target = *(int*)source;
        *(int*)((ulong)target + 4UL) = *(int*)((ulong)source + 4UL);
        return target;
    }

    internal static unsafe MapEntryRef* InitEntryRefAlt(MapEntryRef* entry, int* key, GcHandleBlock** value)
    {
        *(int*)entry = *key;
        *(int*)((ulong)entry + 4UL) = *(int*)value;
        return entry;
    }

    internal static unsafe int* PassThroughInt(int* value)
    {
        return value;
    }

    internal static unsafe GcHandleBlock** PassThroughHandlePointerAlt(GcHandleBlock** value)
    {
        return value;
    }

    internal static unsafe int* PassThroughIntAlt(int* value)
    {
        return value;
    }

    /// <summary>
    /// These two helpers zero the first int of their argument and return it.
    /// </summary>
    internal static unsafe OwnerRef* ClearOwnerRef(OwnerRef* owner)
    {
        *(int*)owner = 0;
        return owner;
    }

    internal static unsafe ValueRef* ClearValueRef(ValueRef* reference)
    {
        *(int*)reference = 0;
        return reference;
    }

    /// <summary>
    /// Self-assignment is skipped. Otherwise a copies source into target, and its negative result
    /// is the failure signal.
    /// </summary>
    internal static unsafe ErrorInfo* AssignErrorInfo(ErrorInfo* target, ComparableHandle* source)
    {
        if ((void*)target != (void*)source)
        {
            int num = a((ComparableHandle*)target, source);
            // On failure, target is tagged with 10 in its first short and the code is stored at
            // offset 8, before c is called with that code.
            if (num < 0)
            {
                *(short*)target = 10;
                *(int*)((ulong)target + 8UL) = num;
                c(num);
            }
        }

        return target;
    }

    /// <summary>
    /// Each ResourceName value maps to the NativeResourceKind one higher. For example, name 0 gives
    /// kind 1.
    /// </summary>
    internal static NativeResourceKind ToResourceKind(Cyteza.Ets.Xml.ObjectModel.ResourceName name)
    {
        return (NativeResourceKind)((int)name + 1);
    }

    /// <summary>
    /// The tag at offset 0 selects the address space, which is always tag minus one for tags 2 to
    /// 12. The start address comes from the int at offset 8, the interface object ref from the
    /// ushort at 4 and the property id from the ushort at 6. Each value that is set also sets its
    /// Specified flag.
    /// </summary>
    internal static unsafe Cyteza.Ets.Xml.ObjectModel.ResourceLocation ReadResourceLocation(VariantHeader* header)
    {
        Cyteza.Ets.Xml.ObjectModel.ResourceLocation resourceLocation = new Cyteza.Ets.Xml.ObjectModel.ResourceLocation();
        Cyteza.Ets.Xml.ObjectModel.ResourceLocation result;
        switch (*(uint*)header)
        {
            // Any other tag, including 0 and 1, returns a ResourceLocation with nothing set.
            default:
                result = resourceLocation;
                break;
            case 2u:
                resourceLocation.AddressSpace = (Cyteza.Ets.Xml.ObjectModel.ResourceAddrSpace)1;
                resourceLocation.StartAddress = (uint)(*(int*)((ulong)header + 8UL));
                resourceLocation.StartAddressSpecified = true;
                result = resourceLocation;
                break;
            case 3u:
                resourceLocation.AddressSpace = (Cyteza.Ets.Xml.ObjectModel.ResourceAddrSpace)2;
                resourceLocation.StartAddress = (uint)(*(int*)((ulong)header + 8UL));
                resourceLocation.StartAddressSpecified = true;
                result = resourceLocation;
                break;
            case 4u:
                resourceLocation.AddressSpace = (Cyteza.Ets.Xml.ObjectModel.ResourceAddrSpace)3;
                resourceLocation.InterfaceObjectRef = *(ushort*)((ulong)header + 4UL);
                resourceLocation.InterfaceObjectRefSpecified = true;
                resourceLocation.PropertyID = *(ushort*)((ulong)header + 6UL);
                resourceLocation.PropertyIDSpecified = true;
                resourceLocation.StartAddress = (uint)(*(int*)((ulong)header + 8UL));
                resourceLocation.StartAddressSpecified = true;
                result = resourceLocation;
                break;
            case 5u:
                resourceLocation.AddressSpace = (Cyteza.Ets.Xml.ObjectModel.ResourceAddrSpace)4;
                resourceLocation.InterfaceObjectRef = *(ushort*)((ulong)header + 4UL);
                resourceLocation.InterfaceObjectRefSpecified = true;
                resourceLocation.PropertyID = *(ushort*)((ulong)header + 6UL);
                resourceLocation.PropertyIDSpecified = true;
                resourceLocation.StartAddress = (uint)(*(int*)((ulong)header + 8UL));
                resourceLocation.StartAddressSpecified = true;
                result = resourceLocation;
                break;
            case 6u:
                resourceLocation.AddressSpace = (Cyteza.Ets.Xml.ObjectModel.ResourceAddrSpace)5;
                resourceLocation.StartAddress = (uint)(*(int*)((ulong)header + 8UL));
                resourceLocation.StartAddressSpecified = true;
                result = resourceLocation;
                break;
            case 7u:
                resourceLocation.AddressSpace = (Cyteza.Ets.Xml.ObjectModel.ResourceAddrSpace)6;
                resourceLocation.StartAddress = (uint)(*(int*)((ulong)header + 8UL));
                resourceLocation.StartAddressSpecified = true;
                result = resourceLocation;
                break;
            // Tags 8, 9 and 10 carry only an address space; no address or reference fields are
            // read.
            case 8u:
                resourceLocation.AddressSpace = (Cyteza.Ets.Xml.ObjectModel.ResourceAddrSpace)7;
                result = resourceLocation;
                break;
            case 9u:
                resourceLocation.AddressSpace = (Cyteza.Ets.Xml.ObjectModel.ResourceAddrSpace)8;
                result = resourceLocation;
                break;
            case 10u:
                resourceLocation.AddressSpace = (Cyteza.Ets.Xml.ObjectModel.ResourceAddrSpace)9;
                result = resourceLocation;
                break;
            case 11u:
                resourceLocation.AddressSpace = (Cyteza.Ets.Xml.ObjectModel.ResourceAddrSpace)10;
                resourceLocation.InterfaceObjectRef = *(ushort*)((ulong)header + 4UL);
                resourceLocation.InterfaceObjectRefSpecified = true;
                resourceLocation.PropertyID = *(ushort*)((ulong)header + 6UL);
                resourceLocation.PropertyIDSpecified = true;
                // In this case the int at offset 8 holds two values. Its top byte (byte 11) is the
                // occurrence, and its low 24 bits are the start address. For example, 0x02000010
                // gives occurrence 2 and start address 16.
                resourceLocation.Occurrence = *(byte*)((ulong)header + 8UL + 3UL);
                resourceLocation.StartAddress = (uint)((uint)(*(int*)((ulong)header + 8UL)) & 0xFFFFFF);
                resourceLocation.StartAddressSpecified = true;
                result = resourceLocation;
                break;
            case 12u:
                resourceLocation.AddressSpace = (Cyteza.Ets.Xml.ObjectModel.ResourceAddrSpace)11;
                resourceLocation.InterfaceObjectRef = *(ushort*)((ulong)header + 4UL);
                resourceLocation.InterfaceObjectRefSpecified = true;
                resourceLocation.PropertyID = *(ushort*)((ulong)header + 6UL);
                resourceLocation.PropertyIDSpecified = true;
                resourceLocation.StartAddress = (uint)(*(int*)((ulong)header + 8UL));
                resourceLocation.StartAddressSpecified = true;
                result = resourceLocation;
                break;
        }

        return result;
    }
}
