/*
 * Holds a vCard address as a read-only entity made of an IRI string and a collection of extra
 * (string, INode) pairs, with no address fields of its own. CopyToIImmutableAddress clones within
 * this class, CopyToIMutableAddress delegates to MutableAddress.CopyFromIImmutableAddress, and
 * MutableAddress calls CopyFromIMutableAddress for the opposite direction. Each copy starts from
 * the private constructor, registers the source and copy pair in a CopyToEntityScope, and then
 * assigns both fields.
 */
using System.Collections.Generic;
using System.Linq;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using VDS.RDF;
using Cyteza.Kim.Kim.Predefined.Owl;
using Cyteza.Kim.Common;

namespace Vcard.Ns
{
	[Iri("http://www.w3.org/2006/vcard/ns#Address")]
	public class ImmutableAddress : UniqueKimInstance, IImmutableAddress
	{
		private IReadOnlyCollection<(string, INode)> additionalproperties;

		private string iri;

		public ImmutableAddress(IReadOnlyCollection<(string, INode)> additionalproperties, string iri)
		{
			this.additionalproperties = additionalproperties;
			this.iri = iri;
		}

		private ImmutableAddress()
		{
		}

		[Order(0x2D), Iri("http://iot.cyteza.org/_additionalProperties")]
		public IReadOnlyCollection<(string, INode)> _additionalProperties
		{
			get => NullableHelper.Required(additionalproperties, null, 49);
			// Private setters mean only this class's copy methods can assign a value after
			// construction.
			private set => additionalproperties = value;
		}

		[Order(0x36), Iri("http://iot.cyteza.org/_iri")]
		public string _iri
		{
			get => NullableHelper.Required(iri, null, 58);
			private set => iri = value;
		}

		public IImmutableAddress CopyToIImmutableAddress()
		{
			ImmutableAddress self = this;
			ImmutableAddress entity = new ImmutableAddress();
			using (CopyToEntityScope scope = CopyToEntityScope.GetOrCreateScope())
			{
				scope.RegisterCopy(self, entity);
				// The snapshot from ToList is wrapped read-only, so the copy keeps its own list
				// even if the source collection is later changed; the INode objects are not
				// cloned.
				IReadOnlyCollection<(string, INode)> _additionalProperties = new System.Collections.ObjectModel.ReadOnlyCollection<(string, INode)>(self._additionalProperties.ToList());
				string _iri = self._iri;

				entity._additionalProperties = _additionalProperties;
				entity._iri = _iri;
				return entity;
			}
		}

		public IMutableAddress CopyToIMutableAddress()
		{
			return Ns.MutableAddress.CopyFromIImmutableAddress(this);
		}

		IImmutableThing IImmutableThing.CopyToIImmutableThing()
		{
			return CopyToIImmutableAddress();
		}

		IMutableThing IImmutableThing.CopyToIMutableThing()
		{
			return CopyToIMutableAddress();
		}

		ICodeGeneratedImmutableEntity ICodeGeneratedImmutableEntity.CopyToImmutableEntity()
		{
			return CopyToIImmutableAddress();
		}

		ICodeGeneratedMutableEntity ICodeGeneratedImmutableEntity.CopyToMutableEntity()
		{
			return CopyToIMutableAddress();
		}

		internal static IImmutableAddress CopyFromIMutableAddress(IMutableAddress copyFrom)
		{
			ImmutableAddress entity = new ImmutableAddress();
			using (CopyToEntityScope scope = CopyToEntityScope.GetOrCreateScope())
			{
				scope.RegisterCopy(copyFrom, entity);
				// Copying the mutable source's list here means later edits to that list do not
				// change the returned entity.
				IReadOnlyCollection<(string, INode)> _additionalProperties = new System.Collections.ObjectModel.ReadOnlyCollection<(string, INode)>(copyFrom._additionalProperties.ToList());
				string _iri = copyFrom._iri;

				entity._additionalProperties = _additionalProperties;
				entity._iri = _iri;
				return entity;
			}
		}
	}
}
