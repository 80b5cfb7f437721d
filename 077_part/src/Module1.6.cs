/*
 * Helpers that work directly on native memory laid out as fixed byte offsets. They keep UTF-16
 * strings in slots whose first word is the buffer pointer, turn native status values into HRESULT
 * codes, and encode resource locations into a 12-byte header. Most of the rest are small accessors
 * over two layouts. One is a growable 16-bit vector made of first, last and end pointers at
 * offsets 0, 4 and 8. The other is a pair of linked node trees whose head node is stored at offset
 * 4 of the tree object. Each offset is read and written by several helpers, so changing one layout
 * means changing every accessor that uses it.
 */
using Cyteza.Ets.Xml.ObjectModel;

internal partial class Module1
{
    private const int HResultOutOfMemory = -2147024882;
    private const int HResultInvalidArgument = -2147024809;
    private const int HResultFail = -2147467259;
    private const int HResultArithmeticOverflow = -2147024362;

    /// <summary>
    /// Runs a and maps its status result. Statuses 0 and 80 return normally. 12 is reported with
    /// the out-of-memory code, 22 and 34 with the invalid-argument code, and every other status
    /// with the generic failure code through c.
    /// </summary>
    internal static unsafe void ThrowForStatusCode(void* destination, uint destinationSize, void* source, uint count)
    {
        switch (a(destination, destinationSize, source, count))
        {
            case 0:
            case 80:
                return;
            case 12:
                c(HResultOutOfMemory);
                break;
            case 22:
            case 34:
                c(HResultInvalidArgument);
                break;
            default:
                c(HResultFail);
                break;
        }
    }

    /// <summary>
    /// Builds a new buffer holding the old slot text followed by length characters of text, then
    /// swaps it into the slot. It returns 0 or an HRESULT and does not throw for bad input. For
    /// example, old text of 3 chars plus 2 new chars gives newLength 5 and newBytes 10. Six bytes
    /// are copied first, then 4 bytes at buffer+3, and the terminator goes at index 5.
    /// </summary>
    internal static unsafe int AppendString(HandleSlot* slot, char* text, int length)
    {
        // A null source is a successful no-op, whatever length says.
        if (text == null)
        {
            return 0;
        }
        char* current = *(char**)slot;
        // An empty append onto existing text changes nothing. An empty append onto a null slot
        // still goes on and allocates, so the slot ends up with a terminated empty buffer.
        if (current != null && length == 0)
        {
            return 0;
        }
        if (length < 0)
        {
            return HResultInvalidArgument;
        }
        uint oldLength = c(current);
        // Checks that the character count fits in 32 bits before adding. The byte sizes are then
        // computed in 64 bits so the doubling cannot wrap unseen.
        if (uint.MaxValue - oldLength < (uint)length)
        {
            return HResultArithmeticOverflow;
        }
        uint newLength = oldLength + (uint)length;
        ulong newBytes = newLength * 2ul;
        if (newBytes > uint.MaxValue)
        {
            return HResultArithmeticOverflow;
        }
        ulong oldBytes = oldLength * 2ul;
        if (oldBytes > uint.MaxValue)
        {
            return HResultArithmeticOverflow;
        }
        // A null result from ddd is the only allocation failure path, and it leaves the slot
        // untouched.
        char* buffer = ddd(null, newLength);
        if (buffer == null)
        {
            return HResultOutOfMemory;
        }
        // Old text is copied only when there is any. The destination size passed is the whole new
        // buffer, and the copy count is only the old bytes.
        if (c(current) > 0u)
        {
            ThrowForStatusCode(buffer, (uint)newBytes, current, (uint)oldBytes);
        }
        uint appendBytes = (uint)(length * 2);
        // The appended text lands right after the old characters, at element index oldLength.
        ThrowForStatusCode(buffer + oldLength, appendBytes, text, appendBytes);
        buffer[newLength] = '\0';
        // The old buffer is handed to ddo only after both copies succeed and before the slot is
        // overwritten. If a copy status throws, the slot still holds the old pointer.
        ddo(current);
        *(char**)slot = buffer;
        return 0;
    }

    internal static unsafe int GetStringLength(char* text)
    {
        return ddr(text);
    }

    /// <summary>
    /// The length comes from ddr, so text must be terminated. A null text still ends as the no-op
    /// in AppendString.
    /// </summary>
    internal static unsafe int AppendCString(HandleSlot* slot, char* text)
    {
        int length = ddr(text);
        return AppendString(slot, text, length);
    }

