/*
 * Wraps an LdCtrlTaskPtr element holding three 16-bit values, InitPtr, SavePtr and SerialPtr,
 * addressed either by an LSM index or by an object type plus occurrence. Both public constructors
 * chain to a private one that creates the element and stores the three values. They then write one
 * addressing form and set its Specified flag; the addressing getters throw NotSupportedException
 * when their flag is false.
 */
using System;
using Cyteza.Ets.Xml.ObjectModel;

namespace Cyteza.Ets.Sdk.LoadControls
{
	public sealed class TaskPtr : LoadControl
	{
		internal TaskPtr(object xmlObjectModelLoadControl) : base((Element)xmlObjectModelLoadControl)
		{
		}

		public TaskPtr(byte lsmIndex, ushort initPtr, ushort savePtr, ushort serialPtr) : this(initPtr, savePtr, serialPtr)
		{
			this.TypedXmlLoadControl.LsmIdx = lsmIndex;
			this.TypedXmlLoadControl.LsmIdxSpecified = true;
		}

		public TaskPtr(ushort objectType, byte occurrence, ushort initPtr, ushort savePtr, ushort serialPtr) : this(initPtr, savePtr, serialPtr)
		{
			this.TypedXmlLoadControl.ObjType = objectType;
			this.TypedXmlLoadControl.Occurrence = occurrence;
			// Occurrence has no flag of its own; ObjTypeSpecified marks it and ObjType together.
			this.TypedXmlLoadControl.ObjTypeSpecified = true;
		}

		/// <summary>
		/// Runs before either public body, so TypedXmlLoadControl has an element to cast when the
		/// addressing fields are written.
		/// </summary>
		private TaskPtr(ushort initPtr, ushort savePtr, ushort serialPtr) : base(new LdCtrlTaskPtr())
		{
			this.TypedXmlLoadControl.InitPtr = initPtr;
			this.TypedXmlLoadControl.SavePtr = savePtr;
			this.TypedXmlLoadControl.SerialPtr = serialPtr;
		}

		public bool InitializedByLsmIndex { get { return this.TypedXmlLoadControl.LsmIdxSpecified; } }

		public bool InitializedByObjectType { get { return this.TypedXmlLoadControl.ObjTypeSpecified; } }

		public byte LsmIndex
		{
			get
			{
				if (!this.TypedXmlLoadControl.LsmIdxSpecified)
					throw new NotSupportedException("This property is only valid if the object is initialized by LsmIndex");
				return this.TypedXmlLoadControl.LsmIdx;
			}
		}

		public ushort ObjectType
		{
			get
			{
				if (!this.TypedXmlLoadControl.ObjTypeSpecified)
					throw new NotSupportedException("This property is only valid if the object is initialized by ObjectType and Occurrence");
				return this.TypedXmlLoadControl.ObjType;
			}
		}

		public byte Occurrence
		{
			get
			{
				if (!this.TypedXmlLoadControl.ObjTypeSpecified)
					throw new NotSupportedException("This property is only valid if the object is initialized by ObjectType and Occurrence");
				return this.TypedXmlLoadControl.Occurrence;
			}
		}

		/// <summary>
		/// No flag check here: both public constructors store all three pointers.
		/// </summary>
		public ushort InitPtr { get { return this.TypedXmlLoadControl.InitPtr; } }
		public ushort SavePtr { get { return this.TypedXmlLoadControl.SavePtr; } }
		public ushort SerialPtr { get { return this.TypedXmlLoadControl.SerialPtr; } }
		private LdCtrlTaskPtr TypedXmlLoadControl { get { return (LdCtrlTaskPtr)this.XmlObjectModelLoadControl; } }
	}
}
