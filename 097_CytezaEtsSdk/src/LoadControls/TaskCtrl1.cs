/*
 * Wraps an LdCtrlTaskCtrl1 element holding a 16-bit address and an 8-bit count, addressed either
 * by an LSM index or by an object type plus occurrence. Both public constructors chain to the
 * private one further down, which creates the element and stores address and count. They then
 * write one addressing form and set its Specified flag, which the getters check before returning
 * it.
 */
using System;
using Cyteza.Ets.Xml.ObjectModel;

namespace Cyteza.Ets.Sdk.LoadControls
{
	public sealed class TaskCtrl1 : LoadControl
	{
		internal TaskCtrl1(object xmlObjectModelLoadControl) : base((Element)xmlObjectModelLoadControl)
		{
		}

		public TaskCtrl1(byte lsmIndex, ushort address, byte count) : this(address, count)
		{
			this.TypedXmlLoadControl.LsmIdx = lsmIndex;
			this.TypedXmlLoadControl.LsmIdxSpecified = true;
		}

		public TaskCtrl1(ushort objectType, byte occurrence, ushort address, byte count) : this(address, count)
		{
			this.TypedXmlLoadControl.ObjType = objectType;
			this.TypedXmlLoadControl.Occurrence = occurrence;
			// Occurrence has no flag; ObjTypeSpecified, set last here, marks it together with
			// ObjType.
			this.TypedXmlLoadControl.ObjTypeSpecified = true;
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
		/// Declared after the properties but runs before either public constructor body.
		/// </summary>
		private TaskCtrl1(ushort address, byte count) : base(new LdCtrlTaskCtrl1())
		{
			this.TypedXmlLoadControl.Address = address;
			this.TypedXmlLoadControl.Count = count;
		}

		/// <summary>
		/// Address and Count skip the flag check because both public constructors store them.
		/// </summary>
		public ushort Address { get { return this.TypedXmlLoadControl.Address; } }

		public byte Count { get { return this.TypedXmlLoadControl.Count; } }

		private LdCtrlTaskCtrl1 TypedXmlLoadControl { get { return (LdCtrlTaskCtrl1)this.XmlObjectModelLoadControl; } }
	}
}