    /// <summary>
    /// With no fallback, the variant itself is passed as both target and source to a, together with
    /// a zero and the given type.
    /// </summary>
    internal static unsafe int ResolveFallbackPointer(ErrorInfo* variant, ushort type, ComparableHandle* fallback)
    {
        ComparableHandle* source = fallback;
        if (fallback == null)
        {
            source = (ComparableHandle*)variant;
        }
        return a((ComparableHandle*)variant, source, (ushort)0, type);
    }

    internal static unsafe bgz* ResetHandle(bgz* handle)
    {
        *(int*)handle = 0;
        return handle;
    }

    /// <summary>
    /// Sets the slot from a byte string of the given length. A non-zero length with no text
    /// allocates an uninitialized buffer of length characters, while any other input is converted
    /// by b.
    /// </summary>
    internal static unsafe HandleSlot* AssignFromBytes(HandleSlot* slot, int length, sbyte* text)
    {
        if (length < 0)
        {
            // A negative length is reported through c before anything is stored. Execution
            // continues only if c returns.
            c(HResultInvalidArgument);
        }
        if (length != 0 && text == null)
        {
            char* buffer = ddd(null, (uint)length);
            *(char**)slot = buffer;
            if (buffer == null)
            {
                c(HResultOutOfMemory);
            }
            return slot;
        }
        char* converted = b(text, length);
        *(char**)slot = converted;
        // A null conversion is an error only when characters were expected, so a zero length may
        // leave the slot null.
        if (converted == null && length != 0)
        {
            c(HResultOutOfMemory);
        }
        return slot;
    }

    /// <summary>
    /// Looks up a record by index, copies its text and returns false when there is no record or the
    /// copy is null. In both failure cases *result is null.
    /// </summary>
    internal static unsafe bool TryGetStringByIndex(uint index, char** result)
    {
        HeaderRecord* resource = f(index);
        if (resource == null)
        {
            *result = null;
            return false;
        }
        // The record starts with a 16-bit character count, and the UTF-16 characters follow at
        // byte offset 2.
        char* text = ddd((char*)((byte*)resource + 2), (uint)(*(ushort*)resource));
        *result = text;
        return text != null;
    }

    internal static unsafe bool TryAssignByIndex(HandleSlot* slot, uint index)
    {
        // The previous buffer goes to ddo and the slot is nulled first, so on any failure the slot
        // is left null rather than dangling.
        ddo(*(char**)slot);
        *(char**)slot = null;
        HeaderRecord* resource = f(index);
        if (resource == null)
        {
            *(char**)slot = null;
            return false;
        }
        char* text = ddd((char*)((byte*)resource + 2), (uint)(*(ushort*)resource));
        *(char**)slot = text;
        return text != null;
    }

    internal static uint GetDefaultFlags()
    {
        return 3u;
    }

    internal static unsafe tc* AsTcPointer(tc* value)
    {
        return value;
    }

    /// <summary>
    /// Reads the stored pointer and zeroes the source, moving ownership to the caller so the holder
    /// no longer refers to the target.
    /// </summary>
    internal static unsafe NativeComTarget* TakeOwnership(NativeComRef* comRef)
    {
        int target = *(int*)comRef;
        *(int*)comRef = 0;
        return (NativeComTarget*)target;
    }

    /// <summary>
    /// Codes 0 to 11 map to code+1, and anything outside maps to 1; for example 5 gives 6 and 12
    /// gives 1. These are the same tag values WriteResourceLocation stores at offset 0, where
    /// address space 0 also falls to the default tag 1.
    /// </summary>
    internal static ErrorKind MapAddrSpaceToCode(ResourceAddrSpace addressSpace)
    {
        int value = (int)addressSpace;
        if (value < 0 || value > 11)
        {
            return (ErrorKind)1;
        }
        return (ErrorKind)(value + 1);
    }

