internal unsafe partial class Module1
{
    /// <summary>
    /// Tears down a chain of nodes starting at node. Each pass recurses into the subtree linked at
    /// offset 8, then steps to the node linked at offset 0, resets the string stored in the current
    /// node and passes the node to j. Both the first check and the loop test stop at a node whose
    /// byte at offset 45 is nonzero, so that end node is never recursed into, reset or passed to j.
    /// tree is only handed on to the recursive calls.
    /// </summary>
    internal static void DestroyTree(TreeHeader* tree, RedBlackTree.RedBlackNode* node)
    {
        RedBlackTree.RedBlackNode* next = node;
        // A nonzero byte at offset 45 marks the end node, so starting on it does nothing at all.
        if (*((sbyte*)node + 45) == 0)
        {
            do
            {
                // The offset-8 links are followed by recursion, so stack depth grows with the
                // length of those chains. The offset-0 links are walked by this loop instead.
                DestroyTree(tree, *(RedBlackTree.RedBlackNode**)((byte*)next + 8));
                // The offset-0 link has to be read here, before node is passed to j below, because
                // nothing reads the node's memory after that call.
                next = *(RedBlackTree.RedBlackNode**)next;
                // The string sits at node offset 12, and its text buffer starts 4 bytes further
                // in, at node offset 16.
                SmallString* value = (SmallString*)((byte*)node + 12);
                NativeBuffer* text = (NativeBuffer*)((byte*)value + 4);
                // When the field at text offset 20 is 8 or more, the pointer at text offset 0 goes
                // to j. The reset below writes 7, which is under that threshold, so resetting the
                // same text a second time skips the j call.
                if (8u <= (uint)*(int*)((byte*)text + 20))
                {
                    j(*(void**)text);
                }
                *(int*)((byte*)text + 20) = 7;
                *(int*)((byte*)text + 16) = 0;
                *(short*)text = 0;
                j((void*)node);
                // node now takes the value of next. The next pass reads the link through next and
                // resets through node, and both then refer to the same node.
                node = next;
            }
            while (*((sbyte*)next + 45) == 0);
        }
    }

    /// <summary>
    /// Returns the pointer stored at tree offset 4 (the head node), cast to a slot pointer.
    /// GetNilSlot and GetSentinelSlot instead return addresses inside that head node.
    /// </summary>
    internal static RedBlackTree.RedBlackNode** GetRootSlot(TreeHeader* tree)
    {
        return (RedBlackTree.RedBlackNode**)*(RedBlackTree.RedBlackNode**)((byte*)tree + 4);
    }

    /// <summary>
    /// Address of the head node's offset-8 link, the same offset DestroyTree recurses through;
    /// writing through it changes the head node in place.
    /// </summary>
    internal static RedBlackTree.RedBlackNode** GetNilSlot(TreeHeader* tree)
    {
        RedBlackTree.RedBlackNode* head = *(RedBlackTree.RedBlackNode**)((byte*)tree + 4);
        return (RedBlackTree.RedBlackNode**)((byte*)head + 8);
    }

    /// <summary>
    /// Address of the head node's offset-4 link; writes through it land in the head node itself.
    /// </summary>
    internal static RedBlackTree.RedBlackNode** GetSentinelSlot(TreeHeader* tree)
    {
        RedBlackTree.RedBlackNode* head = *(RedBlackTree.RedBlackNode**)((byte*)tree + 4);
        return (RedBlackTree.RedBlackNode**)((byte*)head + 4);
    }

    /// <summary>
    /// The byte at node offset 44 sits directly before the offset-45 end marker that GetIsNilPtr
    /// and DestroyTree read.
    /// </summary>
    internal static sbyte* AsSlot(RedBlackTree.RedBlackNode* node)
    {
        return (sbyte*)((byte*)node + 44);
    }

    /// <summary>
    /// A nonzero byte at this address is what ends DestroyTree's loop and its first check.
    /// </summary>
    internal static sbyte* GetIsNilPtr(RedBlackTree.RedBlackNode* node)
    {
        return (sbyte*)((byte*)node + 45);
    }

    /// <summary>
    /// The offset-0 link is the node's first field, so the node's own address doubles as the
    /// address of that slot.
    /// </summary>
    internal static RedBlackTree.RedBlackNode** AsLinkSlot(RedBlackTree.RedBlackNode* node)
    {
        return (RedBlackTree.RedBlackNode**)node;
    }

    /// <summary>
    /// Address of the node's offset-4 link, not of the string at offset 12 that DestroyTree resets.
    /// </summary>
    internal static RedBlackTree.RedBlackNode** GetValueAddress(RedBlackTree.RedBlackNode* node)
    {
        return (RedBlackTree.RedBlackNode**)((byte*)node + 4);
    }

    /// <summary>
    /// Offset 8 is the link DestroyTree follows recursively.
    /// </summary>
    internal static RedBlackTree.RedBlackNode** GetNodeTreeRight(RedBlackTree.RedBlackNode* node)
    {
        return (RedBlackTree.RedBlackNode**)((byte*)node + 8);
    }

    /// <summary>
    /// Returns tree exactly as given.
    /// </summary>
    internal static RedBlackTree* CopyFromKey(RedBlackTree* tree, Key* key, NativeCopyMarkerC* marker)
    {
        return tree;
    }

    /// <summary>
    /// Passes count to a together with a typed null pointer, which picks the node-typed overload of
    /// a by its parameter type.
    /// </summary>
    internal static RedBlackTree.RedBlackNode* AllocateNodes(BufferHandle* handle, uint count)
    {
        return a(count, (RedBlackTree.RedBlackNode*)null);
    }

    /// <summary>
    /// Hands the holder to c as a RootPointer, then returns the same address so calls can be
    /// chained.
    /// </summary>
    internal static TreeRootHolder* ClearContainer(TreeRootHolder* holder)
    {
        c((RootPointer*)holder);
        return holder;
    }

    /// <summary>
    /// Writes node into the first pointer-sized field of root and returns root.
    /// </summary>
    internal static RootPointer* SetRootPointer(RootPointer* root, RedBlackTree.RedBlackNode* node, RootRef* reference)
    {
        *(RedBlackTree.RedBlackNode**)root = node;
        return root;
    }

