/*
 * Low-level helpers that read and write fixed byte offsets in native structures through raw
 * pointers, storing addresses as 4-byte integers. Most members are getters and setters for single
 * fields, equality and ordering tests on those integers, teardown walks over two linked node
 * layouts, and routines over a string layout. That string layout keeps the length at offset 16 and
 * the capacity at offset 20. Offset 0 holds a heap address when the capacity is 16 or more, and
 * the bytes themselves otherwise. The rest packs 1 to 4 bytes big-endian, scans byte runs and C
 * strings, and computes sizes for format descriptors.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{
	internal static unsafe void ClearHeader(NativeHeader* header)
	{
		// Passes the address of the field at offset 4 to buv; nothing in the header is read here.
		buv((int*)((nint)header + 4));
	}

	/// <summary>
	/// Writes the 16-bit code at offset 36 of the header with no range check, so any short is
	/// stored as given.
	/// </summary>
	internal static unsafe void SetStatusCode(NativeHeader* header, short code)
	{
		*(short*)((nint)header + 36) = code;
	}

	/// <summary>
	/// Returns the same pointer; nothing is read or written.
	/// </summary>
	internal static unsafe NativeHandle2* ToPointer(NativeHandle2* handle)
	{
		return handle;
	}

	/// <summary>
	/// Reads the int at offset 4 of the child node and passes that value, not its address, to k.
	/// </summary>
	internal static unsafe void AddRef(NodeMemory.ChildNode* node)
	{
		k(*(int*)((nint)node + 4));
	}

	/// <summary>
	/// Same pattern as the child form, but in a root node the value sits at offset 32.
	/// </summary>
	internal static unsafe void ReleaseRootNode(NodeMemory.RootNode* node)
	{
		k(*(int*)((nint)node + 32));
	}

	internal static unsafe void ReleaseLeafNode(NodeMemory.LeafNode* node)
	{
		k(*(int*)((nint)node + 4));
	}

	/// <summary>
	/// Link nodes keep the value at offset 8 rather than 4.
	/// </summary>
	internal static unsafe void ReleaseLinkNode(NodeMemory.LinkNode* node)
	{
		k(*(int*)((nint)node + 8));
	}

	internal static unsafe void ClearNativeRef(NativeRef* reference)
	{
		// Hands the same address to c, retyped as a Context pointer.
		c((Context*)reference);
	}

	/// <summary>
	/// Calls a on the block first in every case. Bit 0 of flags then decides whether the block
	/// itself is also passed to j, and other bits are ignored. The original address is returned
	/// either way.
	/// </summary>
	internal static unsafe void* ReleaseNodeMemory(NodeMemory* memory, uint flags)
	{
		a(memory);
		if ((flags & 1u) != 0u)
		{
			j((void*)memory);
		}
		return (void*)memory;
	}

	internal static unsafe NativeSpan2* AsNativeSpan(NativeSpan2* span)
	{
		return span;
	}

	internal static unsafe NativeCursor* AsNativeCursor(NativeCursor* cursor)
	{
		return cursor;
	}

	internal static unsafe NativeIterator* AsNativeIterator(NativeIterator* iterator)
	{
		return iterator;
	}

	internal static unsafe NativeSlot* AsNativeSlot(NativeSlot* slot)
	{
		return slot;
	}

	internal static unsafe NativeView* AsNativeView(NativeView* view)
	{
		return view;
	}

	/// <summary>
	/// On a null code pointer, returns the fixed negative error value at once and reads nothing
	/// from status. Otherwise it zeroes the output, copies the unsigned 16-bit field at offset 52
	/// of status into it, and returns 0.
	/// </summary>
	internal static unsafe int GetStatusCode(NativeStatus* status, ushort* code)
	{
		if (code != null)
		{
			*(short*)code = 0;
		}
		else
		{
			return -2147467261;
		}
		*code = *(ushort*)((nint)status + 52);
		return 0;
	}

	/// <summary>
	/// Counts 1 bits by testing the low bit and shifting right until the value is zero, so the loop
	/// runs once per bit up to the highest set one. Example: 11 (binary 1011) gives 3 after four
	/// passes, and 0 skips the loop and returns 0.
	/// </summary>
	internal static uint CountSetBits(uint value)
	{
		uint result = 0u;
		if (value != 0u)
		{
			do
			{
				if ((value & 1u) != 0u)
				{
					++result;
				}
				value = value >> 1;
			}
			while (value != 0u);
		}
		return result;
	}

	/// <summary>
	/// Copies the 4-byte value at offset 4 of context into the first 4 bytes of result, then
	/// returns result so the call can be chained.
	/// </summary>
	internal static unsafe Cursor* GetNodeIndexValue(Context* context, Cursor* result)
	{
		*(int*)result = *(int*)((nint)context + 4);
		return result;
	}

	/// <summary>
	/// Same copy as for Context, from offset 4 of the handle into result.
	/// </summary>
	internal static unsafe Collection* GetPageTableValue(ContextHandle* handle, Collection* result)
	{
		*(int*)result = *(int*)((nint)handle + 4);
		return result;
	}

	/// <summary>
	/// Treats the first int of root as an address and returns the address 12 bytes past it; root
	/// itself is not offset. A zero first field yields the address 12.
	/// </summary>
	internal static unsafe NativeLocation* GetTreeRootLocation(TreeRoot* root)
	{
		return (NativeLocation*)(*(int*)root + 12);
	}

	/// <summary>
	/// Returns whatever bwn gives for the field at offset 4, reinterpreted as unsigned.
	/// </summary>
	internal static unsafe uint GetCounterValue(NativeCounter* counter)
	{
		return (uint)bwn((int*)((nint)counter + 4));
	}

	/// <summary>
	/// Reads the link's first 4 bytes as an address and returns it unchanged.
	/// </summary>
	internal static unsafe NativeAddress* GetLinkAddress(NativeLink* link)
	{
		return (NativeAddress*)*(int*)link;
	}

	/// <summary>
	/// Compares only the first 4 bytes of each cursor, so two cursors holding the same stored
	/// address are equal whatever follows.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool NativeEquals(CursorTwo* left, CursorTwo* right)
	{
		return (byte)(*(int*)left == *(int*)right ? 1 : 0) != 0;
	}

	/// <summary>
	/// Same indirection as the tree-root getter: follows the cursor's stored address and steps 12
	/// bytes into that node.
	/// </summary>
	internal static unsafe NativeStorage* GetNodeListLocation(CursorInternal* cursor)
	{
		return (NativeStorage*)(*(int*)cursor + 12);
	}

	/// <summary>
	/// Negation of the first-4-byte comparison, for Collection values.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool NativeNotEquals(Collection* left, Collection* right)
	{
		return (byte)((byte)(*(int*)left == *(int*)right ? 1 : 0) == 0 ? 1 : 0) != 0;
	}

	/// <summary>
	/// The flag byte sits at offset 32 of the header (4 to the node header, 4 more to the slot,
	/// then 24). The flag is cleared before the slot at offset 8 is passed to c, so a second call
	/// finds it zero and does nothing.
	/// </summary>
	internal static unsafe void ResetNodeHeader(NativeHeader* header)
	{
		NodeSlot* flag;
		NodeSlot* slot;
		NodeHeader* nodeHeader = (NodeHeader*)((nint)header + 4);
		slot = (NodeSlot*)((nint)nodeHeader + 4);
		flag = (NodeSlot*)((nint)slot + 24);
		if (*(byte*)flag != 0)
		{
			*(sbyte*)flag = 0;
			c((HandleReleaser*)slot);
		}
	}

	/// <summary>
	/// Stores the int that a returns for the key in the first 4 bytes of result.
	/// </summary>
	internal static unsafe NativeBlockRef2* AllocateBlockRef(NativeAllocator* allocator, NativeBlockRef2* result, FeatureIndex* key)
	{
		*(int*)result = a(allocator, key);
		return result;
	}

	/// <summary>
	/// Only computes the address of the field at offset 12 of the page-set node; nothing is counted
	/// or changed.
	/// </summary>
	internal static unsafe FeatureIndex* AddRef(PageSet.PageSetNode* node)
	{
		return (FeatureIndex*)((nint)node + 12);
	}

	internal static unsafe NativeCopyMarkerG* AsNativeRange(NativeCopyMarkerG* range)
	{
		return range;
	}

	/// <summary>
	/// Signed comparison of the first int of each key; the comparer argument is not read.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool KeyIsLess(NativeKey* comparer, FeatureIndex* left, FeatureIndex* right)
	{
		return (byte)(*(int*)left < *(int*)right ? 1 : 0) != 0;
	}

	/// <summary>
	/// Stores a's result for the string key in the first 4 bytes of result.
	/// </summary>
	internal static unsafe Cursor* GetNodeIndexFromString(Context* context, Cursor* result, ItemRange* key)
	{
		*(int*)result = a(context, key);
		return result;
	}

	/// <summary>
	/// Passes the address stored at offset 4 of the view to j.
	/// </summary>
	internal static unsafe void ReleaseHandleOut(ContextView* view)
	{
		j((void*)*(int*)((nint)view + 4));
	}

	/// <summary>
	/// Returns offset 12 of a NodeTree node, the same spot where the subtree teardown finds each
	/// node's string.
	/// </summary>
	internal static unsafe ItemRange* GetColorFlag(NodeTree.NodeTreeNode* node)
	{
		return (ItemRange*)((nint)node + 12);
	}

	internal static unsafe NativeCopyMarkerH* AsStringBuffer(NativeCopyMarkerH* buffer)
	{
		return buffer;
	}

	/// <summary>
	/// Picks right's text by the string layout. With capacity 16 or more, the first 4 bytes hold
	/// the heap address; below that, the bytes are inline at the start of the structure. It then
	/// passes left, start 0, left's length, that text and right's length to a, and reports whether
	/// a's result is negative. Example: a right string with capacity 15 and length 3 uses its own
	/// address as text.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool StringLessThan(NativeStringCursor* cursor, ItemRange* left, ItemRange* right)
	{
		sbyte* text;
		uint length = (uint)(*(int*)((nint)right + 16));
		if (16u <= (uint)(*(int*)((nint)right + 20)))
		{
			text = (sbyte*)*(int*)right;
		}
		else
		{
			text = (sbyte*)right;
		}
		return (byte)(a(left, 0u, (uint)(*(int*)((nint)left + 16)), text, length) < 0 ? 1 : 0) != 0;
	}

	/// <summary>
	/// Stores a's result for the 16-bit key in the first 4 bytes of result.
	/// </summary>
	internal static unsafe Collection* GetPageTableIndex(ContextHandle* handle, Collection* result, ushort* key)
	{
		*(int*)result = a(handle, key);
		return result;
	}

	internal static unsafe void ReleaseHandleRef(NativeHandleRef2* reference)
	{
		j((void*)*(int*)((nint)reference + 4));
	}

	/// <summary>
	/// PageIndex nodes keep a 16-bit key at offset 12.
	/// </summary>
	internal static unsafe ushort* GetColorFlag(PageIndex.PageIndexNode* node)
	{
		return (ushort*)((nint)node + 12);
	}

	internal static unsafe NativeCharBuffer* AsCharBuffer(NativeCharBuffer* buffer)
	{
		return buffer;
	}

	/// <summary>
	/// Compares the two 16-bit values as unsigned numbers; the comparer is not read.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CharIsLess(NativeChar* comparer, ushort* left, ushort* right)
	{
		return (byte)((uint)(*left) < (uint)(*right) ? 1 : 0) != 0;
	}

	internal static unsafe NativeLocation* GetTreeRootStorage(TreeRoot* root)
	{
		return (NativeLocation*)(*(int*)root + 12);
	}

	internal static unsafe NativeLocation* GetBlockRefStorage(NativeBlockRef2* block)
	{
		return (NativeLocation*)(*(int*)block + 12);
	}

	/// <summary>
	/// Writes the key's first int at offset 0 and the value at offset 4, filling an 8-byte
	/// key/value pair.
	/// </summary>
	internal static unsafe NativeLocation* SetLocation(NativeLocation* location, FeatureIndex* key, int* value)
	{
		*(int*)location = *(int*)key;
		*(int*)((nint)location + 4) = *value;
		return location;
	}

	internal static unsafe NativeStorage* GetNodeListStorage(CursorInternal* cursor)
	{
		return (NativeStorage*)(*(int*)cursor + 12);
	}

	/// <summary>
	/// Reads the cursor's first 4 bytes as the node address.
	/// </summary>
	internal static unsafe NodeTree.NodeTreeNode* GetNodeListHead(CursorInternal* cursor)
	{
		return (NodeTree.NodeTreeNode*)*(int*)cursor;
	}

	/// <summary>
	/// Stores the node address as a 32-bit int in the cursor's first field; the view argument is
	/// not read.
	/// </summary>
	internal static unsafe Cursor* SetNodeIntPtr(Cursor* cursor, NodeTree.NodeTreeNode* node, ContextView* view)
	{
		*(int*)cursor = (int)node;
		return cursor;
	}

	internal static unsafe Collection* SetPageIndexPointer(Collection* collection, PageIndex.PageIndexNode* node, NativeHandleRef2* owner)
	{
		*(int*)collection = (int)node;
		return collection;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool NativeIntEquals(Collection* left, Collection* right)
	{
		return (byte)(*(int*)left == *(int*)right ? 1 : 0) != 0;
	}

	internal static unsafe PageIndex.PageIndexNode* GetRefListHead(CollectionInternal* collection)
	{
		return (PageIndex.PageIndexNode*)*(int*)collection;
	}

	/// <summary>
	/// Returns the target without copying anything from source.
	/// </summary>
	[SpecialName]
	internal static unsafe NativeCopyMarkerG* OpAssignRange(NativeCopyMarkerG* target, NativeCopyMarkerG* source)
	{
		return target;
	}

	/// <summary>
	/// Returns offset 12 of the node, where the string storage begins.
	/// </summary>
	internal static unsafe NativeStorage* GetCounterAt12Copy(NodeTree.NodeTreeNode* node)
	{
		return (NativeStorage*)((nint)node + 12);
	}

	[SpecialName]
	internal static unsafe NativeCopyMarkerH* OpAssignStringBuffer(NativeCopyMarkerH* target, NativeCopyMarkerH* source)
	{
		return target;
	}

	/// <summary>
	/// Passes only the node to j; the mapping and count arguments are not read.
	/// </summary>
	internal static unsafe void ReleaseMappingNode(NativeMapping* mapping, NodeTree.NodeTreeNode* node, uint count)
	{
		j((void*)node);
	}

	internal static unsafe ushort* GetCounterAt12Copy(PageIndex.PageIndexNode* node)
	{
		return (ushort*)((nint)node + 12);
	}

	internal static unsafe ushort* AsUShortPointer(ushort* value)
	{
		return value;
	}

	[SpecialName]
	internal static unsafe NativeCharBuffer* OpAssignCharBuffer(NativeCharBuffer* target, NativeCharBuffer* source)
	{
		return target;
	}

	internal static unsafe void ReleaseValueBuffer(NativeValueBuffer* buffer, PageIndex.PageIndexNode* node, uint count)
	{
		j((void*)node);
	}

	internal static unsafe NativeLocation* GetSlotRefStorage(NativeSlotRef* slot)
	{
		return (NativeLocation*)(*(int*)slot + 12);
	}

	internal static unsafe NativeRangeRef* SetRangeRef(NativeRangeRef* range, FeatureIndex* key, int* value)
	{
		*(int*)range = *(int*)key;
		*(int*)((nint)range + 4) = *value;
		return range;
	}

	internal static unsafe CursorTwo* SetNativeEquatable(CursorTwo* cursor, NodeTree.NodeTreeNode* node, ContextView* view)
	{
		*(int*)cursor = (int)node;
		return cursor;
	}

	internal static unsafe CollectionInternal* SetRefListPointer(CollectionInternal* collection, PageIndex.PageIndexNode* node, NativeHandleRef2* owner)
	{
		*(int*)collection = (int)node;
		return collection;
	}

	/// <summary>
	/// Makes a local copy of the key and returns set unchanged; nothing is stored in set.
	/// </summary>
	internal static unsafe PageSet* CopyPageSetKey(PageSet* set, NativeKey* key, NativeCopyMarkerG* marker)
	{
		NativeKey keyCopy = *key;
		return set;
	}

	/// <summary>
	/// Forwards count to a with 0 as the second argument; the slot is not read.
	/// </summary>
	internal static unsafe PageSet.PageSetNode* AllocateHashSlot(NativeHashSlot* slot, uint count)
	{
		return a(count, 0);
	}

	/// <summary>
	/// Reads the address stored at offset 4 of context. The next two functions return that same
	/// address plus 4 and plus 8, giving three adjacent 4-byte slots there.
	/// </summary>
	internal static unsafe NodeTree.NodeTreeNode** GetNodeIndexPointer(Context* context)
	{
		return (NodeTree.NodeTreeNode**)*(int*)((nint)context + 4);
	}

	internal static unsafe NodeTree.NodeTreeNode** GetNodeIndexEnd(Context* context)
	{
		return (NodeTree.NodeTreeNode**)(*(int*)((nint)context + 4) + 4);
	}

	/// <summary>
	/// NodeTree layout as used here: offsets 0, 4 and 8 hold node addresses, and 12 starts the
	/// string. Offset 44 is this byte, and 45 is the byte whose nonzero value ends the teardown
	/// walk.
	/// </summary>
	internal static unsafe sbyte* AsSlot(NodeTree.NodeTreeNode* node)
	{
		return (sbyte*)((nint)node + 44);
	}

	internal static unsafe sbyte* GetIsNilPtr(NodeTree.NodeTreeNode* node)
	{
		return (sbyte*)((nint)node + 45);
	}

	internal static unsafe NodeTree.NodeTreeNode** AsLinkSlot(NodeTree.NodeTreeNode* node)
	{
		return (NodeTree.NodeTreeNode**)node;
	}

	internal static unsafe NodeTree.NodeTreeNode** GetValueAddress(NodeTree.NodeTreeNode* node)
	{
		return (NodeTree.NodeTreeNode**)((nint)node + 4);
	}

	internal static unsafe NodeTree.NodeTreeNode** GetNodeTreeRight(NodeTree.NodeTreeNode* node)
	{
		return (NodeTree.NodeTreeNode**)((nint)node + 8);
	}

	/// <summary>
	/// Copies the cursor into a local and returns tree unchanged.
	/// </summary>
	internal static unsafe NodeTree* CopyNodeTree(NodeTree* tree, NativeStringCursor* cursor, NativeCopyMarkerH* marker)
	{
		NativeStringCursor cursorCopy = *cursor;
		return tree;
	}

	internal static unsafe NodeTree.NodeTreeNode* AllocateMapping(NativeMapping* mapping, uint count)
	{
		return a(count, 0);
	}

	internal static unsafe PageIndex.PageIndexNode** GetPageTablePointer(ContextHandle* handle)
	{
		return (PageIndex.PageIndexNode**)*(int*)((nint)handle + 4);
	}

	internal static unsafe PageIndex.PageIndexNode** GetPageTableEnd(ContextHandle* handle)
	{
		return (PageIndex.PageIndexNode**)(*(int*)((nint)handle + 4) + 4);
	}

	/// <summary>
	/// PageIndex layout: the same three address slots, a 16-bit key at 12, then single bytes at 14
	/// and 15. Byte 15 is the one that ends the teardown walk.
	/// </summary>
	internal static unsafe sbyte* AsSlot(PageIndex.PageIndexNode* node)
	{
		return (sbyte*)((nint)node + 14);
	}

	internal static unsafe sbyte* GetIsNilPtr(PageIndex.PageIndexNode* node)
	{
		return (sbyte*)((nint)node + 15);
	}

	internal static unsafe PageIndex.PageIndexNode** AsLinkSlot(PageIndex.PageIndexNode* node)
	{
		return (PageIndex.PageIndexNode**)node;
	}

	internal static unsafe PageIndex.PageIndexNode** GetValueAddress(PageIndex.PageIndexNode* node)
	{
		return (PageIndex.PageIndexNode**)((nint)node + 4);
	}

	internal static unsafe PageIndex.PageIndexNode** GetNodeTreeRight(PageIndex.PageIndexNode* node)
	{
		return (PageIndex.PageIndexNode**)((nint)node + 8);
	}

	internal static unsafe PageIndex* CopyPageIndex(PageIndex* index, NativeChar* key, NativeCharBuffer* buffer)
	{
		NativeChar keyCopy = *key;
		return index;
	}

	internal static unsafe PageIndex.PageIndexNode* AllocateValueBuffer(NativeValueBuffer* buffer, uint count)
	{
		return a(count, 0);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool NativeEqualsNegated(CursorTwo* left, CursorTwo* right)
	{
		return (byte)((byte)(*(int*)left == *(int*)right ? 1 : 0) == 0 ? 1 : 0) != 0;
	}

	internal static unsafe CursorInternal* SetNodeListPointer(CursorInternal* cursor, NodeTree.NodeTreeNode* node, ContextView* view)
	{
		*(int*)cursor = (int)node;
		return cursor;
	}

	internal static unsafe NativeComparer* CompareKey(NativeComparer* comparer, NativeKey key)
	{
		return comparer;
	}

	/// <summary>
	/// Walks from node until one whose byte at offset 45 is nonzero; a start node already marked
	/// returns at once. For each node it first recurses into the node at offset 8 and reads the
	/// next address from offset 0. It then resets the string at offset 12 and passes the node to j.
	/// Recursion depth grows along offset-8 links, while offset-0 links are followed in the loop
	/// without using stack.
	/// </summary>
	internal static unsafe void ReleaseNodeTreeSubtree(Context* context, NodeTree.NodeTreeNode* node)
	{
		NodeTree.NodeTreeNode* next = node;
		if (*(sbyte*)((nint)node + 45) == 0)
		{
			do
			{
				ReleaseNodeTreeSubtree(context, (NodeTree.NodeTreeNode*)*(int*)((nint)next + 8));
				// The offset-0 address is read before j receives the node, so the walk can
				// continue after it.
				next = (NodeTree.NodeTreeNode*)*(int*)next;
				NativeStorage* storage = (NativeStorage*)((nint)node + 12);
				// The string reset hands a heap buffer (capacity 16 or more) to j, then sets
				// capacity 15, length 0 and first byte 0.
				NativeStorage* capacity = (NativeStorage*)((nint)storage + 20);
				if (16u <= (uint)(*(int*)capacity))
				{
					j((void*)*(int*)storage);
				}
				*(int*)capacity = 15;
				*(int*)((nint)storage + 16) = 0;
				*(sbyte*)storage = 0;
				j((void*)node);
				node = next;
			}
			while (*(sbyte*)((nint)next + 45) == 0);
		}
	}

	internal static unsafe NodeTree.NodeTreeNode** GetNodeIndexRightEnd(Context* context)
	{
		return (NodeTree.NodeTreeNode**)(*(int*)((nint)context + 4) + 8);
	}

	internal static unsafe NativeSpanBuilder* AppendStringCursor(NativeSpanBuilder* builder, NativeStringCursor cursor)
	{
		return builder;
	}

	/// <summary>
	/// Same walk as the NodeTree teardown, using the end byte at offset 15 and with no string to
	/// reset.
	/// </summary>
	internal static unsafe void ReleasePageIndexSubtree(ContextHandle* handle, PageIndex.PageIndexNode* node)
	{
		PageIndex.PageIndexNode* next = node;
		if (*(sbyte*)((nint)node + 15) == 0)
		{
			do
			{
				ReleasePageIndexSubtree(handle, (PageIndex.PageIndexNode*)*(int*)((nint)next + 8));
				next = (PageIndex.PageIndexNode*)*(int*)next;
				j((void*)node);
				node = next;
			}
			while (*(sbyte*)((nint)next + 15) == 0);
		}
	}

	internal static unsafe PageIndex.PageIndexNode** GetPageTableRightEnd(ContextHandle* handle)
	{
		return (PageIndex.PageIndexNode**)(*(int*)((nint)handle + 4) + 8);
	}

	internal static unsafe NativeSpanValue* SetSpanValue(NativeSpanValue* span, NativeChar value)
	{
		return span;
	}

	/// <summary>
	/// Passes the cursor to cjt retyped as CursorInternal, then returns it.
	/// </summary>
	internal static unsafe CursorTwo* ClearNativeEquatable(CursorTwo* cursor)
	{
		cjt((CursorInternal*)cursor);
		return cursor;
	}

	internal static unsafe Collection* ClearNativeIntOut(Collection* collection)
	{
		b((CollectionInternal*)collection);
		return collection;
	}

	internal static unsafe void ClearUShort(ushort* value)
	{
		*(short*)value = 0;
	}

	internal static unsafe void ClearVoidPointer(void** slot)
	{
		*(int*)slot = 0;
	}

	internal static unsafe void SetUShort(ushort* target, ushort value)
	{
		*target = value;
	}

	/// <summary>
	/// The inner call a(allocator retyped, location) runs first. Its result becomes the fourth
	/// argument of the outer a, which also receives result and slot.
	/// </summary>
	internal static unsafe NativeBlockRef2* AllocateBlockRefAt(NativeAllocator* allocator, NativeBlockRef2* result, NativeSlotRef slot, NativeLocation* location)
	{
		a(allocator, result, slot, a((NativeSlotInfo*)allocator, location));
		return result;
	}

	internal static unsafe FeatureIndex* AsNativeLocationRef(NativeLocation* location)
	{
		return (FeatureIndex*)location;
	}

	internal static unsafe ItemRange* AsBiString(NativeStorage* storage)
	{
		return (ItemRange*)storage;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool StringEquals(ItemRange* left, ItemRange* right)
	{
		sbyte* text;
		uint length = (uint)(*(int*)((nint)right + 16));
		if (16u <= (uint)(*(int*)((nint)right + 20)))
		{
			text = (sbyte*)*(int*)right;
		}
		else
		{
			text = (sbyte*)right;
		}
		return (byte)(a(left, 0u, (uint)(*(int*)((nint)left + 16)), text, length) < 0 ? 1 : 0) != 0;
	}

	internal static unsafe NativeHashSlot* SetHashSlotRange(NativeHashSlot* slot, NativeCopyMarkerG* range)
	{
		return slot;
	}

	internal static unsafe NativeStorage* AsStorage(NativeStorage* storage)
	{
		return storage;
	}

	/// <summary>
	/// Standard reset of the string layout. A heap buffer (capacity 16 or more) is passed to j,
	/// then capacity becomes 15, length 0 and the first byte 0, leaving an empty inline string. An
	/// inline string skips j, and buffer is not read.
	/// </summary>
	internal static unsafe void ResetStringBufferStorage(NativeCopyMarkerH* buffer, NativeStorage* storage)
	{
		NativeStorage* capacity = (NativeStorage*)((nint)storage + 20);
		if (16u <= (uint)(*(int*)capacity))
		{
			j((void*)*(int*)storage);
		}
		*(int*)capacity = 15;
		*(int*)((nint)storage + 16) = 0;
		*(sbyte*)storage = 0;
	}

	internal static unsafe NativeMapping* SetMappingBuffer(NativeMapping* mapping, NativeCopyMarkerH* buffer)
	{
		return mapping;
	}

	internal static unsafe ushort* AsUShortRef(ushort* value)
	{
		return value;
	}

	internal static unsafe void NoOpCharWrite(NativeCharBuffer* buffer, ushort* value)
	{
	}

	internal static unsafe NativeValueBuffer* SetValueBufferChars(NativeValueBuffer* buffer, NativeCharBuffer* chars)
	{
		return buffer;
	}

	internal static unsafe void ClearStringBufferStorage(NativeCopyMarkerH* buffer, NativeStorage* storage)
	{
		NativeStorage* capacity = (NativeStorage*)((nint)storage + 20);
		if (16u <= (uint)(*(int*)capacity))
		{
			j((void*)*(int*)storage);
		}
		*(int*)capacity = 15;
		*(int*)((nint)storage + 16) = 0;
		*(sbyte*)storage = 0;
	}

	internal static unsafe void NoOpCharRead(NativeCharBuffer* buffer, ushort* value)
	{
	}

	/// <summary>
	/// Returns the int at offset 8 read as unsigned, so a negative stored value becomes a large
	/// count.
	/// </summary>
	internal static unsafe uint GetAllocatorSize(NativeAllocator* allocator)
	{
		return (uint)(*(int*)((nint)allocator + 8));
	}

	internal static unsafe NativeSlotRef* ClearSlotRef(NativeSlotRef* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal static unsafe NativeSlotRef* DisposeSlotRef(NativeSlotRef* slot)
	{
		cjk((TreeRoot*)slot);
		return slot;
	}

	/// <summary>
	/// Returns a fixed bound regardless of the allocator.
	/// </summary>
	internal static unsafe uint GetAllocatorMaxSize(NativeAllocator* allocator)
	{
		return 536870911u;
	}

	/// <summary>
	/// Zeroes the first 4 bytes and returns root.
	/// </summary>
	internal static unsafe TreeRoot* ClearTreeRoot(TreeRoot* root)
	{
		*(int*)root = 0;
		return root;
	}

	internal static unsafe NativeBlockRef2* DisposeBlockRef(NativeBlockRef2* block)
	{
		cjk((TreeRoot*)block);
		return block;
	}

	internal static unsafe uint GetRangeMaxSize(NativeCopyMarkerG* range)
	{
		return 536870911u;
	}

	internal static unsafe NativeLocation* AsNativeLocation(NativeLocation* location)
	{
		return location;
	}

	internal static unsafe void ResetStorage(NativeStorage* storage)
	{
		NativeStorage* capacity = (NativeStorage*)((nint)storage + 20);
		if (16u <= (uint)(*(int*)capacity))
		{
			j((void*)*(int*)storage);
		}
		*(int*)capacity = 15;
		*(int*)((nint)storage + 16) = 0;
		*(sbyte*)storage = 0;
	}

	internal static unsafe NativeBlockRef2* AsBlockRef(NativeBlockRef2* block)
	{
		return block;
	}

	/// <summary>
	/// Resets the string exactly as the other reset routines do. When bit 0 of flags is set, it
	/// also passes the storage block itself to j, and it returns the address in either case.
	/// </summary>
	internal static unsafe void* AllocateStorage(NativeStorage* storage, uint flags)
	{
		NativeStorage* capacity = (NativeStorage*)((nint)storage + 20);
		if (16u <= (uint)(*(int*)capacity))
		{
			j((void*)*(int*)storage);
		}
		*(int*)capacity = 15;
		*(int*)((nint)storage + 16) = 0;
		*(sbyte*)storage = 0;
		if ((flags & 1u) != 0u)
		{
			j((void*)storage);
		}
		return (void*)storage;
	}

	internal static unsafe void ClearStorage(NativeStorage* storage)
	{
		NativeStorage* capacity = (NativeStorage*)((nint)storage + 20);
		if (16u <= (uint)(*(int*)capacity))
		{
			j((void*)*(int*)storage);
		}
		*(int*)capacity = 15;
		*(int*)((nint)storage + 16) = 0;
		*(sbyte*)storage = 0;
	}

	/// <summary>
	/// Same reset sequence applied to a storage header.
	/// </summary>
	internal static unsafe void ResetStorageHeader(NativeStorageHeader* header)
	{
		NativeStorageHeader* capacity = (NativeStorageHeader*)((nint)header + 20);
		if (16u <= (uint)(*(int*)capacity))
		{
			j((void*)*(int*)header);
		}
		*(int*)capacity = 15;
		*(int*)((nint)header + 16) = 0;
		*(sbyte*)header = 0;
	}

	/// <summary>
	/// A null target skips the copy but still counts as done, and source is read only when target
	/// is not null. If reading or writing throws, the finally block passes original and target to b
	/// before the exception continues. Example: a source holding 5 and 9 leaves the target holding
	/// 5 and 9.
	/// </summary>
	internal static unsafe void CopyRange(NativeCopyMarkerG* marker, NativeLocation* target, NativeLocation* source)
	{
		NativeLocation* original = target;
		var done = false;
		try
		{
			if (target != null)
			{
				*(int*)target = *(int*)source;
				*(int*)((nint)target + 4) = *(int*)((nint)source + 4);
			}
			done = true;
		}
		finally
		{
			if (!done)
			{
				b((void*)original, (void*)target);
			}
		}
	}

	internal static unsafe NativeBlockRef2* AsBlockRefValue(NativeBlockRef2* block)
	{
		return block;
	}

	/// <summary>
	/// Same body as CopyRange.
	/// </summary>
	internal static unsafe void CopyRangeChecked(NativeCopyMarkerG* marker, NativeLocation* target, NativeLocation* source)
	{
		NativeLocation* original = target;
		var done = false;
		try
		{
			if (target != null)
			{
				*(int*)target = *(int*)source;
				*(int*)((nint)target + 4) = *(int*)((nint)source + 4);
			}
			done = true;
		}
		finally
		{
			if (!done)
			{
				b((void*)original, (void*)target);
			}
		}
	}

	/// <summary>
	/// Copies both 4-byte halves of an 8-byte location with no null test, so both pointers must be
	/// valid.
	/// </summary>
	internal static unsafe NativeLocation* CopyLocation(NativeLocation* target, NativeLocation* source)
	{
		*(int*)target = *(int*)source;
		*(int*)((nint)target + 4) = *(int*)((nint)source + 4);
		return target;
	}

	internal static unsafe NativeRangeRef* SetRangeRefValue(NativeRangeRef* range, FeatureIndex* key, int* value)
	{
		*(int*)range = *(int*)key;
		*(int*)((nint)range + 4) = *value;
		return range;
	}

	internal static unsafe FeatureIndex* AsKeyRef(FeatureIndex* key)
	{
		return key;
	}

	internal static unsafe FeatureIndex* AsKeyRefValue(FeatureIndex* key)
	{
		return key;
	}

	internal static unsafe void NoOpUShortWrite(ushort* value)
	{
	}

	/// <summary>
	/// Returns -1, 0 or 1 according to the first differing byte, compared unsigned; a count of 0
	/// returns 0 without reading. Left is reached through its distance from right, so one cursor
	/// walks both buffers. Example: "abc" against "abd" with count 3 matches twice, then finds c
	/// below d and returns -1; with count 2 it returns 0.
	/// </summary>
	internal static unsafe int CompareBytes(sbyte* left, sbyte* right, uint count)
	{
		int result = 0;
		if (count != 0u)
		{
			byte leftByte = *(byte*)left;
			byte rightByte = *(byte*)right;
			uint remaining = count;
			sbyte* current = right;
			int offset = (int)((nint)left - (nint)right);
			// Starting at -1 means leaving the loop through its condition, with the left byte
			// below the right byte, reports less.
			result = -1;
			while ((uint)leftByte >= (uint)rightByte)
			{
				if ((uint)leftByte > (uint)rightByte)
				{
					result = 1;
					break;
				}
				if (remaining == 1u)
				{
					result = 0;
					break;
				}
				remaining = remaining - 1u;
				current = (sbyte*)((nint)current + 1);
				leftByte = *(byte*)(offset + (nint)current);
				rightByte = *(byte*)current;
			}
		}
		return result;
	}

	/// <summary>
	/// Uses the same text selection as the other string tests and returns a's result unaltered.
	/// </summary>
	internal static unsafe int CompareStrings(ItemRange* left, ItemRange* right)
	{
		sbyte* text;
		uint length = (uint)(*(int*)((nint)right + 16));
		if (16u <= (uint)(*(int*)((nint)right + 20)))
		{
			text = (sbyte*)*(int*)right;
		}
		else
		{
			text = (sbyte*)right;
		}
		return a(left, 0u, (uint)(*(int*)((nint)left + 16)), text, length);
	}

	/// <summary>
	/// Marks the string empty and inline without reading the old capacity, unlike the reset
	/// routines that first hand a heap buffer to j.
	/// </summary>
	internal static unsafe ItemRange* ClearStringInline(ItemRange* range)
	{
		*(int*)((nint)range + 20) = 15;
		*(int*)((nint)range + 16) = 0;
		*(sbyte*)range = 0;
		return range;
	}

	/// <summary>
	/// When newLength does not exceed the current length, b gets newLength and uint.MaxValue;
	/// otherwise b gets the shortfall and fill. Example: at length 5, newLength 8 passes 3 and
	/// fill, while newLength 3 passes 3 and uint.MaxValue.
	/// </summary>
	internal static unsafe void AppendRepeatedByte(ItemRange* range, uint newLength, sbyte fill)
	{
		uint length = (uint)(*(int*)((nint)range + 16));
		if (newLength <= length)
		{
			b(range, newLength, uint.MaxValue);
		}
		else
		{
			b(range, newLength - length, fill);
		}
	}

	/// <summary>
	/// Same split as AppendRepeatedByte, with a zero byte as the fill.
	/// </summary>
	internal static unsafe void AppendNulls(ItemRange* range, uint newLength)
	{
		uint length = (uint)(*(int*)((nint)range + 16));
		if (newLength <= length)
		{
			b(range, newLength, uint.MaxValue);
		}
		else
		{
			b(range, newLength - length, (sbyte)0);
		}
	}

	internal static unsafe NativeCopyMarkerI* AsBuilder(NativeCopyMarkerI* builder)
	{
		return builder;
	}

	/// <summary>
	/// Constant result, independent of both arguments.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool BuilderAlwaysEqual(NativeCopyMarkerI* left, NativeCopyMarkerI* right)
	{
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool BuilderNeverEqual(NativeCopyMarkerI* left, NativeCopyMarkerI* right)
	{
		return false;
	}

	internal static unsafe NativeCopyMarkerI* BuilderFromString(ItemRange* range, NativeCopyMarkerI* builder)
	{
		return builder;
	}

	/// <summary>
	/// Forwards to b with position 0 and count uint.MaxValue; CopyString below makes the identical
	/// call.
	/// </summary>
	internal static unsafe ItemRange* ConcatStrings(ItemRange* target, ItemRange* source)
	{
		return b(target, source, 0u, uint.MaxValue);
	}

	internal static unsafe ItemRange* CopyString(ItemRange* target, ItemRange* source)
	{
		return b(target, source, 0u, uint.MaxValue);
	}

	/// <summary>
	/// Moving a string onto itself changes nothing. Otherwise the target's old heap buffer goes to
	/// j and the target is reset to empty inline. Then either the inline bytes are copied or the
	/// heap address is taken over.
	/// </summary>
	internal static unsafe ItemRange* MoveStringAssign(ItemRange* target, ItemRange* source)
	{
		if ((nint)target != (nint)source)
		{
			if (16u <= (uint)(*(int*)((nint)target + 20)))
			{
				j((void*)*(int*)target);
			}
			*(int*)((nint)target + 20) = 15;
			*(int*)((nint)target + 16) = 0;
			*(sbyte*)target = 0;
			if ((uint)(*(int*)((nint)source + 20)) < 16u)
			{
				// Copies length + 1 bytes so the byte after the last character comes along; length
				// 3 copies 4 bytes.
				ddk((void*)target, (void*)source, (uint)(*(int*)((nint)source + 16) + 1));
			}
			else
			{
				*(int*)target = *(int*)source;
				*(int*)source = 0;
			}
			*(int*)((nint)target + 16) = *(int*)((nint)source + 16);
			*(int*)((nint)target + 20) = *(int*)((nint)source + 20);
			*(int*)((nint)source + 16) = 0;
			*(int*)((nint)source + 20) = 0;
		}
		return target;
	}

	internal static unsafe ItemRange* AsStringRef(ItemRange* range)
	{
		return range;
	}

	/// <summary>
	/// Sets the target to an empty inline string first, so the assign step sees capacity 15 and
	/// passes nothing from the target to j, whatever bytes it held before.
	/// </summary>
	internal static unsafe ItemRange* MoveStringInit(ItemRange* target, ItemRange* source)
	{
		*(int*)((nint)target + 20) = 15;
		*(int*)((nint)target + 16) = 0;
		*(sbyte*)target = 0;
		MoveStringAssign(target, source);
		return target;
	}

	internal static unsafe void ClearStringStorage(ItemRange* range)
	{
		if (16u <= (uint)(*(int*)((nint)range + 20)))
		{
			j((void*)*(int*)range);
		}
		*(int*)((nint)range + 20) = 15;
		*(int*)((nint)range + 16) = 0;
		*(sbyte*)range = 0;
	}

	[SpecialName]
	internal static unsafe NativeCopyMarkerI* OpAssignBuilder(NativeCopyMarkerI* target, NativeCopyMarkerI* source)
	{
		return target;
	}

	internal static unsafe NativeBuilderRef* AppendBuilder(NativeBuilderRef* reference, NativeCopyMarkerI* builder)
	{
		return reference;
	}

	internal static unsafe NativeCopyMarkerI* AsBuilderRef(NativeCopyMarkerI* builder)
	{
		return builder;
	}

	internal static unsafe void NoOpBuilderRef(NativeBuilderRef* reference)
	{
	}

	/// <summary>
	/// Tests whether pointer points into the string's characters: true when start &lt;= pointer
	/// &lt; start + length, with start chosen by the capacity rule. A null pointer, or any pointer
	/// against an empty string, gives false. Example: for an inline string at address A with length
	/// 4, A+3 gives true and A+4 gives false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool StringEqualsCString(ItemRange* range, sbyte* pointer)
	{
		if (pointer != null)
		{
			sbyte* current;
			sbyte* start;
			uint capacity = (uint)(*(int*)((nint)range + 20));
			if (16u <= capacity)
			{
				start = (sbyte*)*(int*)range;
			}
			else
			{
				start = (sbyte*)range;
			}
			if ((nuint)(nint)pointer >= (nuint)(nint)start)
			{
				if (16u <= capacity)
				{
					current = (sbyte*)*(int*)range;
				}
				else
				{
					current = (sbyte*)range;
				}
				// The upper bound is exclusive, so the byte just past the last character does not
				// count.
				if ((nuint)(*(int*)((nint)range + 16) + (nint)current) > (nuint)(nint)pointer)
				{
					return true;
				}
			}
		}
		return false;
	}

	internal static unsafe uint GetStringLength(ItemRange* range)
	{
		return (uint)(*(int*)((nint)range + 16));
	}

	internal static unsafe sbyte* CopyBytes(sbyte* target, sbyte* source, uint count)
	{
		return (sbyte*)ddk((void*)target, (void*)source, count);
	}

	/// <summary>
	/// Fixed bounds, independent of the argument.
	/// </summary>
	internal static unsafe uint GetBuilderMaxSize(NativeCopyMarkerI* builder)
	{
		return uint.MaxValue;
	}

	internal static unsafe uint GetStringMaxSize(ItemRange* range)
	{
		return 4294967294u;
	}

	internal static unsafe void FreeBuilderBuffer(NativeCopyMarkerI* builder, sbyte* buffer, uint count)
	{
		j((void*)buffer);
	}

	internal static unsafe void CopyByte(sbyte* target, sbyte* source)
	{
		*target = *source;
	}

	/// <summary>
	/// Counts bytes before the first zero byte: "abc" gives 3, and an empty string gives 0 without
	/// entering the loop. The text must be non-null and zero-terminated.
	/// </summary>
	internal static unsafe uint GetCStringLength(sbyte* text)
	{
		sbyte* current = text;
		if (*text != 0)
		{
			do
			{
				current = (sbyte*)((nint)current + 1);
			}
			while (*current != 0);
		}
		return (uint)(int)((nint)current - (nint)text);
	}

	/// <summary>
	/// Measures the text the same way, then passes the text and its length to b and returns b's
	/// result.
	/// </summary>
	internal static unsafe ItemRange* AssignCString(ItemRange* range, sbyte* text)
	{
		sbyte* current = text;
		if (*text != 0)
		{
			do
			{
				current = (sbyte*)((nint)current + 1);
			}
			while (*current != 0);
		}
		int length = (int)((nint)current - (nint)text);
		return b(range, text, (uint)length);
	}

	/// <summary>
	/// Makes range an empty inline string first, then passes the text and its length to b. It
	/// returns range itself, not b's result.
	/// </summary>
	internal static unsafe ItemRange* SetCString(ItemRange* range, sbyte* text)
	{
		*(int*)((nint)range + 20) = 15;
		*(int*)((nint)range + 16) = 0;
		*(sbyte*)range = 0;
		sbyte* current = text;
		if (*text != 0)
		{
			do
			{
				current = (sbyte*)((nint)current + 1);
			}
			while (*current != 0);
		}
		int length = (int)((nint)current - (nint)text);
		b(range, text, (uint)length);
		return range;
	}

	/// <summary>
	/// Assembles 1 to 4 bytes, most significant first. Subtracting 1 turns size into the switch
	/// index, so 0 becomes -1 and, like any size above 4, returns 0. Example: bytes 12 34 56 hex
	/// with size 3 give 0x123456.
	/// </summary>
	internal static unsafe uint ReadBigEndianValue(byte* data, uint size)
	{
		switch ((int)size - 1)
		{
		case 0:
			return *data;
		case 1:
			return (uint)(ushort)(*data << 8) | (uint)(*(byte*)((nint)data + 1));
		case 2:
			return (uint)(ushort)(*(byte*)((nint)data + 1) << 8) | (uint)(*(byte*)((nint)data + 2)) | (uint)(*data) << 16;
		case 3:
			return ((uint)(ushort)(*data << 8) | (uint)(*(byte*)((nint)data + 1))) << 16 | (ushort)(*(byte*)((nint)data + 2) << 8) | *(byte*)((nint)data + 3);
		default:
			return 0u;
		}
	}

	/// <summary>
	/// Inverse of the reader: value 0x123456 with size 3 stores 12 34 56. Bits above the chosen
	/// size are dropped, and other sizes write nothing.
	/// </summary>
	internal static unsafe void WriteBigEndianValue(byte* data, uint value, uint size)
	{
		switch ((int)size - 1)
		{
		case 0:
			*(sbyte*)data = (sbyte)value;
			break;
		case 1:
			*(sbyte*)data = (sbyte)((ushort)value >> 8);
			*(sbyte*)((nint)data + 1) = (sbyte)value;
			break;
		case 2:
			*(sbyte*)data = (sbyte)((int)value >> 16);
			*(sbyte*)((nint)data + 1) = (sbyte)((ushort)value >> 8);
			*(sbyte*)((nint)data + 2) = (sbyte)value;
			break;
		case 3:
			// The high half supplies the first two bytes and the low half the last two.
			uint high = value >> 16;
			*(sbyte*)data = (sbyte)((ushort)high >> 8);
			*(sbyte*)((nint)data + 1) = (sbyte)high;
			*(sbyte*)((nint)data + 2) = (sbyte)((ushort)value >> 8);
			*(sbyte*)((nint)data + 3) = (sbyte)value;
			break;
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsFormatterFlagSet(NativeFormatter* formatter)
	{
		// The byte at offset 5 is the same flag that adds 2 in the size formula below.
		return *(byte*)((nint)formatter + 5) != 0;
	}

	internal static unsafe int FormatterReturnZero(NativeFormatter* formatter, byte* data, NativeFormatInfo* info)
	{
		return 0;
	}

	internal static unsafe uint FormatterReturnZeroUInt(NativeFormatter* formatter, NativeFormatInfo* info, NativeSizeInfo* sizeInfo)
	{
		return 0u;
	}

	internal static unsafe int FormatterFormatZero(NativeFormatter* formatter, byte* data, byte* mask, NativeFormatInfo* info, NativeFormatOptions* options)
	{
		return 0;
	}

	/// <summary>
	/// Size is the base byte at offset 4, plus 2 when the flag byte at 5 is set, plus twice the int
	/// at the start of info. Example: base 3, flag set and info 5 give 3 + 2 + 10 = 15.
	/// </summary>
	internal static unsafe uint GetFormatterSize(NativeFormatter* formatter, NativeFormatInfo* info, NativeSizeInfo* sizeInfo)
	{
		uint size = *(byte*)((nint)formatter + 4);
		if (*(byte*)((nint)formatter + 5) != 0)
		{
			size = size + 2u;
		}
		return (uint)(*(int*)info * 2) + size;
	}

	/// <summary>
	/// Either pointer may be null, and its writes are then skipped. Data gets the second byte of
	/// info's first int, then its lowest byte; on a little-endian machine that is the low 16 bits
	/// in big-endian order. The mask gets two bytes of 255, and the result is 0 in every case.
	/// </summary>
	internal static unsafe int WriteFormatSpec(NativeFormatSpec* spec, byte* data, byte* mask, NativeFormatInfo* info, NativeFormatOptions* options)
	{
		if (data != null)
		{
			*data = *(byte*)((nint)info + 1);
			*(sbyte*)((nint)data + 1) = (sbyte)(*(int*)info);
		}
		if (mask != null)
		{
			*(sbyte*)mask = unchecked((sbyte)255);
			*(sbyte*)((nint)mask + 1) = unchecked((sbyte)255);
		}
		return 0;
	}

	/// <summary>
	/// Rounds the bit count at the start of info up to whole bytes: 9 gives 2, 8 gives 1 and 0
	/// gives 0.
	/// </summary>
	internal static unsafe uint GetFormatSpecSize(NativeFormatSpec* spec, NativeFormatInfo* info, NativeSizeInfo* sizeInfo)
	{
		return (uint)(*(int*)info + 7) >> 3;
	}

	internal static unsafe uint GetMatrixColumns(FlagRecord* record)
	{
		return (uint)(*(int*)((nint)record + 8));
	}

	/// <summary>
	/// Multiplies the int at offset 8 of info by the column count at offset 8 of record, then adds
	/// the byte at offset 4 of record. Example: 4 by 3 columns with 2 gives 14.
	/// </summary>
	internal static unsafe uint GetMatrixSize(FlagRecord* record, NativeFormatInfo* info, NativeSizeInfo* sizeInfo)
	{
		return (uint)(*(int*)((nint)info + 8) * *(int*)((nint)record + 8) + *(byte*)((nint)record + 4));
	}
}
