/*
 * Wraps an LdCtrlLoadImageProp element that names a property by id together with a start element
 * and a count, and addresses its object either by object index or by object type plus occurrence.
 * The public constructors chain to a private one that creates the element and stores the property
 * fields. Each then sets one addressing form and its Specified flag, and the getters for that form
 * throw NotSupportedException when the other form was used.
 */
using System;
using Cyteza.Ets.Xml.ObjectModel;

namespace Cyteza.Ets.Sdk.LoadControls
{
	public sealed class LoadImageProp : LoadControl
	{
		internal LoadImageProp(object xmlObjectModelLoadControl) : base((Element)xmlObjectModelLoadControl)
		{
		}

		public LoadImageProp(byte objectIndex, byte propId, ushort startElement, ushort count) : this(propId, startElement, count)
		{
			this.TypedXmlLoadControl.ObjIdx = objectIndex;
			this.TypedXmlLoadControl.ObjIdxSpecified = true;
		}

		public LoadImageProp(ushort objectType, byte occurrence, byte propId, ushort startElement, ushort count) : this(propId, startElement, count)
		{
			this.TypedXmlLoadControl.ObjType = objectType;
			this.TypedXmlLoadControl.ObjTypeSpecified = true;
			// Occurrence has no flag; ObjTypeSpecified stands for it too.
			this.TypedXmlLoadControl.Occurrence = occurrence;
		}

		/// <summary>
		/// Shorthand for a single element: start element 1 and count 1.
		/// </summary>
		public LoadImageProp(ushort objectType, byte occurrence, byte propId) : this(objectType, occurrence, propId, 1, 1)
		{
		}

		/// <summary>
		/// Same defaults as above, start element 1 and count 1, for the object-index form.
		/// </summary>
		public LoadImageProp(byte objectIndex, byte propId) : this(objectIndex, propId, 1, 1)
		{
		}

		private LoadImageProp(byte propId, ushort startElement, ushort count) : base(new Cyteza.Ets.Xml.ObjectModel.LdCtrlLoadImageProp())
		{
			this.TypedXmlLoadControl.PropId = propId;
			this.TypedXmlLoadControl.StartElement = startElement;
			this.TypedXmlLoadControl.Count = count;
		}

		public bool InitializedByObjectIndex { get { return this.TypedXmlLoadControl.ObjIdxSpecified; } }

		public bool InitializedByObjectType { get { return this.TypedXmlLoadControl.ObjTypeSpecified; } }

		public byte ObjectIndex
		{
			get
			{
				if (!this.TypedXmlLoadControl.ObjIdxSpecified)
					throw new NotSupportedException("This property is only valid if the object is initialized by ObjectIndex");
				return this.TypedXmlLoadControl.ObjIdx;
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
		/// PropId, StartElement and Count are stored by every public constructor, so these getters
		/// carry no flag check.
		/// </summary>
		public byte PropId { get { return this.TypedXmlLoadControl.PropId; } }

		public ushort StartElement { get { return this.TypedXmlLoadControl.StartElement; } }

		public ushort Count { get { return this.TypedXmlLoadControl.Count; } }

		private LdCtrlLoadImageProp TypedXmlLoadControl { get { return (LdCtrlLoadImageProp)this.XmlObjectModelLoadControl; } }
	}
}
