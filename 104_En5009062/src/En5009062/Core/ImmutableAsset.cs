/*
 * Holds an Asset entity whose values stay fixed once built: an IRI, extra (name, RDF node) pairs,
 * language-tagged description and title texts, and the child Assets it contains. Instances come
 * from the public constructor or from the copy methods. The copy methods fill an empty instance
 * from the private constructor through private setters, inside a CopyToEntityScope. Because
 * children are Assets themselves, copying recurses down the containment tree, and each level
 * reuses the scope opened above it while the parent is already registered. Conversion to the
 * mutable form is handed to MutableAsset.
 */
#pragma warning disable IDE1006 //disabe StyleCop naming rules for some tests.
#pragma warning disable 0612 // 'obsolete'
#pragma warning disable 0169 // Delegate "..." is unused.

using Cyteza.Kim.Common;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using Cyteza.Kim.Kim.Predefined.Owl;
using System;
using System.Collections;
using System.Collections.Generic;
using VDS.RDF;

namespace En5009062.Core
{
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#Asset")]
	public class ImmutableAsset : UniqueKimInstance, IImmutableAsset
	{
		/// <summary>
		/// Keeps each argument reference exactly as passed, with no copy and no null check; a null
		/// stays stored until the matching getter hands it to NullableHelper.Required.
		/// </summary>
		public ImmutableAsset(IReadOnlyCollection<(string, VDS.RDF.INode)> additionalproperties,string iri,IReadOnlyCollection<ILanguageTaggedString> description,IReadOnlyCollection<ILanguageTaggedString> title,IReadOnlyCollection<IImmutableAsset> containsAsset)
		{
		this.additionalproperties = additionalproperties;
		this.iri = iri;
		this.description = description;
		this.title = title;
		this.containsAsset = containsAsset;
		}

		/// <summary>
		/// Private constructor for internal use, required for various code operations like CopyTo...
		/// </summary>
		private ImmutableAsset()
		{
		}