    /// <summary>
    /// Asks b for size bytes. A null result sends a fixed error code to c, and the final store
    /// writes whatever b returned into the buffer's first field.
    /// </summary>
    internal static void AllocateBuffer(SafeBuffer* buffer, uint size)
    {
        sbyte* memory = (sbyte*)b(size);
        if (memory == null)
        {
            c(-2147024882);
        }
        *(sbyte**)buffer = memory;
    }

    /// <summary>
    /// Same forwarding as AllocateNodes; here the typed null uint pointer selects the uint overload
    /// of a.
    /// </summary>
    internal static uint* AllocateStorage(NativeCopyMarkerM* marker, uint count)
    {
        return a(count, (uint*)null);
    }

    internal static KeyWrapper* PassThroughKey(KeyWrapper* wrapper, Key key)
    {
        return wrapper;
    }

    /// <summary>
    /// Short layout: the flag byte sits at offset 0 and the 16-bit value at offset 2.
    /// </summary>
    internal static BoolShortPair* InitBoolShort(BoolShortPair* pair, bool* flag, ushort* value)
    {
        *(byte*)pair = *(byte*)flag;
        *(ushort*)((byte*)pair + 2) = *value;
        return pair;
    }

    /// <summary>
    /// Converts the short layout to the int layout. The flag byte stays at offset 0, and the 16-bit
    /// value is zero-extended into the int at offset 4, so a stored 0xFFFF becomes 65535, not -1.
    /// </summary>
    internal static ComValue* CopyFromBoolShort(ComValue* target, BoolShortPair* source)
    {
        *(byte*)target = *(byte*)source;
        *(int*)((byte*)target + 4) = *(ushort*)((byte*)source + 2);
        return target;
    }

    /// <summary>
    /// Int layout: the flag byte at offset 0 and a 32-bit value at offset 4, the same shape the
    /// ComValue copy helpers use.
    /// </summary>
    internal static BoolIntPair* InitBoolInt(BoolIntPair* pair, bool* flag, int* value)
    {
        *(byte*)pair = *(byte*)flag;
        *(int*)((byte*)pair + 4) = *value;
        return pair;
    }

    /// <summary>
    /// Source and target share the int layout, so this is a plain two-field copy; bytes 1 to 3 of
    /// target are left untouched.
    /// </summary>
    internal static ComValue* CopyFromBoolInt(ComValue* target, BoolIntPair* source)
    {
        *(byte*)target = *(byte*)source;
        *(int*)((byte*)target + 4) = *(int*)((byte*)source + 4);
        return target;
    }

    /// <summary>
    /// Forwards to the overload of a that a default ByteTag selects.
    /// </summary>
    internal static void CopyRange(BufferRecord* buffer, ByteRange range, byte* first, byte* last)
    {
        a(buffer, range, first, last, default(ByteTag));
    }

    internal static ComValue* GetPairIdentity(ComValue* pair)
    {
        return pair;
    }

    internal static ComValue* GetPairAddress(ComValue* pair)
    {
        return pair;
    }

    /// <summary>
    /// Copies one ComValue (the flag byte and the int at offset 4) inside a try/finally.
    /// constructed becomes true only after the copy, so a throw during the copy makes the finally
    /// pass the original destination to b. A null destination skips the copy but still counts as
    /// done, so b is not called.
    /// </summary>
    internal static void CopyPairWithRollback(NativeCopyMarkerA* marker, ComValue* destination, ComValue* source)
    {
        ComValue* original = destination;
        bool constructed = false;
        try
        {
            if (destination != null)
            {
                *(byte*)destination = *(byte*)source;
                *(int*)((byte*)destination + 4) = *(int*)((byte*)source + 4);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                b((void*)original, (void*)destination);
            }
        }
    }

    /// <summary>
    /// The copy marker sits at context offset 12, after the three 32-bit address fields that
    /// AssignTree reads at offsets 0, 4 and 8.
    /// </summary>
    internal static ComValue* UninitCopyPairs(CallContext* context, ComValue* first, ComValue* last, ComValue* destination)
    {
        return a(first, last, destination, (NativeCopyMarkerA*)((byte*)context + 12), 0, default(CopyTag));
    }

    internal static BlockRecord.BlockEntry* GetNodeAddress(BlockRecord.BlockEntry* entry)
    {
        return entry;
    }

    /// <summary>
    /// Copy-constructs one 20-byte BlockEntry: the flag byte at offset 0, then the embedded context
    /// at offset 4 through b. Rollback works as in CopyPairWithRollback: a throw before constructed
    /// is set sends the original destination to b.
    /// </summary>
    internal static void ConstructNodeWithRollback(NativeCopyMarkerB* marker, BlockRecord.BlockEntry* destination, BlockRecord.BlockEntry* source)
    {
        BlockRecord.BlockEntry* original = destination;
        bool constructed = false;
        try
        {
            if (destination != null)
            {
                *(byte*)destination = *(byte*)source;
                b((CallContext*)((byte*)destination + 4), (CallContext*)((byte*)source + 4));
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                b((void*)original, (void*)destination);
            }
        }
    }

    /// <summary>
    /// Same steps as ConstructNodeWithRollback. memory and original both hold the incoming
    /// destination, so the rollback call gets that address twice.
    /// </summary>
    internal static void ConstructNodeAlt(NativeCopyMarkerB* marker, BlockRecord.BlockEntry* destination, BlockRecord.BlockEntry* source)
    {
        void* memory = (void*)destination;
        BlockRecord.BlockEntry* original = destination;
        bool constructed = false;
        try
        {
            if (destination != null)
            {
                *(byte*)destination = *(byte*)source;
                b((CallContext*)((byte*)destination + 4), (CallContext*)((byte*)source + 4));
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                b((void*)original, memory);
            }
        }
    }