    /// <summary>
    /// The header is 12 bytes: an int tag at 0, two 16-bit fields at 4 and 6, and an int at 8.
    /// Cases that do not use the 16-bit fields zero them.
    /// </summary>
    internal static unsafe void WriteResourceLocation(ResourceLocation location, VariantHeader* header)
    {
        byte* raw = (byte*)header;
        switch ((int)location.AddressSpace)
        {
            case 1:
                *(int*)raw = 2;
                *(short*)(raw + 6) = 0;
                *(short*)(raw + 4) = 0;
                *(int*)(raw + 8) = (int)location.StartAddress;
                break;
            case 2:
                *(int*)raw = 3;
                *(short*)(raw + 6) = 0;
                *(short*)(raw + 4) = 0;
                *(int*)(raw + 8) = (int)location.StartAddress;
                break;
            case 3:
                *(int*)raw = 4;
                *(ushort*)(raw + 4) = location.InterfaceObjectRef;
                *(ushort*)(raw + 6) = location.PropertyID;
                *(int*)(raw + 8) = (int)location.StartAddress;
                break;
            case 4:
                *(int*)raw = 5;
                *(ushort*)(raw + 4) = location.InterfaceObjectRef;
                *(ushort*)(raw + 6) = location.PropertyID;
                *(int*)(raw + 8) = (int)location.StartAddress;
                break;
            case 5:
                *(int*)raw = 6;
                *(short*)(raw + 6) = 0;
                *(short*)(raw + 4) = 0;
                *(int*)(raw + 8) = (int)location.StartAddress;
                break;
            case 6:
                *(int*)raw = 7;
                *(short*)(raw + 6) = 0;
                *(short*)(raw + 4) = 0;
                *(int*)(raw + 8) = (int)location.StartAddress;
                break;
            case 7:
                *(int*)raw = 8;
                *(short*)(raw + 6) = 0;
                *(short*)(raw + 4) = 0;
                *(int*)(raw + 8) = (int)location.StartAddress;
                break;
            // This case writes only the tag and the address, and the 16-bit fields at 4 and 6 keep
            // their previous contents.
            case 8:
                *(int*)raw = 9;
                *(int*)(raw + 8) = (int)location.StartAddress;
                break;
            // The int at 8 holds PtrResource plus one, and offsets 4 and 6 are left as they were.
            case 9:
                *(int*)raw = 10;
                *(int*)(raw + 8) = (int)location.PtrResource + 1;
                break;
            case 10:
                *(int*)raw = 11;
                *(ushort*)(raw + 4) = location.InterfaceObjectRef;
                *(ushort*)(raw + 6) = location.PropertyID;
                // Packs Occurrence into the top 8 bits and the low 24 bits of StartAddress below
                // it. For example, address 0x00123456 with occurrence 2 becomes 0x02123456, and
                // any address bits above bit 23 are dropped.
                uint occurrence = (uint)location.Occurrence << 24;
                *(int*)(raw + 8) = (int)location.StartAddress & 16777215 | (int)occurrence;
                break;
            case 11:
                *(int*)raw = 12;
                *(ushort*)(raw + 4) = location.InterfaceObjectRef;
                *(short*)(raw + 6) = 7;
                *(int*)(raw + 8) = (int)location.StartAddress;
                break;
            // Unknown address spaces, including 0, produce tag 1 with every other field zeroed.
            default:
                *(int*)raw = 1;
                *(short*)(raw + 6) = 0;
                *(short*)(raw + 4) = 0;
                *(int*)(raw + 8) = 0;
                break;
        }
    }

    /// <summary>
    /// Same read-and-zero transfer as TakeOwnership, so the holder gives up the pointer it returns.
    /// </summary>
    internal static unsafe ReferenceOperand* ReleaseHandle(ReferenceComparer* comparer)
    {
        int target = *(int*)comparer;
        *(int*)comparer = 0;
        return (ReferenceOperand*)target;
    }

    internal static unsafe ne* GetRawPointerQ6(PointerWrapper* wrapper)
    {
        return (ne*)*(int*)wrapper;
    }

    internal static unsafe sbyte* GetSbytePointer(StringCursor* cursor)
    {
        return (sbyte*)*(int*)cursor;
    }

    internal static unsafe ErrorInfo2* GetRawPointerDy(PointerHolder3* holder)
    {
        return (ErrorInfo2*)*(int*)holder;
    }

    internal static unsafe void DisposeBuffer(cks* state)
    {
        // Passes the sub-object at offset 100 of the state block to b.
        b((aom*)((byte*)state + 100));
    }

    /// <summary>
    /// The slot at offset 16 is only exposed while the int at offset 76 is non-zero; otherwise
    /// callers get null.
    /// </summary>
    internal static unsafe SlotRef* GetNullableSlot(cks* state)
    {
        if (*(int*)((byte*)state + 76) == 0)
        {
            return null;
        }
        return (SlotRef*)((byte*)state + 16);
    }

    /// <summary>
    /// Zeroes the four ints at offsets 136 to 148 and the int at 156. The handle at 152 gets
    /// special treatment.
    /// </summary>
    internal static unsafe void ResetState(cks* state)
    {
        byte* raw = (byte*)state;
        *(int*)(raw + 136) = 0;
        *(int*)(raw + 140) = 0;
        *(int*)(raw + 144) = 0;
        *(int*)(raw + 148) = 0;
        uint handle = (uint)(*(int*)(raw + 152));
        // A non-zero handle is passed to h and then zeroed, so repeating the reset never passes
        // the same handle twice.
        if (handle != 0u)
        {
            h(handle);
            *(int*)(raw + 152) = 0;
        }
        *(int*)(raw + 156) = 0;
    }