			/// <summary>
			/// Empty after the private constructor until a copy method writes it; reads go through
			/// NullableHelper.Required in the public getter.
			/// </summary>
			private IReadOnlyCollection<(string, VDS.RDF.INode)> additionalproperties;
		/// <summary>
        /// https://www.cyteza.org/tbd#_additionalProperties
        /// </summary>
        [Order(58)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public IReadOnlyCollection<(string, VDS.RDF.INode)> _additionalProperties {
            get => NullableHelper.Required(additionalproperties);
            // The private setter is written only by the two copy methods in this class.
            private set => additionalproperties = value;
		}
		private string iri;
		/// <summary>
        /// https://www.cyteza.org/tbd#_iri
        /// </summary>
        [Order(67)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri {
            get => NullableHelper.Required(iri);
            private set => iri = value;
		}
		private IReadOnlyCollection<ILanguageTaggedString> description;
		/// <summary>
        /// https://www.cyteza.org/tbd#_Description
        /// </summary>
        [Order(76)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IReadOnlyCollection<ILanguageTaggedString> Description {
            get => NullableHelper.Required(description);
            private set => description = value;
		}
		private IReadOnlyCollection<ILanguageTaggedString> title;
		/// <summary>
        /// https://www.cyteza.org/tbd#_Title
        /// </summary>
        [Order(86)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IReadOnlyCollection<ILanguageTaggedString> Title {
            get => NullableHelper.Required(title);
            private set => title = value;
		}
		private IReadOnlyCollection<IImmutableAsset> containsAsset;
		/// <summary>
        /// Asset can be present as a child of another asset.
        /// https://www.cyteza.org/tbd#_containsAsset
        /// </summary>
        [Order(96)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#containsAsset")]
        public IReadOnlyCollection<IImmutableAsset> ContainsAsset {
            // IAsset.ContainsAsset below returns this same collection typed as
            // IReadOnlyCollection<IAsset>, which relies on the covariance of
            // IReadOnlyCollection<T> and makes no copy.
            get => NullableHelper.Required(containsAsset);
            private set => containsAsset = value;
		}
		/// <inheritdoc/>
		IReadOnlyCollection< IAsset> IAsset.ContainsAsset => ContainsAsset;
		
		/// <inheritdoc/>
		public IImmutableAsset CopyToIImmutableAsset()
		{
			ImmutableAsset source = this; 
			// Made empty and registered before any field is set, so when child Assets are copied
			// the parent target is already in the scope.
			ImmutableAsset target = new ImmutableAsset();
			// Joins an open scope or creates one; the using disposes it on every exit, including
			// the return inside the block.
			using (CopyToEntityScope copyToEntityScope = CopyToEntityScope.GetOrCreateScope())
			{
				copyToEntityScope.RegisterCopy(source, target);

				// Copies the pairs into a fresh read-only list; the tuples are copied by value,
				// but their INode objects stay shared with the source.
				IReadOnlyCollection<(string, VDS.RDF.INode)> lAdditionalProperties = new System.Collections.ObjectModel.ReadOnlyCollection<(string, VDS.RDF.INode)>(global::System.Linq.Enumerable.ToList(source._additionalProperties));
				string lIri = source._iri;
				// Description and Title get new lists of the same tagged-string objects, detaching
				// the copy from later changes to the source collections.
				IReadOnlyCollection<ILanguageTaggedString> lDescription = new System.Collections.ObjectModel.ReadOnlyCollection<ILanguageTaggedString>(global::System.Linq.Enumerable.ToList(source.Description));
				IReadOnlyCollection<ILanguageTaggedString> lTitle = new System.Collections.ObjectModel.ReadOnlyCollection<ILanguageTaggedString>(global::System.Linq.Enumerable.ToList(source.Title));
				// Each child goes through CopyOrReturnExistingCopy, and its CopyToIImmutableAsset
				// sits in a lambda that runs only if the scope calls it. When it runs, the copy
				// recurses: the child opens GetOrCreateScope again while this scope is still open.
				// ToList forces the lazy Select before the using block ends. For example, an Asset
				// with one child holding one grandchild yields three nested calls, each returning
				// a one-item or empty list.
				IReadOnlyCollection<IImmutableAsset> lContainsAsset = new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableAsset>((System.Collections.Generic.IList< IImmutableAsset>)global::System.Linq.Enumerable.ToList(global::System.Linq.Enumerable.Select( source.ContainsAsset , (IImmutableAsset propertyToCopy) => copyToEntityScope.CopyOrReturnExistingCopy( propertyToCopy , () => propertyToCopy.CopyToIImmutableAsset() ))));
	
				// All locals are built before any field is set, so the returned target has every
				// value assigned.
				target._additionalProperties = lAdditionalProperties;
				target._iri = lIri;
				target.Description = lDescription;
				target.Title = lTitle;
				target.ContainsAsset = lContainsAsset;
				return target;
			}
		}

		/// <inheritdoc/>
		public IMutableAsset CopyToIMutableAsset() => MutableAsset.CopyFromIImmutableAsset( this );
		/// <inheritdoc/>
		IImmutableThing IImmutableThing.CopyToIImmutableThing() => CopyToIImmutableAsset();
		/// <inheritdoc/>
		IMutableThing IImmutableThing.CopyToIMutableThing() => CopyToIMutableAsset();
		/// <inheritdoc/>
		Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIImmutableThing() => CopyToIImmutableAsset();
		/// <inheritdoc/>
		Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIMutableThing() => CopyToIMutableAsset();
		/// <inheritdoc/>
		ICodeGeneratedImmutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity.CopyToImmutableEntity() => CopyToIImmutableAsset();
		/// <inheritdoc/>
		ICodeGeneratedMutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity.CopyToMutableEntity() => CopyToIMutableAsset();

		/// <summary>
		/// Builds an immutable Asset from a mutable one in the same order as CopyToIImmutableAsset,
		/// registering the mutable copyFrom against the new target first.
		/// </summary>
		internal static IImmutableAsset CopyFromIMutableAsset(IMutableAsset copyFrom)
		{
            ImmutableAsset target = new ImmutableAsset();
			using ( CopyToEntityScope copyToEntityScope = CopyToEntityScope.GetOrCreateScope() )
            {
            	copyToEntityScope.RegisterCopy(copyFrom, target);

            	// The source collections are read through IMutableAsset and copied with the List
            	// constructor into detached read-only lists.
            	IReadOnlyCollection<(string, VDS.RDF.INode)> lAdditionalProperties = new System.Collections.ObjectModel.ReadOnlyCollection<(string, VDS.RDF.INode)>(new System.Collections.Generic.List<(string, VDS.RDF.INode)>(copyFrom._additionalProperties));
				string lIri = copyFrom._iri;
				IReadOnlyCollection<ILanguageTaggedString> lDescription = new System.Collections.ObjectModel.ReadOnlyCollection<ILanguageTaggedString>(new System.Collections.Generic.List<ILanguageTaggedString>(copyFrom.Description));
				IReadOnlyCollection<ILanguageTaggedString> lTitle = new System.Collections.ObjectModel.ReadOnlyCollection<ILanguageTaggedString>(new System.Collections.Generic.List<ILanguageTaggedString>(copyFrom.Title));
				// The children of a mutable Asset are IAsset items of either kind. A mutable child
				// converts through a lambda, which the scope may call. Any other child is cast to
				// IImmutableAsset and passed through NullableHelper.InvalidOperationWhenNull at
				// once, when the Func is built from the method group, before the scope sees it. A
				// child of neither type gives null from the cast and reaches that helper. Mutable
				// children convert through their own CopyToIImmutableAsset inside this open scope.
				IReadOnlyCollection<IImmutableAsset> lContainsAsset = new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableAsset>((System.Collections.Generic.IList< IImmutableAsset>)global::System.Linq.Enumerable.ToList(global::System.Linq.Enumerable.Select( copyFrom.ContainsAsset , (IAsset propertyToCopy) => propertyToCopy is IMutableAsset m ? copyToEntityScope.CopyOrReturnExistingCopy( propertyToCopy , () => m.CopyToIImmutableAsset() ) : copyToEntityScope.CopyOrReturnExistingCopy( propertyToCopy , new Func<IImmutableAsset>(NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableAsset).CopyToIImmutableAsset)))));	
    			
    			// Fields are set only after every child is converted, so target is complete when
    			// returned.
    			target._additionalProperties = lAdditionalProperties;
				target._iri = lIri;
				target.Description = lDescription;
				target.Title = lTitle;
				target.ContainsAsset = lContainsAsset;
				return target;
            }
		}
	}
}

#pragma warning restore IDE1006 //enable StyleCop naming rules for some tests.
#pragma warning restore 0612 // 'obsolete'
#pragma warning restore 0169 // Delegate "..." is unused.
