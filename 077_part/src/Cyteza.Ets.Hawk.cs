/*
 * Low-level helpers that read and write raw native structures through pointer arithmetic, storing
 * pointers as 32-bit ints at fixed byte offsets. One group reads entry fields and walks linked
 * entries or 20-byte block arrays, clearing and handing off what each entry holds. Another keeps
 * managed documents reachable from native slots through GCHandles, or copies, moves and releases
 * character data held in string, variant and buffer slots. A last group decodes big-endian raw
 * bytes into a tagged result, based on a size and kind read from a config block. Many methods
 * return their first argument so calls can be chained, and slots need an init, allocate or reset
 * call before use and a matching free or release afterwards.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

#pragma warning disable

internal partial class Module1
{
  /// <summary>
  /// Asks Module1.a for a block from the current pointer and the requested size. On success the new
  /// pointer replaces the old one in the first word of block; on a null result the stored pointer
  /// is left untouched and false is returned.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool BlockTryAllocate(NativeBlockRef* block, uint size)
  {
    // Stays null unless the size check below lets the call through, so a skipped call reads as
    // failure.
    byte* allocated = (byte*) null;
    ulong requested = (ulong) size;
    if (requested <= (ulong) uint.MaxValue)
    {
      uint checkedSize = (uint) requested;
      allocated = (byte*) Module1.a(*(int*) block, checkedSize);
    }
    byte succeeded;
    // A null result leaves the block slot exactly as it was, so the caller still holds its earlier
    // pointer.
    if (allocated == null)
    {
      succeeded = (byte) 0;
    }
    else
    {
      *(int*) block = (int) allocated;
      succeeded = (byte) 1;
    }
    return succeeded != (byte) 0;
  }

  /// <summary>
  /// Writes the handle pointer into the first word of the cell and returns the cell; the context
  /// argument is not read.
  /// </summary>
  internal static unsafe NativeCell* StoreClbHandle(NativeCell* cell, EntryCollection.ClbHandle* handle, NativeContext* context)
  {
    *(int*) cell = (int) handle;
    return cell;
  }

  /// <summary>
  /// Reads back the pointer that StoreClbHandle wrote into the first word.
  /// </summary>
  internal static unsafe EntryCollection.ClbHandle* LoadClbHandle(NativeCell* cell) => (EntryCollection.ClbHandle*) *(int*) cell;

  /// <summary>
  /// Entry layout used below: pointer at offset 0, pointer at 4, pointer at 8, a data byte at 16
  /// and a marker byte at 17. A non-zero byte at 17 ends the walk in ReleaseListNodes.
  /// </summary>
  internal static unsafe sbyte* AsSlot(NativeTree.HandleTableEntry* entry) => (sbyte*) ((IntPtr) entry + 17);

  /// <summary>
  /// Despite its name, this returns the address of the pointer at offset 0, the same field
  /// ReleaseListNodes follows to reach the next entry.
  /// </summary>
  internal static unsafe NativeTree.HandleTableEntry** GetIsNilPtr(NativeTree.HandleTableEntry* entry) => (NativeTree.HandleTableEntry**) entry;

  internal static unsafe NativeTree.HandleTableEntry** AsLinkSlot(NativeTree.HandleTableEntry* entry) => (NativeTree.HandleTableEntry**) ((IntPtr) entry + 4);

  internal static unsafe NativeTree.HandleTableEntry** GetValueAddress(NativeTree.HandleTableEntry* entry) => (NativeTree.HandleTableEntry**) ((IntPtr) entry + 8);

  internal static unsafe uint* UIntIdentity(uint* value) => value;

  [SpecialName]
  internal static unsafe NativeCopyMarkerM* BufferIdentity(NativeCopyMarkerM* target, NativeCopyMarkerM* source) => target;

  /// <summary>
  /// The iterator and count are ignored; only the entry pointer is passed on to Module1.j.
  /// </summary>
  internal static unsafe void IteratorRelease(NativeIterator2* iterator, NativeTree.HandleTableEntry* entry, uint count) => Module1.j((void*) entry);

  internal static unsafe HandleWrapper* StoreRefHolder(HandleWrapper* holder, NativeTree.HandleTableEntry* entry, NativeSizeInfo2* size)
  {
    *(int*) holder = (int) entry;
    return holder;
  }

  /// <summary>
  /// Association entries keep a pointer at offset 4 and their body at offset 8.
  /// </summary>
  internal static unsafe AssociationRecord.AssociationEntry** GetNodeTreeRight(AssociationRecord.AssociationEntry* entry) => (AssociationRecord.AssociationEntry**) ((IntPtr) entry + 4);

  internal static unsafe EntryBody* GetDataAddress(AssociationRecord.AssociationEntry* entry) => (EntryBody*) ((IntPtr) entry + 8);

  internal static unsafe AssociationRecord* TableBind(AssociationRecord* record, NativeCopyMarkerL* marker) => record;

  internal static unsafe void WriterRelease(NativeWriter* writer, AssociationRecord.AssociationEntry* entry, uint count) => Module1.j((void*) entry);

  /// <summary>
  /// Passes the count and a zero to Module1.a and casts the result to an entry pointer; the writer
  /// argument is not read.
  /// </summary>
  internal static unsafe AssociationRecord.AssociationEntry* WriterSlotAt(NativeWriter* writer, uint count) => (AssociationRecord.AssociationEntry*) Module1.a(count, 0);

  internal static unsafe NativeHandleRef* StoreHandleRef(NativeHandleRef* holder, AssociationRecord.AssociationEntry* entry, NativeFlags* flags)
  {
    *(int*) holder = (int) entry;
    return holder;
  }

  /// <summary>
  /// Returns a fixed constant; the argument is not read.
  /// </summary>
  internal static unsafe uint MaxCounterValue(CopySource* source) => 268435455;

  /// <summary>
  /// Walks entries starting at node, stopping as soon as it meets one whose byte at offset 17 is
  /// non-zero, so a marked entry passed in directly does nothing. For each unmarked entry it first
  /// recurses into the pointer at offset 8, then steps along the pointer at offset 0 and passes the
  /// entry it just left to Module1.j. The offset-0 chain is handled by the loop, while the offset-8
  /// chains use the call stack, so stack depth grows with how deep the offset-8 links go.
  /// </summary>
  internal static unsafe void ReleaseListNodes(IndexedRecord* record, NativeTree.HandleTableEntry* node)
  {
    NativeTree.HandleTableEntry* current = node;
    if ((int) *(sbyte*) ((IntPtr) node + 17) != 0)
      return;
    do
    {
      // Recursion happens before the entry is handed to Module1.j, because its offset-8 field must
      // still be readable at that point.
      Module1.ReleaseListNodes(record, (NativeTree.HandleTableEntry*) *(int*) ((IntPtr) current + 8));
      // The next pointer is read before node is passed on, since the entry's memory must not be
      // read afterwards.
      current = (NativeTree.HandleTableEntry*) *(int*) current;
      Module1.j((void*) node);
      node = current;
    }
    while ((int) *(sbyte*) ((IntPtr) current + 17) == 0);
  }

  /// <summary>
  /// Reads the pointer stored at record offset 4 and returns the address of that entry's offset-8
  /// field; ListNodeLinkOffset4 does the same for offset 4.
  /// </summary>
  internal static unsafe NativeTree.HandleTableEntry** ListNodeLinkOffset8(IndexedRecord* record) => (NativeTree.HandleTableEntry**) (*(int*) ((IntPtr) record + 4) + 8);

  internal static unsafe NativeTree.HandleTableEntry** ListNodeLinkOffset4(IndexedRecord* record) => (NativeTree.HandleTableEntry**) (*(int*) ((IntPtr) record + 4) + 4);

  internal static unsafe sbyte* GetDataAddress(NativeTree.HandleTableEntry* entry) => (sbyte*) ((IntPtr) entry + 16);

  /// <summary>
  /// Returns the tree unchanged; the comparer and marker are not read.
  /// </summary>
  internal static unsafe NativeTree* TreeBindKey(NativeTree* tree, ComparerRecord* comparer, NativeCopyMarkerM* marker)
  {
    return tree;
  }

  internal static unsafe NativeTree.HandleTableEntry* IteratorSlotAt(NativeIterator2* iterator, uint count) => (NativeTree.HandleTableEntry*) Module1.a(count, 0);

  internal static unsafe EntryHolder* StoreRefTarget(EntryHolder* holder, AssociationRecord.AssociationEntry* entry, NativeFlags* flags)
  {
    *(int*) holder = (int) entry;
    return holder;
  }

  internal static unsafe uint MaxEntryValue(NativeCopyMarkerK* marker) => 268435455;

  internal static unsafe NativeToken* TokenBind(NativeToken* token, ComparerRecord comparer) => token;

  /// <summary>
  /// Computes a position from the record and value via Module1.a, then passes the record, the
  /// result buffer, that position and false to another Module1.a overload, returning the caller's
  /// result buffer.
  /// </summary>
  internal static unsafe NativeResult* ListAppendResult(IndexedRecord* record, NativeResult* result, uint* value)
  {
    Module1.a(record, result, Module1.a((NativeSizeInfo2*) record, value), false);
    return result;
  }

  /// <summary>
  /// Copies two ints into consecutive 4-byte fields (offsets 0 and 4), for example first = 3 and
  /// second = 9 gives the words 3, 9.
  /// </summary>
  internal static unsafe NativePair* PairAssign(NativePair* pair, int* first, int* second)
  {
    *(int*) pair = *first;
    *(int*) ((IntPtr) pair + 4) = *second;
    return pair;
  }

  internal static unsafe NativeSpan* SpanIdentity(NativeSpan* span) => span;

  internal static unsafe EntryBody* CursorIdentity(EntryBody* body) => body;

  /// <summary>
  /// Forwards to NodeMapMoveRange with a fresh CopyTag; the tag value is not used by that method.
  /// </summary>
  internal static unsafe void MoveNodeMap(BlockRecord.BlockEntry* first, BlockRecord.BlockEntry* last, NativeCopyMarkerB* allocator) => Module1.NodeMapMoveRange(first, last, allocator, new CopyTag());

  /// <summary>
  /// Empty body: accepting a handle has no effect here, like the other Noop and SetValue methods
  /// below.
  /// </summary>
  internal static unsafe void SinkAcceptHandle(EntryTable* table, EntryCollection.ClbHandle* handle) {}

  internal static unsafe NativeSpan* SpanIdentity2(NativeSpan* span) => span;

  internal static unsafe EntryTable* SinkBindEntry(EntryTable* table, NativeCopyMarkerK* marker) => table;

  internal static unsafe uint* UIntIdentity2(uint* value) => value;

  internal static unsafe void BufferSetValue(NativeCopyMarkerM* marker, uint* value) {}

  internal static unsafe void WriterSetSlot(NativeWriter* writer, AssociationRecord.AssociationEntry* entry) {}

  internal static unsafe NativeWriter* WriterBind(NativeWriter* writer, NativeCopyMarkerL* marker) => writer;

  internal static unsafe NativeIterator2* IteratorBind(NativeIterator2* iterator, NativeCopyMarkerM* marker) => iterator;

  internal static unsafe void SinkAcceptHandleNoop(EntryTable* table, EntryCollection.ClbHandle* handle) {}

  internal static unsafe void BufferSetValueNoop(NativeCopyMarkerM* marker, uint* value) {}

  internal static unsafe void WriterSetSlotNoop(NativeWriter* writer, AssociationRecord.AssociationEntry* entry) {}

  /// <summary>
  /// Same two-field store as PairAssign.
  /// </summary>
  internal static unsafe NativePair* PairAssignCopy(NativePair* pair, int* first, int* second)
  {
    *(int*) pair = *first;
    *(int*) ((IntPtr) pair + 4) = *second;
    return pair;
  }

  internal static unsafe AssociationRecord.AssociationEntry* RefTargetSlot(EntryHolder* holder) => (AssociationRecord.AssociationEntry*) *(int*) holder;

  /// <summary>
  /// Passes the address of the field at offset 16 of the record to Module1.bwn and returns its
  /// result as unsigned.
  /// </summary>
  internal static unsafe uint ReadHandleCount(a16* record) => (uint) Module1.bwn((int*) ((IntPtr) record + 16));

  /// <summary>
  /// Passes the stream, reinterpreted as a HandleWrapper, to Module1.crg and returns the same
  /// stream pointer for chaining.
  /// </summary>
  internal static unsafe NativeStream* StreamClose(NativeStream* stream)
  {
    Module1.crg((HandleWrapper*) stream);
    return stream;
  }

  internal static unsafe uint MaxBdValue(CountHolder* holder) => 268435455;

  internal static unsafe NativeIntPair* IntPairAssign(NativeIntPair* pair, int* first, int* second)
  {
    *(int*) pair = *first;
    *(int*) ((IntPtr) pair + 4) = *second;
    return pair;
  }

  /// <summary>
  /// Fixed constant that differs from the other Max methods; the argument is not read.
  /// </summary>
  internal static unsafe uint MaxListValue(IndexedRecord* record) => 1073741823;

  internal static unsafe uint MaxSourceValue(NativeCopyMarkerL* marker) => 268435455;

  internal static unsafe uint MaxBufferValue(NativeCopyMarkerM* marker) => 1073741823;

  internal static unsafe int* IntIdentity(int* value) => value;

  internal static unsafe uint* UIntIdentity3(uint* value) => value;

  internal static unsafe uint* UIntIdentity4(uint* value) => value;

  internal static unsafe uint* UIntIdentity5(uint* value) => value;

  internal static unsafe NativePair* PairIdentity(NativePair* pair) => pair;

  internal static unsafe CpuRef* LinkBindStream(CpuRef* reference, NativeStream* stream) => reference;

  /// <summary>
  /// Does no work on the range; only a default CopyTag comes back.
  /// </summary>
  internal static unsafe CopyTag NodeMapMoveEmpty(BlockRecord.BlockEntry* first, BlockRecord.BlockEntry* last) => new CopyTag();

  /// <summary>
  /// Visits entries 20 bytes apart from first up to but not including last; first must reach last
  /// exactly by 20-byte steps or the loop will not stop. An empty range (first == last) returns at
  /// once. For each entry, the three-word field at offset 4 is handed off if its first word is
  /// non-zero and then zeroed, so a second pass over the same range finds nothing to hand off.
  /// </summary>
  internal static unsafe void NodeMapMoveRange(BlockRecord.BlockEntry* first, BlockRecord.BlockEntry* last, NativeCopyMarkerB* allocator, CopyTag tag)
  {
    if ((IntPtr) first == (IntPtr) last)
      return;
    do
    {
      CallContext* context = (CallContext*) ((IntPtr) first + 4);
      if (*(int*) context != 0)
      {
        // The field is passed to Module1.a before its stored pointer goes to Module1.j, keeping
        // that order while the pointer is still valid.
        Module1.a((NativeLock*) context);
        Module1.j((void*) *(int*) context);
      }
      *(int*) context = 0;
      *(int*) ((IntPtr) context + 4) = 0;
      *(int*) ((IntPtr) context + 8) = 0;
      // 20 is the entry stride: a 4-byte head plus the 12-byte field, with 4 bytes after it.
      first = (BlockRecord.BlockEntry*) ((IntPtr) first + 20);
    }
    while ((IntPtr) first != (IntPtr) last);
  }

  internal static unsafe NativeSpan* SpanIdentity3(NativeSpan* span) => span;

  internal static unsafe NativeStream* StreamIdentity(NativeStream* stream) => stream;

  internal static unsafe int* IntIdentity2(int* value) => value;

  internal static unsafe void AddRef(EntryCollection.ClbHandle* handle) {}

  internal static unsafe void UIntRelease(uint* value) {}

  internal static unsafe void AddRef(AssociationRecord.AssociationEntry* entry) {}

  internal static unsafe NativeStream* StreamIdentity2(NativeStream* stream) => stream;

  /// <summary>
  /// Copies the int at value into target. A null target skips the write and counts as done.
  /// </summary>
  internal static unsafe void BufferTryAssign(NativeCopyMarkerM* marker, uint* target, uint* value)
  {
    uint* original = target;
    bool assigned = false;
    try
    {
      if (target == null)
      {
        assigned = true;
      }
      else
      {
        *(int*) target = *(int*) value;
        assigned = true;
      }
    }
    finally
    {
      if (!assigned)
        Module1.b((void*) original, (void*) target);
    }
  }

  /// <summary>
  /// Keeps only the low byte of each int: a pair (300, 5) becomes the bytes 44 and 5, since 300 mod
  /// 256 is 44.
  /// </summary>
  internal static unsafe NativeByteOps* ByteOpsFromPair(NativeByteOps* ops, NativePair* pair)
  {
    *(sbyte*) ops = (sbyte) *(int*) pair;
    *(sbyte*) ((IntPtr) ops + 1) = (sbyte) *(int*) ((IntPtr) pair + 4);
    return ops;
  }

  internal static unsafe EntryBody* CursorIdentity2(EntryBody* body) => body;

  /// <summary>
  /// Clears one block entry the same way as one step of NodeMapMoveRange; the allocator argument is
  /// not read.
  /// </summary>
  internal static unsafe void AllocatorReleaseNode(NativeCopyMarkerB* allocator, BlockRecord.BlockEntry* entry)
  {
    CallContext* context = (CallContext*) ((IntPtr) entry + 4);
    if (*(int*) context != 0)
    {
      Module1.a((NativeLock*) context);
      Module1.j((void*) *(int*) context);
    }
    *(int*) context = 0;
    *(int*) ((IntPtr) context + 4) = 0;
    *(int*) ((IntPtr) context + 8) = 0;
  }

  internal static unsafe void AllocatorReleaseNodeCopy(NativeCopyMarkerB* allocator, BlockRecord.BlockEntry* entry)
  {
    CallContext* context = (CallContext*) ((IntPtr) entry + 4);
    if (*(int*) context != 0)
    {
      Module1.a((NativeLock*) context);
      Module1.j((void*) *(int*) context);
    }
    *(int*) context = 0;
    *(int*) ((IntPtr) context + 4) = 0;
    *(int*) ((IntPtr) context + 8) = 0;
  }

  internal static unsafe void BufferTryAssignCopy(NativeCopyMarkerM* marker, uint* target, uint* value)
  {
    uint* original = target;
    bool assigned = false;
    try
    {
      if (target == null)
      {
        assigned = true;
      }
      else
      {
        *(int*) target = *(int*) value;
        assigned = true;
      }
    }
    finally
    {
      if (!assigned)
        Module1.b((void*) original, (void*) target);
    }
  }

  /// <summary>
  /// Copies both 4-byte fields of a pair, offsets 0 and 4.
  /// </summary>
  internal static unsafe NativePair* PairCopy(NativePair* target, NativePair* source)
  {
    *(int*) target = *(int*) source;
    *(int*) ((IntPtr) target + 4) = *(int*) ((IntPtr) source + 4);
    return target;
  }

  /// <summary>
  /// Same truncation as ByteOpsFromPair, but reading the two ints from separate pointers.
  /// </summary>
  internal static unsafe ajh* ByteBoxAssign(ajh* box, int* first, int* second)
  {
    *(sbyte*) box = (sbyte) *first;
    *(sbyte*) ((IntPtr) box + 1) = (sbyte) *second;
    return box;
  }

  /// <summary>
  /// Clears a single block entry's field at offset 4, the same steps as AllocatorReleaseNode
  /// without an allocator argument.
  /// </summary>
  internal static unsafe void GetNodeTreeRight(BlockRecord.BlockEntry* entry)
  {
    CallContext* context = (CallContext*) ((IntPtr) entry + 4);
    if (*(int*) context != 0)
    {
      Module1.a((NativeLock*) context);
      Module1.j((void*) *(int*) context);
    }
    *(int*) context = 0;
    *(int*) ((IntPtr) context + 4) = 0;
    *(int*) ((IntPtr) context + 8) = 0;
  }

  /// <summary>
  /// Clears the entry's field like AllocatorReleaseNode. Then, if bit 0 of flags is set, the entry
  /// pointer itself goes to Module1.j. The pointer is returned either way, so when bit 0 was set
  /// the caller must not read through it.
  /// </summary>
  internal static unsafe void* NodeMapReleaseTo(BlockRecord.BlockEntry* entry, uint flags)
  {
    CallContext* context = (CallContext*) ((IntPtr) entry + 4);
    if (*(int*) context != 0)
    {
      Module1.a((NativeLock*) context);
      Module1.j((void*) *(int*) context);
    }
    *(int*) context = 0;
    *(int*) ((IntPtr) context + 4) = 0;
    *(int*) ((IntPtr) context + 8) = 0;
    if (((int) flags & 1) != 0)
      Module1.j((void*) entry);
    return (void*) entry;
  }

  internal static unsafe uint* UIntIdentity6(uint* value) => value;

  internal static unsafe VariantHeader* AutIdentity(VariantHeader* header) => header;

  internal static unsafe uint* UIntIdentity7(uint* value) => value;

  internal static unsafe NativeByteOps* ByteOpsIdentity(NativeByteOps* ops) => ops;

  /// <summary>
  /// Copies two single bytes, at offsets 0 and 1.
  /// </summary>
  internal static unsafe NativeByteOps* ByteOpsCopy(NativeByteOps* target, NativeByteOps* source)
  {
    *(byte*) target = *(byte*) source;
    *(byte*) ((IntPtr) target + 1) = *(byte*) ((IntPtr) source + 1);
    return target;
  }

  /// <summary>
  /// Zeroes the first word; GcRefFromCell later reads that word back as a pointer, so an unset cell
  /// yields null.
  /// </summary>
  internal static unsafe BufferHandle2* ZeroCellInit(BufferHandle2* cell)
  {
    *(int*) cell = 0;
    return cell;
  }

  internal static unsafe NativeZeroCell2* ZeroCell2Init(NativeZeroCell2* cell)
  {
    *(int*) cell = 0;
    return cell;
  }

  internal static unsafe NativeGcRef* GcRefFromCell(BufferHandle2* cell) => (NativeGcRef*) *(int*) cell;

  /// <summary>
  /// Passes the variant to Module1.b and forwards any negative result to Module1.c; a zero or
  /// positive result is ignored.
  /// </summary>
  internal static unsafe void VariantRelease(ErrorInfo* variant)
  {
    int hresult = Module1.b((ComparableHandle*) variant);
    if (hresult < 0)
      Module1.c(hresult);
  }

  /// <summary>
  /// A zero handle returns null without calling anything. Otherwise Module1.cwt gets the handle
  /// plus the value Module1.b derives from it, and its result is returned as the character pointer.
  /// </summary>
  internal static unsafe char* StringToChars(HandleSlot* slot)
  {
    uint handle = (uint) *(int*) slot;
    if (handle == 0U)
      return (char*) null;
    return (char*) Module1.cwt(*(int*) slot, Module1.b(handle));
  }

  /// <summary>
  /// Order matters: the variant is passed through Module1.b first, and only then are its tag and
  /// payload overwritten. A negative result there goes to Module1.c before any field is written.
  /// </summary>
  internal static unsafe ErrorInfo* VariantFromString(ErrorInfo* variant, HandleSlot* source)
  {
    int hresult = Module1.b((ComparableHandle*) variant);
    if (hresult < 0)
      Module1.c(hresult);
    *(short*) variant = (short) 8;
    uint handle = (uint) *(int*) source;
    // A zero source handle yields a null copy without calling Module1.cwt.
    char* copy = handle == 0U ? (char*) null : (char*) Module1.cwt(*(int*) source, Module1.b(handle));
    *(int*) ((IntPtr) variant + 8) = (int) copy;
    // Only a failed copy of a non-null source is an error. A null source leaves tag 8 with a null
    // payload. On failure the tag becomes 10, the payload holds the error code, and the same code
    // is passed to Module1.c.
    if (copy == null && *(int*) source != 0)
    {
      *(short*) variant = (short) 10;
      *(int*) ((IntPtr) variant + 8) = -2147024882;
      Module1.c(-2147024882);
    }
    return variant;
  }

  /// <summary>
  /// Sets the tag to 0 before delegating, so VariantFromString hands Module1.b a variant whose tag
  /// is 0 and not whatever bytes the memory held.
  /// </summary>
  internal static unsafe ErrorInfo* VariantSetString(ErrorInfo* variant, HandleSlot* source)
  {
    *(short*) variant = (short) 0;
    Module1.VariantFromString(variant, source);
    return variant;
  }

  /// <summary>
  /// Allocates a GCHandle with no target and stores its IntPtr in the slot as a 32-bit int. The
  /// slot must be allocated before GcHandleSetDocument or GcHandleDocument use it, and freed with
  /// GcHandleFree.
  /// </summary>
  [DebuggerStepThrough]
  [SecuritySafeCritical]
  internal static unsafe NativeGcHandle* GcHandleAlloc(NativeGcHandle* slot)
  {
    IntPtr pointer = (IntPtr) GCHandle.Alloc((object) null);
    *(int*) slot = (int) pointer.ToPointer();
    return slot;
  }

  /// <summary>
  /// Frees the handle and zeroes the slot, so a later read of the slot sees 0 rather than the freed
  /// handle value.
  /// </summary>
  [DebuggerStepThrough]
  [SecurityCritical]
  internal static unsafe void GcHandleFree(NativeGcHandle* slot)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr(*(int*) slot);
    gcHandle.Free();
    *(int*) slot = 0;
  }

  /// <summary>
  /// Replaces the handle's target; passing null keeps the handle allocated but makes
  /// GcHandleDocument return null.
  /// </summary>
  [DebuggerStepThrough]
  [SecurityCritical]
  internal static unsafe NativeGcHandle* GcHandleSetDocument(NativeGcHandle* slot, System.Xml.Linq.XDocument document)
  {
    IntPtr pointer = new IntPtr(*(int*) slot);
    GCHandle gcHandle = (GCHandle) pointer;
    gcHandle.Target = (object) document;
    return slot;
  }

  /// <summary>
  /// Casts the target to XDocument; the result is null while no document has been set.
  /// </summary>
  [SecuritySafeCritical]
  internal static unsafe System.Xml.Linq.XDocument GcHandleDocument(NativeGcHandle* slot)
  {
    IntPtr intPtr = new IntPtr(*(int*) slot);
    GCHandle gcHandle = (GCHandle) intPtr;
    return (System.Xml.Linq.XDocument) gcHandle.Target;
  }

  [SecuritySafeCritical]
  internal static unsafe System.Xml.Linq.XDocument GcHandleDocumentCopy(NativeGcHandle* slot)
  {
    IntPtr intPtr = new IntPtr(*(int*) slot);
    GCHandle gcHandle = (GCHandle) intPtr;
    return (System.Xml.Linq.XDocument) gcHandle.Target;
  }

  internal static unsafe NativeCleanup* CleanupReset(NativeCleanup* cleanup)
  {
    *(int*) cleanup = 0;
    return cleanup;
  }

  internal static unsafe NativeInterfaceRef* ComRefTarget(NativeComRef* reference) => (NativeInterfaceRef*) *(int*) reference;

  /// <summary>
  /// Chooses between two StringConstants values only by whether the handle's target is null; the
  /// target's contents are not read.
  /// </summary>
  internal static unsafe string GcHandleName(GcSlot* slot)
  {
    IntPtr pointer = new IntPtr(*(int*) slot);
    GCHandle gcHandle = (GCHandle) pointer;
    return gcHandle.Target == null ? StringConstants.NullValue : StringConstants.DefaultText;
  }

  internal static unsafe NativeUnknown* ComPtrTarget(NativeComPtr* comPtr) => (NativeUnknown*) *(int*) comPtr;

  internal static unsafe NativeUnknown** ComPtrAddress(NativeComPtr* comPtr) => (NativeUnknown**) comPtr;

  /// <summary>
  /// Compares the stored 32-bit pointer with the target's address; ComPtrEquals is its exact
  /// negation.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool ComPtrNotEquals(NativeComPtr* comPtr, NativeUnknown* target) => *(int*) comPtr != (int) target;

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool ComPtrEquals(NativeComPtr* comPtr, NativeUnknown* target) => *(int*) comPtr == (int) target;

  /// <summary>
  /// Same handle life cycle as GcHandleAlloc, for slots that hold a NativeDocument.
  /// </summary>
  [DebuggerStepThrough]
  [SecuritySafeCritical]
  internal static unsafe NativeGcHandleTyped* GcHandleTypedAlloc(NativeGcHandleTyped* slot)
  {
    IntPtr pointer = (IntPtr) GCHandle.Alloc((object) null);
    *(int*) slot = (int) pointer.ToPointer();
    return slot;
  }

  [DebuggerStepThrough]
  [SecurityCritical]
  internal static unsafe void GcHandleTypedFree(NativeGcHandleTyped* slot)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr(*(int*) slot);
    gcHandle.Free();
    *(int*) slot = 0;
  }

  [DebuggerStepThrough]
  [SecurityCritical]
  internal static unsafe NativeGcHandleTyped* GcHandleTypedSet(NativeGcHandleTyped* slot, NativeDocument document)
  {
    IntPtr pointer = new IntPtr(*(int*) slot);
    GCHandle gcHandle = (GCHandle) pointer;
    gcHandle.Target = (object) document;
    return slot;
  }

  [SecuritySafeCritical]
  internal static unsafe NativeDocument GcHandleTypedGet(NativeGcHandleTyped* slot)
  {
    IntPtr intPtr = new IntPtr(*(int*) slot);
    GCHandle gcHandle = (GCHandle) intPtr;
    return (NativeDocument) gcHandle.Target;
  }

  [SecuritySafeCritical]
  internal static unsafe NativeDocument GcHandleTypedGetCopy(NativeGcHandleTyped* slot)
  {
    IntPtr intPtr = new IntPtr(*(int*) slot);
    GCHandle gcHandle = (GCHandle) intPtr;
    return (NativeDocument) gcHandle.Target;
  }

  /// <summary>
  /// Returns the pointer stored in the buffer's first word.
  /// </summary>
  internal static unsafe byte* BufferData(NativeBuffer2* buffer) => (byte*) *(int*) buffer;

  internal static unsafe NativeBstr* BstrReset(NativeBstr* bstr)
  {
    *(int*) bstr = 0;
    return bstr;
  }

  /// <summary>
  /// Releases in two checked steps, Module1.e then Module1.c on the stored pointer. The slot is
  /// zeroed only when neither returns a negative value, so on any failure the pointer stays in
  /// place and no code is reported. An empty slot returns at once.
  /// </summary>
  internal static unsafe void BstrFree(NativeBstr* bstr)
  {
    uint array = (uint) *(int*) bstr;
    if (array == 0U || Module1.e((CharacterSource*) array) < 0 || Module1.c((CharacterSource*) *(int*) bstr) < 0)
      return;
    *(int*) bstr = 0;
  }

  /// <summary>
  /// Moves ownership to the caller: the pointer is returned and the slot zeroed, so a later
  /// BstrFree on this slot does nothing. The result of Module1.e is ignored here.
  /// </summary>
  internal static unsafe CharacterSource* BstrDetach(NativeBstr* bstr)
  {
    Module1.e((CharacterSource*) *(int*) bstr);
    CharacterSource* array = (CharacterSource*) *(int*) bstr;
    *(int*) bstr = 0;
    return array;
  }

  /// <summary>
  /// Doubles count to get a byte size. For example, 64 gives 128 bytes, which fits the inline
  /// storage starting 4 bytes into the struct; 65 gives 130, which goes to SmallBufferAssign. The
  /// product is formed in 64 bits, so a count over half the uint range is caught instead of
  /// wrapping; Module1.c is then called with an error code and size stays 0.
  /// </summary>
  internal static unsafe NativeSmallBuffer* SmallBufferInit(NativeSmallBuffer* buffer, uint count)
  {
    *(int*) buffer = 0;
    uint size = 0;
    ulong bytes = count * 2UL;
    if (bytes <= (ulong) uint.MaxValue)
    {
      size = (uint) bytes;
    }
    else
    {
      Module1.c(-2147024362);
    }
    if (size > 128U)
    {
      Module1.SmallBufferAssign(buffer, size);
    }
    else
    {
      // Inline case: the first word points just past itself, and SmallBufferRelease relies on this
      // address to tell inline storage from separately obtained memory.
      IntPtr inline = (IntPtr) buffer + 4;
      *(int*) buffer = (int) inline;
    }
    return buffer;
  }

  /// <summary>
  /// Releases only when the data pointer is not the struct's own inline area at offset 4.
  /// </summary>
  internal static unsafe void SmallBufferRelease(NativeSmallBuffer* buffer)
  {
    if (*(int*) buffer == (int) ((IntPtr) buffer + 4))
      return;
    Module1.SmallBufferFree(buffer);
  }

  internal static unsafe char* SmallBufferData(NativeSmallBuffer* buffer) => (char*) *(int*) buffer;

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool ComRefNotEquals(NativeComRef* reference, NativeComTarget* target) => *(int*) reference != (int) target;

  internal static unsafe NativeComPtr* ComPtrReset(NativeComPtr* comPtr)
  {
    *(int*) comPtr = 0;
    return comPtr;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool BufferTryAllocate(NativeBuffer2* buffer, uint size)
  {
    byte* data = (byte*) Module1.a(*(int*) buffer, size);
    if (data == null)
      return false;
    *(int*) buffer = (int) data;
    return true;
  }

  /// <summary>
  /// Same steps as BstrFree, but the first negative result is returned to the caller. It returns 0
  /// when the slot was already empty or both steps succeeded, in which case the slot is zeroed.
  /// </summary>
  internal static unsafe int BstrDetachChecked(NativeBstr* bstr)
  {
    int hresult = 0;
    uint array = (uint) *(int*) bstr;
    if (array != 0U)
    {
      hresult = Module1.e((CharacterSource*) array);
      if (hresult >= 0)
      {
        hresult = Module1.c((CharacterSource*) *(int*) bstr);
        if (hresult >= 0)
          *(int*) bstr = 0;
      }
    }
    return hresult;
  }

  internal static unsafe int BstrLength(NativeBstr* bstr) => Module1.e((CharacterSource*) *(int*) bstr);

  /// <summary>
  /// Same sizing and inline-or-assigned choice as SmallBufferInit, but the first word is not zeroed
  /// first and the data pointer is returned instead of the buffer.
  /// </summary>
  internal static unsafe char* SmallBufferAlloc(NativeSmallBuffer* buffer, uint count)
  {
    uint size = 0;
    ulong bytes = count * 2UL;
    if (bytes <= (ulong) uint.MaxValue)
    {
      size = (uint) bytes;
    }
    else
    {
      Module1.c(-2147024362);
    }
    if (size > 128U)
    {
      Module1.SmallBufferAssign(buffer, size);
    }
    else
    {
      IntPtr inline = (IntPtr) buffer + 4;
      *(int*) buffer = (int) inline;
    }
    return (char*) *(int*) buffer;
  }

  /// <summary>
  /// Passes the stored data pointer to Module1.h; only called for non-inline storage by
  /// SmallBufferRelease.
  /// </summary>
  internal static unsafe void SmallBufferFree(NativeSmallBuffer* buffer) => Module1.h(*(int*) buffer);

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool ComRefEquals(NativeComRef* reference, NativeComTarget* target) => *(int*) reference == (int) target;

  /// <summary>
  /// Refuses to overwrite a slot that already holds a pointer, and rejects a null source or zero
  /// count with a different error code. Otherwise the result of Module1.a is stored even when null,
  /// so a failure leaves the slot at zero and returns an error code.
  /// </summary>
  internal static unsafe int BstrFromSafeArray(NativeBstr* bstr, NativeSafeArray* source, uint count)
  {
    if (*(int*) bstr != 0)
      return -2147467259;
    if (source == null || count == 0U)
      return -2147024809;
    CharacterSource* array = (CharacterSource*) Module1.a((ushort) 17, count, source);
    *(int*) bstr = (int) array;
    return array != null ? Module1.d(array) : -2147024882;
  }

  /// <summary>
  /// Takes a byte size directly, with no doubling or overflow check, then makes the same 128-byte
  /// inline-or-assigned choice.
  /// </summary>
  internal static unsafe char* SmallBufferReserve(NativeSmallBuffer* buffer, uint size)
  {
    if (size > 128U)
    {
      Module1.SmallBufferAssign(buffer, size);
    }
    else
    {
      IntPtr inline = (IntPtr) buffer + 4;
      *(int*) buffer = (int) inline;
    }
    return (char*) *(int*) buffer;
  }

  internal static unsafe int BstrLengthChecked(NativeBstr* bstr) => Module1.d((CharacterSource*) *(int*) bstr);

  /// <summary>
  /// Stores whatever Module1.b returns. When it is null, Module1.c gets an error code before the
  /// null pointer is stored.
  /// </summary>
  internal static unsafe void SmallBufferAssign(NativeSmallBuffer* buffer, uint size)
  {
    char* pointer = (char*) Module1.b(size);
    if (pointer == null)
      Module1.c(-2147024882);
    *(int*) buffer = (int) pointer;
  }

  internal static unsafe void* MemoryAllocate(void* block, uint size) => Module1.a(block, size);

  /// <summary>
  /// Hands the old pointer to Module1.ddo and adopts text as the new contents. Passing the pointer
  /// already held is a no-op, so a slot never releases what it keeps.
  /// </summary>
  internal static unsafe void StringReplaceChars(HandleSlot* slot, char* text)
  {
    uint current = (uint) *(int*) slot;
    if ((int) current == (int) text)
      return;
    Module1.ddo(current);
    *(int*) slot = (int) text;
  }

  /// <summary>
  /// Equal handles skip all work, so assigning a slot to itself never releases the string it is
  /// about to copy. Otherwise the old value goes to Module1.ddo and a copy of the source is stored.
  /// A copy that fails for a non-null source leads to Module1.c with an error code after the null
  /// is stored.
  /// </summary>
  internal static unsafe HandleSlot* StringAssign(HandleSlot* target, HandleSlot* source)
  {
    uint current = (uint) *(int*) target;
    if ((int) current != *(int*) source)
    {
      Module1.ddo(current);
      char* pointer = Module1.StringToChars(source);
      *(int*) target = (int) pointer;
      if (*(int*) source != 0 && pointer == null)
        Module1.c(-2147024882);
    }
    return target;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool StringIsNull(HandleSlot* slot, int unused) => *(int*) slot == 0;

  /// <summary>
  /// Accepts only tag 8 and returns an error code for any other tag. A null output pointer returns
  /// the initial error code without copying. Otherwise it returns 0 when the copy succeeds and an
  /// error code when it comes back null.
  /// </summary>
  internal static unsafe int VariantGetString(ErrorInfo* variant, char** value)
  {
    int hresult = -2147467261;
    if (*(ushort*) variant != (ushort) 8)
      return -2147352571;
    if (value != null)
    {
      char* copy = (char*) Module1.cwt(*(int*) ((IntPtr) variant + 8), Module1.b(*(int*) ((IntPtr) variant + 8)));
      *(int*) value = (int) copy;
      hresult = copy != null ? 0 : -2147024882;
    }
    return hresult;
  }

  /// <summary>
  /// Layout written: 2-byte type at offset 0, text pointer at 4, length at 8 and 2-byte flags at
  /// 12.
  /// </summary>
  internal static unsafe void VariantDataInit(NativeVariantData* data, char* text, uint length, NativeVarType type, ushort flags)
  {
    *(short*) data = (short) type;
    *(int*) ((IntPtr) data + 4) = (int) text;
    *(int*) ((IntPtr) data + 8) = (int) length;
    *(ushort*) ((IntPtr) data + 12) = flags;
  }

  /// <summary>
  /// Moves ownership. The target's old value goes to Module1.ddo, the target takes the source
  /// pointer, and the source is zeroed so the string is held by only one slot. Equal handles do
  /// nothing.
  /// </summary>
  internal static unsafe HandleSlot* StringMove(HandleSlot* target, HandleSlot* source)
  {
    uint current = (uint) *(int*) target;
    if ((int) current != *(int*) source)
    {
      Module1.ddo(current);
      *(int*) target = *(int*) source;
      *(int*) source = 0;
    }
    return target;
  }

  /// <summary>
  /// Tests for overflow without computing the sum first. For example, left = 4294967290 and right =
  /// 10 gives 4294967295 - left = 5, which is less than 10, so an error code is returned and result
  /// is not written.
  /// </summary>
  internal static unsafe int UIntAddChecked(uint* result, uint left, uint right)
  {
    if (uint.MaxValue - left < right)
      return -2147024362;
    *(int*) result = (int) (left + right);
    return 0;
  }

  /// <summary>
  /// Shifts by one, so kind 1 becomes resource name 0.
  /// </summary>
  internal static Cyteza.Ets.Xml.ObjectModel.ResourceName ResourceNameFromKind(NativeResourceKind kind) => (Cyteza.Ets.Xml.ObjectModel.ResourceName) ((int) kind - 1);

  internal static NativeResourceCode ResourceCodeFromInt(uint value) => (NativeResourceCode) (int) value;

  /// <summary>
  /// Only a 2-byte field of kind 1 is converted, and an all-zero value leaves the result unwritten.
  /// The two bytes are read big-endian and scaled by 0.125, 0.15 and 10, then rounded to one
  /// decimal. For example, bytes 0x00, 0x50 give 80, then 10, 1.5 and 15, and 15 + 0.5 floored is
  /// 15, so the stored float is 1.5 under tag 4.
  /// </summary>
  internal static unsafe void ConvertFloatValue(int index, tc.NativeBinder* binder, ErrorInfo* result, ConfigBlock* config, byte* raw)
  {
    if (*(int*) ((IntPtr) config + 12) != 2 || *(int*) ((IntPtr) config + 16) != 1 || (*(byte*) ((IntPtr) raw + 1) == (byte) 0 && *raw == (byte) 0))
      return;
    *(short*) result = (short) 4;
    *(float*) ((IntPtr) result + 8) = (float) (Math.Floor((double) (ushort) ((int) *raw << 8 | (int) *(byte*) ((IntPtr) raw + 1)) * 0.125 * 0.15 * 10.0 + 0.5) * 0.1);
  }

  /// <summary>
  /// Size 1 with kind 1 stores the byte unchanged. Size 2 with kind 2 reads a big-endian value v
  /// and stores (v * 10 + 513) / 1024 with integer division, so bytes 0x01, 0x00 give 256, then
  /// 3073 / 1024 = 3. Any other combination leaves the result unwritten. Both cases use tag 17.
  /// </summary>
  internal static unsafe void ConvertSmallValue(int index, tc.NativeBinder* binder, ErrorInfo* result, ConfigBlock* config, byte* raw)
  {
    uint size = (uint) *(int*) ((IntPtr) config + 12);
    if (size == 1U && *(int*) ((IntPtr) config + 16) == 1)
    {
      *(short*) result = (short) 17;
      *(byte*) ((IntPtr) result + 8) = *raw;
    }
    else
    {
      if (size != 2U || *(int*) ((IntPtr) config + 16) != 2)
        return;
      *(short*) result = (short) 17;
      *(sbyte*) ((IntPtr) result + 8) = (sbyte) (((int) (ushort) ((int) *raw << 8 | (int) *(byte*) ((IntPtr) raw + 1)) * 10 + 513) / 1024);
    }
  }

  /// <summary>
  /// Only 1-byte fields of kind 1 or 2 are converted, and only bit 0 of the byte is used. When it
  /// is set the stored short is -1; when it is clear, ~(-1) gives 0. The tag is 11.
  /// </summary>
  internal static unsafe void ConvertShortFlag(int index, tc.NativeBinder* binder, ErrorInfo* result, ConfigBlock* config, byte* raw)
  {
    if (*(int*) ((IntPtr) config + 12) != 1)
      return;
    uint kind = (uint) *(int*) ((IntPtr) config + 16);
    if (kind != 1U && kind != 2U)
      return;
    *(short*) result = (short) 11;
    int flag = -1;
    if (((int) *raw & 1) == 0)
      flag = ~flag;
    short value = (short) flag;
    *(short*) ((IntPtr) result + 8) = value;
  }

  internal static unsafe void ConvertByteValue(int index, tc.NativeBinder* binder, ErrorInfo* result, ConfigBlock* config, byte* raw)
  {
    // The kind is compared as unsigned, so negative kinds fail the check along with any kind above
    // 3.
    if (*(int*) ((IntPtr) config + 12) != 1 || (uint) *(int*) ((IntPtr) config + 16) > 3U)
      return;
    *(short*) result = (short) 17;
    *(byte*) ((IntPtr) result + 8) = *raw;
  }

  /// <summary>
  /// Stores the last byte of a 4- or 5-byte field: raw[3] for size 4, raw[4] for size 5.
  /// </summary>
  internal static unsafe void ConvertRawByte(int index, tc.NativeBinder* binder, ErrorInfo* result, ConfigBlock* config, byte* raw)
  {
    uint size = (uint) *(int*) ((IntPtr) config + 12);
    if (size != 4U && size != 5U)
      return;
    *(short*) result = (short) 17;
    *(byte*) ((IntPtr) result + 8) = *(raw + *(int*) ((IntPtr) config + 12) - 1);
  }

  /// <summary>
  /// Reads the big-endian pair located three and two bytes before the end. For size 5 that is
  /// raw[2] and raw[3], giving raw[2] * 256 + raw[3] under tag 18.
  /// </summary>
  internal static unsafe void ConvertShortRaw(int index, tc.NativeBinder* binder, ErrorInfo* result, ConfigBlock* config, byte* raw)
  {
    uint size = (uint) *(int*) ((IntPtr) config + 12);
    if (size != 4U && size != 5U)
      return;
    *(short*) result = (short) 18;
    byte* end = raw + *(int*) ((IntPtr) config + 12);
    *(short*) ((IntPtr) result + 8) = (short) ((int) *(end - 3) << 8 | (int) *(end - 2));
  }

  /// <summary>
  /// Passes the single byte at offset 8 of the result as an int, together with the constant 1002
  /// and the output pointer, to Module1.a; index and flags are not read.
  /// </summary>
  internal static unsafe int BinderConvertChars(int index, tc.NativeBinder* binder, ErrorInfo* result, uint flags, char** text) => Module1.a(binder, (int) *(byte*) ((IntPtr) result + 8), 1002U, text);

  /// <summary>
  /// Forwards to Module1.a with a trailing zero and returns its result.
  /// </summary>
  internal static unsafe int ComTargetBind(NativeComTarget* target, NativeSpan2* span) => Module1.a(target, span, 0);
}