    /// <summary>
    /// Only the low 4 bits count, so 0x21 maps like 1 and gives 2. Values 0 and 5 to 15 all give 3.
    /// </summary>
    internal static byte MapNibbleCode(byte value)
    {
        switch (value & 15)
        {
            case 1:
                return 2;
            case 2:
                return 1;
            case 3:
                return 2;
            case 4:
                return 0;
            default:
                return 3;
        }
    }

    internal static unsafe ReferenceOperand* AsHmPointer(ReferenceOperand* value)
    {
        return value;
    }

    internal static unsafe dc* AsDcPointer(dc* value)
    {
        return value;
    }

    internal static unsafe a3o* AsA3oPointer(a3o* value)
    {
        return value;
    }

    internal static unsafe cky* AsCkyPointer(cky* value)
    {
        return value;
    }

    /// <summary>
    /// Reinterprets the value as the type c accepts.
    /// </summary>
    internal static unsafe void DisposeCeh(ceh* value)
    {
        c((aom*)value);
    }

    internal static unsafe void DisposeBx5(bx5* value)
    {
        c((b3l*)value);
    }

    internal static unsafe NativeComTarget* AsAfhPointer(NativeComTarget* value)
    {
        return value;
    }

    /// <summary>
    /// The iterator receives the head node stored at offset 4 of the tree. This is the same node
    /// GetRootPointer and the slot helpers read from.
    /// </summary>
    internal static unsafe bs8* GetEndIterator(aom* tree, bs8* iterator)
    {
        *(int*)iterator = *(int*)((byte*)tree + 4);
        return iterator;
    }

    internal static unsafe bs8* FindIterator(aom* tree, bs8* iterator, ushort* key)
    {
        *(int*)iterator = (int)a(tree, key);
        return iterator;
    }

    /// <summary>
    /// Empty state is all three pointers null. FreeVector and ClearVectorRaw restore it after
    /// releasing storage.
    /// </summary>
    internal static unsafe be6* InitVector(be6* vector)
    {
        byte* raw = (byte*)vector;
        *(int*)raw = 0;
        *(int*)(raw + 4) = 0;
        *(int*)(raw + 8) = 0;
        return vector;
    }

    /// <summary>
    /// Appends one 16-bit value, growing through b when last has reached end, and then moves last
    /// forward by 2 bytes.
    /// </summary>
    internal static unsafe void PushBackChar(be6* vector, ushort* value)
    {
        byte* raw = (byte*)vector;
        ushort* first = (ushort*)*(int*)raw;
        ushort* last = (ushort*)*(int*)(raw + 4);
        // A value that points into the vector's own storage is remembered by index. Growing may
        // move the storage, so the source is recomputed from the new first pointer instead of
        // reading the old address.
        bool aliased = value < last && value >= first;
        long index = aliased ? value - first : 0;
        if (last == (ushort*)*(int*)(raw + 8))
        {
            b(vector, 1u);
        }
        ushort* source = aliased ? (ushort*)*(int*)raw + index : value;
        ushort* slot = (ushort*)*(int*)(raw + 4);
        bool constructed = false;
        // The flag records whether the element write finished. If it did not, b is called with the
        // empty range slot..slot before the exception leaves.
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
        *(int*)(raw + 4) = *(int*)(raw + 4) + 2;
    }

    /// <summary>
    /// Storage is handed to a and j only when first is set. Every pointer is cleared afterwards, so
    /// a second call does nothing but clear again.
    /// </summary>
    internal static unsafe void FreeVector(be6* vector)
    {
        byte* raw = (byte*)vector;
        if (*(int*)raw != 0)
        {
            a((NativeLock*)vector);
            j((void*)*(int*)raw);
        }
        *(int*)raw = 0;
        *(int*)(raw + 4) = 0;
        *(int*)(raw + 8) = 0;
    }

    /// <summary>
    /// Element count is the byte distance from first to last halved; for example, 6 bytes gives 3
    /// elements.
    /// </summary>
    internal static unsafe uint GetVectorSize(be6* vector)
    {
        return (uint)(*(int*)((byte*)vector + 4) - *(int*)vector >> 1);
    }

    /// <summary>
    /// Address of element index, that is first plus index*2 bytes, with no bounds check.
    /// </summary>
    internal static unsafe ushort* GetElementPointer(be6* vector, uint index)
    {
        return (ushort*)((int)(index * 2u) + *(int*)vector);
    }