    /// <summary>
    /// Assigns the entries of [first, last) onto entries already built at destination, 20 bytes at
    /// a time. It returns the address just past the last entry written, or destination itself for
    /// an empty range.
    /// </summary>
    internal static BlockRecord.BlockEntry* CopyNodes(BlockRecord.BlockEntry* first, BlockRecord.BlockEntry* last, BlockRecord.BlockEntry* destination)
    {
        BlockRecord.BlockEntry* target = destination;
        BlockRecord.BlockEntry* current = first;
        if (first != last)
        {
            // offset is the fixed distance from target to current. Both pointers advance by 20
            // each pass, so target + offset always equals current. Example: first at 0x1000 and
            // destination at 0x2000 give offset -0x1000, and target 0x2014 plus offset lands on
            // current 0x1014.
            int offset = (int)((byte*)first - (byte*)destination);
            do
            {
                *(byte*)target = *(byte*)current;
                // AssignTree deep-copies the context, and its self-check leaves a context alone
                // when an entry is assigned onto itself.
                AssignTree((CallContext*)((byte*)target + 4), (CallContext*)((byte*)target + offset + 4));
                target = (BlockRecord.BlockEntry*)((byte*)target + 20);
                current = (BlockRecord.BlockEntry*)((byte*)current + 20);
            }
            while (current != last);
        }
        return target;
    }

    /// <summary>
    /// The inner a builds a value from the tree (viewed as a RootRef) and value. The outer a
    /// receives that value along with cpu and holder, and cpu is returned for chaining.
    /// </summary>
    internal static CpuHandle* AssignFromTree(TreeHeader* tree, CpuHandle* cpu, TreeRootHolder holder, SmallString* value)
    {
        a(tree, cpu, holder, a((RootRef*)tree, value));
        return cpu;
    }

    internal static uint* GetUintAddress(uint* value)
    {
        return value;
    }

    /// <summary>
    /// Copies one uint, with the same constructed-flag rollback the Construct helpers use.
    /// </summary>
    internal static void ConstructUintWithRollback(NativeCopyMarkerM* marker, uint* destination, uint* source)
    {
        void* memory = (void*)destination;
        uint* original = destination;
        bool constructed = false;
        try
        {
            if (destination != null)
            {
                *destination = *source;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                b((void*)original, memory);
            }
        }
    }

    /// <summary>
    /// Turns the element count into bytes (count × 4) and hands destination, first and that byte
    /// count to ddk. The result is destination advanced by those bytes. Example: three uints give
    /// 12 bytes and a return of destination + 3.
    /// </summary>
    internal static uint* MoveUintRange(uint* first, uint* last, uint* destination)
    {
        uint size = (uint)(int)((last - first) * 4);
        ddk((void*)destination, (void*)first, size);
        return (uint*)((byte*)destination + (int)size);
    }

    internal static ComValue* GetAddress(ComValue* pair)
    {
        return pair;
    }

    /// <summary>
    /// Fills [first, last) with copies of value, 8 bytes per element. The address of value's int
    /// field is computed once, but the field itself is reread on every pass.
    /// </summary>
    internal static void CopyPairRange(ComValue* first, ComValue* last, ComValue* value)
    {
        ComValue* current = first;
        if (first != last)
        {
            int* number = (int*)((byte*)value + 4);
            do
            {
                *(byte*)current = *(byte*)value;
                *(int*)((byte*)current + 4) = *number;
                current = (ComValue*)((byte*)current + 8);
            }
            while (current != last);
        }
    }

    /// <summary>
    /// Copies [first, last) so that it ends at destination, walking from the back, and returns the
    /// start of the written block. Each element is read before any lower slot is written, so a
    /// destination that overlaps the source at a higher address still receives the original values.
    /// </summary>
    internal static ComValue* CopyPairRangeBackward(ComValue* first, ComValue* last, ComValue* destination)
    {
        ComValue* target = destination;
        ComValue* current = last;
        if (first != last)
        {
            // target and current start at destination and last and step back 8 bytes together, so
            // target + offset always addresses current.
            int offset = (int)((byte*)last - (byte*)destination);
            do
            {
                current = (ComValue*)((byte*)current - 8);
                target = (ComValue*)((byte*)target - 8);
                *(byte*)target = *(byte*)current;
                *(int*)((byte*)target + 4) = *(int*)((byte*)target + offset + 4);
            }
            while (current != first);
        }
        return target;
    }

    /// <summary>
    /// Takes the marker from inserter offset 12, the same layout UninitCopyPairs uses for its
    /// context.
    /// </summary>
    internal static BlockRecord.BlockEntry* InsertNode(NodeInserter* inserter, BlockRecord.BlockEntry* first, BlockRecord.BlockEntry* last, BlockRecord.BlockEntry* destination)
    {
        return a(first, last, destination, (NativeCopyMarkerB*)((byte*)inserter + 12), 0, default(CopyTag));
    }

    internal static BlockRecord.BlockEntry* GetValueAddress(BlockRecord.BlockEntry* entry)
    {
        return entry;
    }

    /// <summary>
    /// Entry version of CopyPairRange: every 20-byte entry in [first, last) gets value's flag byte,
    /// plus a copy of value's context made through AssignTree.
    /// </summary>
    internal static void CopyNodeRange(BlockRecord.BlockEntry* first, BlockRecord.BlockEntry* last, BlockRecord.BlockEntry* value)
    {
        BlockRecord.BlockEntry* current = first;
        if (first != last)
        {
            CallContext* valueContext = (CallContext*)((byte*)value + 4);
            do
            {
                *(byte*)current = *(byte*)value;
                AssignTree((CallContext*)((byte*)current + 4), valueContext);
                current = (BlockRecord.BlockEntry*)((byte*)current + 20);
            }
            while (current != last);
        }
    }

    /// <summary>
    /// Assigns 20-byte entries backward so they end at destination and returns the first entry
    /// written. target + offset stands in for current, as in CopyPairRangeBackward.
    /// </summary>
    internal static BlockRecord.BlockEntry* CopyNodeRangeBackward(BlockRecord.BlockEntry* first, BlockRecord.BlockEntry* last, BlockRecord.BlockEntry* destination)
    {
        BlockRecord.BlockEntry* target = destination;
        BlockRecord.BlockEntry* current = last;
        if (first != last)
        {
            int offset = (int)((byte*)last - (byte*)destination);
            do
            {
                current = (BlockRecord.BlockEntry*)((byte*)current - 20);
                target = (BlockRecord.BlockEntry*)((byte*)target - 20);
                *(byte*)target = *(byte*)current;
                AssignTree((CallContext*)((byte*)target + 4), (CallContext*)((byte*)target + offset + 4));
            }
            while (current != first);
        }
        return target;
    }

