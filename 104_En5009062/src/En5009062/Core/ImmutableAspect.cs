/*
 * Holds an Aspect entity whose values stay fixed once built: an IRI, extra (name, RDF node) pairs,
 * language-tagged description and title texts, and the Points the Aspect groups. Values come
 * either from the public constructor or from the copy methods. The copy methods start from an
 * empty instance made by the private constructor and fill it through the private setters. Each
 * copy runs inside a CopyToEntityScope, where the new instance is registered first and then each
 * grouped Point is copied through that same scope. The other collections get fresh read-only lists
 * holding the same elements, and conversion to the mutable form is handed to MutableAspect.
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
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#Aspect")]
	public class ImmutableAspect : UniqueKimInstance, IImmutableAspect
	{
		/// <summary>
		/// Stores each argument reference as given, with no copy and no null check; a null is kept
		/// and first meets NullableHelper.Required when the matching property is read.
		/// </summary>
		public ImmutableAspect(IReadOnlyCollection<(string, VDS.RDF.INode)> additionalproperties,string iri,IReadOnlyCollection<ILanguageTaggedString> description,IReadOnlyCollection<ILanguageTaggedString> title,IReadOnlyCollection<IImmutablePoint> groups)
		{
		this.additionalproperties = additionalproperties;
		this.iri = iri;
		this.description = description;
		this.title = title;
		this.groups = groups;
		}

		/// <summary>
		/// Private constructor for internal use, required for various code operations like CopyTo...
		/// </summary>
		private ImmutableAspect()
		{
		}

			/// <summary>
			/// Unset after the private constructor until a copy method assigns it; the public
			/// getter passes it through NullableHelper.Required on every read.
			/// </summary>
			private IReadOnlyCollection<(string, VDS.RDF.INode)> additionalproperties;
		/// <summary>
        /// https://www.cyteza.org/tbd#_additionalProperties
        /// </summary>
        [Order(58)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public IReadOnlyCollection<(string, VDS.RDF.INode)> _additionalProperties {
            get => NullableHelper.Required(additionalproperties);
            // Private, so within this class only the two copy methods below write it.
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
		private IReadOnlyCollection<IImmutablePoint> groups;
		/// <summary>
        /// Used to express membership of the Aspect about which Points are considered member of the aspect. I.e. the aspect is composed of those points.
        /// https://www.cyteza.org/tbd#_groups
        /// </summary>
        [Order(96)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#groups")]
        public IReadOnlyCollection<IImmutablePoint> Groups {
            // IAspect.Groups below returns this same collection as IReadOnlyCollection<IPoint>,
            // which works without copying because IReadOnlyCollection<T> is covariant.
            get => NullableHelper.Required(groups);
            private set => groups = value;
		}
		/// <inheritdoc/>
		IReadOnlyCollection< IPoint> IAspect.Groups => Groups;
		
		/// <inheritdoc/>
		public IImmutableAspect CopyToIImmutableAspect()
		{
			ImmutableAspect source = this; 
			// Created empty and registered with the scope before any field is filled, so the scope
			// already knows this target while the grouped Points are copied.
			ImmutableAspect target = new ImmutableAspect();
			// Joins an open scope or opens one; the using disposes it on every exit from the
			// block, including the return inside it.
			using (CopyToEntityScope copyToEntityScope = CopyToEntityScope.GetOrCreateScope())
			{
				copyToEntityScope.RegisterCopy(source, target);

				// A new list wrapped as read-only; the tuples are copied by value, but the INode
				// objects they hold are shared with the source.
				IReadOnlyCollection<(string, VDS.RDF.INode)> lAdditionalProperties = new System.Collections.ObjectModel.ReadOnlyCollection<(string, VDS.RDF.INode)>(global::System.Linq.Enumerable.ToList(source._additionalProperties));
				string lIri = source._iri;
				// Description and Title get new lists of the same ILanguageTaggedString objects,
				// so later changes to the source collections do not show in the copy.
				IReadOnlyCollection<ILanguageTaggedString> lDescription = new System.Collections.ObjectModel.ReadOnlyCollection<ILanguageTaggedString>(global::System.Linq.Enumerable.ToList(source.Description));
				IReadOnlyCollection<ILanguageTaggedString> lTitle = new System.Collections.ObjectModel.ReadOnlyCollection<ILanguageTaggedString>(global::System.Linq.Enumerable.ToList(source.Title));
				// Unlike the other collections, each Point is replaced by what
				// CopyOrReturnExistingCopy returns, and CopyToIImmutablePoint sits inside a
				// lambda, so it runs only if the scope calls it. ToList forces the lazy Select
				// here, inside the using block, so every nested copy finishes before the scope is
				// disposed. For example, a Groups of two Points gives a two-item list of the
				// scope's results in the same order.
				IReadOnlyCollection<IImmutablePoint> lGroups = new System.Collections.ObjectModel.ReadOnlyCollection<IImmutablePoint>((System.Collections.Generic.IList< IImmutablePoint>)global::System.Linq.Enumerable.ToList(global::System.Linq.Enumerable.Select( source.Groups , (IImmutablePoint propertyToCopy) => copyToEntityScope.CopyOrReturnExistingCopy( propertyToCopy , () => propertyToCopy.CopyToIImmutablePoint() ))));
	
				// Fields are assigned only after every local copy is built, so the returned target
				// has all five values set.
				target._additionalProperties = lAdditionalProperties;
				target._iri = lIri;
				target.Description = lDescription;
				target.Title = lTitle;
				target.Groups = lGroups;
				return target;
			}
		}

		/// <inheritdoc/>
		public IMutableAspect CopyToIMutableAspect() => MutableAspect.CopyFromIImmutableAspect( this );
		/// <inheritdoc/>
		IImmutableThing IImmutableThing.CopyToIImmutableThing() => CopyToIImmutableAspect();
		/// <inheritdoc/>
		IMutableThing IImmutableThing.CopyToIMutableThing() => CopyToIMutableAspect();
		/// <inheritdoc/>
		Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIImmutableThing() => CopyToIImmutableAspect();
		/// <inheritdoc/>
		Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIMutableThing() => CopyToIMutableAspect();
		/// <inheritdoc/>
		ICodeGeneratedImmutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity.CopyToImmutableEntity() => CopyToIImmutableAspect();
		/// <inheritdoc/>
		ICodeGeneratedMutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity.CopyToMutableEntity() => CopyToIMutableAspect();

		/// <summary>
		/// Builds an immutable Aspect from a mutable one in the same order as
		/// CopyToIImmutableAspect, registering the mutable copyFrom against the new target before
		/// copying.
		/// </summary>
		internal static IImmutableAspect CopyFromIMutableAspect(IMutableAspect copyFrom)
		{
            ImmutableAspect target = new ImmutableAspect();
			using ( CopyToEntityScope copyToEntityScope = CopyToEntityScope.GetOrCreateScope() )
            {
            	copyToEntityScope.RegisterCopy(copyFrom, target);

            	// The source collections are read through IMutableAspect and copied with the List
            	// constructor, giving the same kind of detached read-only list.
            	IReadOnlyCollection<(string, VDS.RDF.INode)> lAdditionalProperties = new System.Collections.ObjectModel.ReadOnlyCollection<(string, VDS.RDF.INode)>(new System.Collections.Generic.List<(string, VDS.RDF.INode)>(copyFrom._additionalProperties));
				string lIri = copyFrom._iri;
				IReadOnlyCollection<ILanguageTaggedString> lDescription = new System.Collections.ObjectModel.ReadOnlyCollection<ILanguageTaggedString>(new System.Collections.Generic.List<ILanguageTaggedString>(copyFrom.Description));
				IReadOnlyCollection<ILanguageTaggedString> lTitle = new System.Collections.ObjectModel.ReadOnlyCollection<ILanguageTaggedString>(new System.Collections.Generic.List<ILanguageTaggedString>(copyFrom.Title));
				// A mutable Aspect's Groups hold IPoint items that may be either mutable or
				// immutable. A mutable Point is converted through a lambda, so its copy runs only
				// when the scope calls it. For any other item, the cast to IImmutablePoint and the
				// NullableHelper.InvalidOperationWhenNull call run at once, while the Func is
				// built from the method group and before CopyOrReturnExistingCopy is entered. An
				// item of neither type gives null from the cast and is handed to that helper.
				IReadOnlyCollection<IImmutablePoint> lGroups = new System.Collections.ObjectModel.ReadOnlyCollection<IImmutablePoint>((System.Collections.Generic.IList< IImmutablePoint>)global::System.Linq.Enumerable.ToList(global::System.Linq.Enumerable.Select( copyFrom.Groups , (IPoint propertyToCopy) => propertyToCopy is IMutablePoint m ? copyToEntityScope.CopyOrReturnExistingCopy( propertyToCopy , () => m.CopyToIImmutablePoint() ) : copyToEntityScope.CopyOrReturnExistingCopy( propertyToCopy , new Func<IImmutablePoint>(NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutablePoint).CopyToIImmutablePoint)))));	
    			
    			// Assigned last, after the grouped Points are converted, so target is complete
    			// when returned.
    			target._additionalProperties = lAdditionalProperties;
				target._iri = lIri;
				target.Description = lDescription;
				target.Title = lTitle;
				target.Groups = lGroups;
				return target;
            }
		}
	}
}

#pragma warning restore IDE1006 //enable StyleCop naming rules for some tests.
#pragma warning restore 0612 // 'obsolete'
#pragma warning restore 0169 // Delegate "..." is unused.
