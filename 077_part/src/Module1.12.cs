/*
 * Connects native callbacks to a managed ServiceEvents object and supplies small native-memory
 * helpers: GC handle slots, a growable vector of 16-byte elements, a status-code remapping and an
 * integer power routine. Each Dispatch method reads a GCHandle stored as a 32-bit int at offset 48
 * of the host, casts its Target to ServiceEvents and unpacks the request word. The low 16 bits
 * become an int argument, bits 16–23 become a ComStatus, and a boolean is set when any of bits
 * 24–31 is nonzero. Out-parameters are either preset before the managed call or written only when
 * its result is non-negative. Pointers and handles are stored in 32-bit int fields throughout.
 */
using Microsoft.VisualC;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Diagnostics;

internal partial class Module1
{
	/// <summary>
	/// Forwards to CloseEntry. Worked example: request 0x01050007 gives status 0x0105, so the flag
	/// is true (0x01 is nonzero), the ComStatus is 5 and the int argument is 7.
	/// </summary>
	internal static unsafe int Dispatch(ComHost* host, uint request, SlotRef* slot)
	{
		c(100u);
		// status keeps the upper 16 bits. The cast to byte below takes the status from its low
		// byte, and the flag tests its high byte.
		uint status = request >> 16;
		bool flag;
		if ((byte)(uint)(status >> 8) != 0U)
		{
			flag = true;
		}
		else
		{
			flag = false;
		}
		byte flagByte = (byte)(flag ? 1 : 0);
		// The host must already hold a live GCHandle at offset 48 whose Target is a ServiceEvents;
		// otherwise the cast on the next lines fails.
		IntPtr value = new IntPtr(*(int*)((byte*)host + 48));
		GCHandle gchandle = (GCHandle)value;
		return ((ServiceEvents)gchandle.Target).CloseEntry((ComStatus)(int)(byte)status, (int)(ushort)request, flagByte != 0);
	}

	/// <summary>
	/// Same request unpacking as Dispatch, but forwards to WriteRecord. Both data and mask are
	/// passed to a with the same length, so the caller must supply two buffers of at least length
	/// bytes each. The resulting arrays go to WriteRecord together with buffer and the remaining
	/// scalar arguments, unchanged.
	/// </summary>
	internal static unsafe int DispatchWithBuffers(ComHost* host, uint request, byte first, byte second, int offset, ushort start, ushort count, uint length, byte* data, byte* mask, ComBuffer2 buffer, SlotRef* slot)
	{
		c(100u);
		byte[] array = a(data, length);
		byte[] array2 = a(mask, length);
		uint status = request >> 16;
		bool flag;
		if ((byte)(uint)(status >> 8) != 0U)
		{
			flag = true;
		}
		else
		{
			flag = false;
		}
		byte flagByte = (byte)(flag ? 1 : 0);
		IntPtr value = new IntPtr(*(int*)((byte*)host + 48));
		GCHandle gchandle = (GCHandle)value;
		return ((ServiceEvents)gchandle.Target).WriteRecord((ComStatus)(int)(byte)status, (int)(ushort)request, flagByte != 0, first, second, offset, start, count, array, array2, buffer);
	}

	/// <summary>
	/// The caller's four out-slots are preset to state 0, count 1, flags 0 and length 1 before
	/// anything else. Any slot that ReadInfo does not write still holds these values when the
	/// method returns. The pointers are handed to ReadInfo directly, with no copy in between.
	/// </summary>
	internal static unsafe int DispatchWithStatusOut(ComHost* host, uint request, byte first, byte second, byte* state, ushort* count, byte* flags, int* length, SlotRef* slot)
	{
		*(sbyte*)state = 0;
		*(short*)count = 1;
		*(sbyte*)flags = 0;
		*length = 1;
		c(100u);
		uint status = request >> 16;
		bool flag;
		if ((byte)(uint)(status >> 8) != 0U)
		{
			flag = true;
		}
		else
		{
			flag = false;
		}
		byte flagByte = (byte)(flag ? 1 : 0);
		IntPtr value = new IntPtr(*(int*)((byte*)host + 48));
		GCHandle gchandle = (GCHandle)value;
		return ((ServiceEvents)gchandle.Target).ReadInfo((ComStatus)(int)(byte)status, (int)(ushort)request, flagByte != 0, first, second, state, count, flags, length);
	}

	/// <summary>
	/// Works like DispatchWithStatusOut, with an extra mode slot that is also preset to 0. The raw
	/// pointers are forwarded to ReadDetails.
	/// </summary>
	internal static unsafe int DispatchWithStatusOuts(ComHost* host, uint request, byte first, byte second, byte* state, byte* mode, ushort* count, byte* flags, int* length, SlotRef* slot)
	{
		*(sbyte*)state = 0;
		*(sbyte*)mode = 0;
		*(short*)count = 1;
		*(sbyte*)flags = 0;
		*length = 1;
		c(100u);
		uint status = request >> 16;
		bool flag;
		if ((byte)(uint)(status >> 8) != 0U)
		{
			flag = true;
		}
		else
		{
			flag = false;
		}
		byte flagByte = (byte)(flag ? 1 : 0);
		IntPtr value = new IntPtr(*(int*)((byte*)host + 48));
		GCHandle gchandle = (GCHandle)value;
		return ((ServiceEvents)gchandle.Target).ReadDetails((ComStatus)(int)(byte)status, (int)(ushort)request, flagByte != 0, first, second, state, mode, count, flags, length);
	}