    /// <summary>
    /// Returns the string's own address typed as a uint pointer, so a read through it yields the
    /// 32-bit field at offset 0 that CopyStringFromString copies by value.
    /// </summary>
    internal static uint* GetStringDataPointer(SmallString* value)
    {
        return (uint*)value;
    }

    internal static NativeBuffer* GetStorageAddress(NativeBuffer* buffer)
    {
        return buffer;
    }

    internal static void NoOpUint(uint* first, uint* last, NativeCopyMarkerM* marker)
    {
    }

    /// <summary>
    /// Forwards the destination, count, fill value and marker to the fill overload of a.
    /// </summary>
    internal static void FillPairs(ComValue* destination, uint count, ComValue* value, NativeCopyMarkerA* marker)
    {
        a(destination, count, value, marker, 0, default(CopyTag));
    }

    internal static void FillNodes(BlockRecord.BlockEntry* destination, uint count, BlockRecord.BlockEntry* value, NativeCopyMarkerB* marker)
    {
        a(destination, count, value, marker, 0, default(CopyTag));
    }

    internal static SmallString* GetStringAddress(SmallString* value)
    {
        return value;
    }

    /// <summary>
    /// Returns the text buffer at offset 4 to its empty state. The pointer at text offset 0 goes to
    /// j only when the field at offset 20 is 8 or more. Then offset 20 becomes 7, offset 16 becomes
    /// 0 and the first 16-bit unit is zeroed. The string's field at offset 0 is left as it is.
    /// ResetStringAlt and ResetStringStorage repeat these exact steps.
    /// </summary>
    internal static void ResetString(NativeCopyMarkerC* marker, SmallString* value)
    {
        NativeBuffer* text = (NativeBuffer*)((byte*)value + 4);
        if (8u <= (uint)*(int*)((byte*)text + 20))
        {
            j(*(void**)text);
        }
        *(int*)((byte*)text + 20) = 7;
        *(int*)((byte*)text + 16) = 0;
        *(short*)text = 0;
    }

    /// <summary>
    /// Same byte arithmetic as MoveUintRange, but size is added to the pointer ddk returns rather
    /// than to destination.
    /// </summary>
    internal static uint* CopyUintRange(UintAllocator* allocator, uint* first, uint* last, uint* destination)
    {
        uint size = (uint)(int)((last - first) * 4);
        return (uint*)((byte*)ddk((void*)destination, (void*)first, size) + (int)size);
    }

    internal static BufferHandle* GetBufferAddress(BufferHandle* handle, NativeCopyMarkerC* marker)
    {
        return handle;
    }

    /// <summary>
    /// Same copy and rollback as CopyPairWithRollback.
    /// </summary>
    internal static void CopyPairWithRollbackAlt(NativeCopyMarkerA* marker, ComValue* destination, ComValue* source)
    {
        ComValue* original = destination;
        bool constructed = false;
        try
        {
            if (destination != null)
            {
                *(byte*)destination = *(byte*)source;
                *(int*)((byte*)destination + 4) = *(int*)((byte*)source + 4);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                b((void*)original, (void*)destination);
            }
        }
    }

    /// <summary>
    /// Same steps as ConstructNodeAlt.
    /// </summary>
    internal static void ConstructNodeAlt2(NativeCopyMarkerB* marker, BlockRecord.BlockEntry* destination, BlockRecord.BlockEntry* source)
    {
        void* memory = (void*)destination;
        BlockRecord.BlockEntry* original = destination;
        bool constructed = false;
        try
        {
            if (destination != null)
            {
                *(byte*)destination = *(byte*)source;
                b((CallContext*)((byte*)destination + 4), (CallContext*)((byte*)source + 4));
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                b((void*)original, memory);
            }
        }
    }

    internal static BoolIntPair* InitBoolIntAlt(BoolIntPair* pair, bool* flag, int* value)
    {
        *(byte*)pair = *(byte*)flag;
        *(int*)((byte*)pair + 4) = *value;
        return pair;
    }

    internal static void ResetStringAlt(NativeCopyMarkerC* marker, SmallString* value)
    {
        NativeBuffer* text = (NativeBuffer*)((byte*)value + 4);
        if (8u <= (uint)*(int*)((byte*)text + 20))
        {
            j(*(void**)text);
        }
        *(int*)((byte*)text + 20) = 7;
        *(int*)((byte*)text + 16) = 0;
        *(short*)text = 0;
    }

    /// <summary>
    /// Same uint copy and rollback as ConstructUintWithRollback.
    /// </summary>
    internal static void ConstructUintAlt(NativeCopyMarkerM* marker, uint* destination, uint* source)
    {
        void* memory = (void*)destination;
        uint* original = destination;
        bool constructed = false;
        try
        {
            if (destination != null)
            {
                *destination = *source;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                b((void*)original, memory);
            }
        }
    }

    internal static BoolIntHolder* InitBoolIntHolder(BoolIntHolder* holder, bool* flag, int* value)
    {
        *(byte*)holder = *(byte*)flag;
        *(int*)((byte*)holder + 4) = *value;
        return holder;
    }

    /// <summary>
    /// Reads the count stored as a 32-bit int at tree offset 8; the nodes themselves are not
    /// walked.
    /// </summary>
    internal static uint GetTreeSize(TreeHeader* tree)
    {
        return (uint)*(int*)((byte*)tree + 8);
    }

    /// <summary>
    /// Writes 0 into the first 32-bit field only; every other field keeps its value.
    /// </summary>
    internal static TreeRootHolder* ZeroContainer(TreeRootHolder* holder)
    {
        *(int*)holder = 0;
        return holder;
    }

    /// <summary>
    /// Same shape as ClearContainer, but the holder goes to cxu instead of c.
    /// </summary>
    internal static TreeRootHolder* ClearContainerAlt(TreeRootHolder* holder)
    {
        cxu((RootPointer*)holder);
        return holder;
    }

    /// <summary>
    /// Returns the same constant for every tree; GetMaxStringSize returns the same value.
    /// </summary>
    internal static uint GetMaxSize(TreeHeader* tree)
    {
        return 134217727u;
    }

    internal static RootPointer* ZeroRootPointer(RootPointer* root)
    {
        *(int*)root = 0;
        return root;
    }

    internal static CpuHandle* ClearCpu(CpuHandle* cpu)
    {
        cxu((RootPointer*)cpu);
        return cpu;
    }

