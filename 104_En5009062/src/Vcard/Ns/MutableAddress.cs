/*
 * Holds a vCard address as an editable entity whose extra (string, INode) pairs live in a plain
 * list and whose IRI can be reassigned. Through IAddress the list is offered as a fresh read-only
 * copy. CopyToIMutableAddress clones within this class, CopyToIImmutableAddress delegates to
 * ImmutableAddress.CopyFromIMutableAddress, and CopyFromIImmutableAddress converts the other way;
 * each registers the source and copy pair in a CopyToEntityScope before the fields are filled.
 */
using System.Collections.Generic;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using VDS.RDF;
using Cyteza.Kim.Kim.Predefined.Owl;
using Cyteza.Kim.Common;

namespace Vcard.Ns
{
	[Iri("http://www.w3.org/2006/vcard/ns#Address")]
	public class MutableAddress : UniqueKimInstance, IMutableAddress
	{
		private IList<(string, INode)> additionalproperties;

		private string iri;

		/// <summary>
		/// Keeps the caller's list reference rather than copying it, so both sides see the same
		/// edits.
		/// </summary>
		public MutableAddress(IList<(string, INode)> additionalproperties, string iri)
		{
			this.additionalproperties = additionalproperties;
			this.iri = iri;
		}

		private MutableAddress()
		{
		}

		[Order(0x2D), Iri("http://iot.cyteza.org/_additionalProperties")]
		public IList<(string, INode)> _additionalProperties
		{
			get => NullableHelper.Required(additionalproperties, null, 49);
			set => additionalproperties = value;
		}

		/// <summary>
		/// A new List is built on each access, so a caller cannot edit this entity's pairs through
		/// IAddress, and each read allocates.
		/// </summary>
		IReadOnlyCollection<(string, INode)> IAddress._additionalProperties
		=> new List<(string, INode)>(_additionalProperties);

		[Order(0x39), Iri("http://iot.cyteza.org/_iri")]
		public string _iri
		{
			get => NullableHelper.Required(iri, null, 61);
			set => iri = value;
		}

		string IAddress._iri
		=> _iri;

		public IMutableAddress CopyToIMutableAddress()
		{
			MutableAddress self = this;
			MutableAddress entity = new MutableAddress();
			using (CopyToEntityScope scope = CopyToEntityScope.GetOrCreateScope())
			{
				scope.RegisterCopy(self, entity);
				// The new List gives the copy its own pairs, so adding to or removing from one
				// entity's list leaves the other unchanged.
				IList<(string, INode)> _additionalProperties = new List<(string, INode)>(self._additionalProperties);
				string _iri = self._iri;

				entity._additionalProperties = _additionalProperties;
				entity._iri = _iri;
				return entity;
			}
		}

		public IImmutableAddress CopyToIImmutableAddress()
		{
			return ImmutableAddress.CopyFromIMutableAddress(this);
		}

		IImmutableThing IMutableThing.CopyToIImmutableThing()
		{
			return CopyToIImmutableAddress();
		}

		IMutableThing IMutableThing.CopyToIMutableThing()
		{
			return CopyToIMutableAddress();
		}

		ICodeGeneratedImmutableEntity ICodeGeneratedMutableEntity.CopyToImmutableEntity()
		{
			return CopyToIImmutableAddress();
		}

		ICodeGeneratedMutableEntity ICodeGeneratedMutableEntity.CopyToMutableEntity()
		{
			return CopyToIMutableAddress();
		}

		internal static IMutableAddress CopyFromIImmutableAddress(IImmutableAddress copyFrom)
		{
			MutableAddress entity = new MutableAddress();
			using (CopyToEntityScope scope = CopyToEntityScope.GetOrCreateScope())
			{
				scope.RegisterCopy(copyFrom, entity);
				IList<(string, INode)> _additionalProperties = new List<(string, INode)>(copyFrom._additionalProperties);
				string _iri = copyFrom._iri;

				entity._additionalProperties = _additionalProperties;
				entity._iri = _iri;
				return entity;
			}
		}
	}
}
