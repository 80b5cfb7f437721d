/*
 * Holds a QUDT unit as an editable entity whose extra (string, INode) pairs live in a plain list
 * and whose IRI can be reassigned. Seen through IUnit, the list is exposed as a fresh read-only
 * snapshot. CopyToIMutableUnit clones within this class, CopyToIImmutableUnit delegates to
 * ImmutableUnit.CopyFromIMutableUnit, and CopyFromIImmutableUnit serves the reverse direction;
 * each registers the source and copy pair in a CopyToEntityScope before filling fields.
 */
using System.Collections.Generic;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using VDS.RDF;
using Cyteza.Kim.Kim.Predefined.Owl;
using Cyteza.Kim.Common;

namespace Schema.Qudt
{
	[Iri("http://qudt.org/schema/qudt/Unit")]
	public class MutableUnit : UniqueKimInstance, IMutableUnit
	{
		private IList<(string, INode)> additionalproperties;

		private string iri;

		public MutableUnit(IList<(string, INode)> additionalproperties, string iri)
		{
			this.additionalproperties = additionalproperties;
			this.iri = iri;
		}

		private MutableUnit()
		{
		}

		[Order(0x2D), Iri("http://iot.cyteza.org/_additionalProperties")]
		public IList<(string, INode)> _additionalProperties
		{
			get => NullableHelper.Required(additionalproperties, null, 49);
			// The setter is public and takes the list by reference, so later edits by the caller
			// show up in this entity.
			set => additionalproperties = value;
		}

		/// <summary>
		/// Builds a new List on every access, so callers holding the result do not see later edits,
		/// and each read allocates.
		/// </summary>
		IReadOnlyCollection<(string, INode)> IUnit._additionalProperties
		=> new List<(string, INode)>(_additionalProperties);

		[Order(0x39), Iri("http://iot.cyteza.org/_iri")]
		public string _iri
		{
			get => NullableHelper.Required(iri, null, 61);
			set => iri = value;
		}

		string IUnit._iri
		=> _iri;

		public IMutableUnit CopyToIMutableUnit()
		{
			MutableUnit self = this;
			MutableUnit entity = new MutableUnit();
			using (CopyToEntityScope scope = CopyToEntityScope.GetOrCreateScope())
			{
				scope.RegisterCopy(self, entity);
				IList<(string, INode)> _additionalProperties = new List<(string, INode)>(self._additionalProperties);
				string _iri = self._iri;

				entity._additionalProperties = _additionalProperties;
				entity._iri = _iri;
				return entity;
			}
		}

		public IImmutableUnit CopyToIImmutableUnit()
		{
			return ImmutableUnit.CopyFromIMutableUnit(this);
		}

		IImmutableThing IMutableThing.CopyToIImmutableThing()
		{
			return CopyToIImmutableUnit();
		}

		IMutableThing IMutableThing.CopyToIMutableThing()
		{
			return CopyToIMutableUnit();
		}

		ICodeGeneratedImmutableEntity ICodeGeneratedMutableEntity.CopyToImmutableEntity()
		{
			return CopyToIImmutableUnit();
		}

		ICodeGeneratedMutableEntity ICodeGeneratedMutableEntity.CopyToMutableEntity()
		{
			return CopyToIMutableUnit();
		}

		internal static IMutableUnit CopyFromIImmutableUnit(IImmutableUnit copyFrom)
		{
			MutableUnit entity = new MutableUnit();
			using (CopyToEntityScope scope = CopyToEntityScope.GetOrCreateScope())
			{
				scope.RegisterCopy(copyFrom, entity);
				// Copies the pairs into a new List so edits on the mutable result never reach the
				// immutable source's collection.
				IList<(string, INode)> _additionalProperties = new List<(string, INode)>(copyFrom._additionalProperties);
				string _iri = copyFrom._iri;

				entity._additionalProperties = _additionalProperties;
				entity._iri = _iri;
				return entity;
			}
		}
	}
}
