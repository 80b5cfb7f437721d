/*
 * Wraps an LdCtrlRelSegment element that carries a size, a mode byte and a fill byte and addresses
 * its target either by an LSM index or by an object type plus occurrence. The public constructors
 * chain to a private one that creates the element and stores size, mode and fill. Each then writes
 * one addressing form and sets its Specified flag. The addressing getters throw
 * NotSupportedException for the form that was not set.
 */
using System;
using Cyteza.Ets.Xml.ObjectModel;

namespace Cyteza.Ets.Sdk.LoadControls
{
	public sealed class RelSegment : LoadControl
	{
		internal RelSegment(object xmlObjectModelLoadControl) : base((Element)xmlObjectModelLoadControl)
		{
		}

		public RelSegment(byte lsmIndex, uint size, byte mode, byte fill) : this(size, mode, fill)
		{
			this.TypedXmlLoadControl.LsmIdx = lsmIndex;
			this.TypedXmlLoadControl.LsmIdxSpecified = true;
		}

		public RelSegment(ushort objectType, byte occurrence, uint size, byte mode, byte fill) : this(size, mode, fill)
		{
			this.TypedXmlLoadControl.ObjType = objectType;
			this.TypedXmlLoadControl.ObjTypeSpecified = true;
			// Occurrence has no flag; ObjTypeSpecified marks it set together with ObjType.
			this.TypedXmlLoadControl.Occurrence = occurrence;
		}

		/// <summary>
		/// Runs before either public body, so the element exists when the addressing fields are
		/// written.
		/// </summary>
		private RelSegment(uint size, byte mode, byte fill) : base(new Cyteza.Ets.Xml.ObjectModel.LdCtrlRelSegment())
		{
			this.TypedXmlLoadControl.Size = size;
			this.TypedXmlLoadControl.Mode = mode;
			this.TypedXmlLoadControl.Fill = fill;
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
		/// Size, Fill and Mode carry no flag check because both public constructors store them.
		/// </summary>
		public uint Size { get { return this.TypedXmlLoadControl.Size; } }

		public byte Fill { get { return this.TypedXmlLoadControl.Fill; } }

		public byte Mode { get { return this.TypedXmlLoadControl.Mode; } }
		private LdCtrlRelSegment TypedXmlLoadControl { get { return (LdCtrlRelSegment)this.XmlObjectModelLoadControl; } }
	}
}
