/*
 * Wraps an LdCtrlTaskCtrl2 element holding four 16-bit values, callback, address, seg0 and seg1,
 * addressed either by an LSM index or by an object type plus occurrence. Both public constructors
 * chain to a private one that creates the element and stores the four values, then write one
 * addressing form and set its Specified flag. The addressing getters check that flag and throw
 * NotSupportedException for the form not chosen.
 */
using System;
using Cyteza.Ets.Xml.ObjectModel;

namespace Cyteza.Ets.Sdk.LoadControls
{
	public sealed class TaskCtrl2 : LoadControl
	{
		/// <summary>
		/// Wraps an element read from XML; anything that is not an Element fails the cast with
		/// InvalidCastException.
		/// </summary>
		internal TaskCtrl2(object xmlObjectModelLoadControl) : base((Element)xmlObjectModelLoadControl)
		{
		}

		/// <summary>
		/// Callback comes before address in every constructor signature.
		/// </summary>
		public TaskCtrl2(byte lsmIndex, ushort callback, ushort address, ushort seg0, ushort seg1) : this(callback, address, seg0, seg1)
		{
			this.TypedXmlLoadControl.LsmIdx = lsmIndex;
			this.TypedXmlLoadControl.LsmIdxSpecified = true;
		}

		public TaskCtrl2(ushort objectType, byte occurrence, ushort callback, ushort address, ushort seg0, ushort seg1) : this(callback, address, seg0, seg1)
		{
			this.TypedXmlLoadControl.ObjType = objectType;
			this.TypedXmlLoadControl.Occurrence = occurrence;
			// Occurrence has no flag; ObjTypeSpecified marks it and ObjType as set.
			this.TypedXmlLoadControl.ObjTypeSpecified = true;
		}

		private TaskCtrl2(ushort callback, ushort address, ushort seg0, ushort seg1) : base(new LdCtrlTaskCtrl2())
		{
			this.TypedXmlLoadControl.Callback = callback;
			this.TypedXmlLoadControl.Address = address;
			this.TypedXmlLoadControl.Seg0 = seg0;
			this.TypedXmlLoadControl.Seg1 = seg1;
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
		/// These four values carry no flag check: both public constructors store them.
		/// </summary>
		public ushort Address { get { return this.TypedXmlLoadControl.Address; } }
		public ushort Callback { get { return this.TypedXmlLoadControl.Callback; } }
		public ushort Seg0 { get { return this.TypedXmlLoadControl.Seg0; } }
		public ushort Seg1 { get { return this.TypedXmlLoadControl.Seg1; } }
		private LdCtrlTaskCtrl2 TypedXmlLoadControl { get { return (LdCtrlTaskCtrl2)this.XmlObjectModelLoadControl; } }
	}
}
