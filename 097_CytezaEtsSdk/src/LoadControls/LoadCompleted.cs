/*
 * Wraps an LdCtrlLoadCompleted XML element, addressed either by an LSM index or by an object type
 * plus occurrence. The public constructors chain to a private one that creates the element. They
 * then fill in one addressing form and set its Specified flag, which the getters check before
 * returning the matching fields.
 */
using System;
using Cyteza.Ets.Xml.ObjectModel;

namespace Cyteza.Ets.Sdk.LoadControls
{
	public sealed class LoadCompleted : LoadControl
	{
		internal LoadCompleted(object xmlObjectModelLoadControl) : base((Element)xmlObjectModelLoadControl)
		{
		}

		public LoadCompleted(byte lsmIndex) : this()
		{
			this.TypedXmlLoadControl.LsmIdx = lsmIndex;
			this.TypedXmlLoadControl.LsmIdxSpecified = true;
		}

		public LoadCompleted(ushort objectType, byte occurrence) : this()
		{
			this.TypedXmlLoadControl.ObjType = objectType;
			this.TypedXmlLoadControl.ObjTypeSpecified = true;
			this.TypedXmlLoadControl.Occurrence = occurrence;
		}

		/// <summary>
		/// Runs first for both public constructors, so TypedXmlLoadControl already has an element
		/// to cast when their bodies write to it.
		/// </summary>
		private LoadCompleted() : base(new LdCtrlLoadCompleted())
		{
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
		/// Casts on every access; if the internal constructor received an element of another type,
		/// each property throws InvalidCastException here.
		/// </summary>
		private LdCtrlLoadCompleted TypedXmlLoadControl { get { return (LdCtrlLoadCompleted)this.XmlObjectModelLoadControl; } }
	}
}
