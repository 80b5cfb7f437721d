/*
 * Holds a QUDT unit as a read-only entity made of an IRI string and a collection of extra (string,
 * INode) pairs. Copies go two ways: CopyToIImmutableUnit builds another ImmutableUnit here, while
 * CopyToIMutableUnit hands off to MutableUnit.CopyFromIImmutableUnit, and MutableUnit calls back
 * into CopyFromIMutableUnit for the reverse. Each copy creates an empty instance through the
 * private constructor, registers the source and copy pair in a CopyToEntityScope, then fills both
 * fields.
 */
using System.Collections.Generic;
using System.Linq;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using VDS.RDF;
using Cyteza.Kim.Kim.Predefined.Owl;
using Cyteza.Kim.Common;

namespace Schema.Qudt
{
	[Iri("http://qudt.org/schema/qudt/Unit")]
	public class ImmutableUnit : UniqueKimInstance, IImmutableUnit
	{
		private IReadOnlyCollection<(string, INode)> additionalproperties;

		private string iri;

		/// <summary>
		/// Stores the given collection reference as is, so the caller's collection is shared rather
		/// than copied.
		/// </summary>
		public ImmutableUnit(IReadOnlyCollection<(string, INode)> additionalproperties, string iri)
		{
			this.additionalproperties = additionalproperties;
			this.iri = iri;
		}

		/// <summary>
		/// Leaves both fields unset; only the copy methods use it, and they assign every field
		/// before returning.
		/// </summary>
		private ImmutableUnit()
		{
		}

		[Order(0x2D), Iri("http://iot.cyteza.org/_additionalProperties")]
		public IReadOnlyCollection<(string, INode)> _additionalProperties
		{
			get => NullableHelper.Required(additionalproperties, null, 49);
			private set => additionalproperties = value;
		}

		[Order(0x36), Iri("http://iot.cyteza.org/_iri")]
		public string _iri
		{
			get => NullableHelper.Required(iri, null, 58);
			private set => iri = value;
		}

		public IImmutableUnit CopyToIImmutableUnit()
		{
			ImmutableUnit self = this;
			ImmutableUnit entity = new ImmutableUnit();
			using (CopyToEntityScope scope = CopyToEntityScope.GetOrCreateScope())
			{
				scope.RegisterCopy(self, entity);
				// ToList takes a snapshot and the ReadOnlyCollection wraps it, so the copy does
				// not share the source's list; the INode references inside the tuples are still
				// shared.
				IReadOnlyCollection<(string, INode)> _additionalProperties = new System.Collections.ObjectModel.ReadOnlyCollection<(string, INode)>(self._additionalProperties.ToList());
				string _iri = self._iri;

				entity._additionalProperties = _additionalProperties;
				entity._iri = _iri;
				return entity;
			}
		}

		public IMutableUnit CopyToIMutableUnit()
		{
			return Qudt.MutableUnit.CopyFromIImmutableUnit(this);
		}

		IImmutableThing IImmutableThing.CopyToIImmutableThing()
		{
			return CopyToIImmutableUnit();
		}

		IMutableThing IImmutableThing.CopyToIMutableThing()
		{
			return CopyToIMutableUnit();
		}

		ICodeGeneratedImmutableEntity ICodeGeneratedImmutableEntity.CopyToImmutableEntity()
		{
			return CopyToIImmutableUnit();
		}

		ICodeGeneratedMutableEntity ICodeGeneratedImmutableEntity.CopyToMutableEntity()
		{
			return CopyToIMutableUnit();
		}

		internal static IImmutableUnit CopyFromIMutableUnit(IMutableUnit copyFrom)
		{
			ImmutableUnit entity = new ImmutableUnit();
			using (CopyToEntityScope scope = CopyToEntityScope.GetOrCreateScope())
			{
				scope.RegisterCopy(copyFrom, entity);
				IReadOnlyCollection<(string, INode)> _additionalProperties = new System.Collections.ObjectModel.ReadOnlyCollection<(string, INode)>(copyFrom._additionalProperties.ToList());
				string _iri = copyFrom._iri;

				entity._additionalProperties = _additionalProperties;
				entity._iri = _iri;
				return entity;
			}
		}
	}
}