    internal static unsafe void PushBackCopy(be6* vector, ushort* value)
    {
        PushBackChar(vector, value);
    }

    internal static unsafe rv* GetFirstNode(b3l* tree, rv* iterator)
    {
        *(int*)iterator = *(int*)((byte*)tree + 4);
        return iterator;
    }

    /// <summary>
    /// Passes the node's link to cuf and returns the same node pointer.
    /// </summary>
    internal static unsafe bcu* ReleaseNode(bcu* node)
    {
        cuf((ae5*)node);
        return node;
    }

    /// <summary>
    /// Iterators compare equal exactly when they hold the same node address.
    /// </summary>
    internal static unsafe bool IsEqualNode(bcu* left, bcu* right)
    {
        return *(int*)left == *(int*)right;
    }

    internal static unsafe bool IsNotEqualNode(bcu* left, bcu* right)
    {
        return *(int*)left != *(int*)right;
    }

    /// <summary>
    /// Node values start at byte offset 12 of the node the link points to, matching
    /// GetValueAddress.
    /// </summary>
    internal static unsafe b0c* GetNodeValueAddress(ae5* link)
    {
        return (b0c*)(*(int*)link + 12);
    }

    internal static unsafe cfs* ResetCfs(cfs* value)
    {
        *(int*)value = 0;
        return value;
    }

    internal static unsafe Descriptor** CastToPointerArray(b5f* value)
    {
        return (Descriptor**)value;
    }

    internal static unsafe pe* GetRawPointerB5f(b5f* value)
    {
        return (pe*)*(int*)value;
    }

    internal static unsafe bool IsNotSameIterator(rv* left, rv* right)
    {
        return *(int*)left != *(int*)right;
    }

    internal static unsafe bnl* GetPayloadAddress(cbj* node)
    {
        return (bnl*)(*(int*)node + 12);
    }

    internal static unsafe cpi* ResetCpi(cpi* value)
    {
        *(int*)value = 0;
        return value;
    }

    internal static unsafe void FreeCpi(cpi* value)
    {
        a(value);
    }

    internal static unsafe uint GetCpiValue(cpi* value)
    {
        return (uint)(*(int*)value);
    }

    internal static unsafe cdo* ResetCdo(cdo* value)
    {
        *(int*)value = 0;
        return value;
    }

    internal static unsafe awv** CastToNodeArray(bg4* value)
    {
        return (awv**)value;
    }

    internal static unsafe ms* GetCc5Pointer(cc5* value)
    {
        return (ms*)*(int*)value;
    }

    internal static unsafe u3* GetCc5Raw(cc5* value)
    {
        return (u3*)*(int*)value;
    }

    internal static unsafe b9d* ResetB9d(b9d* value)
    {
        *(int*)value = 0;
        return value;
    }

    internal static unsafe tp** CastAfwArray(afw* value)
    {
        return (tp**)value;
    }

    internal static unsafe b5o* GetAfwPointer(afw* value)
    {
        return (b5o*)*(int*)value;
    }

    internal static unsafe bzq* ResetBzq(bzq* value)
    {
        *(int*)value = 0;
        return value;
    }

    internal static unsafe NativeIterator** CastAsnArray(asn* value)
    {
        return (NativeIterator**)value;
    }

    internal static unsafe io* GetAsnPointer(asn* value)
    {
        return (io*)*(int*)value;
    }

    internal static unsafe anw* AssignFindResult(aom* tree, anw* result, ushort* key)
    {
        a(tree, result, key);
        return result;
    }

    /// <summary>
    /// Walks the nodes until one whose byte at offset 33 is non-zero. That non-zero byte ends the
    /// walk, so the head node is never handed to j.
    /// </summary>
    internal static unsafe void DestroyTreeNodes(aom* tree, cfh.a* node)
    {
        while (*((sbyte*)node + 33) == 0)
        {
            // Recursion goes only into the link at offset 8, and the link at offset 0 is followed
            // in the loop. Call depth therefore grows with chains through offset 8 only.
            DestroyTreeNodes(tree, (cfh.a*)*(int*)((byte*)node + 8));
            cfh.a* next = (cfh.a*)*(int*)node;
            // The next link is read before the node is passed to j, since the node may no longer
            // be readable afterwards.
            j((void*)node);
            node = next;
        }
    }

    /// <summary>
    /// Reinterprets the head node at tree offset 4 as its own slot at offset 0.
    /// </summary>
    internal static unsafe cfh.a** GetRootPointer(aom* tree)
    {
        return (cfh.a**)*(int*)((byte*)tree + 4);
    }

