using System.Runtime.InteropServices;

internal partial class Module1
{
    internal unsafe static NativeHandle3* ClearInt(NativeHandle3* _this)
    {
        *(int*)_this = 0;
        return _this;
    }

    internal unsafe static NativeToken2* ClearInt(NativeToken2* _this)
    {
        *(int*)_this = 0;
        return _this;
    }

    internal unsafe static NativeTicket* ClearInt(NativeTicket* _this)
    {
        *(int*)_this = 0;
        return _this;
    }

    internal unsafe static SlotHandle* ClearInt(SlotHandle* _this)
    {
        *(int*)_this = 0;
        return _this;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsNotEqual(SlotHandle* _this, SlotKey* __that)
    {
        return *(int*)_this != (int)__that;
    }

    internal unsafe static PinHandle* ClearInt(PinHandle* _this)
    {
        *(int*)_this = 0;
        return _this;
    }

    internal unsafe static CursorHandle* ClearInt(CursorHandle* _this)
    {
        *(int*)_this = 0;
        return _this;
    }

    internal unsafe static CursorKey* ReadInt(CursorHandle* _this)
    {
        return (CursorKey*)*(int*)_this;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsNotEqual(CursorHandle* _this, CursorKey* __that)
    {
        return *(int*)_this != (int)__that;
    }

    internal unsafe static BoxHandle* ClearInt(BoxHandle* _this)
    {
        *(int*)_this = 0;
        return _this;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsNotEqual(BoxHandle* _this, BoxKey* __that)
    {
        return *(int*)_this != (int)__that;
    }

    internal unsafe static ReaderHandle* ClearInt(ReaderHandle* _this)
    {
        *(int*)_this = 0;
        return _this;
    }

    internal unsafe static ReaderKey* ReadInt(ReaderHandle* _this)
    {
        return (ReaderKey*)*(int*)_this;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsNotEqual(ReaderHandle* _this, ReaderKey* __that)
    {
        return *(int*)_this != (int)__that;
    }

    internal unsafe static WriterHandle* ClearInt(WriterHandle* _this)
    {
        *(int*)_this = 0;
        return _this;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsNotEqual(WriterHandle* _this, WriterKey* __that)
    {
        return *(int*)_this != (int)__that;
    }

    internal unsafe static HolderHandle* ClearInt(HolderHandle* _this)
    {
        *(int*)_this = 0;
        return _this;
    }

    internal unsafe static AnchorHandle* ClearInt(AnchorHandle* _this)
    {
        *(int*)_this = 0;
        return _this;
    }

    internal unsafe static MarkerHandle* ClearInt(MarkerHandle* _this)
    {
        *(int*)_this = 0;
        return _this;
    }

    internal unsafe static uint GetCount(ElementVector* _this)
    {
        return (uint)(*(int*)((int)_this + 8) - *(int*)_this >> 4);
    }

    internal unsafe static uint GetMaxSize(ElementVector* _this)
    {
        return 268435455U;
    }

    internal unsafe static void InsertItem(ElementVector* __this, ComObject2.ElementSlot* _Count_arg, ComObject2.ElementSlot* _Val_arg)
    {
        CopyTag _Pocma;
        CopyTag _Exc_ctor_tag;
        _Pocma = _Exc_ctor_tag;
        FillItems(_Count_arg, _Val_arg, (NativeCopyMarkerN*)((int)__this + 12), _Pocma);
    }

    internal unsafe static uint GrowCapacity(ElementVector* __this, uint _Newsize)
    {
        uint _VCcount0 = (uint)(*(int*)((int)__this + 8) - *(int*)__this >> 4);
        uint _VCcount1 = _VCcount0 >> 1;
        uint _VCcount3;
        if (268435455U - _VCcount1 < _VCcount0)
        {
            _VCcount3 = 0U;
        }
        else
        {
            _VCcount3 = _VCcount1 + _VCcount0;
        }
        uint _Ret;
        _Ret = _VCcount3;
        if (_VCcount3 < _Newsize)
        {
            _Ret = _Newsize;
        }
        return _Ret;
    }

    internal unsafe static void FreeItems(NativeCopyMarkerN* _Al, ComObject2.ElementSlot* _Result_arg, uint _Size)
    {
        DeleteMemory((void*)_Result_arg);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsEqual(SlotHandle* _Left, SlotKey* _Right)
    {
        return *(int*)_Left == (int)_Right;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsEqual(CursorHandle* _Left, CursorKey* _Right)
    {
        return *(int*)_Left == (int)_Right;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsEqual(BoxHandle* _Left, BoxKey* _Right)
    {
        return *(int*)_Left == (int)_Right;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsEqual(ReaderHandle* _Left, ReaderKey* _Right)
    {
        return *(int*)_Left == (int)_Right;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsEqual(WriterHandle* _Left, WriterKey* _Right)
    {
        return *(int*)_Left == (int)_Right;
    }

    internal unsafe static ComObject2.ElementSlot* AllocateBlock(NativeCopyMarkerN* _Al, uint _Count)
    {
        return AllocateItems(_Count, (ComObject2.ElementSlot*)null);
    }

    internal unsafe static uint GetMaxSize(NativeCopyMarkerN* _Al)
    {
        return 268435455U;
    }

    internal unsafe static void ClearPointer(byte** _Val)
    {
        *(int*)_Val = 0;
    }

    internal unsafe static void ClearByte(byte* _Val)
    {
        *(sbyte*)_Val = 0;
    }

    internal unsafe static void ClearInt(int* _Val)
    {
        *_Val = 0;
    }

    internal unsafe static void ClearPointer(sbyte** _Val)
    {
        *(int*)_Val = 0;
    }

    internal unsafe static ComObject2.ElementSlot* Passthrough(ComObject2.ElementSlot* _Val)
    {
        return _Val;
    }

    internal unsafe static ComObject2.ElementSlot* Identity(ComObject2.ElementSlot* _Val)
    {
        return _Val;
    }

    internal unsafe static void InsertOrFree(NativeCopyMarkerN* _Al, ComObject2.ElementSlot* _Dest, ComObject2.ElementSlot* _Val)
    {
        ComObject2.ElementSlot* _Ptr;
        _Ptr = _Dest;
        bool _VCcleanup0 = false;
        try
        {
            if (_Dest == null)
            {
                _VCcleanup0 = true;
                return;
            }
            ConstructItem(_Dest, _Val);
            _VCcleanup0 = true;
        }
        finally
        {
            if (!_VCcleanup0)
            {
                PlacementDelete((void*)_Ptr, (void*)_Dest);
            }
        }
        return;
    }

    internal unsafe static ComObject2.ElementSlot* InsertRange(ElementVector* _this, ComObject2.ElementSlot* _Where, ComObject2.ElementSlot* _Count, ComObject2.ElementSlot* _Val)
    {
        CopyTag _Pocma;
        CopyTag _Exc_ctor_tag;
        _Pocma = _Exc_ctor_tag;
        return UninitializedCopy(_Where, _Count, _Val, (NativeCopyMarkerN*)((int)_this + 12), 0, _Pocma);
    }

    internal unsafe static void InsertRange(ComObject2.ElementSlot* _Dest, ComObject2.ElementSlot* _Src, NativeCopyMarkerN* _Al)
    {
        CopyTag _Pocma;
        CopyTag _Exc_ctor_tag;
        _Pocma = _Exc_ctor_tag;
        FillItems(_Dest, _Src, _Al, _Pocma);
    }

    internal unsafe static void InsertOrFree2(NativeCopyMarkerN* _this, ComObject2.ElementSlot* _Dest, ComObject2.ElementSlot* _Val)
    {
        ComObject2.ElementSlot* _Ptr;
        _Ptr = _Dest;
        bool _VCcleanup0 = false;
        try
        {
            if (_Dest == null)
            {
                _VCcleanup0 = true;
                return;
            }
            ConstructItem(_Dest, _Val);
            _VCcleanup0 = true;
        }
        finally
        {
            if (!_VCcleanup0)
            {
                PlacementDelete((void*)_Ptr, (void*)_Dest);
            }
        }
        return;
    }

    internal unsafe static ComObject2.ElementSlot* InsertRange(ComObject2.ElementSlot* __this, ComObject2.ElementSlot* __formal, ComObject2.ElementSlot* _Count, NativeCopyMarkerN* _Al)
    {
        CopyTag _Pocma;
        CopyTag _Exc_ctor_tag;
        _Pocma = _Exc_ctor_tag;
        return UninitializedCopy(__this, __formal, _Count, _Al, 0, _Pocma);
    }

    internal unsafe static CopyTag DefaultItem(ComObject2.ElementSlot* _Dest, ComObject2.ElementSlot* _Val)
    {
        CopyTag _Exc_ctor_tag;
        return _Exc_ctor_tag;
    }

    internal unsafe static ComObject2.ElementSlot* NullItem(ComObject2.ElementSlot* _Val)
    {
        return null;
    }

    internal unsafe static ItemRange* CopyAll(ItemRange* __this, ItemRange* __formal)
    {
        return AssignRange(__this, __formal, 0U, uint.MaxValue);
    }

    internal unsafe static ErrorInfo2* Detach(PointerHolder3* _this)
    {
        int __tmp;
        __tmp = *(int*)_this;
        *(int*)_this = 0;
        return (ErrorInfo2*)__tmp;
    }

    internal unsafe static NodeHandle** Reinterpret(BufferHandle2* _this)
    {
        return (NodeHandle**)_this;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsEqual(BufferHandle2* _this, NodeHandle* __that)
    {
        return *(int*)_this == (int)__that;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsNotEqual(BufferHandle2* _this, NodeHandle* __that)
    {
        return *(int*)_this != (int)__that;
    }

    internal unsafe static uint GetSize(char* _Val)
    {
        int _VCcond0;
        _VCcond0 = 4;
        if (_Val != null)
        {
            _VCcond0 = (int)StringByteLength(_Val) + 6;
        }
        return (uint)_VCcond0;
    }

    internal unsafe static OwnerHandle* ReadPointer(OwnerRef* _this)
    {
        return (OwnerHandle*)*(int*)_this;
    }

    internal unsafe static LinkHandle** Reinterpret(OwnerRef* _this)
    {
        return (LinkHandle**)_this;
    }

    internal unsafe static ErrorInfo* SetResult(ErrorInfo* _this, int _Val, ushort _Vt)
    {
        switch (_Vt)
        {
            case 3:
            case 10:
                break;
            default:
                *(short*)_this = 10;
                *(int*)((int)_this + 8) = -2147024809;
                IssueError(-2147024809);
                break;
        }
        *(ushort*)_this = _Vt;
        *(int*)((int)_this + 8) = _Val;
        return _this;
    }

    internal unsafe static void Release(HandleSlot* _this)
    {
        FreeBstr(*(int*)_this);
        *(int*)_this = 0;
    }

    internal unsafe static void Reset(DisposableHandle* _this)
    {
    }

    internal unsafe static HandleSlot* Assign(HandleSlot* __this, HandleSlot* _Right)
    {
        char* _Copy;
        uint _Source = (uint)(*(int*)_Right);
        if (_Source == 0U)
        {
            _Copy = null;
        }
        else
        {
            _Copy = AllocBstrByteLen(*(int*)_Right, BstrByteLength(_Source));
        }
        *(int*)__this = (int)_Copy;
        if (*(int*)_Right != 0 && _Copy == null)
        {
            IssueError(-2147024882);
        }
        return __this;
    }

    internal unsafe static ErrorInfo* Assign(ErrorInfo* __this, ErrorInfo* _Right)
    {
        *(short*)__this = 0;
        int _Hr;
        _Hr = CopyVariant((ComparableHandle*)__this, (ComparableHandle*)_Right);
        if (_Hr < 0)
        {
            *(short*)__this = 10;
            *(int*)((int)__this + 8) = _Hr;
            IssueError(_Hr);
        }
        return __this;
    }

    internal unsafe static RefHandle* Move(RefHandle* __this, RefHandle* _Right)
    {
        void* __tmp;
        __tmp = (void*)*(int*)_Right;
        *(int*)_Right = 0;
        *(int*)__this = (int)__tmp;
        return __this;
    }

    internal unsafe static void SetValue(RefHandle* _this, void* _Val)
    {
        *(int*)_this = (int)_Val;
    }

    internal unsafe static void* Detach(RefHandle* _this)
    {
        void* __tmp;
        __tmp = (void*)*(int*)_this;
        *(int*)_this = 0;
        return __tmp;
    }

    internal unsafe static PairHandle* Move(PairHandle* __this, PairHandle* _Right)
    {
        PairBuffer* __tmp;
        __tmp = (PairBuffer*)*(int*)_Right;
        *(int*)_Right = 0;
        *(int*)((int)_Right + 4) = 0;
        *(int*)((int)_Right + 8) = 0;
        *(int*)__this = (int)__tmp;
        *(int*)((int)__this + 4) = 0;
        *(int*)((int)__this + 8) = 0;
        return __this;
    }

    internal unsafe static PairBuffer* Detach(PairHandle* _this)
    {
        PairBuffer* __tmp;
        __tmp = (PairBuffer*)*(int*)_this;
        *(int*)_this = 0;
        *(int*)((int)_this + 4) = 0;
        *(int*)((int)_this + 8) = 0;
        return __tmp;
    }

    internal unsafe static void SetValue(PairHandle* _this, PairBuffer* _Val)
    {
        *(int*)_this = (int)_Val;
        *(int*)((int)_this + 4) = 0;
        *(int*)((int)_this + 8) = 0;
    }

    internal unsafe static void Release(ReleaseHelpers.ReleaseArgs* _this)
    {
        FreeBstr(*(int*)_this);
    }

    internal unsafe static SafeStringHandle* Assign(SafeStringHandle* __this, SafeStringHandle* _Right)
    {
        CopySafeString((void*)__this, (void*)_Right);
        return __this;
    }

    internal unsafe static void CopyFrom(TargetHandle* _this, SourceHandle* _Right)
    {
        if (_Right != null)
        {
            *(int*)_this = *(int*)_Right;
        }
    }

    internal unsafe static IdentityHandle* Assign(IdentityHandle* __this, IdentityHandle* _Right)
    {
        return __this;
    }

    internal unsafe static void Release(ArrayHandle3* _this)
    {
        FreeRawMemory((RawMemory*)_this);
    }

    internal unsafe static IntHandle* Assign(IntHandle* __this, IntHandle* _Right)
    {
        int _Val;
        _Val = *(int*)_Right;
        *(int*)__this = _Val;
        ReportResult(_Val);
        return __this;
    }

    internal unsafe static void Release(ListHandle* _this)
    {
        FreeRawMemory((RawMemory*)_this);
    }

    internal unsafe static void Release(StreamHelpers.StreamHandle* _this)
    {
        FreeRawMemory((RawMemory*)_this);
    }

    internal unsafe static void ReleaseHeader(ArrayHeader* _this)
    {
        AtomicUpdate((int*)((int)_this + 12));
    }

    internal static void ReleaseIfNegative(int ___that)
    {
        if (___that < 0)
        {
            ReportResult(___that);
        }
    }

    internal unsafe static CountedHandle* Assign(CountedHandle* __this, CountedHandle* _Right)
    {
        int __tmp;
        __tmp = *(int*)_Right;
        *(int*)__this = __tmp;
        if (__tmp != 0)
        {
            AtomicUpdate((int*)(__tmp + 8));
        }
        return __this;
    }

    internal unsafe static void Release(CountedHandle* _this)
    {
        uint __tmp;
        __tmp = (uint)(*(int*)_this);
        if (__tmp != 0U)
        {
            AtomicUpdate((int*)(__tmp + 8U));
        }
    }

    internal unsafe static uint AddRef(CountedHandle.CountedMember* _this)
    {
        CountedHandle.CountedMember* _VCcast0;
        _VCcast0 = (CountedHandle.CountedMember*)((int)_this + 8);
        AtomicUpdate((int*)_VCcast0);
        return (uint)(*(int*)_VCcast0);
    }

    internal unsafe static ComparableValue* Assign(ComparableValue* __this, ComparableValue* _Right)
    {
        ClearVariant((ComparableHandle*)__this);
        int _Hr;
        _Hr = CopyVariant((ComparableHandle*)__this, (ComparableHandle*)_Right);
        if (_Hr < 0)
        {
            ReportResult(_Hr);
        }
        return __this;
    }

    internal unsafe static NativeBuffer* Assign(NativeBuffer* __this, NativeBuffer* _Right)
    {
        *(int*)((int)__this + 20) = 7;
        *(int*)((int)__this + 16) = 0;
        *(short*)__this = 0;
        AssignRange(__this, _Right, 0U, uint.MaxValue);
        return __this;
    }

    internal unsafe static StringHandle* Allocate(StringHandle* _this, uint ___formal)
    {
        *(int*)_this = (int)AllocateMemory(___formal);
        return _this;
    }

    internal unsafe static void Release(StringHandle* _this)
    {
        FreeMemory(*(int*)_this);
    }

    internal unsafe static sbyte* GetPointer(StringHandle* _this)
    {
        return (sbyte*)*(int*)_this;
    }

    internal unsafe static sbyte* Detach(StringHandle* _this)
    {
        sbyte* __tmp;
        __tmp = (sbyte*)*(int*)_this;
        *(int*)_this = 0;
        return __tmp;
    }

    internal unsafe static StringSlot2* Assign(StringSlot2* __this, StringSlot2* _Right)
    {
        ArrayHeader* _VCcast0;
        _VCcast0 = AddRefHeader((ArrayHeader*)(*(int*)_Right - 16));
        *(int*)__this = (int)_VCcast0 + 16;
        return __this;
    }

    internal unsafe static StringCursor* Assign(StringCursor* __this, StringCursor* _Right)
    {
        ArrayHeader* __tmp;
        __tmp = (ArrayHeader*)(*(int*)_Right - 16);
        *(int*)__this = (int)AddRefHeader(__tmp) + 16;
        return __this;
    }

    internal unsafe static void SetValue(StringCursor* _this, ArrayHeader* _Ptr)
    {
        *(int*)_this = (int)_Ptr + 16;
    }

    internal unsafe static void CopyBits(sbyte* ___that0, uint ___that1, sbyte* ___that2, int ___that3)
    {
        SafeCopy((void*)___that0, ___that1, (void*)___that2, (uint)___that3);
    }

    internal static void ThrowOutOfMemory()
    {
        IssueError(-2147024882);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsValid(NativeFormatter* ___formal)
    {
        return true;
    }

    internal unsafe static byte GetFlag(CountRecord* ___that)
    {
        return *(byte*)((int)___that + 4);
    }

    internal unsafe static ViewHandle* Identity(ViewHandle* ___formal)
    {
        return ___formal;
    }

    internal unsafe static ViewRefHandle* Identity(ViewRefHandle* ___formal)
    {
        return ___formal;
    }

    internal unsafe static ViewPtrHandle* Identity(ViewPtrHandle* ___formal)
    {
        return ___formal;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsLess(ComparerHandle* ___that, ElementHandle* __that, ElementHandle* ___b0)
    {
        return *(ushort*)__that < *(ushort*)___b0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsLess(ElementComparer* _Comp, PairItemHandle* _Left, PairItemHandle* _Right)
    {
        int _LeftFlag;
        _LeftFlag = *(int*)((int)_Left + 8);
        if (_LeftFlag != 0 && *(int*)((int)_Right + 8) == 0)
        {
            return true;
        }
        if (_LeftFlag == 0 && *(int*)((int)_Right + 8) != 0)
        {
            return false;
        }
        uint _RHS;
        _RHS = (uint)(*(int*)_Right);
        uint _LHS;
        _LHS = (uint)(*(int*)_Left);
        if (_LHS < _RHS)
        {
            return true;
        }
        if (_LHS > _RHS)
        {
            return false;
        }
        return (uint)(*(int*)((int)_Left + 4)) < (uint)(*(int*)((int)_Right + 4));
    }

    internal static byte ToIndex(ErrorKind ___that)
    {
        switch ((int)___that)
        {
            case 3:
                return 3;
            case 4:
                return 4;
            case 5:
                return 5;
            case 6:
                return 1;
            case 7:
                return 2;
            case 11:
                return 6;
            case 12:
                return 7;
        }
        return 0;
    }

    internal static ErrorKind FromIndex(uint ___that)
    {
        switch (___that)
        {
            case 0U:
                return (ErrorKind)2;
            case 1U:
                return (ErrorKind)6;
            case 2U:
                return (ErrorKind)7;
            case 3U:
                return (ErrorKind)3;
            case 4U:
                return (ErrorKind)4;
            case 5U:
                return (ErrorKind)5;
            case 6U:
                return (ErrorKind)11;
            case 7U:
                return (ErrorKind)12;
        }
        return (ErrorKind)1;
    }

    internal unsafe static uint ReadMask(uint _af, byte* _p, byte _dsisap)
    {
        uint _Result;
        _Result = (uint)(ushort)(*_p << 8) | (uint)(*(_p + 1));
        if (_af == 3U || _af == 7U)
        {
            _Result = _Result | (uint)_dsisap << 16;
        }
        return _Result;
    }

    internal unsafe static int NotImplemented(ContextHandle2* _this, RequestHandle* _CYTEZAAddress, DelegateItem* ____formal0, NativeSpan2* _CYTEZAObjectUserData, ComHandle _Mode, SlotRef* ___formal0, uint ___formal1, CallbackHandle* _ESFilter, ExtraHandle* _CYTEZALoadState)
    {
        return -2147467263;
    }

    internal unsafe static int NotImplemented(ContextHandle2* _this, NativeSpan2* ____formal0, ComHandle ___formal0, CallbackHandle* ____formal1, TraceHandle* _LoadedEMI)
    {
        return -2147467263;
    }

    internal unsafe static EmptyHandle* ClearInt(EmptyHandle* _this)
    {
        *(int*)_this = 0;
        return _this;
    }

    internal unsafe static ElementHandle* LowerBound(ElementHandle* _First, ElementHandle* _Last, ElementHandle* _Val, ComparerHandle __formal)
    {
        return LowerBound(_First, _Last, _Val, __formal, (int*)null);
    }

    internal unsafe static ElementHandle* Identity(ElementHandle* ___that)
    {
        return ___that;
    }

    internal unsafe static int* NullInt(ElementHandle* ___that)
    {
        return null;
    }

    internal unsafe static ElementHandle* LowerBound(ElementHandle* _First, ElementHandle* _Last, ElementHandle* _Val, ComparerHandle ____formal0, int* _Count)
    {
        int _Pdif = (int)(((byte*)_Last - (byte*)_First) >> 3);
        if (0 < _Pdif)
        {
            ushort _Key = *(ushort*)_Val;
            do
            {
                int _Pdif2 = _Pdif / 2;
                ElementHandle* _Mid = (ElementHandle*)((byte*)_First + _Pdif2 * 8);
                if (*(ushort*)_Mid < _Key)
                {
                    _First = (ElementHandle*)((byte*)_Mid + 8);
                    _Pdif = -1 - _Pdif2 + _Pdif;
                }
                else
                {
                    _Pdif = _Pdif2;
                }
            }
            while (0 < _Pdif);
        }
        return _First;
    }

    internal unsafe static ElementHandle** Assign(ElementHandle** _this, ElementHandle* __formal)
    {
        *(int*)_this = (int)__formal;
        return _this;
    }

    internal unsafe static PairItemHandle* Identity(PairItemHandle* ___that)
    {
        return ___that;
    }

    internal unsafe static void SortIfNeeded(ElementHandle* ___that, ElementHandle* _First, ComparerHandle ____formal0)
    {
        if (8 < (((byte*)_First - (byte*)___that) & -8))
        {
            SortRange(___that, _First, ____formal0, 0, 0);
        }
    }

    internal unsafe static void Sort2(ElementHandle* ___that, ElementHandle* ___b0, ComparerHandle ___b1)
    {
        SortCore(___that, ___b0, ___b1);
    }

    internal unsafe static void Sort(ElementHandle* ___that, ElementHandle* ___b0, ComparerHandle ___b1)
    {
        SortWithDepth(___that, ___b0, ___b1, 0);
    }

    internal unsafe static void AddDistance(ElementHandle* _First, ElementHandle* _Last, int* _Count)
    {
        *_Count = (int)(*_Count + (((byte*)_Last - (byte*)_First) / 8));
    }

    internal unsafe static void Advance(ElementHandle** ___that, int _Ic)
    {
        *(int*)___that = 8 * _Ic + *(int*)___that;
    }

    internal unsafe static void SortIfNeeded(PairItemHandle* ___that, PairItemHandle* _First, ElementComparer ____formal0)
    {
        if (1 < (((byte*)_First - (byte*)___that) / 12))
        {
            SortRange(___that, _First, ____formal0, 0, 0);
        }
    }

    internal unsafe static void Sort2(PairItemHandle* ___that, PairItemHandle* ___b0, ElementComparer ___b1)
    {
        SortCore(___that, ___b0, ___b1);
    }

    internal unsafe static void Sort(PairItemHandle* ___that, PairItemHandle* ___b0, ElementComparer ___b1)
    {
        SortWithDepth(___that, ___b0, ___b1, 0);
    }

    internal unsafe static void IntroSort(ElementHandle* _First, ElementHandle* _Mid, ElementHandle* _Last, ComparerHandle _Pred)
    {
        int _Count;
        _Count = (int)(((byte*)_Last - (byte*)_First) >> 3);
        if (40 < _Count)
        {
            uint _Step = (uint)((_Count + 1) / 8);
            int _TwoSteps = (int)_Step * 16;
            ElementHandle* _Mid1 = (ElementHandle*)((byte*)_First + (int)(_Step * 8U));
            MedianOfThree(_First, _Mid1, (ElementHandle*)((byte*)_First + _TwoSteps), _Pred);
            MedianOfThree((ElementHandle*)((byte*)_Mid - (int)(_Step * 8U)), _Mid, (ElementHandle*)((byte*)_Mid + (int)(_Step * 8U)), _Pred);
            ElementHandle* _Mid2 = (ElementHandle*)((byte*)_Last - (int)(_Step * 8U));
            MedianOfThree((ElementHandle*)((byte*)_Last - _TwoSteps), _Mid2, _Last, _Pred);
            MedianOfThree(_Mid1, _Mid, _Mid2, _Pred);
        }
        else
        {
            MedianOfThree(_First, _Mid, _Last, _Pred);
        }
    }

    internal unsafe static RangeHandle* SetRange(RangeHandle* _result, ElementHandle** _Left_cont, ElementHandle** _Right_cont)
    {
        *(int*)_result = *(int*)_Left_cont;
        *(int*)((int)_result + 4) = *(int*)_Right_cont;
        return _result;
    }

    internal unsafe static ElementHandle* Null(ElementHandle* ___that)
    {
        return null;
    }

    internal unsafe static AllocatorHandle* Identity(AllocatorHandle* ___that, ElementHandle** ____formal0)
    {
        return ___that;
    }

    internal unsafe static void AddDistance(ElementHandle* _First, ElementHandle* _Last, int* _Count, AllocatorHandle ____formal0)
    {
        *_Count = (int)(*_Count + (((byte*)_Last - (byte*)_First) / 8));
    }

    internal unsafe static void Advance(ElementHandle** ___that, int _Ic, AllocatorHandle ____formal0)
    {
        *(int*)___that = 8 * _Ic + *(int*)___that;
    }

    internal unsafe static void IntroSort(PairItemHandle* _Left, PairItemHandle* _Right, PairItemHandle* _Dest, ElementComparer _Pred)
    {
        int _Count;
        _Count = (int)(((byte*)_Dest - (byte*)_Left) / 12);
        if (40 < _Count)
        {
            uint _Step = (uint)((_Count + 1) / 8);
            int _TwoSteps = (int)_Step * 24;
            int _OneStep = (int)_Step * 12;
            PairItemHandle* _Mid1 = (PairItemHandle*)((byte*)_Left + _OneStep);
            MedianOfThree(_Left, _Mid1, (PairItemHandle*)((byte*)_Left + _TwoSteps), _Pred);
            MedianOfThree((PairItemHandle*)((byte*)_Right - _OneStep), _Right, (PairItemHandle*)((byte*)_Right + _OneStep), _Pred);
            PairItemHandle* _Mid2 = (PairItemHandle*)((byte*)_Dest - _OneStep);
            MedianOfThree((PairItemHandle*)((byte*)_Dest - _TwoSteps), _Mid2, _Dest, _Pred);
            MedianOfThree(_Mid1, _Right, _Mid2, _Pred);
        }
        else
        {
            MedianOfThree(_Left, _Right, _Dest, _Pred);
        }
    }

    internal unsafe static PairRangeHandle* SetRange(PairRangeHandle* _result, PairItemHandle** _Left_cont, PairItemHandle** _Right_cont)
    {
        *(int*)_result = *(int*)_Left_cont;
        *(int*)((int)_result + 4) = *(int*)_Right_cont;
        return _result;
    }

    internal unsafe static int* NullInt(PairItemHandle* ___that)
    {
        return null;
    }

    internal unsafe static PairItemHandle* Null(PairItemHandle* ___that)
    {
        return null;
    }

    internal unsafe static ElementHandle** Identity(ElementHandle** ___that)
    {
        return ___that;
    }

    internal unsafe static SpanHandle* SetRange(SpanHandle* _result, ElementHandle** _Left_cont, ElementHandle** _Right_cont)
    {
        *(int*)_result = *(int*)_Left_cont;
        *(int*)((int)_result + 4) = *(int*)_Right_cont;
        return _result;
    }

    internal unsafe static ElementHandle* Identity2(ElementHandle* ___that)
    {
        return ___that;
    }

    internal unsafe static PairItemHandle** Identity(PairItemHandle** ___that)
    {
        return ___that;
    }

    internal unsafe static CursorPairHandle* SetRange(CursorPairHandle* _result, PairItemHandle** _Left_cont, PairItemHandle** _Right_cont)
    {
        *(int*)_result = *(int*)_Left_cont;
        *(int*)((int)_result + 4) = *(int*)_Right_cont;
        return _result;
    }

    internal unsafe static PairItemHandle* Identity2(PairItemHandle* ___that)
    {
        return ___that;
    }

    internal unsafe static CopyTag DefaultItem(ElementHandle* _Dest, ElementHandle* _Val)
    {
        CopyTag _Exc_ctor_tag;
        return _Exc_ctor_tag;
    }

    internal unsafe static CopyTag DefaultItem(PairItemHandle* _Dest, PairItemHandle* _Val)
    {
        CopyTag _Exc_ctor_tag;
        return _Exc_ctor_tag;
    }

    internal unsafe static ElementHandle* Identity3(ElementHandle* ___that)
    {
        return ___that;
    }

    internal unsafe static PairItemHandle* Identity3(PairItemHandle* ___that)
    {
        return ___that;
    }

    internal unsafe static SlotRef* Detach(HandleArray2* _this)
    {
        int __tmp;
        __tmp = *(int*)_this;
        *(int*)_this = 0;
        return (SlotRef*)__tmp;
    }

    internal static EnumCode ToCode(uint ___that)
    {
        return (EnumCode)___that;
    }

    internal unsafe static void Reset(ComObject2* _this)
    {
        AtomicUpdate((int*)((byte*)_this + 24));
    }

    internal unsafe static void Release(ComObject2* _this)
    {
        AtomicRelease((int*)((byte*)_this + 24));
    }

    internal unsafe static void Assign(ComObject2* _this, GcTarget _Right)
    {
        StoreObject((ObjectHandle*)((byte*)_this + 56), _Right);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool False()
    {
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool TryGetValue(HandleSlot* _this, uint _Newsize)
    {
        FreeBstr(*(int*)_this);
        *(int*)_this = 0;
        HeaderRecord* _Data;
        _Data = FindStringEntry(_Newsize);
        if (_Data != null)
        {
            char* __tmp = AllocBstrLen((char*)((byte*)_Data + 2), (uint)(*(ushort*)_Data));
            *(int*)_this = (int)__tmp;
            return __tmp != null;
        }
        *(int*)_this = 0;
        return false;
    }

    internal unsafe static void CopyBits(byte* _Dst, uint _Dstbit, byte* _Src, uint _Srcbit, uint _Bitcnt)
    {
        _Dst += _Dstbit >> 3;
        _Dstbit &= 7U;
        _Src += _Srcbit >> 3;
        _Srcbit &= 7U;
        if (_Bitcnt != 0U)
        {
            do
            {
                _Bitcnt -= 1U;
                if (((128 >> (int)_Srcbit) & *_Src) != 0)
                {
                    *(sbyte*)_Dst = (sbyte)((128 >> (int)_Dstbit) | *_Dst);
                }
                else
                {
                    *(sbyte*)_Dst = (sbyte)((~(128 >> (int)_Dstbit)) & *_Dst);
                }
                _Dstbit += 1U;
                if (_Dstbit == 8U)
                {
                    _Dst = _Dst + 1;
                    _Dstbit = 0U;
                }
                _Srcbit += 1U;
                if (_Srcbit == 8U)
                {
                    _Src = _Src + 1;
                    _Srcbit = 0U;
                }
            }
            while (_Bitcnt != 0U);
        }
    }

    internal unsafe static void FillBits(byte* _Dst, uint _Dstbit, int _Val, uint _Bitcnt)
    {
        _Dst += _Dstbit >> 3;
        _Dstbit &= 7U;
        if (_Bitcnt != 0U)
        {
            do
            {
                _Bitcnt -= 1U;
                if (_Val != 0)
                {
                    *(sbyte*)_Dst = (sbyte)((128 >> (int)_Dstbit) | *_Dst);
                }
                else
                {
                    *(sbyte*)_Dst = (sbyte)((~(128 >> (int)_Dstbit)) & *_Dst);
                }
                _Dstbit += 1U;
                if (_Dstbit == 8U)
                {
                    _Dst = _Dst + 1;
                    _Dstbit = 0U;
                }
            }
            while (_Bitcnt != 0U);
        }
    }

    internal unsafe static ObjectHandle* Assign2(ObjectHandle* __this, GcTarget _Right)
    {
        StoreObject(__this, _Right);
        return __this;
    }

    internal unsafe static BlockHandle** Reinterpret(AfjRecord* _this)
    {
        return (BlockHandle**)_this;
    }

    internal unsafe static TokenHandle* ClearInt(TokenHandle* _this)
    {
        *(int*)_this = 0;
        return _this;
    }

    internal unsafe static NativeSlot** Reinterpret(ObjectRefHandle* _this)
    {
        return (NativeSlot**)_this;
    }

    internal unsafe static ObjectResult* GetPointer(ObjectRefHandle* _this)
    {
        return (ObjectResult*)*(int*)_this;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsNotEqual(ObjectRefHandle* _this, NativeSlot* __that)
    {
        return *(int*)_this != (int)__that;
    }

    internal unsafe static StringSlot2* Assign(StringSlot2* __this, sbyte* _Ptr)
    {
        sbyte* _Last;
        int _Count;
        if (_Ptr == null)
        {
            _Count = 0;
        }
        else
        {
            _Last = _Ptr;
            if (*_Ptr != 0)
            {
                do
                {
                    _Last = (sbyte*)((byte*)_Last + 1);
                }
                while (0 != *_Last);
            }
            _Count = (int)((byte*)_Last - (byte*)_Ptr);
        }
        AssignChars((StringCursor*)__this, _Ptr, _Count);
        return __this;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool TrySetValue(StringSlot2* _this, void* _P)
    {
        EntryHandle* _Coded_r;
        uint _Offset;
        bool _VCcond0;
        _VCcond0 = false;
        if (_P != null)
        {
            if ((((uint)_P & 0xFFFF0000U) == 0U))
            {
                _Offset = (uint)_P;
                _Coded_r = FindResourceEntry(_Offset, (ushort)0);
                if (_Coded_r != null)
                {
                    LoadFromResource(_this, _Coded_r, _Offset);
                }
                _VCcond0 = true;
            }
        }
        return _VCcond0;
    }

    internal unsafe static ObjectHandle* Assign(ObjectHandle* _result, GcTarget _Right)
    {
        StoreObject(_result, _Right);
        return _result;
    }

    internal unsafe static ObjectRefHandle* ClearInt(ObjectRefHandle* _this)
    {
        *(int*)_this = 0;
        return _this;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsEqual(ObjectRefHandle* _this, NativeSlot* __that)
    {
        return *(int*)_this == (int)__that;
    }
}