	/// <summary>
	/// WriteStatus fills a local ushort that starts at 0. On a negative return the caller's result
	/// is left untouched. Unlike Dispatch, c is called after the managed call, on both success and
	/// failure.
	/// </summary>
	internal static unsafe int DispatchWithStringOut(ComHost* host, uint request, byte first, byte second, ushort* result, SlotRef* slot)
	{
		ushort num = 0;
		uint status = request >> 16;
		bool flag;
		if ((byte)(uint)(status >> 8) != 0U)
		{
			flag = true;
		}
		else
		{
			flag = false;
		}
		byte flagByte = (byte)(flag ? 1 : 0);
		IntPtr value = new IntPtr(*(int*)((byte*)host + 48));
		GCHandle gchandle = (GCHandle)value;
		int returnCode = ((ServiceEvents)gchandle.Target).WriteStatus((ComStatus)(int)(byte)status, (int)(ushort)request, flagByte != 0, first, second, ref num);
		// Any non-negative return code counts as success here, not only 0.
		if (returnCode >= 0)
		{
			*result = num;
		}
		c(100u);
		return returnCode;
	}

	/// <summary>
	/// num starts at 18 and is passed by ref. If SelectStatus succeeds without assigning it, 18 is
	/// the value copied to *result.
	/// </summary>
	internal static unsafe int DispatchWithShortOut(ComHost* host, uint request, ushort* result, SlotRef* slot)
	{
		ushort num = 18;
		uint status = request >> 16;
		bool flag;
		if ((byte)(uint)(status >> 8) != 0U)
		{
			flag = true;
		}
		else
		{
			flag = false;
		}
		byte flagByte = (byte)(flag ? 1 : 0);
		IntPtr value = new IntPtr(*(int*)((byte*)host + 48));
		GCHandle gchandle = (GCHandle)value;
		int returnCode = ((ServiceEvents)gchandle.Target).SelectStatus((ComStatus)(int)(byte)status, (int)(ushort)request, flagByte != 0, ref num);
		if (returnCode >= 0)
		{
			*result = num;
		}
		c(100u);
		return returnCode;
	}

	/// <summary>
	/// No request unpacking here: handle is cast straight to ComStatus and code is widened to int.
	/// The boolean from QueryFlag is inverted into the return value: flag false gives 1, flag true
	/// gives 0. A negative code from QueryFlag is returned as is, and c is skipped in that case.
	/// </summary>
	internal static unsafe int DispatchWithCode(ComHost* host, ComHandle handle, ushort code, SlotRef* slot)
	{
		bool flag = false;
		IntPtr value = new IntPtr(*(int*)((byte*)host + 48));
		GCHandle gchandle = (GCHandle)value;
		int num = ((ServiceEvents)gchandle.Target).QueryFlag((ComStatus)handle, (int)code, ref flag);
		if (num >= 0)
		{
			c(100u);
			return !flag ? 1 : 0;
		}
		return num;
	}

	/// <summary>
	/// flagByte is bit 2 of flags, so flags 0x4 or 0x7 pass true and 0x3 passes false.
	/// </summary>
	internal static unsafe int DispatchWithFlags(ComHost* host, ComHandle handle, uint flags, ComBlob* blob, SlotRef* slot)
	{
		c(100u);
		ushort count = default(ushort);
		byte flagByte = (byte)(flags >> 2 & 1U);
		IntPtr value = new IntPtr(*(int*)((byte*)host + 48));
		GCHandle gchandle = (GCHandle)value;
		int num = ((ServiceEvents)gchandle.Target).QueryCount((ComStatus)handle, flagByte != 0, ref count);
		// The blob is filled only when the result is exactly 0. The count goes into the ushort at
		// offset 2 and the short at offset 0 is set to 2. Any other result, including a positive
		// one, only sets offset 0 to 0.
		if (num == 0)
		{
			*(ushort*)((byte*)blob + 2) = count;
			*(short*)blob = 2;
		}
		else
		{
			*(short*)blob = 0;
		}
		return num;
	}

	internal static unsafe int DispatchWithBlob(ComHost* host, ComHandle handle, ComBlob* blob, uint flags, SlotRef* slot)
	{
		IntPtr value = new IntPtr(*(int*)((byte*)host + 48));
		GCHandle gchandle = (GCHandle)value;
		// Reads the ushort at offset 2 of the blob, the same place DispatchWithFlags stores its
		// count.
		int result = ((ServiceEvents)gchandle.Target).EndSession((ComStatus)handle, (int)(*(ushort*)((byte*)blob + 2)));
		c(100u);
		return result;
	}

