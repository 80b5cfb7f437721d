/*
 * Wraps an LdCtrlLoad XML element as a typed load control whose target is named either by an LSM
 * index or by an object type plus occurrence. Each public constructor builds a fresh element,
 * writes one addressing form and sets its Specified flag. The getters read that flag back and
 * throw NotSupportedException for the form that was not chosen.
 */
using System;
using Cyteza.Ets.Xml.ObjectModel;

namespace Cyteza.Ets.Sdk.LoadControls
{
	public sealed class Load : LoadControl
	{
		/// <summary>
		/// Wraps an element read from XML; the argument is cast to Element, so any other object
		/// throws InvalidCastException here.
		/// </summary>
		internal Load(object xmlObjectModelLoadControl) : base((Element)xmlObjectModelLoadControl)
		{
		}

		public Load(byte lsmIndex) : base(new LdCtrlLoad())
		{
			this.TypedXmlLoadControl.LsmIdx = lsmIndex;
			this.TypedXmlLoadControl.LsmIdxSpecified = true;
		}

		public Load(ushort objectType, byte occurrence) : base(new LdCtrlLoad())
		{
			this.TypedXmlLoadControl.ObjType = objectType;
			this.TypedXmlLoadControl.ObjTypeSpecified = true;
			// Occurrence has no flag of its own; ObjTypeSpecified covers it and ObjType together.
			this.TypedXmlLoadControl.Occurrence = occurrence;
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

		private LdCtrlLoad TypedXmlLoadControl { get { return (LdCtrlLoad)this.XmlObjectModelLoadControl; } }
	}
}