    /// <summary>
    /// The head node's field at offset 8.
    /// </summary>
    internal static unsafe cfh.a** GetLeftmostSlot(aom* tree)
    {
        return (cfh.a**)(*(int*)((byte*)tree + 4) + 8);
    }

    /// <summary>
    /// The head node's field at offset 4.
    /// </summary>
    internal static unsafe cfh.a** GetRightmostSlot(aom* tree)
    {
        return (cfh.a**)(*(int*)((byte*)tree + 4) + 4);
    }

    internal static unsafe void FreeWg(wg* value)
    {
        j((void*)*(int*)((byte*)value + 4));
    }

    /// <summary>
    /// Offset 12 is the same address GetValueAddress returns for this node type.
    /// </summary>
    internal static unsafe ushort* GetColorFlag(cfh.a* node)
    {
        return (ushort*)((byte*)node + 12);
    }

    internal static unsafe a6j* AsA6jPointer(a6j* value)
    {
        return value;
    }

    /// <summary>
    /// True when the value lies in [first, last), the same test PushBackChar uses to detect
    /// aliasing.
    /// </summary>
    internal static unsafe bool IsInVectorRange(be6* vector, ushort* value)
    {
        byte* raw = (byte*)vector;
        return value < (ushort*)*(int*)(raw + 4) && value >= (ushort*)*(int*)raw;
    }

    internal static unsafe void ClearVectorRaw(be6* vector)
    {
        byte* raw = (byte*)vector;
        if (*(int*)raw != 0)
        {
            a((NativeLock*)vector);
            j((void*)*(int*)raw);
        }
        *(int*)raw = 0;
        *(int*)(raw + 4) = 0;
        *(int*)(raw + 8) = 0;
    }

    /// <summary>
    /// Leaves the vector unchanged for every input.
    /// </summary>
    internal static unsafe void NoOpRangeCopy(be6* vector, ushort* first, ushort* last)
    {
    }

    /// <summary>
    /// Zeroes three ints in the target and does not read buffer.
    /// </summary>
    internal static unsafe yr* InitYr(yr* value, NativeCharBuffer* buffer)
    {
        byte* raw = (byte*)value;
        *(int*)raw = 0;
        *(int*)(raw + 4) = 0;
        *(int*)(raw + 8) = 0;
        return value;
    }

    internal static unsafe void NoOpYr(yr* value)
    {
    }

    internal static unsafe a1h* GetFirstNodeA1h(b3l* tree, a1h* iterator)
    {
        *(int*)iterator = *(int*)((byte*)tree + 4);
        return iterator;
    }

    /// <summary>
    /// Uses cvf for the lookup, while FindRvNode uses a; both store the found node address as the
    /// iterator.
    /// </summary>
    internal static unsafe a1h* FindA1hNode(b3l* tree, a1h* iterator, ushort* key)
    {
        *(int*)iterator = (int)cvf(tree, key);
        return iterator;
    }

    internal static unsafe rv* FindRvNode(b3l* tree, rv* iterator, ushort* key)
    {
        *(int*)iterator = (int)a(tree, key);
        return iterator;
    }

    internal static unsafe br4* FindBr4Node(b3l* tree, br4* result, ushort* key)
    {
        a(tree, result, key);
        return result;
    }

    internal static unsafe void FreeNo(no* value)
    {
        j((void*)*(int*)((byte*)value + 4));
    }

    internal static unsafe ushort* GetColorFlag(z0.a* node)
    {
        return (ushort*)((byte*)node + 12);
    }

    internal static unsafe rr* AsRrPointer(rr* value)
    {
        return value;
    }

    internal static unsafe b0c* GetNodeValueAddressB(ae5* link)
    {
        return (b0c*)(*(int*)link + 12);
    }

    internal static unsafe cfh.a* GetNodeLinkPointer(ae5* link)
    {
        return (cfh.a*)*(int*)link;
    }

    /// <summary>
    /// The owner argument is not used, so only the node address is stored.
    /// </summary>
    internal static unsafe bs8* SetIteratorNode(bs8* iterator, cfh.a* node, wg* owner)
    {
        *(int*)iterator = (int)node;
        return iterator;
    }

    internal static unsafe b0c* GetIteratorValueAddress(bs8* iterator)
    {
        return (b0c*)(*(int*)iterator + 12);
    }

    internal static unsafe b5f* ResetB5f(b5f* value)
    {
        *(int*)value = 0;
        return value;
    }

    internal static unsafe rv* SetRvNode(rv* iterator, z0.a* node, no* owner)
    {
        *(int*)iterator = (int)node;
        return iterator;
    }

    internal static unsafe bool IsSameIterator(rv* left, rv* right)
    {
        return *(int*)left == *(int*)right;
    }

