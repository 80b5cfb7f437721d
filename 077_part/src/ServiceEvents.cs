using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

public class ServiceEvents
{
	public class OperationEventArgs : EventArgs
	{
		public OperationKind Kind;

		public ComStatus Result;

		public int Code;

		public bool IsCustom;

		public OperationEventArgs(OperationKind kind, ComStatus result, int code, [MarshalAs(UnmanagedType.U1)] bool isCustom)
		{
			Kind = kind;
			Result = result;
			Code = code;
			IsCustom = isCustom;
		}

		public string GetName()
		{
			ComStatus result = Result;
			if (result == default(ComStatus))
			{
				if (IsCustom)
				{
					return string.Format("CL{0:X4}", Code);
				}
				return string.Format("{0:X4}", Code);
			}
			return result.ToString();
		}

		public override string ToString()
		{
			return GetName() + " " + Kind.ToString();
		}
	}

	public class WriteEventArgs : OperationEventArgs
	{
		public DeviceId Tag;

		public uint Value;

		public byte[] Buffer;

		public byte[] Mask;

		public OperationMode Option;

		public WriteEventArgs(OperationKind kind, ComStatus result, int code, [MarshalAs(UnmanagedType.U1)] bool isCustom, DeviceId tag, uint value, byte[] buffer, byte[] mask, OperationMode option)
			: base(kind, result, code, isCustom)
		{
			Tag = tag;
			Value = value;
			Buffer = buffer;
			Mask = mask;
			Option = option;
		}

		public override string ToString()
		{
			return base.ToString() + " " + string.Format("{0} {1:X4}", Tag, Value);
		}
	}

	public class FrameEventArgs : OperationEventArgs
	{
		public byte Major;

		public byte Minor;

		public int Size;

		public ushort Port;

		public ushort Limit;

		public byte[] Header;

		public byte[] Trailer;

		public byte[] Content;

		public OperationMode Mode;

		public FrameEventArgs(OperationKind kind, ComStatus result, int code, [MarshalAs(UnmanagedType.U1)] bool isCustom, byte major, byte minor, int size, ushort port, ushort limit, byte[] header, byte[] trailer, OperationMode mode)
			: base(kind, result, code, isCustom)
		{
			Major = major;
			Minor = minor;
			Size = size;
			Port = port;
			Limit = limit;
			Header = header;
			Trailer = trailer;
			Mode = mode;
		}

		public override string ToString()
		{
			return base.ToString() + " " + string.Format("{0}/{1}", Major, Minor);
		}
	}

	public class StatusEventArgs : OperationEventArgs
	{
		public byte Level;

		public int Preferred;

		public int Default;

		public byte Tag;

		public ushort Width;

		public byte Height;

		public bool IsEnabled;

		public StatusEventArgs(OperationKind kind, ComStatus result, int code, [MarshalAs(UnmanagedType.U1)] bool isCustom, byte level, int preferred, int defaultValue)
			: base(kind, result, code, isCustom)
		{
			Level = level;
			Preferred = preferred;
			Default = defaultValue;
		}

		public override string ToString()
		{
			int value = Preferred != -1 ? Preferred : Default;
			return base.ToString() + " " + string.Format("{0}/{1}", Level, value);
		}
	}

	public class SelectEventArgs : OperationEventArgs
	{
		public ushort Status;

		public SelectEventArgs(OperationKind kind, ComStatus result, int code, [MarshalAs(UnmanagedType.U1)] bool isCustom, ushort status)
			: base(kind, result, code, isCustom)
		{
			Status = status;
		}
	}

	public class HandleEventArgs : SelectEventArgs
	{
		public byte Row;

		public byte Column;

		public HandleEventArgs(OperationKind kind, ComStatus result, int code, [MarshalAs(UnmanagedType.U1)] bool isCustom, byte row, byte column, ushort status)
			: base(kind, result, code, isCustom, status)
		{
			Row = row;
			Column = column;
		}

		public override string ToString()
		{
			return base.ToString() + " " + string.Format("{0}*{1}", Row, Column);
		}
	}

	public class DigestEventArgs : OperationEventArgs
	{
		public uint[] Values;

