/*
 * Defines immutable entity classes for two tag kinds, an equipment type and a locality, each
 * holding extra (name, node) property pairs, an IRI string, and language-tagged description and
 * title collections, with attributes tying every property to an RDF IRI and an order rank. Every
 * public getter returns its field through NullableHelper.Required, while only the copy methods use
 * the private setters. CopyToIImmutable… builds a fresh instance inside a CopyToEntityScope,
 * registering the source and copy pair before copying members, and CopyToIMutable… hands off to
 * the matching Mutable class. Each explicit interface method routes to one of those two public
 * copy methods, and the internal CopyFromIMutable… runs the same steps from a mutable source.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Cyteza.Kim.Common.Exceptions;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using VDS.RDF;
using Unions;
using Cyteza.Kim.Common;

#pragma warning disable CS1591
#pragma warning disable CS8618
#pragma warning disable CS8603
namespace En5009062.Tag {
	/// <summary>
	/// Equipment-type tag entity, identified by the Iri attribute; instances come from the public
	/// constructor, which keeps the caller's collections, or from the private constructor followed
	/// by a copy method.
	/// </summary>
	[Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#EquipmentType")]
	public class ImmutableEquipmentType: UniqueKimInstance, IImmutableEquipmentType, IEquipmentType
	{
		// private data members
		private IReadOnlyCollection<System.ValueTuple<string, INode>> additionalproperties;
		/// <summary>
		/// Plain string for the entity's IRI, surfaced through _iri; nothing here checks its form.
		/// </summary>
		private string iri;
		private IReadOnlyCollection<ILanguageTaggedString> description;
		private IReadOnlyCollection<ILanguageTaggedString> title;
		// getters and setters
		[Order(54)]
		[Iri("http://iot.cyteza.org/_additionalProperties")]
		public IReadOnlyCollection<(string, INode)> _additionalProperties
		{
			// The field is read through NullableHelper.Required rather than returned directly, so
			// an instance whose field was never set goes through that helper on every read.
			get { return NullableHelper.Required(additionalproperties); }
			private set { additionalproperties = value; }
		}
		/// <summary>
		/// The Order values 54, 63, 72 and 82 rise in the same order the properties are declared
		/// here.
		/// </summary>
		[Order(63)]
		[Iri("http://iot.cyteza.org/_iri")]
		public string _iri
		{
			get { return NullableHelper.Required(iri); }
			private set { iri = value; }
		}
		/// <summary>
		/// LiteralType marks each value as an rdfs:Literal, and the property is a collection, so
		/// more than one tagged string can be held.
		/// </summary>
		[Order(72)]
		[Iri("http://purl.org/dc/terms/description")]
		[LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
		public IReadOnlyCollection<ILanguageTaggedString> Description
		{
			get { return NullableHelper.Required(description); }
			private set { description = value; }
		}
		[Order(82)]
		[Iri("http://purl.org/dc/terms/title")]
		[LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
		public IReadOnlyCollection<ILanguageTaggedString> Title
		{
			get { return NullableHelper.Required(title); }
			private set { title = value; }
		}
		// types
		public IImmutableEquipmentType CopyToIImmutableEquipmentType()
		{
			// Alias used so the copy steps read the same as in CopyFromIMutableEquipmentType,
			// where the source is a parameter.
			ImmutableEquipmentType self = this;
			ImmutableEquipmentType result = new ImmutableEquipmentType();
			// The using block disposes the scope even though the method returns from inside it.
			using (CopyToEntityScope scope = CopyToEntityScope.GetOrCreateScope())
			{
				// The pair is registered before any member is read; each collection is then
				// snapshot with ToList into a new list wrapped in a ReadOnlyCollection, so a
				// 2-entry Title yields a separate 2-entry list whose element references are
				// shared, not cloned.
				scope.RegisterCopy(self, result);
				// copy member: _additionalProperties
				IReadOnlyCollection<System.ValueTuple<string, INode>> __additionalProperties = new System.Collections.ObjectModel.ReadOnlyCollection<System.ValueTuple<string, INode>>(System.Linq.Enumerable.ToList(self._additionalProperties));
				// copy member: _iri
				string __iri = self._iri;
				// copy member: Description
				IReadOnlyCollection<ILanguageTaggedString> _Description = new System.Collections.ObjectModel.ReadOnlyCollection<ILanguageTaggedString>(System.Linq.Enumerable.ToList(self.Description));
				// copy member: Title
				IReadOnlyCollection<ILanguageTaggedString> _Title = new System.Collections.ObjectModel.ReadOnlyCollection<ILanguageTaggedString>(System.Linq.Enumerable.ToList(self.Title));
				// bind results
				result._additionalProperties = __additionalProperties;
				// All four values are computed first and only then bound, through the private
				// setters.
				result._iri = __iri;
				result.Description = _Description;
				result.Title = _Title;
				return result;
			}
		}
		/// <summary>
		/// Conversion to the mutable form lives in MutableEquipmentType; this method only passes
		/// itself along.
		/// </summary>
		public IMutableEquipmentType CopyToIMutableEquipmentType()
		{
			return MutableEquipmentType.CopyFromIImmutableEquipmentType(this);
		}
		/// <summary>
		/// Every explicit implementation below returns one of the two public copy methods:
		/// immutable-returning members call CopyToIImmutableEquipmentType and mutable-returning
		/// members call CopyToIMutableEquipmentType.
		/// </summary>
		IImmutableTag IImmutableTag.CopyToIImmutableTag()
		{
			return this.CopyToIImmutableEquipmentType();
		}

		IMutableTag IImmutableTag.CopyToIMutableTag()
		{
			return this.CopyToIMutableEquipmentType();
		}

		/// <summary>
		/// The union-typed interface lets this class stand in for any of the four listed tag kinds;
		/// the copy is still an equipment type.
		/// </summary>
		IImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind IImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind.CopyToIImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind()
		{
			return this.CopyToIImmutableEquipmentType();
		}

		IMutableEquipmentTypeOrIMutableLocalityOrIMutablePhenomenonTypeOrIMutableQuantityKind IImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind.CopyToIMutableEquipmentTypeOrIMutableLocalityOrIMutablePhenomenonTypeOrIMutableQuantityKind()
		{
			return this.CopyToIMutableEquipmentType();
		}

		/// <summary>
		/// Core.IImmutableThing and the Owl IImmutableThing share method names, so each needs its
		/// own fully qualified explicit implementation.
		/// </summary>
		En5009062.Core.IImmutableThing En5009062.Core.IImmutableThing.CopyToIImmutableThing()
		{
			return this.CopyToIImmutableEquipmentType();
		}

		En5009062.Core.IMutableThing En5009062.Core.IImmutableThing.CopyToIMutableThing()
		{
			return this.CopyToIMutableEquipmentType();
		}

		global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIImmutableThing()
		{
			return this.CopyToIImmutableEquipmentType();
		}

		global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIMutableThing()
		{
			return this.CopyToIMutableEquipmentType();
		}

		/// <summary>
		/// The generic entity interface gets the same typed copies, returned as the base interface
		/// type.
		/// </summary>
		ICodeGeneratedImmutableEntity ICodeGeneratedImmutableEntity.CopyToImmutableEntity()
		{
			return this.CopyToIImmutableEquipmentType();
		}

		ICodeGeneratedMutableEntity ICodeGeneratedImmutableEntity.CopyToMutableEntity()
		{
			return this.CopyToIMutableEquipmentType();
		}

		/// <summary>
		/// Stores the four arguments as given, with no null check and no copying, so the caller's
		/// collection objects become this instance's state.
		/// </summary>
		public ImmutableEquipmentType(IReadOnlyCollection<(string, INode)> additionalproperties, string iri, IReadOnlyCollection<ILanguageTaggedString> description, IReadOnlyCollection<ILanguageTaggedString> title)
		{
			this.additionalproperties = additionalproperties;
			this.iri = iri;
			this.description = description;
			this.title = title;
		}
		/// <summary>
		/// Leaves every field null; callers must bind all four members before returning the
		/// instance.
		/// </summary>
		private ImmutableEquipmentType()
		{
		}
		/// <summary>
		/// Reverse path from a mutable source; new List&lt;T&gt;(source) makes the same kind of
		/// snapshot as ToList in the method above.
		/// </summary>
		internal static IImmutableEquipmentType CopyFromIMutableEquipmentType(IMutableEquipmentType copyFrom)
		{
			ImmutableEquipmentType result = new ImmutableEquipmentType();
			using (CopyToEntityScope scope = CopyToEntityScope.GetOrCreateScope())
			{
				// The mutable source, not a copy of it, is registered as the original.
				scope.RegisterCopy(copyFrom, result);
				// copy member: _additionalProperties
				IReadOnlyCollection<System.ValueTuple<string, INode>> __additionalProperties = new System.Collections.ObjectModel.ReadOnlyCollection<System.ValueTuple<string, INode>>(new List<System.ValueTuple<string, INode>>(copyFrom._additionalProperties));
				// copy member: _iri
				string __iri = copyFrom._iri;
				// copy member: Description
				IReadOnlyCollection<ILanguageTaggedString> _Description = new System.Collections.ObjectModel.ReadOnlyCollection<ILanguageTaggedString>(new List<ILanguageTaggedString>(copyFrom.Description));
				// copy member: Title
				IReadOnlyCollection<ILanguageTaggedString> _Title = new System.Collections.ObjectModel.ReadOnlyCollection<ILanguageTaggedString>(new List<ILanguageTaggedString>(copyFrom.Title));
				// bind results
				result._additionalProperties = __additionalProperties;
				// Binding order matches the immutable-to-immutable copy.
				result._iri = __iri;
				result.Description = _Description;
				result.Title = _Title;
				// The result is typed as the interface, though the object is an
				// ImmutableEquipmentType.
				return result;
			}
		}
	}
	/// <summary>
	/// Locality tag entity, matching ImmutableEquipmentType member for member; only the class IRI
	/// and the type names differ.
	/// </summary>
	[Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#Locality")]
	public class ImmutableLocality: UniqueKimInstance, IImmutableLocality, ILocality
	{
		// private data members
		private IReadOnlyCollection<System.ValueTuple<string, INode>> additionalproperties;
		/// <summary>
		/// Same role as the equipment type's iri field.
		/// </summary>
		private string iri;
		private IReadOnlyCollection<ILanguageTaggedString> description;
		private IReadOnlyCollection<ILanguageTaggedString> title;
		// getters and setters
		[Order(54)]
		[Iri("http://iot.cyteza.org/_additionalProperties")]
		public IReadOnlyCollection<(string, INode)> _additionalProperties
		{
			// Read through NullableHelper.Required, as in the equipment type.
			get { return NullableHelper.Required(additionalproperties); }
			private set { additionalproperties = value; }
		}
		[Order(63)]
		[Iri("http://iot.cyteza.org/_iri")]
		public string _iri
		{
			get { return NullableHelper.Required(iri); }
			private set { iri = value; }
		}
		[Order(72)]
		[Iri("http://purl.org/dc/terms/description")]
		[LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
		public IReadOnlyCollection<ILanguageTaggedString> Description
		{
			get { return NullableHelper.Required(description); }
			private set { description = value; }
		}
		[Order(82)]
		[Iri("http://purl.org/dc/terms/title")]
		[LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
		public IReadOnlyCollection<ILanguageTaggedString> Title
		{
			get { return NullableHelper.Required(title); }
			private set { title = value; }
		}
		// types
		public IImmutableLocality CopyToIImmutableLocality()
		{
			ImmutableLocality self = this;
			ImmutableLocality result = new ImmutableLocality();
			// Scope handling matches CopyToIImmutableEquipmentType, with disposal on the return
			// inside the block.
			using (CopyToEntityScope scope = CopyToEntityScope.GetOrCreateScope())
			{
				// Registered before the snapshots of the three collections and the IRI string are
				// taken.
				scope.RegisterCopy(self, result);
				// copy member: _additionalProperties
				IReadOnlyCollection<System.ValueTuple<string, INode>> __additionalProperties = new System.Collections.ObjectModel.ReadOnlyCollection<System.ValueTuple<string, INode>>(System.Linq.Enumerable.ToList(self._additionalProperties));
				// copy member: _iri
				string __iri = self._iri;
				// copy member: Description
				IReadOnlyCollection<ILanguageTaggedString> _Description = new System.Collections.ObjectModel.ReadOnlyCollection<ILanguageTaggedString>(System.Linq.Enumerable.ToList(self.Description));
				// copy member: Title
				IReadOnlyCollection<ILanguageTaggedString> _Title = new System.Collections.ObjectModel.ReadOnlyCollection<ILanguageTaggedString>(System.Linq.Enumerable.ToList(self.Title));
				// bind results
				result._additionalProperties = __additionalProperties;
				// Members are bound only after all four copies exist.
				result._iri = __iri;
				result.Description = _Description;
				result.Title = _Title;
				return result;
			}
		}
		/// <summary>
		/// Delegates to MutableLocality, which owns the conversion to a mutable locality.
		/// </summary>
		public IMutableLocality CopyToIMutableLocality()
		{
			return MutableLocality.CopyFromIImmutableLocality(this);
		}
		/// <summary>
		/// As with the equipment type, each explicit member below forwards to
		/// CopyToIImmutableLocality or CopyToIMutableLocality according to its return type.
		/// </summary>
		IImmutableTag IImmutableTag.CopyToIImmutableTag()
		{
			return this.CopyToIImmutableLocality();
		}

		IMutableTag IImmutableTag.CopyToIMutableTag()
		{
			return this.CopyToIMutableLocality();
		}

		/// <summary>
		/// Copying through the union interface still produces a locality.
		/// </summary>
		IImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind IImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind.CopyToIImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind()
		{
			return this.CopyToIImmutableLocality();
		}

		IMutableEquipmentTypeOrIMutableLocalityOrIMutablePhenomenonTypeOrIMutableQuantityKind IImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind.CopyToIMutableEquipmentTypeOrIMutableLocalityOrIMutablePhenomenonTypeOrIMutableQuantityKind()
		{
			return this.CopyToIMutableLocality();
		}

		En5009062.Core.IImmutableThing En5009062.Core.IImmutableThing.CopyToIImmutableThing()
		{
			return this.CopyToIImmutableLocality();
		}

		En5009062.Core.IMutableThing En5009062.Core.IImmutableThing.CopyToIMutableThing()
		{
			return this.CopyToIMutableLocality();
		}

		/// <summary>
		/// Owl-namespace variant, kept apart from the Core interface by full qualification.
		/// </summary>
		global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIImmutableThing()
		{
			return this.CopyToIImmutableLocality();
		}

		global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIMutableThing()
		{
			return this.CopyToIMutableLocality();
		}

		ICodeGeneratedImmutableEntity ICodeGeneratedImmutableEntity.CopyToImmutableEntity()
		{
			return this.CopyToIImmutableLocality();
		}

		ICodeGeneratedMutableEntity ICodeGeneratedImmutableEntity.CopyToMutableEntity()
		{
			return this.CopyToIMutableLocality();
		}

		/// <summary>
		/// Keeps the passed references unchecked and uncopied, as the equipment type constructor
		/// does.
		/// </summary>
		public ImmutableLocality(IReadOnlyCollection<(string, INode)> additionalproperties, string iri, IReadOnlyCollection<ILanguageTaggedString> description, IReadOnlyCollection<ILanguageTaggedString> title)
		{
			this.additionalproperties = additionalproperties;
			this.iri = iri;
			this.description = description;
			this.title = title;
		}
		/// <summary>
		/// Fields stay null until a copy method binds them.
		/// </summary>
		private ImmutableLocality()
		{
		}
		/// <summary>
		/// Builds an immutable locality from a mutable one, snapshotting each collection into a new
		/// list.
		/// </summary>
		internal static IImmutableLocality CopyFromIMutableLocality(IMutableLocality copyFrom)
		{
			ImmutableLocality result = new ImmutableLocality();
			using (CopyToEntityScope scope = CopyToEntityScope.GetOrCreateScope())
			{
				// The mutable source object is what gets paired with the new copy.
				scope.RegisterCopy(copyFrom, result);
				// copy member: _additionalProperties
				IReadOnlyCollection<System.ValueTuple<string, INode>> __additionalProperties = new System.Collections.ObjectModel.ReadOnlyCollection<System.ValueTuple<string, INode>>(new List<System.ValueTuple<string, INode>>(copyFrom._additionalProperties));
				// copy member: _iri
				string __iri = copyFrom._iri;
				// copy member: Description
				IReadOnlyCollection<ILanguageTaggedString> _Description = new System.Collections.ObjectModel.ReadOnlyCollection<ILanguageTaggedString>(new List<ILanguageTaggedString>(copyFrom.Description));
				// copy member: Title
				IReadOnlyCollection<ILanguageTaggedString> _Title = new System.Collections.ObjectModel.ReadOnlyCollection<ILanguageTaggedString>(new List<ILanguageTaggedString>(copyFrom.Title));
				// bind results
				result._additionalProperties = __additionalProperties;
				// Binding follows the same order as in CopyToIImmutableLocality.
				result._iri = __iri;
				result.Description = _Description;
				result.Title = _Title;
				return result;
			}
		}
	}
}
#pragma warning restore CS8603
#pragma warning restore CS8618
#pragma warning restore CS1591