	/// <summary>
	/// Ignores code and value, zeroes *result and reports 0.
	/// </summary>
	internal static unsafe int ClearIntOut(ComHost* host, ushort code, int value, int* result, SlotRef* slot)
	{
		*result = 0;
		c(100u);
		return 0;
	}

	/// <summary>
	/// Writes 1 into the first int of the handle and reports 0.
	/// </summary>
	internal static unsafe int SetIntToOne(ComHost* host, ComHandle* handle)
	{
		*(int*)handle = 1;
		return 0;
	}

	/// <summary>
	/// The result of UpdateStatus is discarded, so this method returns 0 whatever the managed side
	/// reports.
	/// </summary>
	internal static unsafe int DispatchFireAndForget(ComHost* host, uint request, byte first, byte second, uint data, SlotRef* slot)
	{
		uint status = request >> 16;
		bool flag;
		if ((byte)(uint)(status >> 8) != 0U)
		{
			flag = true;
		}
		else
		{
			flag = false;
		}
		byte flagByte = (byte)(flag ? 1 : 0);
		IntPtr value = new IntPtr(*(int*)((byte*)host + 48));
		GCHandle gchandle = (GCHandle)value;
		((ServiceEvents)gchandle.Target).UpdateStatus((ComStatus)(int)(byte)status, (int)(ushort)request, flagByte != 0, first, second, data);
		return 0;
	}

	/// <summary>
	/// A null result pointer gives the first negative code before kind is looked at. Otherwise
	/// *result is zeroed first, so it holds 0 even when kind is not 1 and the second negative code
	/// is returned.
	/// </summary>
	internal static unsafe int QueryValue(ComHost* host, uint request, uint kind, [In] [Out] uint* result)
	{
		if (result != null)
		{
			*result = 0U;
		}
		else
		{
			return -2147467261;
		}
		if (kind != 1U)
		{
			return -2147024809;
		}
		*result = 0U;
		return 0;
	}

	internal static unsafe int NoOp(ComHost* host, uint first, uint second, uint third)
	{
		return 0;
	}

