/*
 * An immutable entity mapped to an RDF class by its Iri attribute, holding extra predicate/node
 * pairs, an IRI string, and language-tagged description and title collections. Each public
 * property reads its field through Required(), and its private setter is used only by the copy
 * methods. To make an immutable copy, the code opens a CopyToEntityScope and registers the
 * source/copy pair first. It then snapshots each collection into a new ReadOnlyCollection and
 * assigns them all. A mutable copy is left to MutableOrigin, and every explicit interface copy
 * method forwards to one of these two.
 */
using System.Collections.Generic;
using System.Linq;
using Cyteza.Kim.Kim.AttributeAnnotations;
using System.Xml.Schema;
using VDS.RDF;
using Cyteza.Kim.Kim.Predefined;
using System.Collections.ObjectModel;
using Cyteza.Kim.Common;


namespace En5009062.Tag
{
	[Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#Origin")]
	public class ImmutableOrigin
		: UniqueKimInstance
		, IImmutableOrigin
	{
		/// <summary>
		/// Each entry pairs a predicate IRI with its RDF node value.
		/// </summary>
		private IReadOnlyCollection<( string iri, INode value )> additionalproperties;
		private string iri;
		private IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> description;
		private IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> title;

		/// <summary>
		/// Stores the given references as they are, so the caller's collections are shared with
		/// this instance and not copied.
		/// </summary>
		public ImmutableOrigin(
			 IReadOnlyCollection< ( string iri, INode value ) > additionalproperties,
			 string iri,
			 IReadOnlyCollection< Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString > description,
			 IReadOnlyCollection< Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString > title
		)
		{
			this.additionalproperties = additionalproperties;
			this.iri = iri;
			this.description = description;
			this.title = title;
		}

		/// <summary>
		/// Used only by the copy methods, which create an empty instance and then fill every field
		/// through the private setters.
		/// </summary>
		private ImmutableOrigin() {}

		[Order(54)]
		[Iri("http://iot.cyteza.org/_additionalProperties")]
		public IReadOnlyCollection<(string, INode)> _additionalProperties {
			// The copy methods read through these getters, so copying also passes each member
			// through Required().
			get => additionalproperties.Required();
			private set => this.additionalproperties = value;	
		}

		[Order(63)]
		[Iri("http://iot.cyteza.org/_iri")]
		public string _iri {
			get => iri.Required();
			private set => this.iri = value;
		}

		[Order(72)]
		[Iri("http://purl.org/dc/terms/description")]
		[LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
		public IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description {
			get => description.Required();
			private set => this.description = value;	
		}

		[Order(82)]
		[Iri("http://purl.org/dc/terms/title")]
		[LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
		public IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title {
			get => title.Required();
			private set => this.title = value;	
		}

		public IImmutableOrigin CopyToIImmutableOrigin()
		{
			var self = this;
			var copyTo = new ImmutableOrigin();
			// GetOrCreateScope either reuses an open scope or starts one, and the using block
			// disposes it when the method returns.
			using ( var scope = CopyToEntityScope.GetOrCreateScope() )
			{
				// The pair is registered before any member is read or assigned.
				scope.RegisterCopy( self, copyTo );
				// ToList copies the elements into a new list, so later changes to the source
				// collection do not reach the copy. The INode and tagged-string elements
				// themselves stay shared references.
				var new_additionalProperties = new ReadOnlyCollection<( string iri, INode value )>(self._additionalProperties.ToList());
				// Strings are immutable, so sharing the reference is enough.
				var new__iri = self._iri; 
				var new_description = new ReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(self.Description.ToList());
				var new_title = new ReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(self.Title.ToList());

				copyTo._additionalProperties = new_additionalProperties;
				copyTo._iri = new__iri; 
				copyTo.Description = new_description;
				copyTo.Title = new_title;

				// Returning inside the using block still disposes the scope, after the return
				// value is fixed.
				return copyTo;
			}
		}

		public IMutableOrigin CopyToIMutableOrigin()
		{
			// MutableOrigin builds the mutable counterpart from this instance.
			return MutableOrigin.CopyFromIImmutableOrigin(this);
		}

		/// <summary>
		/// Each explicit interface copy forwards to the Origin-specific method, so all base-type
		/// copies still produce an Origin.
		/// </summary>
		IImmutableTag IImmutableTag.CopyToIImmutableTag()
		{
			return this.CopyToIImmutableOrigin();
		}
		IMutableTag IImmutableTag.CopyToIMutableTag()
		{
			return this.CopyToIMutableOrigin();
		}
		En5009062.Core.IImmutableThing En5009062.Core.IImmutableThing.CopyToIImmutableThing()
		{
			return this.CopyToIImmutableOrigin();
		}
		En5009062.Core.IMutableThing En5009062.Core.IImmutableThing.CopyToIMutableThing()
		{
			return this.CopyToIMutableOrigin();
		}
		global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIImmutableThing()
		{
			return this.CopyToIImmutableOrigin();
		}
		global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIMutableThing()
		{
			return this.CopyToIMutableOrigin();
		}
		global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity.CopyToImmutableEntity()
		{
			return this.CopyToIImmutableOrigin();
		}
		global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity.CopyToMutableEntity()
		{
			return this.CopyToIMutableOrigin();
		}

		#region Internal Copy methods
		/// <summary>
		/// Mirrors CopyToIImmutableOrigin but reads from a mutable source. It wraps fresh lists, so
		/// later edits to the mutable object do not change the immutable result.
		/// </summary>
		internal static IImmutableOrigin CopyFromIMutableOrigin(IMutableOrigin copyFrom)
		{
			var copyTo = new ImmutableOrigin ();
			using ( var scope = CopyToEntityScope.GetOrCreateScope() )
			{
				scope.RegisterCopy( copyFrom, copyTo );
				// The List constructor enumerates the source once and copies its elements.
				var new_additionalProperties = new ReadOnlyCollection<( string iri, INode value )>(new List<( string iri, INode value )>(copyFrom._additionalProperties));
				var new__iri = copyFrom._iri; 
				var new_description = new ReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(new List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(copyFrom.Description));
				var new_title = new ReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(new List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(copyFrom.Title));
				copyTo._additionalProperties = new_additionalProperties;
				copyTo._iri = new__iri; 
				copyTo.Description = new_description;
				copyTo.Title = new_title;

				return copyTo;
			}
		}
		#endregion	
	}
}