    internal static uint GetMaxStringSize(NativeCopyMarkerC* marker)
    {
        return 134217727u;
    }

    internal static bool* PassThroughBool(bool* value)
    {
        return value;
    }

    internal static BoolShortPair* InitBoolShortAlt(BoolShortPair* pair, bool* flag, ushort* value)
    {
        *(byte*)pair = *(byte*)flag;
        *(ushort*)((byte*)pair + 2) = *value;
        return pair;
    }

    /// <summary>
    /// Zero-extends the 16-bit value into the 32-bit field at offset 4, whereas InitBoolShort keeps
    /// it 16 bits wide at offset 2.
    /// </summary>
    internal static BoolUintPair* InitBoolUintShort(BoolUintPair* pair, bool* flag, ushort* value)
    {
        *(byte*)pair = *(byte*)flag;
        *(int*)((byte*)pair + 4) = *value;
        return pair;
    }

    internal static BoolUintPair* InitBoolUintInt(BoolUintPair* pair, bool* flag, int* value)
    {
        *(byte*)pair = *(byte*)flag;
        *(int*)((byte*)pair + 4) = *value;
        return pair;
    }

    /// <summary>
    /// Linear search for *value in [first, last). It returns the first match, or last when nothing
    /// matches; an empty range returns first at once. Example: searching for 7 in {3, 7, 7} returns
    /// the address of the second element.
    /// </summary>
    internal static uint* FindUint(uint* first, uint* last, uint* value)
    {
        if (first != last)
        {
            // wanted is read once, so a write through value during the loop cannot change what is
            // searched for.
            uint wanted = *value;
            while (*first != wanted)
            {
                first++;
                if (first == last)
                {
                    break;
                }
            }
        }
        return first;
    }

    /// <summary>
    /// Stores value in the holder's first field; GetPointer reads it back.
    /// </summary>
    internal static PointerHolder2* SetPointer(PointerHolder2* holder, uint* value)
    {
        *(uint**)holder = value;
        return holder;
    }

    internal static AllocatorHandle* PassThroughByteTag(AllocatorHandle* handle, byte** value)
    {
        return handle;
    }

    /// <summary>
    /// Takes the marker directly, whereas UninitCopyPairs fetches it from context offset 12.
    /// </summary>
    internal static ComValue* UninitCopyPairsAlt(ComValue* first, ComValue* last, ComValue* destination, NativeCopyMarkerA* marker)
    {
        return a(first, last, destination, marker, 0, default(CopyTag));
    }

    internal static BlockRecord.BlockEntry* GetNodeAddressAlt(BlockRecord.BlockEntry* entry)
    {
        return entry;
    }

    internal static void ConstructNodeAlt3(NativeCopyMarkerB* marker, BlockRecord.BlockEntry* destination, BlockRecord.BlockEntry* source)
    {
        BlockRecord.BlockEntry* original = destination;
        bool constructed = false;
        try
        {
            if (destination != null)
            {
                *(byte*)destination = *(byte*)source;
                b((CallContext*)((byte*)destination + 4), (CallContext*)((byte*)source + 4));
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                b((void*)original, (void*)destination);
            }
        }
    }

    internal static BlockRecord.BlockEntry* GetNodeAddressAlt2(BlockRecord.BlockEntry* entry)
    {
        return entry;
    }

    /// <summary>
    /// Assigns entries forward without the offset trick: both pointers advance by 20 bytes. The
    /// returned destination points just past the last entry written.
    /// </summary>
    internal static BlockRecord.BlockEntry* CopyNodesForward(BlockRecord.BlockEntry* first, BlockRecord.BlockEntry* last, BlockRecord.BlockEntry* destination, CopyTag tag)
    {
        if (first != last)
        {
            do
            {
                *(byte*)destination = *(byte*)first;
                AssignTree((CallContext*)((byte*)destination + 4), (CallContext*)((byte*)first + 4));
                destination = (BlockRecord.BlockEntry*)((byte*)destination + 20);
                first = (BlockRecord.BlockEntry*)((byte*)first + 20);
            }
            while (first != last);
        }
        return destination;
    }

    internal static SmallString* GetStringPointer(SmallString* value)
    {
        return value;
    }

    internal static CpuRef* PassThroughCpuRef(CpuRef* reference, CpuHandle* cpu)
    {
        return reference;
    }

    internal static uint* GetUintAddressAlt(uint* value)
    {
        return value;
    }

    /// <summary>
    /// Returns a default tag; the range pointers play no part in the result.
    /// </summary>
    internal static AllocTag CreateAllocTag(uint* first, uint* last)
    {
        return default(AllocTag);
    }

    /// <summary>
    /// Same byte-count copy and return value as MoveUintRange.
    /// </summary>
    internal static uint* MoveUintRangeTagged(uint* first, uint* last, uint* destination, AllocTag tag)
    {
        uint size = (uint)(int)((last - first) * 4);
        ddk((void*)destination, (void*)first, size);
        return (uint*)((byte*)destination + (int)size);
    }

    internal static ComValue* GetPairAddressAlt(ComValue* pair)
    {
        return pair;
    }

    /// <summary>
    /// Same fill as CopyPairRange, but it advances first itself instead of a separate cursor.
    /// </summary>
    internal static void CopyPairs(ComValue* first, ComValue* last, ComValue* value)
    {
        if (first != last)
        {
            int* number = (int*)((byte*)value + 4);
            do
            {
                *(byte*)first = *(byte*)value;
                *(int*)((byte*)first + 4) = *number;
                first = (ComValue*)((byte*)first + 8);
            }
            while (first != last);
        }
    }

    /// <summary>
    /// Backward copy like CopyPairRangeBackward, moving last and destination directly, and returns
    /// the lowest address written.
    /// </summary>
    internal static ComValue* CopyPairsBackward(ComValue* first, ComValue* last, ComValue* destination, CopyTag tag)
    {
        if (first != last)
        {
            do
            {
                last = (ComValue*)((byte*)last - 8);
                destination = (ComValue*)((byte*)destination - 8);
                *(byte*)destination = *(byte*)last;
                *(int*)((byte*)destination + 4) = *(int*)((byte*)last + 4);
            }
            while (last != first);
        }
        return destination;
    }