	/// <summary>
	/// Allocates a GCHandle with a null target and stores it, cut to 32 bits, in the first int of
	/// the slot. GetHandleTarget reads the same int back.
	/// </summary>
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static unsafe HandleSlot2* AllocHandle(HandleSlot2* slot)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc((object)null);
		*(int*)slot = (int)value.ToPointer();
		return slot;
	}

	[SecuritySafeCritical]
	internal static unsafe ServiceEvents GetHandleTarget(HandleSlot2* slot)
	{
		IntPtr value = new IntPtr(*(int*)slot);
		GCHandle gchandle = (GCHandle)value;
		return (ServiceEvents)gchandle.Target;
	}

	/// <summary>
	/// Computes baseValue to an integer power by repeated squaring, using the magnitude of
	/// exponent. For int.MinValue the unchecked negation wraps back to int.MinValue, and the cast
	/// to uint still yields 2147483648.
	/// </summary>
	internal static double Power(double baseValue, int exponent)
	{
		uint num;
		if (exponent >= 0)
		{
			num = (uint)exponent;
		}
		else
		{
			num = (uint)(-exponent);
		}
		double result = 1.0;
		// Trace for 2^5: num 5 (binary 101) sets result to 2, then num 2 and base 4. The next pass
		// skips, giving num 1 and base 16. The last pass gives result 32, num 0 and the loop
		// breaks. For 2^-5 the method returns 1/32. An exponent of 0 returns 1.
		while (true)
		{
			if ((num & 1U) != 0U)
			{
				result *= baseValue;
			}
			num >>= 1;
			if (num == 0U)
			{
				break;
			}
			// The squaring comes after the exit test, so baseValue is never squared once the last
			// bit has been used.
			baseValue *= baseValue;
		}
		return (exponent < 0) ? (1.0 / result) : result;
	}

	internal static double PowerOf(double baseValue, int exponent)
	{
		return Module1.Power(baseValue, exponent);
	}

	/// <summary>
	/// Each field is handed off before it is cleared. The ints at offsets 0 and 4 go to ddo, and
	/// the address of offset 8 goes to b. The int at offset 28 goes to h only when it is nonzero.
	/// Offsets 24, 28 and 32 end at 0.
	/// </summary>
	internal static unsafe void ResetHeader(ComObject2.ObjectHeader* header)
	{
		ddo(*(int*)header);
		*(int*)header = 0;
		ddo(*(int*)((byte*)header + 4));
		*(int*)((byte*)header + 4) = 0;
		b((ComparableHandle*)((byte*)header + 8));
		*(int*)((byte*)header + 24) = 0;
		uint num = (uint)(*(int*)((byte*)header + 28));
		if (num != 0U)
		{
			h(num);
		}
		*(int*)((byte*)header + 28) = 0;
		*(int*)((byte*)header + 32) = 0;
	}

	/// <summary>
	/// Stores owner as a 32-bit value at offset 0 and clears the byte at offset 4.
	/// </summary>
	internal static unsafe ComObject2.ObjectWrapper* InitWrapper(ComObject2.ObjectWrapper* wrapper, ComObject2* owner)
	{
		*(int*)wrapper = (int)owner;
		*((sbyte*)wrapper + 4) = 0;
		return wrapper;
	}

	/// <summary>
	/// Only codes in the 256-value window starting at -1073468928 are candidates, tested through
	/// one unsigned comparison. The switch index is the code plus 1073468923, so the case numbers
	/// run 5 below the window offset. Example: code -1073468914 gives case 9, which becomes
	/// -1073468664 when alternate is true and -1073468665 otherwise. Codes in the window with no
	/// listed case, and all codes outside it, come back unchanged. owner is not read.
	/// </summary>
	internal static unsafe int MapHResult(ComObject2* owner, int code, [MarshalAs(UnmanagedType.U1)] bool alternate)
	{
		if ((uint)(code + 1073468928) <= 255U)
		{
			switch (code + 1073468923)
			{
			case 0:
				code = -1073468659;
				break;
			case 1:
				code = -1073468658;
				break;
			case 6:
			case 8:
				code = -1073468666;
				break;
			case 9:
				code = (alternate ? -1073468664 : -1073468665);
				break;
			case 10:
			case 16:
			case 27:
			case 73:
				code = -1073468661;
				break;
			case 22:
				code = -1073468663;
				break;
			case 33:
			case 34:
			case 35:
			case 44:
			case 66:
			case 69:
			case 70:
			case 71:
			case 72:
			case 74:
			case 75:
				code = -1073468667;
				break;
			case 45:
				code = -2147467260;
				break;
			case 56:
				code = -1073468657;
				break;
			case 60:
				code = -1073468639;
				break;
			case 67:
				code = -1073468631;
				break;
			}
		}
		return code;
	}

	internal static unsafe sr* AsPointerSr(sr* pointer)
	{
		return pointer;
	}

	internal static unsafe coa* AsPointerCoa(coa* pointer)
	{
		return pointer;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsValid(ComObject2* owner)
	{
		return true;
	}

	/// <summary>
	/// Returns the same fixed negative code regardless of owner or error.
	/// </summary>
	internal static unsafe int ReturnNotImplemented(ComObject2* owner, ErrorInfo2* error)
	{
		return -2147467263;
	}

	/// <summary>
	/// Returns the same fixed negative code as ReturnNotImplemented and does not read text.
	/// </summary>
	internal static unsafe int ReturnNotImplementedChars(ComObject2* owner, char* text)
	{
		return -2147467263;
	}

	/// <summary>
	/// Passes disposer to Identity first. disposer is passed to j only when bit 0 of flags is set.
	/// The same pointer is returned either way.
	/// </summary>
	internal unsafe static void* Destroy(ComObject2.ObjectDisposer* disposer, uint flags)
	{
		Module1.Identity(disposer);
		if ((flags & 1U) != 0U)
		{
			j((void*)disposer);
		}
		return (void*)disposer;
	}

	/// <summary>
	/// Worked values: kind 2 maps to 12; kinds 3, 6 and 7 map to 11; every other kind, including 4
	/// and 5, maps to 0.
	/// </summary>
	internal static uint MapKind(ErrorKind kind)
	{
		switch ((int)kind - 2)
		{
		case 0:
			return 12U;
		case 1:
		case 4:
		case 5:
			return 11U;
		default:
			return 0U;
		}
	}

	internal static unsafe ComObject2.ObjectEntry* InitEntry(ComObject2.ObjectEntry* entry)
	{
		*(int*)entry = 0;
		return entry;
	}

	/// <summary>
	/// Scans to the first zero byte. The length excludes the terminator, and an empty string gives
	/// length 0 because the scan never advances. The pointer and length are then passed to a.
	/// </summary>
	internal static unsafe ItemRange* SetFromCString(ItemRange* range, sbyte* text)
	{
		sbyte* ptr = text;
		if (*text != 0)
		{
			do
			{
				ptr += 1;
			}
			while (*ptr != 0);
		}
		int length = (int)((long)ptr - (long)text);
		return Module1.a(range, text, (uint)length);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsEmpty(ItemRange* range)
	{
		// The range counts as empty when the int at offset 16 is 0.
		return (byte)((*(int*)((byte*)range + 16) == 0) ? 1 : 0) != 0;
	}

	/// <summary>
	/// Allocates a GCHandle for target and stores it as a 32-bit int. GetObjectHandle reverses this
	/// and casts Target back to GcTarget.
	/// </summary>
	internal unsafe static ObjectHandle* AllocObjectHandle(ObjectHandle* handle, GcTarget target)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc((object)target);
		*(int*)handle = (int)value.ToPointer();
		return handle;
	}

	internal static unsafe GcTarget GetObjectHandle(ObjectHandle* handle)
	{
		IntPtr value = new IntPtr(*(int*)handle);
		GCHandle gchandle = (GCHandle)value;
		return (GcTarget)gchandle.Target;
	}

	internal static unsafe StringHolder* ClearT9(StringHolder* holder)
	{
		*(int*)holder = 0;
		return holder;
	}

	internal static unsafe void DisposeT9(StringHolder* holder)
	{
		Module1.daq(holder);
	}

	/// <summary>
	/// Passes holder and error to a. A negative result is handed to c, and holder is returned in
	/// both cases.
	/// </summary>
	internal static unsafe StringHolder* ThrowIfFailed(StringHolder* holder, ErrorInfo2* error)
	{
		int num = Module1.a(holder, error);
		if (num < 0)
		{
			Module1.c(num);
		}
		return holder;
	}

	internal static unsafe uint GetT9Value(StringHolder* holder)
	{
		return (uint)(*(int*)holder);
	}

	internal static unsafe uint GetRawValue(cpi* pointer)
	{
		return (uint)(*(int*)pointer);
	}

	/// <summary>
	/// The vector is three ints: begin at offset 0, end at 4 and limit at 8. Elements are 16 bytes
	/// each, so the count is (end - begin) &gt;&gt; 4.
	/// </summary>
	internal static unsafe ElementVector* InitializeVector(ElementVector* vector)
	{
		*(int*)vector = 0;
		*(int*)((byte*)vector + 4) = 0;
		*(int*)((byte*)vector + 8) = 0;
		return vector;
	}

	/// <summary>
	/// Appends a copy of element at end, calling b(vector, 1) first when end equals limit. When
	/// element lies inside the vector's own storage, its index is taken before that call and its
	/// address is rebuilt from the possibly new begin afterward. Example: begin 0x1000 and element
	/// 0x1020 give index 2; if begin becomes 0x2000, the copy source is 0x2020.
	/// </summary>
	internal static unsafe void AppendElement(ElementVector* vector, ComObject2.ElementSlot* element)
	{
		uint end = (uint)(*(int*)((byte*)vector + 4));
		// Same in-range test as IsInRange: begin <= element < end, compared as unsigned addresses.
		if (!((uint)element >= end) && !((uint)(*(int*)vector) > (uint)element))
		{
			int index = ((int)element - *(int*)vector) >> 4;
			if ((int)end == *(int*)((byte*)vector + 8))
			{
				Module1.b(vector, 1U);
			}
			ComObject2.ElementSlot* source = (ComObject2.ElementSlot*)(index * 16 + *(int*)vector);
			ComObject2.ElementSlot* target = (ComObject2.ElementSlot*)(*(int*)((byte*)vector + 4));
			ComObject2.ElementSlot* ptr = target;
			bool constructed = false;
			// The new slot is built with a(target, source). If that call does not complete, the
			// finally block passes the slot pointers to b. The end pointer advances by 16 only
			// after the try block finishes, including when target is null.
			try
			{
				if (target != null)
				{
					Module1.a(target, source);
					constructed = true;
				}
				else
				{
					constructed = true;
				}
			}
			finally
			{
				if (!constructed)
				{
					Module1.b((void*)ptr, (void*)target);
				}
			}
			*(int*)((byte*)vector + 4) = *(int*)((byte*)vector + 4) + 16;
			return;
		}
		if ((int)end == *(int*)((byte*)vector + 8))
		{
			Module1.b(vector, 1U);
		}
		ComObject2.ElementSlot* target2 = (ComObject2.ElementSlot*)(*(int*)((byte*)vector + 4));
		ComObject2.ElementSlot* ptr2 = target2;
		bool constructed2 = false;
		try
		{
			if (target2 != null)
			{
				Module1.a(target2, element);
				constructed2 = true;
			}
			else
			{
				constructed2 = true;
			}
		}
		finally
		{
			if (!constructed2)
			{
				Module1.b((void*)ptr2, (void*)target2);
			}
		}
		*(int*)((byte*)vector + 4) = *(int*)((byte*)vector + 4) + 16;
	}

	/// <summary>
	/// When begin is nonzero, the vector is passed to a as a NativeLock, then [begin, end) with the
	/// marker at offset 12 goes to a, and begin goes to j. All three words are zeroed afterward in
	/// any case, so a second call finds begin at 0 and does nothing more.
	/// </summary>
	internal static unsafe void FreeVector(ElementVector* vector)
	{
		if (*(int*)vector != 0)
		{
			a((NativeLock*)vector);
			CopyTag tag = default(CopyTag);
			a((ComObject2.ElementSlot*)(*(int*)vector), (ComObject2.ElementSlot*)(*(int*)((byte*)vector + 4)), (NativeCopyMarkerN*)((byte*)vector + 12), tag);
			j((void*)(*(int*)vector));
		}
		*(int*)vector = 0;
		*(int*)((byte*)vector + 4) = 0;
		*(int*)((byte*)vector + 8) = 0;
	}

	/// <summary>
	/// Example: begin 0x1000 and end 0x1030 give 0x30 &gt;&gt; 4 = 3 elements.
	/// </summary>
	internal static unsafe uint GetElementCount(ElementVector* vector)
	{
		return (uint)((*(int*)((byte*)vector + 4) - *(int*)vector) >> 4);
	}

	/// <summary>
	/// Computes begin + index * 16 directly, so index must be below GetElementCount for the address
	/// to fall on a stored element.
	/// </summary>
	internal static unsafe ComObject2.ElementSlot* GetElementAt(ElementVector* vector, uint index)
	{
		return (ComObject2.ElementSlot*)((int)(index * 16U) + *(int*)vector);
	}

	/// <summary>
	/// The Get helpers below read the 32-bit word at offset 0 of the slot and return it cast to
	/// another pointer type, without checking for zero.
	/// </summary>
	internal static unsafe ahp* GetPointerBg4(bg4* pointer)
	{
		return (ahp*)(*(int*)pointer);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsSameAs(bg4* pointer, awv* other)
	{
		// Compares the stored 32-bit word with the address of other, not with what either points
		// to.
		return (byte)((*(int*)pointer == (int)other) ? 1 : 0) != 0;
	}

	/// <summary>
	/// Each Zero helper stores 0 in the first int of its slot and returns the slot itself, so calls
	/// can be chained.
	/// </summary>
	internal static unsafe b36* InitZeroB36(b36* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal static unsafe cba* GetAaiTarget(aai* pointer)
	{
		return (cba*)(*(int*)pointer);
	}

	/// <summary>
	/// Unlike the Get helpers, the As helpers reinterpret the slot's own address as a
	/// pointer-to-pointer and read nothing.
	/// </summary>
	internal unsafe static cba** AsAaiPointer(aai* pointer)
	{
		return (cba**)pointer;
	}

	internal static unsafe b8d* GetAaiPointer(aai* pointer)
	{
		return (b8d*)(*(int*)pointer);
	}

	internal static unsafe ch* ZeroCh(ch* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal static unsafe b7z* GetAr8Target(ar8* pointer)
	{
		return (b7z*)(*(int*)pointer);
	}

	internal unsafe static b7z** AsAr8Pointer(ar8* pointer)
	{
		return (b7z**)pointer;
	}

	internal static unsafe cev* GetAr8Pointer(ar8* pointer)
	{
		return (cev*)(*(int*)pointer);
	}

	internal static unsafe b7e* ZeroB7e(b7e* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal static unsafe dx* GetA6sTarget(a6s* pointer)
	{
		return (dx*)(*(int*)pointer);
	}

	internal unsafe static dx** AsA6sPointer(a6s* pointer)
	{
		return (dx**)pointer;
	}

	internal static unsafe bzk* GetA6sPointer(a6s* pointer)
	{
		return (bzk*)(*(int*)pointer);
	}

	internal static unsafe a03* ZeroA03(a03* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal static unsafe chy* GetBkePointer(bke* pointer)
	{
		return (chy*)(*(int*)pointer);
	}

	internal static unsafe ye* ZeroYe(ye* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal static unsafe ciq* GetAvTarget(av* pointer)
	{
		return (ciq*)(*(int*)pointer);
	}

	internal unsafe static ciq** AsAvPointer(av* pointer)
	{
		return (ciq**)pointer;
	}

	internal static unsafe cao* GetAvPointer(av* pointer)
	{
		return (cao*)(*(int*)pointer);
	}

	internal static unsafe rt* ZeroRt(rt* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal static unsafe aya* GetA6mTarget(a6m* pointer)
	{
		return (aya*)(*(int*)pointer);
	}

	internal unsafe static aya** AsA6mPointer(a6m* pointer)
	{
		return (aya**)pointer;
	}

	internal static unsafe wm* GetA6mPointer(a6m* pointer)
	{
		return (wm*)(*(int*)pointer);
	}

	internal static unsafe aap* ZeroAap(aap* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal static unsafe bme* GetAidPointer(aid* pointer)
	{
		return (bme*)(*(int*)pointer);
	}

	internal static unsafe db* ZeroDb(db* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal static unsafe cp8* GetE5Target(e5* pointer)
	{
		return (cp8*)(*(int*)pointer);
	}

	internal unsafe static cp8** AsE5Pointer(e5* pointer)
	{
		return (cp8**)pointer;
	}

	internal static unsafe id* GetE5Pointer(e5* pointer)
	{
		return (id*)(*(int*)pointer);
	}

	internal static unsafe ce* ZeroCe(ce* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal unsafe static axp** AsBz6Pointer(bz6* pointer)
	{
		return (axp**)pointer;
	}

	internal static unsafe nh* GetBz6Pointer(bz6* pointer)
	{
		return (nh*)(*(int*)pointer);
	}

	internal static unsafe bvc* ZeroBvc(bvc* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal unsafe static iz** AsBysPointer(bys* pointer)
	{
		return (iz**)pointer;
	}

	internal static unsafe os* GetBysPointer(bys* pointer)
	{
		return (os*)(*(int*)pointer);
	}

	internal static unsafe vq* ZeroVq(vq* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal unsafe static q5** AsBr9Pointer(br9* pointer)
	{
		return (q5**)pointer;
	}

	internal static unsafe aa8* GetBr9Pointer(br9* pointer)
	{
		return (aa8*)(*(int*)pointer);
	}

	internal static unsafe bq8* ZeroBq8(bq8* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal unsafe static bup** AsAukPointer(auk* pointer)
	{
		return (bup**)pointer;
	}

	internal static unsafe cbg* GetAukPointer(auk* pointer)
	{
		return (cbg*)(*(int*)pointer);
	}

	internal static unsafe wl* ZeroWl(wl* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal static unsafe cqy* GetBxfPointer(bxf* pointer)
	{
		return (cqy*)(*(int*)pointer);
	}

	internal static unsafe b6g* ZeroB6g(b6g* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal static unsafe ciu* GetBv7Pointer(bv7* pointer)
	{
		return (ciu*)(*(int*)pointer);
	}

	internal static unsafe ceq* ZeroCeq(ceq* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal static unsafe axc* GetBdzPointer(bdz* pointer)
	{
		return (axc*)(*(int*)pointer);
	}

	internal static unsafe cqa* ZeroCqa(cqa* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal unsafe static tn* GetTeTarget(NativeHandle3* pointer)
	{
		return (tn*)(*(int*)pointer);
	}

	internal static unsafe i6* GetTePointer(NativeHandle3* pointer)
	{
		return (i6*)(*(int*)pointer);
	}

	internal static unsafe asw* ZeroAsw(asw* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal static unsafe fa* GetB7xTarget(NativeToken2* pointer)
	{
		return (fa*)(*(int*)pointer);
	}

	internal unsafe static fa** AsB7xPointer(NativeToken2* pointer)
	{
		return (fa**)pointer;
	}

	internal static unsafe bhj* GetB7xPointer(NativeToken2* pointer)
	{
		return (bhj*)(*(int*)pointer);
	}

	internal static unsafe bh2* ZeroBh2(bh2* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal static unsafe aci* GetArePointer(NativeTicket* pointer)
	{
		return (aci*)(*(int*)pointer);
	}

	internal static unsafe alb* ZeroAlb(alb* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal unsafe static SlotKey* GetVbTarget(SlotHandle* pointer)
	{
		return (SlotKey*)(*(int*)pointer);
	}

	internal static unsafe bzd* GetVbPointer(SlotHandle* pointer)
	{
		return (bzd*)(*(int*)pointer);
	}

	internal static unsafe chc* ZeroChc(chc* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal unsafe static bge** AsAv6Pointer(PinHandle* pointer)
	{
		return (bge**)pointer;
	}

	internal static unsafe bge* GetAv6Target(PinHandle* pointer)
	{
		return (bge*)(*(int*)pointer);
	}

	internal static unsafe ah3* GetAv6Pointer(PinHandle* pointer)
	{
		return (ah3*)(*(int*)pointer);
	}

	internal static unsafe bpe* ZeroBpe(bpe* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal unsafe static CursorKey** AsMPointer(CursorHandle* pointer)
	{
		return (CursorKey**)pointer;
	}

	internal unsafe static bbs* GetMTarget(CursorHandle* pointer)
	{
		return (bbs*)(*(int*)pointer);
	}

	internal static unsafe cr2* ZeroCr2(cr2* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal static unsafe BoxKey* GetBo2Target(BoxHandle* pointer)
	{
		return (BoxKey*)(*(int*)pointer);
	}

	internal unsafe static BoxKey** AsBo2Pointer(BoxHandle* pointer)
	{
		return (BoxKey**)pointer;
	}

	internal static unsafe co6* GetBo2Pointer(BoxHandle* pointer)
	{
		return (co6*)(*(int*)pointer);
	}

	internal static unsafe jz* ZeroJz(jz* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal unsafe static ate* GetA63Target(ReaderHandle* pointer)
	{
		return (ate*)(*(int*)pointer);
	}

	internal static unsafe cr3* ZeroCr3(cr3* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal static unsafe WriterKey* GetBo1Target(WriterHandle* pointer)
	{
		return (WriterKey*)(*(int*)pointer);
	}

	internal unsafe static WriterKey** AsBo1Pointer(WriterHandle* pointer)
	{
		return (WriterKey**)pointer;
	}

	internal static unsafe to* GetBo1Pointer(WriterHandle* pointer)
	{
		return (to*)(*(int*)pointer);
	}

	internal static unsafe g3* ZeroG3(g3* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal static unsafe byc* GetJ8Target(HolderHandle* pointer)
	{
		return (byc*)(*(int*)pointer);
	}

	internal unsafe static byc** AsJ8Pointer(HolderHandle* pointer)
	{
		return (byc**)pointer;
	}

	internal static unsafe f3* GetJ8Pointer(HolderHandle* pointer)
	{
		return (f3*)(*(int*)pointer);
	}

	internal static unsafe bzu* ZeroBzu(bzu* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal static unsafe byt* GetBb8Pointer(AnchorHandle* pointer)
	{
		return (byt*)(*(int*)pointer);
	}

	internal static unsafe afx* ZeroAfx(afx* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal static unsafe gp* GetBwaPointer(MarkerHandle* pointer)
	{
		return (gp*)(*(int*)pointer);
	}

	/// <summary>
	/// Resolves the stored GCHandle and reports whether its Target is currently non-null. A slot
	/// made by AllocHandle reports false until a target is set.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasObjectTarget(ObjectHandle* handle)
	{
		IntPtr value = new IntPtr(*(int*)handle);
		GCHandle gchandle = (GCHandle)value;
		int hasTarget;
		if (gchandle.Target != null)
		{
			hasTarget = 1;
		}
		else
		{
			hasTarget = 0;
		}
		return (byte)(hasTarget) != 0;
	}

	/// <summary>
	/// Same allocation as AllocObjectHandle, written into a GcHandleC slot instead.
	/// </summary>
	internal unsafe static GcHandleC* AllocObjectInto(GcHandleC* handle, GcTarget target)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc((object)target);
		*(int*)handle = (int)value.ToPointer();
		return handle;
	}

	/// <summary>
	/// True only when begin &lt;= element &lt; end. This is the test AppendElement uses to detect
	/// that it is appending one of the vector's own elements.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsInRange(ElementVector* vector, ComObject2.ElementSlot* element)
	{
		int inRange;
		if (!((uint)element >= (uint)(*(int*)((byte*)vector + 4))) && !((uint)(*(int*)vector) > (uint)element))
		{
			inRange = 1;
		}
		else
		{
			inRange = 0;
		}
		return (byte)(inRange) != 0;
	}

	/// <summary>
	/// Same steps as FreeVector: the stored elements are released before the buffer, then all three
	/// words are zeroed.
	/// </summary>
	internal unsafe static void DisposeVector(ElementVector* vector)
	{
		if (*(int*)vector != 0)
		{
			a((NativeLock*)vector);
			CopyTag tag = default(CopyTag);
			a((ComObject2.ElementSlot*)(*(int*)vector), (ComObject2.ElementSlot*)(*(int*)((byte*)vector + 4)), (NativeCopyMarkerN*)((byte*)vector + 12), tag);
			j((void*)(*(int*)vector));
		}
		*(int*)vector = 0;
		*(int*)((byte*)vector + 4) = 0;
		*(int*)((byte*)vector + 8) = 0;
	}

	internal static unsafe void MoveElements(ElementVector* vector, ComObject2.ElementSlot* first, ComObject2.ElementSlot* last)
	{
	}

	/// <summary>
	/// Zeroes the three ints of the buffer. marker is not read or stored.
	/// </summary>
	internal static unsafe ae0* InitBuffer(ae0* buffer, NativeCopyMarkerN* marker)
	{
		*(int*)buffer = 0;
		*(int*)((byte*)buffer + 4) = 0;
		*(int*)((byte*)buffer + 8) = 0;
		return buffer;
	}

	internal static unsafe void ReleaseBuffer(ae0* buffer)
	{
	}

	internal static unsafe NativeCopyMarkerN* AsA7yPointer(NativeCopyMarkerN* marker)
	{
		return marker;
	}

	[SpecialName]
	internal static unsafe NativeCopyMarkerN* AssignA7y(NativeCopyMarkerN* marker, NativeCopyMarkerN* other)
	{
		return marker;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsNotSameAs(bg4* pointer, awv* other)
	{
		// Negation of IsSameAs: true when the stored word differs from the address of other.
		return (byte)((((*(int*)pointer != (int)other) ? 1 : 0) != 0) ? 1 : 0) != 0;
	}

	/// <summary>
	/// These Zero helpers clear the first int of the given slot and return it, matching the earlier
	/// Get helpers that read the same word.
	/// </summary>
	internal unsafe static aai* ZeroAaiPointer(aai* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal unsafe static ar8* ZeroAr8Pointer(ar8* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal unsafe static a6s* ZeroA6sPointer(a6s* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal unsafe static bke* ZeroBkePointer(bke* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal unsafe static av* ZeroAvPointer(av* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal unsafe static a6m* ZeroA6mPointer(a6m* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal unsafe static aid* ZeroAidPointer(aid* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal unsafe static e5* ZeroE5Pointer(e5* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal unsafe static bz6* ZeroBz6Pointer(bz6* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal unsafe static bys* ZeroBysPointer(bys* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal unsafe static br9* ZeroBr9Pointer(br9* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal unsafe static auk* ZeroAukPointer(auk* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal unsafe static bxf* ZeroBxfPointer(bxf* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal unsafe static bv7* ZeroBv7Pointer(bv7* slot)
	{
		*(int*)slot = 0;
		return slot;
	}

	internal unsafe static bdz* ZeroBdzPointer(bdz* slot)
	{
		*(int*)slot = 0;
		return slot;
	}
}