    internal static unsafe bnl* GetCbjValueAddress(cbj* node)
    {
        return (bnl*)(*(int*)node + 12);
    }

    internal static unsafe z0.a* GetCbjNodePointer(cbj* node)
    {
        return (z0.a*)*(int*)node;
    }

    /// <summary>
    /// Stores the key as a 16-bit value at offset 0 and the value as an int at offset 4. Bytes 2
    /// and 3 are not written.
    /// </summary>
    internal static unsafe bnl* InitKeyValuePair(bnl* pair, ushort* key, uint* value)
    {
        *(ushort*)pair = *key;
        *(int*)((byte*)pair + 4) = *(int*)value;
        return pair;
    }

    internal static unsafe bg4* ResetBg4(bg4* value)
    {
        *(int*)value = 0;
        return value;
    }

    internal static unsafe awv* GetBg4Pointer(bg4* value)
    {
        return (awv*)*(int*)value;
    }

    internal static unsafe an* ResetAn(an* value)
    {
        *(int*)value = 0;
        return value;
    }

    internal static unsafe afw* ResetAfw(afw* value)
    {
        *(int*)value = 0;
        return value;
    }

    internal static unsafe asn* ResetAsn(asn* value)
    {
        *(int*)value = 0;
        return value;
    }

    internal static unsafe bnl* GetA1hValueAddress(a1h* iterator)
    {
        return (bnl*)(*(int*)iterator + 12);
    }

    internal static unsafe cie* ResetCie(cie* value)
    {
        *(int*)value = 0;
        return value;
    }

    internal static unsafe ph** CastV2Array(v2* value)
    {
        return (ph**)value;
    }

    internal static unsafe aw1* GetV2Pointer(v2* value)
    {
        return (aw1*)*(int*)value;
    }

    /// <summary>
    /// Returns the byte at offset 33, which DestroyTreeNodes tests to stop.
    /// </summary>
    internal static unsafe sbyte* GetCounterAt12Copy(cfh.a* node)
    {
        return (sbyte*)((byte*)node + 33);
    }

    /// <summary>
    /// The node's offset 0, the link DestroyTreeNodes follows in its loop.
    /// </summary>
    internal static unsafe cfh.a** AsSlot(cfh.a* node)
    {
        return (cfh.a**)node;
    }

    /// <summary>
    /// The node's offset 4.
    /// </summary>
    internal static unsafe cfh.a** GetIsNilPtr(cfh.a* node)
    {
        return (cfh.a**)((byte*)node + 4);
    }

    /// <summary>
    /// The node's offset 8, the link DestroyTreeNodes recurses into.
    /// </summary>
    internal static unsafe cfh.a** AsLinkSlot(cfh.a* node)
    {
        return (cfh.a**)((byte*)node + 8);
    }

    internal static unsafe b0c* GetValueAddress(cfh.a* node)
    {
        return (b0c*)((byte*)node + 12);
    }

    /// <summary>
    /// Returns target without reading source.
    /// </summary>
    internal static unsafe a6j* MergeA6j(a6j* target, a6j* source)
    {
        return target;
    }

    /// <summary>
    /// Only the node is passed to j; the allocator and count are ignored.
    /// </summary>
    internal static unsafe void FreeFvNode(fv* allocator, cfh.a* node, uint count)
    {
        j((void*)node);
    }

    /// <summary>
    /// Uses end rather than last, so this is capacity in elements, not the count GetVectorSize
    /// returns.
    /// </summary>
    internal static unsafe uint GetVectorLength(be6* vector)
    {
        return (uint)(*(int*)((byte*)vector + 8) - *(int*)vector >> 1);
    }

    internal static unsafe uint GetVectorMaxSize(be6* vector)
    {
        return 2147483647u;
    }

    /// <summary>
    /// Grows by half the current capacity and returns the larger of that and the request. For
    /// example, capacity 10 gives 15, so a request of 12 gets 15 and a request of 20 gets 20.
    /// </summary>
    internal static unsafe uint GetGrowthCapacity(be6* vector, uint requested)
    {
        uint capacity = (uint)(*(int*)((byte*)vector + 8) - *(int*)vector >> 1);
        uint half = capacity >> 1;
        uint grown;
        // If adding half would pass the 2147483647 element cap, grown is set to 0. The request
        // alone then decides the result.
        if (2147483647u - half < capacity)
        {
            grown = 0u;
        }
        else
        {
            grown = half + capacity;
        }
        if (grown < requested)
        {
            return requested;
        }
        return grown;
    }

    internal static unsafe void FreeLgKey(NativeCharBuffer* buffer, ushort* key, uint count)
    {
        j((void*)key);
    }