    internal static BlockRecord.BlockEntry* MoveNodes(BlockRecord.BlockEntry* first, BlockRecord.BlockEntry* last, BlockRecord.BlockEntry* destination, NativeCopyMarkerB* marker)
    {
        return a(first, last, destination, marker, 0, default(CopyTag));
    }

    internal static BlockRecord.BlockEntry* GetNodeAddressAlt3(BlockRecord.BlockEntry* entry)
    {
        return entry;
    }

    /// <summary>
    /// Same fill-by-assignment as CopyNodeRange, advancing first itself.
    /// </summary>
    internal static void CopyNodeRangeAlt(BlockRecord.BlockEntry* first, BlockRecord.BlockEntry* last, BlockRecord.BlockEntry* value)
    {
        if (first != last)
        {
            CallContext* valueContext = (CallContext*)((byte*)value + 4);
            do
            {
                *(byte*)first = *(byte*)value;
                AssignTree((CallContext*)((byte*)first + 4), valueContext);
                first = (BlockRecord.BlockEntry*)((byte*)first + 20);
            }
            while (first != last);
        }
    }

    /// <summary>
    /// Backward assignment in which AssignTree reads the source context straight from last, with no
    /// offset arithmetic.
    /// </summary>
    internal static BlockRecord.BlockEntry* CopyNodesBackwardTagged(BlockRecord.BlockEntry* first, BlockRecord.BlockEntry* last, BlockRecord.BlockEntry* destination, CopyTag tag)
    {
        if (first != last)
        {
            do
            {
                last = (BlockRecord.BlockEntry*)((byte*)last - 20);
                destination = (BlockRecord.BlockEntry*)((byte*)destination - 20);
                *(byte*)destination = *(byte*)last;
                AssignTree((CallContext*)((byte*)destination + 4), (CallContext*)((byte*)last + 4));
            }
            while (last != first);
        }
        return destination;
    }

    internal static void NoOpUintTagged(uint* first, uint* last, NativeCopyMarkerM* marker, AllocTag tag)
    {
    }

    /// <summary>
    /// Returns null whatever pair is passed; GetNullNode does the same for entries.
    /// </summary>
    internal static ComValue* GetNullPair(ComValue* pair)
    {
        return null;
    }

    internal static BlockRecord.BlockEntry* GetNullNode(BlockRecord.BlockEntry* entry)
    {
        return null;
    }

    internal static CpuHandle* GetCpuAddress(CpuHandle* cpu)
    {
        return cpu;
    }

    /// <summary>
    /// Same arithmetic as CopyUintRange.
    /// </summary>
    internal static uint* CopyUintsAndAdvanceAlt(uint* first, uint* last, uint* destination, NativeCopyMarkerM* marker)
    {
        uint size = (uint)(int)((last - first) * 4);
        return (uint*)((byte*)ddk((void*)destination, (void*)first, size) + (int)size);
    }

    internal static ComValue* CopyPair(ComValue* target, ComValue* source)
    {
        *(byte*)target = *(byte*)source;
        *(int*)((byte*)target + 4) = *(int*)((byte*)source + 4);
        return target;
    }

    /// <summary>
    /// Same rollback construction as ConstructNodeAlt, without a marker parameter.
    /// </summary>
    internal static void ConstructNodeCopy(BlockRecord.BlockEntry* destination, BlockRecord.BlockEntry* source)
    {
        void* memory = (void*)destination;
        BlockRecord.BlockEntry* original = destination;
        bool constructed = false;
        try
        {
            if (destination != null)
            {
                *(byte*)destination = *(byte*)source;
                b((CallContext*)((byte*)destination + 4), (CallContext*)((byte*)source + 4));
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                b((void*)original, memory);
            }
        }
    }

    /// <summary>
    /// Same reset steps as ResetString.
    /// </summary>
    internal static void ResetStringStorage(SmallString* value)
    {
        NativeBuffer* text = (NativeBuffer*)((byte*)value + 4);
        if (8u <= (uint)*(int*)((byte*)text + 20))
        {
            j(*(void**)text);
        }
        *(int*)((byte*)text + 20) = 7;
        *(int*)((byte*)text + 16) = 0;
        *(short*)text = 0;
    }

    /// <summary>
    /// Copies one uint with the constructed-flag rollback.
    /// </summary>
    internal static void ConstructUintCopy(uint* destination, uint* source)
    {
        void* memory = (void*)destination;
        uint* original = destination;
        bool constructed = false;
        try
        {
            if (destination != null)
            {
                *destination = *source;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                b((void*)original, memory);
            }
        }
    }

    internal static CpuHandle* GetCpuAddressAlt(CpuHandle* cpu)
    {
        return cpu;
    }

    /// <summary>
    /// Assigns one entry: the flag byte is copied directly, the context is deep-copied through
    /// AssignTree, and target is returned.
    /// </summary>
    internal static BlockRecord.BlockEntry* CopyNode(BlockRecord.BlockEntry* target, BlockRecord.BlockEntry* source)
    {
        *(byte*)target = *(byte*)source;
        AssignTree((CallContext*)((byte*)target + 4), (CallContext*)((byte*)source + 4));
        return target;
    }

    /// <summary>
    /// Resets the string's text the same way ResetString does. Then, when bit 0 of flags is set, it
    /// passes the string's own address to j. The same address is returned in both cases.
    /// </summary>
    internal static void* AllocateString(SmallString* value, uint flags)
    {
        NativeBuffer* text = (NativeBuffer*)((byte*)value + 4);
        if (8u <= (uint)*(int*)((byte*)text + 20))
        {
            j(*(void**)text);
        }
        *(int*)((byte*)text + 20) = 7;
        *(int*)((byte*)text + 16) = 0;
        *(short*)text = 0;
        // Only bit 0 is tested, so flags 1 and 3 send value to j while 0 and 2 do not.
        if ((flags & 1u) != 0u)
        {
            j((void*)value);
        }
        return (void*)value;
    }