		public byte Channel;

		public uint First;

		public byte Slot;

		public DigestEventArgs(OperationKind kind, ComStatus result, int code, [MarshalAs(UnmanagedType.U1)] bool isCustom, uint[] values, byte channel)
			: base(kind, result, code, isCustom)
		{
			Values = values;
			Channel = channel;
			First = values[0];
			Slot = channel;
		}
	}

	public class MaskEventArgs : OperationEventArgs
	{
		public byte Left;

		public byte Right;

		public uint Bits;

		public MaskEventArgs(OperationKind kind, ComStatus result, int code, [MarshalAs(UnmanagedType.U1)] bool isCustom, byte left, byte right, uint bits)
			: base(kind, result, code, isCustom)
		{
			Left = left;
			Right = right;
			Bits = bits;
		}
	}

	public class ChunkEventArgs : OperationEventArgs
	{
		public byte[] Bytes;

		public ChunkEventArgs(OperationKind kind, ComStatus result, int code, [MarshalAs(UnmanagedType.U1)] bool isCustom, byte[] bytes)
			: base(kind, result, code, isCustom)
		{
			Bytes = bytes;
		}
	}

	public enum OperationMode
	{
		Standard = 1,
		Extended = 3,
		Compact = 2,
		None = 0
	}

	public enum OperationKind
	{
		QueryFlag = 12,
		Close = 2,
		Initialize = 1,
		Create = 0,
		Finish = 21,
		ReadBlock = 20,
		Update = 19,
		Digest = 18,
		Reset = 17,
		Pause = 16,
		Chunk = 15,
		EndSession = 14,
		Query = 13,
		ReadStatus = 11,
		WriteStatus = 10,
		ReadDetails = 9,
		ReadInfo = 8,
		Peek = 7,
		Write = 6,
		WriteRecord = 5,
		Transfer = 4,
		WriteData = 3
	}

	private EventHandler<OperationEventArgs> operated;

	private EventHandler<OperationEventArgs> created;

	private EventHandler<OperationEventArgs> initialized;

	private EventHandler<OperationEventArgs> closed;

	private EventHandler<WriteEventArgs> dataWritten;

	private EventHandler<WriteEventArgs> dataRead;

	private EventHandler<FrameEventArgs> frameSent;

	private EventHandler<FrameEventArgs> frameReceived;

	private EventHandler<FrameEventArgs> frameFlushed;

	private EventHandler<StatusEventArgs> statusChanged;

	private EventHandler<SelectEventArgs> tokenIssued;

	private EventHandler<HandleEventArgs> handleChanged;

	private EventHandler<SelectEventArgs> policyApplied;

	private EventHandler<OperationEventArgs> sessionEnded;

	private EventHandler<ChunkEventArgs> chunkWritten;

	private EventHandler<OperationEventArgs> sessionStarted;

	private EventHandler<DigestEventArgs> blockProcessed;

	private EventHandler<MaskEventArgs> markerSet;

	public static ServiceEvents GetForContext(GcTarget context)
	{
		Dictionary<object, object> dictionary = context.GetObjectStore();
		object value = null;
		if (!dictionary.TryGetValue(typeof(ServiceEvents), out value))
		{
			value = new ServiceEvents();
			dictionary.Add(typeof(ServiceEvents), value);
		}
		return (ServiceEvents)value;
	}