    internal static unsafe bnl* GetCounterAt12Copy(z0.a* node)
    {
        return (bnl*)((byte*)node + 12);
    }

    internal static unsafe rr* MergeRr(rr* target, rr* source)
    {
        return target;
    }

    internal static unsafe void FreeB91Node(b91* allocator, z0.a* node, uint count)
    {
        j((void*)node);
    }

    internal static unsafe bcu* SetBcuNode(bcu* iterator, cfh.a* node, wg* owner)
    {
        *(int*)iterator = (int)node;
        return iterator;
    }

    internal static unsafe b0c* GetBcuValueAddress(bcu* iterator)
    {
        return (b0c*)(*(int*)iterator + 12);
    }

    internal static unsafe bnl* GetRvValueAddress(rv* iterator)
    {
        return (bnl*)(*(int*)iterator + 12);
    }

    internal static unsafe cbj* SetCbjNode(cbj* iterator, z0.a* node, no* owner)
    {
        *(int*)iterator = (int)node;
        return iterator;
    }

    internal static unsafe bdc* InitBdcPair(bdc* pair, ushort* key, uint* value)
    {
        *(ushort*)pair = *key;
        *(int*)((byte*)pair + 4) = *(int*)value;
        return pair;
    }

    internal static unsafe cc5* ResetCc5(cc5* value)
    {
        *(int*)value = 0;
        return value;
    }

    internal static unsafe a1h* SetA1hNode(a1h* iterator, z0.a* node, no* owner)
    {
        *(int*)iterator = (int)node;
        return iterator;
    }

    internal static unsafe v2* ResetV2(v2* value)
    {
        *(int*)value = 0;
        return value;
    }

    internal static unsafe sbyte* GetDataAddress(cfh.a* node)
    {
        return (sbyte*)((byte*)node + 32);
    }

    /// <summary>
    /// Returns the record without writing to it or reading the other arguments.
    /// </summary>
    internal static unsafe cfh* InitCfh(cfh* record, NativeChar* character, a6j* segments)
    {
        return record;
    }

    internal static unsafe cfh.a* AllocateFvNode(fv* allocator, uint count)
    {
        return a(count, (cfh.a*)null);
    }

    internal static unsafe ushort* AllocateLgKey(NativeCharBuffer* buffer, uint count)
    {
        return a(count, (ushort*)null);
    }

    internal static unsafe uint GetLgMaxSize(NativeCharBuffer* buffer)
    {
        return 2147483647u;
    }

    /// <summary>
    /// Same walk as DestroyTreeNodes, for nodes whose end-marker byte is at offset 21.
    /// </summary>
    internal static unsafe void DestroyB3lNodes(b3l* tree, z0.a* node)
    {
        while (*((sbyte*)node + 21) == 0)
        {
            DestroyB3lNodes(tree, (z0.a*)*(int*)((byte*)node + 8));
            z0.a* next = (z0.a*)*(int*)node;
            j((void*)node);
            node = next;
        }
    }

    internal static unsafe z0.a** GetB3lRoot(b3l* tree)
    {
        return (z0.a**)*(int*)((byte*)tree + 4);
    }

    internal static unsafe z0.a** GetB3lLeftmost(b3l* tree)
    {
        return (z0.a**)(*(int*)((byte*)tree + 4) + 8);
    }

    internal static unsafe z0.a** GetB3lRightmost(b3l* tree)
    {
        return (z0.a**)(*(int*)((byte*)tree + 4) + 4);
    }

    /// <summary>
    /// Byte at offset 20 of the node.
    /// </summary>
    internal static unsafe sbyte* AsSlot(z0.a* node)
    {
        return (sbyte*)((byte*)node + 20);
    }

    /// <summary>
    /// Byte at offset 21, the one DestroyB3lNodes tests to stop.
    /// </summary>
    internal static unsafe sbyte* GetIsNilPtr(z0.a* node)
    {
        return (sbyte*)((byte*)node + 21);
    }

    /// <summary>
    /// Offset 0, the link DestroyB3lNodes follows in its loop.
    /// </summary>
    internal static unsafe z0.a** AsLinkSlot(z0.a* node)
    {
        return (z0.a**)node;
    }

    internal static unsafe z0.a** GetValueAddress(z0.a* node)
    {
        return (z0.a**)((byte*)node + 4);
    }

    /// <summary>
    /// Offset 8, the link DestroyB3lNodes recurses into.
    /// </summary>
    internal static unsafe z0.a** GetNodeTreeRight(z0.a* node)
    {
        return (z0.a**)((byte*)node + 8);
    }
}