    /// <summary>
    /// Makes target's range of 8-byte elements equal to source's. Each context holds three
    /// addresses as 32-bit ints: the first element at offset 0, the end of the used elements at 4,
    /// and the end of the storage at 8. Counts are byte differences shifted right by 3. The three
    /// branches below reuse the used elements, reuse spare storage, or replace the storage.
    /// </summary>
    internal static CallContext* AssignTree(CallContext* target, CallContext* source)
    {
        // Assigning a context to itself skips everything, including the call to a.
        if (target != source)
        {
            a((NativeLock*)target);
            int sourceLast = *(int*)((byte*)source + 4);
            int sourceFirst = *(int*)source;
            // Example: a first address of 0x100 and an end of 0x128 give 0x28 >> 3 = 5 elements.
            int sourceCount = sourceLast - sourceFirst >> 3;
            // An empty source goes to cxp and no copy runs.
            if (sourceCount == 0)
            {
                cxp(target);
            }
            else
            {
                int targetFirst = *(int*)target;
                int targetCount = *(int*)((byte*)target + 4) - targetFirst >> 3;
                // Case one: the source fits within target's used elements. They are overwritten
                // and target's end moves to first + count × 8, dropping the surplus. Example: 2
                // source elements onto 5 leave the end at first + 16.
                if ((uint)sourceCount <= (uint)targetCount)
                {
                    CopyPairsForward((ComValue*)sourceFirst, (ComValue*)sourceLast, (ComValue*)targetFirst);
                    *(int*)((byte*)target + 4) = (*(int*)((byte*)source + 4) - *(int*)source >> 3) * 8 + *(int*)target;
                }
                else if ((uint)sourceCount <= (uint)(*(int*)((byte*)target + 8) - targetFirst >> 3))
                {
                    // Case two: more elements than target uses, but within its storage. The first
                    // targetCount source elements overwrite the used slots. sourceMiddle marks
                    // where the rest begins, and CopyPairsFromTree places those after the old end;
                    // its return becomes the new end. Example: 5 onto 3 used with room for 6
                    // copies 3 in place and appends 2, with sourceMiddle at sourceFirst + 24.
                    ComValue* sourceMiddle = (ComValue*)(targetCount * 8 + sourceFirst);
                    CopyPairsForward((ComValue*)sourceFirst, sourceMiddle, (ComValue*)targetFirst);
                    *(int*)((byte*)target + 4) = (int)CopyPairsFromTree(target, sourceMiddle, (ComValue*)*(int*)((byte*)source + 4), (ComValue*)*(int*)((byte*)target + 4));
                }
                else
                {
                    // Case three: the storage is too small. A nonzero old storage address goes to
                    // j, then d is asked for room for required elements. Only when d returns true
                    // is the whole source copied in, starting at the address found at target
                    // offset 0 afterwards; otherwise this branch writes no end.
                    if (targetFirst != 0)
                    {
                        j((void*)targetFirst);
                    }
                    uint required = (uint)(*(int*)((byte*)source + 4) - *(int*)source >> 3);
                    if (d(target, required))
                    {
                        *(int*)((byte*)target + 4) = (int)CopyPairsFromTree(target, (ComValue*)*(int*)source, (ComValue*)*(int*)((byte*)source + 4), (ComValue*)*(int*)target);
                    }
                }
            }
        }
        return target;
    }

    internal static ComValue* CopyPairValue(ComValue* target, ComValue* source)
    {
        *(byte*)target = *(byte*)source;
        *(int*)((byte*)target + 4) = *(int*)((byte*)source + 4);
        return target;
    }

    /// <summary>
    /// The uint's bits are stored unchanged into the int field at offset 4.
    /// </summary>
    internal static BoolUintPair* InitBoolUint(BoolUintPair* pair, bool* flag, uint* value)
    {
        *(byte*)pair = *(byte*)flag;
        *(int*)((byte*)pair + 4) = *(int*)value;
        return pair;
    }

    /// <summary>
    /// Same shape as ClearCpu, but the handle goes to c instead of cxu.
    /// </summary>
    internal static CpuHandle* ClearCpuAlt(CpuHandle* cpu)
    {
        c((RootPointer*)cpu);
        return cpu;
    }

    internal static void NoOpBytes(BufferRecord* buffer, byte* first, byte* last)
    {
    }

    internal static PointerHolder2* SetPointerAlt(PointerHolder2* holder, uint* value)
    {
        *(uint**)holder = value;
        return holder;
    }

    /// <summary>
    /// Reads back the pointer that SetPointer or SetPointerAlt stored.
    /// </summary>
    internal static uint* GetPointer(PointerHolder2* holder)
    {
        return *(uint**)holder;
    }

    /// <summary>
    /// Copies the context's first 32-bit field (its first-element address, in AssignTree's layout)
    /// into head.
    /// </summary>
    internal static HeadCarrier* StoreHeadTo(CallContext* context, HeadCarrier* head)
    {
        *(int*)head = *(int*)context;
        return head;
    }

    internal static BoolShortHolder* InitBoolShortHolder(BoolShortHolder* holder, bool* flag, ushort* value)
    {
        *(byte*)holder = *(byte*)flag;
        *(ushort*)((byte*)holder + 2) = *value;
        return holder;
    }

    /// <summary>
    /// Adds the byte distance from first to last to the 32-bit counter at offset. Example: first at
    /// 10 and last at 25 add 15.
    /// </summary>
    internal static void AdjustOffset(byte* first, byte* last, uint* offset)
    {
        *(int*)offset = (int)(*(int*)offset + (last - first));
    }

    /// <summary>
    /// Copies last − first bytes through ddk and returns the pointer ddk gives back, advanced by
    /// that count.
    /// </summary>
    internal static byte* CopyBytesAndAdvance(BufferRecord* buffer, byte* first, byte* last, byte* destination)
    {
        uint size = (uint)(int)(last - first);
        return (byte*)ddk((void*)destination, (void*)first, size) + (int)size;
    }

    /// <summary>
    /// When both [first, middle) and [middle, last) are non-empty, calls CopyBytesAdvance on the
    /// three pointers and returns first moved forward by the length of the second part. Example:
    /// first 0, middle 3 and last 10 return first + 7. If either part is empty, nothing is called
    /// and first comes back unchanged.
    /// </summary>
    internal static byte* RotateBytes(byte* first, byte* middle, byte* last)
    {
        if (first != middle && middle != last)
        {
            CopyBytesAdvance(first, middle, last, null, default(AllocTag));
            first = first + (last - middle);
        }
        return first;
    }

    internal static BlockRecord.BlockEntry* GetNodeAddressAlt4(BlockRecord.BlockEntry* entry)
    {
        return entry;
    }

