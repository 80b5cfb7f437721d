/*
 * Wraps an LdCtrlMaxLength element that carries a size and addresses its target either by an LSM
 * index or by an object type plus occurrence. Both public constructors chain to a private one that
 * creates the element and stores the size. They then set one addressing form and its Specified
 * flag, which the getters check before returning those fields.
 */
using System;
using Cyteza.Ets.Xml.ObjectModel;

namespace Cyteza.Ets.Sdk.LoadControls
{
	public sealed class MaxLength : LoadControl
	{
		internal MaxLength(object xmlObjectModelLoadControl) : base((Element)xmlObjectModelLoadControl)
		{
		}

		public MaxLength(byte lsmIndex, uint size) : this(size)
		{
			this.TypedXmlLoadControl.LsmIdx = lsmIndex;
			this.TypedXmlLoadControl.LsmIdxSpecified = true;
		}

		public MaxLength(ushort objectType, byte occurrence, uint size) : this(size)
		{
			this.TypedXmlLoadControl.ObjType = objectType;
			this.TypedXmlLoadControl.Occurrence = occurrence;
			// Setting the flag after Occurrence rather than before has no effect, since nothing
			// reads the element in between.
			this.TypedXmlLoadControl.ObjTypeSpecified = true;
		}

		private MaxLength(uint size) : base(new Cyteza.Ets.Xml.ObjectModel.LdCtrlMaxLength())
		{
			this.TypedXmlLoadControl.Size = size;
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
		/// Size needs no flag check: both public constructors store it.
		/// </summary>
		public uint Size { get { return this.TypedXmlLoadControl.Size; } }

		private LdCtrlMaxLength TypedXmlLoadControl { get { return (LdCtrlMaxLength)this.XmlObjectModelLoadControl; } }
	}
}