	public event EventHandler<OperationEventArgs> Operated
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			operated = (EventHandler<OperationEventArgs>)Delegate.Combine(operated, value);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			operated = (EventHandler<OperationEventArgs>)Delegate.Remove(operated, value);
		}
	}

	protected void OnOperated(object sender, OperationEventArgs args)
	{
		EventHandler<OperationEventArgs> handler = operated;
		if (handler != null)
		{
			handler(sender, args);
		}
	}

	protected void OnCreated(object sender, OperationEventArgs args)
	{
		EventHandler<OperationEventArgs> handler = created;
		if (handler != null)
		{
			handler(sender, args);
		}
	}

	protected void OnInitialized(object sender, OperationEventArgs args)
	{
		EventHandler<OperationEventArgs> handler = initialized;
		if (handler != null)
		{
			handler(sender, args);
		}
	}

	protected void OnClosed(object sender, OperationEventArgs args)
	{
		EventHandler<OperationEventArgs> handler = closed;
		if (handler != null)
		{
			handler(sender, args);
		}
	}

	public event EventHandler<WriteEventArgs> DataWritten
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			dataWritten = (EventHandler<WriteEventArgs>)Delegate.Combine(dataWritten, value);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			dataWritten = (EventHandler<WriteEventArgs>)Delegate.Remove(dataWritten, value);
		}
	}

	protected void OnDataWritten(object sender, WriteEventArgs args)
	{
		EventHandler<WriteEventArgs> handler = dataWritten;
		if (handler != null)
		{
			handler(sender, args);
		}
	}

	protected void OnDataRead(object sender, WriteEventArgs args)
	{
		EventHandler<WriteEventArgs> handler = dataRead;
		if (handler != null)
		{
			handler(sender, args);
		}
	}

	public event EventHandler<FrameEventArgs> FrameSent
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			frameSent = (EventHandler<FrameEventArgs>)Delegate.Combine(frameSent, value);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			frameSent = (EventHandler<FrameEventArgs>)Delegate.Remove(frameSent, value);
		}
	}

	protected void OnFrameSent(object sender, FrameEventArgs args)
	{
		EventHandler<FrameEventArgs> handler = frameSent;
		if (handler != null)
		{
			handler(sender, args);
		}
	}

	protected void OnFrameReceived(object sender, FrameEventArgs args)
	{
		EventHandler<FrameEventArgs> handler = frameReceived;
		if (handler != null)
		{
			handler(sender, args);
		}
	}

	protected void OnFrameFlushed(object sender, FrameEventArgs args)
	{
		EventHandler<FrameEventArgs> handler = frameFlushed;
		if (handler != null)
		{
			handler(sender, args);
		}
	}

	public event EventHandler<StatusEventArgs> StatusChanged
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			statusChanged = (EventHandler<StatusEventArgs>)Delegate.Combine(statusChanged, value);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			statusChanged = (EventHandler<StatusEventArgs>)Delegate.Remove(statusChanged, value);
		}
	}

	protected void OnStatusChanged(object sender, StatusEventArgs args)
	{
		EventHandler<StatusEventArgs> handler = statusChanged;
		if (handler != null)
		{
			handler(sender, args);
		}
	}

	public event EventHandler<SelectEventArgs> TokenIssued
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			tokenIssued = (EventHandler<SelectEventArgs>)Delegate.Combine(tokenIssued, value);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			tokenIssued = (EventHandler<SelectEventArgs>)Delegate.Remove(tokenIssued, value);
		}
	}

	protected void OnTokenIssued(object sender, SelectEventArgs args)
	{
		EventHandler<SelectEventArgs> handler = tokenIssued;
		if (handler != null)
		{
			handler(sender, args);
		}
	}

	public event EventHandler<HandleEventArgs> HandleChanged
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			handleChanged = (EventHandler<HandleEventArgs>)Delegate.Combine(handleChanged, value);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			handleChanged = (EventHandler<HandleEventArgs>)Delegate.Remove(handleChanged, value);
		}
	}

	protected void OnHandleChanged(object sender, HandleEventArgs args)
	{
		EventHandler<HandleEventArgs> handler = handleChanged;
		if (handler != null)
		{
			handler(sender, args);
		}
	}

	protected void OnPolicyApplied(object sender, SelectEventArgs args)
	{
		EventHandler<SelectEventArgs> handler = policyApplied;
		if (handler != null)
		{
			handler(sender, args);
		}
	}

	protected void OnSessionEnded(object sender, OperationEventArgs args)
	{
		EventHandler<OperationEventArgs> handler = sessionEnded;
		if (handler != null)
		{
			handler(sender, args);
		}
	}

	public event EventHandler<ChunkEventArgs> ChunkWritten
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			chunkWritten = (EventHandler<ChunkEventArgs>)Delegate.Combine(chunkWritten, value);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			chunkWritten = (EventHandler<ChunkEventArgs>)Delegate.Remove(chunkWritten, value);
		}
	}

	protected void OnChunkWritten(object sender, ChunkEventArgs args)
	{
		EventHandler<ChunkEventArgs> handler = chunkWritten;
		if (handler != null)
		{
			handler(sender, args);
		}
	}

	protected void OnSessionStarted(object sender, OperationEventArgs args)
	{
		EventHandler<OperationEventArgs> handler = sessionStarted;
		if (handler != null)
		{
			handler(sender, args);
		}
	}

	public event EventHandler<DigestEventArgs> BlockProcessed
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			blockProcessed = (EventHandler<DigestEventArgs>)Delegate.Combine(blockProcessed, value);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			blockProcessed = (EventHandler<DigestEventArgs>)Delegate.Remove(blockProcessed, value);
		}
	}

	protected void OnBlockProcessed(object sender, DigestEventArgs args)
	{
		EventHandler<DigestEventArgs> handler = blockProcessed;
		if (handler != null)
		{
			handler(sender, args);
		}
	}

	public event EventHandler<MaskEventArgs> MarkerSet
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			markerSet = (EventHandler<MaskEventArgs>)Delegate.Combine(markerSet, value);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			markerSet = (EventHandler<MaskEventArgs>)Delegate.Remove(markerSet, value);
		}
	}

	protected void OnMarkerSet(object sender, MaskEventArgs args)
	{
		EventHandler<MaskEventArgs> handler = markerSet;
		if (handler != null)
		{
			handler(sender, args);
		}
	}

	internal int CreateEntry(ComStatus result, int code, [MarshalAs(UnmanagedType.U1)] bool isCustom)
	{
		try
		{
			OperationEventArgs args = new OperationEventArgs(OperationKind.Create, result, code, isCustom);
			OnCreated(this, args);
			OnOperated(this, args);
			return 0;
		}
		catch (COMException ex)
		{
			return ex.ErrorCode;
		}
	}

	internal int InitializeEntry(ComStatus result, int code, [MarshalAs(UnmanagedType.U1)] bool isCustom)
	{
		try
		{
			OperationEventArgs args = new OperationEventArgs(OperationKind.Initialize, result, code, isCustom);
			OnInitialized(this, args);
			OnOperated(this, args);
			return 0;
		}
		catch (COMException ex)
		{
			return ex.ErrorCode;
		}
	}

	internal int CloseEntry(ComStatus result, int code, [MarshalAs(UnmanagedType.U1)] bool isCustom)
	{
		try
		{
			OperationEventArgs args = new OperationEventArgs(OperationKind.Close, result, code, isCustom);
			OnClosed(this, args);
			OnOperated(this, args);
			return 0;
		}
		catch (COMException ex)
		{
			return ex.ErrorCode;
		}
	}

	internal int WriteData(ComStatus result, int code, [MarshalAs(UnmanagedType.U1)] bool isCustom, DeviceId tag, uint value, byte[] buffer, byte[] mask, ComBuffer2 option)
	{
		try
		{
			WriteEventArgs args = new WriteEventArgs(OperationKind.WriteData, result, code, isCustom, tag, value, buffer, mask, (OperationMode)option);
			OnDataWritten(this, args);
			OnOperated(this, args);
			return 0;
		}
		catch (COMException ex)
		{
			return ex.ErrorCode;
		}
	}

	internal int TransferChunk(ComStatus result, int code, [MarshalAs(UnmanagedType.U1)] bool isCustom, DeviceId tag, uint value, byte[] buffer)
	{
		try
		{
			WriteEventArgs args = new WriteEventArgs(OperationKind.Transfer, result, code, isCustom, tag, value, buffer, null, OperationMode.None);
			OnDataRead(this, args);
			OnOperated(this, args);
			return 0;
		}
		catch (COMException ex)
		{
			return ex.ErrorCode;
		}
	}

	internal int WriteRecord(ComStatus result, int code, [MarshalAs(UnmanagedType.U1)] bool isCustom, byte major, byte minor, int size, ushort port, ushort limit, byte[] header, byte[] trailer, ComBuffer2 mode)
	{
		try
		{
			FrameEventArgs args = new FrameEventArgs(OperationKind.WriteRecord, result, code, isCustom, major, minor, size, port, limit, header, trailer, (OperationMode)mode);
			OnFrameSent(this, args);
			OnOperated(this, args);
			return 0;
		}
		catch (COMException ex)
		{
			return ex.ErrorCode;
		}
	}

	internal unsafe int PeekRecord(ComStatus result, int code, [MarshalAs(UnmanagedType.U1)] bool isCustom, byte major, byte minor, ushort port, byte[] header, byte* value)
	{
		try
		{
			*value = 0;
			FrameEventArgs args = new FrameEventArgs(OperationKind.Peek, result, code, isCustom, major, minor, 0, port, 1, header, null, OperationMode.None);
			OnFrameSent(this, args);
			OnOperated(this, args);
			if (args.Content != null)
			{
				byte[] content = args.Content;
				if (content.Length == 1)
				{
					*value = content[0];
				}
			}
			return 0;
		}
		catch (COMException ex)
		{
			return ex.ErrorCode;
		}
	}

	internal int WriteFrame(ComStatus result, int code, [MarshalAs(UnmanagedType.U1)] bool isCustom, byte major, byte minor, int size, ushort port, ushort limit, byte[] header)
	{
		try
		{
			FrameEventArgs args = new FrameEventArgs(OperationKind.Write, result, code, isCustom, major, minor, size, port, limit, header, null, OperationMode.None);
			OnFrameReceived(this, args);
			OnOperated(this, args);
			return 0;
		}
		catch (COMException ex)
		{
			return ex.ErrorCode;
		}
	}

	internal unsafe int ReadBlock(ComStatus result, int code, [MarshalAs(UnmanagedType.U1)] bool isCustom, byte major, byte minor, byte[] header, byte* first, ref byte[] rest)
	{
		try
		{
			FrameEventArgs args = new FrameEventArgs(OperationKind.ReadBlock, result, code, isCustom, major, minor, 62, 1, 1, header, null, OperationMode.None);
			OnFrameFlushed(this, args);
			OnOperated(this, args);
			if (args.Content != null)
			{
				*first = args.Content[0];
				int length = args.Content.Length;
				if (length > 1)
				{
					byte[] remainder = new byte[length - 1];
					rest = remainder;
					byte[] content = args.Content;
					Array.Copy(content, 1, remainder, 0, content.Length - 1);
				}
				return 0;
			}
			return -2147467263;
		}
		catch (COMException ex)
		{
			return ex.ErrorCode;
		}
	}

	internal unsafe int ReadDetails(ComStatus result, int code, [MarshalAs(UnmanagedType.U1)] bool isCustom, byte level, byte preferred, byte* defaultValue, byte* tag, ushort* width, byte* height, int* enabled)
	{
		try
		{
			StatusEventArgs args = new StatusEventArgs(OperationKind.ReadDetails, result, code, isCustom, level, preferred, -1);
			OnStatusChanged(this, args);
			OnOperated(this, args);
			if (defaultValue != null)
			{
				*defaultValue = (byte)args.Default;
			}
			if (tag != null)
			{
				*tag = args.Tag;
			}
			if (width != null)
			{
				*width = args.Width;
			}
			if (height != null)
			{
				*height = args.Height;
			}
			if (enabled != null)
			{
				*enabled = args.IsEnabled ? 1 : 0;
			}
			return 0;
		}
		catch (COMException ex)
		{
			return ex.ErrorCode;
		}
	}

	internal unsafe int ReadInfo(ComStatus result, int code, [MarshalAs(UnmanagedType.U1)] bool isCustom, byte level, byte defaultValue, byte* tag, ushort* width, byte* height, int* enabled)
	{
		try
		{
			StatusEventArgs args = new StatusEventArgs(OperationKind.ReadInfo, result, code, isCustom, level, -1, defaultValue);
			OnStatusChanged(this, args);
			OnOperated(this, args);
			if (tag != null)
			{
				*tag = args.Tag;
			}
			if (width != null)
			{
				*width = args.Width;
			}
			if (height != null)
			{
				*height = args.Height;
			}
			if (enabled != null)
			{
				*enabled = args.IsEnabled ? 1 : 0;
			}
			return 0;
		}
		catch (COMException ex)
		{
			return ex.ErrorCode;
		}
	}

	internal int SelectStatus(ComStatus result, int code, [MarshalAs(UnmanagedType.U1)] bool isCustom, ref ushort status)
	{
		try
		{
			SelectEventArgs args = new SelectEventArgs(OperationKind.ReadStatus, result, code, isCustom, status);
			OnTokenIssued(this, args);
			OnOperated(this, args);
			status = args.Status;
			return 0;
		}
		catch (COMException ex)
		{
			return ex.ErrorCode;
		}
	}

	internal int WriteStatus(ComStatus result, int code, [MarshalAs(UnmanagedType.U1)] bool isCustom, byte row, byte column, ref ushort status)
	{
		try
		{
			HandleEventArgs args = new HandleEventArgs(OperationKind.WriteStatus, result, code, isCustom, row, column, status);
			OnHandleChanged(this, args);
			OnOperated(this, args);
			status = args.Status;
			return 0;
		}
		catch (COMException ex)
		{
			return ex.ErrorCode;
		}
	}

	internal int QueryFlag(ComStatus result, int code, ref bool flag)
	{
		try
		{
			SelectEventArgs args = new SelectEventArgs(OperationKind.QueryFlag, result, code, true, 0);
			OnPolicyApplied(this, args);
			OnOperated(this, args);
			flag = args.Status != 0;
			return 0;
		}
		catch (COMException ex)
		{
			return ex.ErrorCode;
		}
	}

	internal int EndSession(ComStatus result, int code)
	{
		try
		{
			OperationEventArgs args = new OperationEventArgs(OperationKind.EndSession, result, code, true);
			OnSessionEnded(this, args);
			OnOperated(this, args);
			return 0;
		}
		catch (COMException ex)
		{
			return ex.ErrorCode;
		}
	}

	internal int WriteChunk(ComStatus result, byte[] bytes, int code)
	{
		try
		{
			ChunkEventArgs args = new ChunkEventArgs(OperationKind.Chunk, result, code, true, bytes);
			OnChunkWritten(this, args);
			OnOperated(this, args);
			return 0;
		}
		catch (COMException ex)
		{
			return ex.ErrorCode;
		}
	}

	internal int QueryCount(ComStatus result, [MarshalAs(UnmanagedType.U1)] bool any, ref ushort count)
	{
		try
		{
			int code = any ? -1 : 65535;
			OperationEventArgs args = new OperationEventArgs(OperationKind.Query, result, code, true);
			OnSessionStarted(this, args);
			OnOperated(this, args);
			int value = args.Code;
			if (value != -1)
			{
				count = (ushort)value;
				return 0;
			}
			count = 65535;
			return 1;
		}
		catch (COMException ex)
		{
			return ex.ErrorCode;
		}
	}

	internal unsafe int ReadDigest(ComStatus result, int code, [MarshalAs(UnmanagedType.U1)] bool isCustom, uint[] values, byte channel, uint* first, byte* slot)
	{
		try
		{
			DigestEventArgs args = new DigestEventArgs(OperationKind.Digest, result, code, isCustom, values, channel);
			OnBlockProcessed(this, args);
			OnOperated(this, args);
			if (first != null)
			{
				*first = args.First;
			}
			if (slot != null)
			{
				*slot = args.Slot;
			}
			return 0;
		}
		catch (COMException ex)
		{
			return ex.ErrorCode;
		}
	}

	internal int UpdateStatus(ComStatus result, int code, [MarshalAs(UnmanagedType.U1)] bool isCustom, byte left, byte right, uint bits)
	{
		try
		{
			MaskEventArgs args = new MaskEventArgs(OperationKind.Update, result, code, isCustom, left, right, bits);
			OnMarkerSet(this, args);
			OnOperated(this, args);
			return 0;
		}
		catch (COMException ex)
		{
			return ex.ErrorCode;
		}
	}
}