    internal static void CopyString(NativeCopyMarkerC* marker, SmallString* destination, SmallString* source)
    {
        CopyStringFromString(marker, destination, source);
    }

    internal static uint* GetNullUint(uint* value)
    {
        return null;
    }

    /// <summary>
    /// Same byte-count arithmetic as CopyUintRange; only first, last and destination take part.
    /// </summary>
    internal static uint* MoveUintRangeFull(uint* first, uint* last, uint* destination, NativeCopyMarkerM* marker, uint* unused, AllocTag tag)
    {
        uint size = (uint)(int)((last - first) * 4);
        return (uint*)((byte*)ddk((void*)destination, (void*)first, size) + (int)size);
    }

    /// <summary>
    /// Used by AssignTree to overwrite in place. It copies 8-byte ComValues forward from [first,
    /// last) to destination, reaching each source through target + offset as CopyNodes does, and
    /// returns the address just past the last element written.
    /// </summary>
    internal static ComValue* CopyPairsForward(ComValue* first, ComValue* last, ComValue* destination)
    {
        ComValue* target = destination;
        ComValue* current = first;
        if (first != last)
        {
            int offset = (int)((byte*)first - (byte*)destination);
            do
            {
                *(byte*)target = *(byte*)current;
                *(int*)((byte*)target + 4) = *(int*)((byte*)target + offset + 4);
                target = (ComValue*)((byte*)target + 8);
                current = (ComValue*)((byte*)current + 8);
            }
            while (current != last);
        }
        return target;
    }

    /// <summary>
    /// Takes the marker from context offset 12; this overload of a is called without the extra 0
    /// argument that UninitCopyPairs passes.
    /// </summary>
    internal static ComValue* CopyPairsFromTree(CallContext* context, ComValue* first, ComValue* last, ComValue* destination)
    {
        return a(first, last, destination, (NativeCopyMarkerA*)((byte*)context + 12), default(CopyTag));
    }

    /// <summary>
    /// Same copy as CopyPairsForward.
    /// </summary>
    internal static ComValue* CopyPairsForwardAlt(ComValue* first, ComValue* last, ComValue* destination)
    {
        ComValue* target = destination;
        ComValue* current = first;
        if (first != last)
        {
            int offset = (int)((byte*)first - (byte*)destination);
            do
            {
                *(byte*)target = *(byte*)current;
                *(int*)((byte*)target + 4) = *(int*)((byte*)target + offset + 4);
                target = (ComValue*)((byte*)target + 8);
                current = (ComValue*)((byte*)current + 8);
            }
            while (current != last);
        }
        return target;
    }

    /// <summary>
    /// Copy-constructs a string into raw memory. It copies the 32-bit field at offset 0, puts the
    /// text at offset 4 into the empty state the reset helpers leave, and then hands that text and
    /// the source text to MoveString. constructed becomes true only after MoveString returns, so a
    /// throw there sends the original destination to b.
    /// </summary>
    internal static void CopyStringFromString(NativeCopyMarkerC* marker, SmallString* destination, SmallString* source)
    {
        SmallString* original = destination;
        bool constructed = false;
        try
        {
            if (destination != null)
            {
                *(int*)destination = *(int*)source;
                // The text fields are written before MoveString runs, so MoveString receives the
                // same empty state ResetString produces rather than whatever bytes the raw memory
                // held.
                NativeBuffer* text = (NativeBuffer*)((byte*)destination + 4);
                *(int*)((byte*)text + 20) = 7;
                *(int*)((byte*)text + 16) = 0;
                *(short*)text = 0;
                MoveString(text, (NativeBuffer*)((byte*)source + 4));
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                b((void*)original, (void*)destination);
            }
        }
    }

    internal static void AdjustOffsetTagged(byte* first, byte* last, uint* offset, AllocatorHandle tag)
    {
        *(int*)offset = (int)(*(int*)offset + (last - first));
    }

    internal static byte* CopyBytesTagged(byte* first, byte* last, byte* destination, ByteTag2* tag)
    {
        uint size = (uint)(int)(last - first);
        return (byte*)ddk((void*)destination, (void*)first, size) + (int)size;
    }

    internal static byte* GetBytePointer(byte* value)
    {
        return value;
    }

    internal static AllocatorHandle* PassThroughByteTagAlt(AllocatorHandle* handle, byte** value)
    {
        return handle;
    }

    /// <summary>
    /// Passes the three pointers to CopyBytesAdvance with a null fourth argument and a default
    /// AllocTag.
    /// </summary>
    internal static void CopyBytesTagged2(byte* first, byte* middle, byte* last, AllocatorHandle tag)
    {
        CopyBytesAdvance(first, middle, last, null, default(AllocTag));
    }

    /// <summary>
    /// Signed byte count, negative when last lies before first.
    /// </summary>
    internal static int ByteDistance(byte* first, byte* last)
    {
        return (int)(last - first);
    }

    /// <summary>
    /// Moves the pointer stored at *pointer by offset bytes, in either direction.
    /// </summary>
    internal static void AdvancePointer(byte** pointer, int offset)
    {
        *pointer += offset;
    }

    internal static void ConstructNodeAlt4(NativeCopyMarkerB* marker, BlockRecord.BlockEntry* destination, BlockRecord.BlockEntry* source)
    {
        BlockRecord.BlockEntry* original = destination;
        bool constructed = false;
        try
        {
            if (destination != null)
            {
                *(byte*)destination = *(byte*)source;
                b((CallContext*)((byte*)destination + 4), (CallContext*)((byte*)source + 4));
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                b((void*)original, (void*)destination);
            }
        }
    }

    /// <summary>
    /// Walks forward from first to last, copying each 8-byte ComValue, and returns the address just
    /// past the last element written; an empty range returns destination.
    /// </summary>
    internal static ComValue* CopyPairsBackwardTagged(ComValue* first, ComValue* last, ComValue* destination, CopyTag tag)
    {
        if (first != last)
        {
            do
            {
                *(byte*)destination = *(byte*)first;
                *(int*)((byte*)destination + 4) = *(int*)((byte*)first + 4);
                destination = (ComValue*)((byte*)destination + 8);
                first = (ComValue*)((byte*)first + 8);
            }
            while (first != last);
        }
        return destination;
    }
}
