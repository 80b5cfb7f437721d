/*
 * Holds one application program's data behind public properties that have only private setters:
 * its IRI, certification status, manufacturer, model and version numbers, language-tagged titles
 * and descriptions, extra RDF property pairs, contained assets and implemented functionalities.
 * Values arrive either through the public constructor, which stores the caller's collections as
 * given, or through two copy routines. Those routines start from the empty private constructor and
 * fill the fields through the private setters. The immutable copy registers itself in a
 * CopyToEntityScope first, builds fresh read-only lists, and copies linked assets and
 * functionalities through that scope. Mutable copies come from MutableApplicationProgram, and each
 * base-interface copy method forwards to these two routines.
 */
using System.Linq;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;

namespace En5009062.Core
{
    /// <summary>
    /// application program, vendor-specific software runnable on an Electronic Device
    /// </summary>
	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#ApplicationProgram")]
	public class ImmutableApplicationProgram : UniqueKimInstance, IImmutableApplicationProgram
	{
		/// <summary>
		/// Extra predicate/value pairs kept alongside the typed properties; like every backing
		/// field here it stays null until the public constructor or a copy routine assigns it.
		/// </summary>
		private System.Collections.Generic.IReadOnlyCollection<(string, VDS.RDF.INode)> additionalproperties = default;
		private string iri = default;
		private System.Collections.Generic.IReadOnlyCollection<IImmutableAsset> containsAsset = default;
		private string certificationStatus = default;
		private System.Collections.Generic.IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> description = default;
		private System.Collections.Generic.IReadOnlyCollection<IImmutableFunctionality> implements = default;
		private string manufacturer = default;
		/// <summary>
		/// Nullable so that an instance made by the parameterless constructor can hold no model
		/// until a copy routine sets one; the public constructor always supplies a value.
		/// </summary>
		private long? model = default;
		private System.Collections.Generic.IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> title = default;
		/// <summary>
		/// Nullable for the same reason as model; the getter turns it back into a plain long.
		/// </summary>
		private long? version = default;

        /// <summary>
        /// Each argument is stored as the same reference, so a collection the caller later changes
        /// through another reference changes what this instance exposes. The long model and version
        /// are widened into the nullable fields.
        /// </summary>
        public ImmutableApplicationProgram(
			System.Collections.Generic.IReadOnlyCollection<(string, VDS.RDF.INode)> additionalproperties, 
			string iri, 
			string certificationStatus, 
			System.Collections.Generic.IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> description, 
			string manufacturer, 
			long model, 
			System.Collections.Generic.IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> title, 
			long version, 
			System.Collections.Generic.IReadOnlyCollection<IImmutableAsset> containsAsset, 
			System.Collections.Generic.IReadOnlyCollection<IImmutableFunctionality> implements
)
		{
			this.additionalproperties = additionalproperties;
			this.iri = iri;
			this.containsAsset = containsAsset;
			this.certificationStatus = certificationStatus;
			this.description = description;
			this.implements = implements;
			this.manufacturer = manufacturer;
			this.model = model;
			this.title = title;
			this.version = version;
		}

		/// <summary>
		/// Used only by the copy routines, which need an empty object they can register in the copy
		/// scope before its fields are filled.
		/// </summary>
		private ImmutableApplicationProgram() { }

        #region Interface implementations

        #region Implementation of IImmutableApplicationProgram

        [Order(78)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public System.Collections.Generic.IReadOnlyCollection<(string, VDS.RDF.INode)> _additionalProperties
        {
            get
            {
                // Every getter passes its backing field through NullableHelper.Required rather
                // than returning it directly. The field can still be unset on an instance built by
                // the private constructor.
                return Cyteza.Kim.Common.NullableHelper.Required(this.additionalproperties);
            }
            private set
            {
                this.additionalproperties = value;
            }
        }

        [Order(87)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri
        {
            get
            {
                // The IRI is taken over unchanged by both copy routines, so a copy carries the
                // same identifier as its source.
                return Cyteza.Kim.Common.NullableHelper.Required(this.iri);
            }
            private set
            {
                this.iri = value;
            }
        }

        [Order(96)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#certificationStatus")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string CertificationStatus
        {
            get
            {
                return Cyteza.Kim.Common.NullableHelper.Required(this.certificationStatus);
            }
            private set
            {
                this.certificationStatus = value;
            }
        }

        [Order(106)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public System.Collections.Generic.IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description
        {
            get
            {
                return Cyteza.Kim.Common.NullableHelper.Required(this.description);
            }
            private set
            {
                this.description = value;
            }
        }

        [Order(116)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#manufacturer")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string Manufacturer
        {
            get
            {
                return Cyteza.Kim.Common.NullableHelper.Required(this.manufacturer);
            }
            private set
            {
                this.manufacturer = value;
            }
        }

        /// <summary>
        /// The C# type long also admits zero and negative numbers; neither the constructor nor the
        /// setter checks the value against the declared positiveInteger literal type.
        /// </summary>
        [Order(126)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#model")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#positiveInteger")]
        public long Model
        {
            get
            {
                // The field is long? but the property is long, so the value goes through the
                // helper to reach the non-nullable type.
                return Cyteza.Kim.Common.NullableHelper.Required(this.model);
            }
            private set
            {
                this.model = value;
            }
        }

        [Order(136)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public System.Collections.Generic.IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title
        {
            get
            {
                return Cyteza.Kim.Common.NullableHelper.Required(this.title);
            }
            private set
            {
                this.title = value;
            }
        }

        [Order(146)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#version")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#positiveInteger")]
        public long Version
        {
            get
            {
                // Same nullable-to-long conversion as Model.
                return Cyteza.Kim.Common.NullableHelper.Required(this.version);
            }
            private set
            {
                this.version = value;
            }
        }

        // Properties from interface parents

        [Order(156)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#containsAsset")]
        public System.Collections.Generic.IReadOnlyCollection<IImmutableAsset> ContainsAsset
        {
            get
            {
                // Exposes the stored collection itself, so callers see the exact list the
                // constructor or a copy routine assigned.
                return Cyteza.Kim.Common.NullableHelper.Required(this.containsAsset);
            }
            private set
            {
                this.containsAsset = value;
            }
        }

        [Order(168)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#implements")]
        public System.Collections.Generic.IReadOnlyCollection<IImmutableFunctionality> Implements
        {
            get
            {
                return Cyteza.Kim.Common.NullableHelper.Required(this.implements);
            }
            private set
            {
                this.implements = value;
            }
        }
        #endregion Implementation of IImmutableApplicationProgram

        /// <summary>
        /// Explicit interface members from here on forward every copy request to the two public
        /// copy methods. As a result, a caller holding any base interface (software, asset, thing,
        /// OWL thing or generated entity) receives a full ApplicationProgram copy rather than a
        /// bare base-type object.
        /// </summary>
        IImmutableApplicationProgram IImmutableApplicationProgram.CopyToIImmutableApplicationProgram()
        {
            return this.CopyToIImmutableApplicationProgram();
        }

        IMutableApplicationProgram IImmutableApplicationProgram.CopyToIMutableApplicationProgram()
        {
            return this.CopyToIMutableApplicationProgram();
        }

        #region Implementation of IApplicationProgram

        /// <summary>
        /// Returns the same collection typed as IFunctionality. This works because
        /// IReadOnlyCollection is covariant and IImmutableFunctionality is assignable to
        /// IFunctionality.
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<IFunctionality> IApplicationProgram.Implements => this.Implements;

        /// <summary>
        /// Asking for a software copy still yields a complete application program copy with every
        /// property, not just the software-level ones.
        /// </summary>
        IImmutableSoftware IImmutableSoftware.CopyToIImmutableSoftware()
        {
            return this.CopyToIImmutableApplicationProgram();
        }

        IMutableSoftware IImmutableSoftware.CopyToIMutableSoftware()
        {
            return this.CopyToIMutableApplicationProgram();
        }

        #endregion Implementation of IApplicationProgram

        #region Implementation of IApplicationProgram

        // IApplicationProgram is inherited from several branches. This interface must be explicitly implemented for each of the branches

        System.Collections.Generic.IReadOnlyCollection<IAsset> IAsset.ContainsAsset =>
            this.ContainsAsset;

        /// <summary>
        /// Same forwarding for the asset branch of the interface hierarchy.
        /// </summary>
        IImmutableAsset IImmutableAsset.CopyToIImmutableAsset()
        {
            return this.CopyToIImmutableApplicationProgram();
        }

        IMutableAsset IImmutableAsset.CopyToIMutableAsset()
        {
            return this.CopyToIMutableApplicationProgram();
        }

        #endregion Implementation of IApplicationProgram

        #region Implementation of IApplicationProgram

        // IApplicationProgram is inherited from several branches. This interface must be explicitly implemented for each of the branches
        IImmutableThing IImmutableThing.CopyToIImmutableThing()
        {
            return this.CopyToIImmutableApplicationProgram();
        }

        IMutableThing IImmutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutableApplicationProgram();
        }

        #endregion Implementation of IApplicationProgram

        #region Implementation of IApplicationProgram

        // IApplicationProgram is inherited from several branches. This interface must be explicitly implemented for each of the branches
        Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIImmutableThing()
        {
            // The OWL Thing interfaces are distinct from the local IImmutableThing, so each needs
            // its own explicit implementation even though both forward to the same methods.
            return this.CopyToIImmutableApplicationProgram();
        }

        Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutableApplicationProgram();
        }
        #endregion Implementation of IApplicationProgram

        #region Implementation of IApplicationProgram

        // IApplicationProgram is inherited from several branches. This interface must be explicitly implemented for each of the branches
        Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity.CopyToImmutableEntity()
        {
            // Generic entity copies also go through the typed routines, so a caller that does not
            // know the concrete type still gets all fields copied.
            return this.CopyToIImmutableApplicationProgram();
        }

        Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity.CopyToMutableEntity()
        {
            return this.CopyToIMutableApplicationProgram();
        }
        #endregion Implementation of IApplicationProgram

        #endregion Interface implementations

        /// <summary>
        /// Creates a new immutable copy of this instance.
        /// </summary>
        /// <returns>An immutable copy</returns>
        public IImmutableApplicationProgram CopyToIImmutableApplicationProgram()
        {
            // This method has to be an instance method to ensure visibility of private properties
            var immutableApplicationProgramToCopy = this;

            // Created empty so it can be registered in the scope before any related entity is
            // copied.
            var copiedImmutableApplicationProgram = new ImmutableApplicationProgram();

            // The scope is disposed when the block ends, after the return value has been computed.
            // All lazy Select queries below are turned into lists inside the block, so none of
            // them runs against a disposed scope.
            using(var copyToEntityScope = CopyToEntityScope.GetOrCreateScope())
            {
                // Registration happens before the related collections are copied, so the scope
                // already holds this source-to-copy pair when the nested copy calls run.
                copyToEntityScope.RegisterCopy(immutableApplicationProgramToCopy, copiedImmutableApplicationProgram);

                // A new List is filled from the source and wrapped read-only, so the copy owns its
                // own list. The tuples are value types and are copied, but the INode each one
                // holds is the same reference.
                var copiedAdditionalProperties = new System.Collections.ObjectModel.ReadOnlyCollection<(string, VDS.RDF.INode)>(new System.Collections.Generic.List<(string, VDS.RDF.INode)>(immutableApplicationProgramToCopy._additionalProperties));
                // Strings are immutable, so the IRI and the other string values are shared rather
                // than duplicated.
                var copiedIri = immutableApplicationProgramToCopy._iri;
                var copiedCertificationStatus = immutableApplicationProgramToCopy.CertificationStatus;
                // Only the list is new; each ILanguageTaggedString element is the same object as
                // in the source.
                var copiedDescription = new System.Collections.ObjectModel.ReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(new System.Collections.Generic.List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(immutableApplicationProgramToCopy.Description));
                var copiedManufacturer = immutableApplicationProgramToCopy.Manufacturer;
                // Reading Model and Version goes through the property getters, so the source
                // values pass the same Required check as any other read.
                var copiedModel = immutableApplicationProgramToCopy.Model;
                var copiedTitle = new System.Collections.ObjectModel.ReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(new System.Collections.Generic.List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(immutableApplicationProgramToCopy.Title));
                var copiedVersion = immutableApplicationProgramToCopy.Version;
                // Each asset is handed to CopyOrReturnExistingCopy with a factory that calls its
                // own CopyToIImmutableAsset. The result is cast back to IImmutableAsset because
                // the scope returns a general type. Passing the List constructor the Select result
                // enumerates it immediately, while the scope is still open.
                var copiedContainsAsset = new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableAsset>(new System.Collections.Generic.List<IImmutableAsset>(immutableApplicationProgramToCopy.ContainsAsset.Select(propertyToCopy => (IImmutableAsset)copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableAsset()))));
                // Functionalities follow the same route as assets, each through its own
                // CopyToIImmutableFunctionality factory.
                var copiedImplements = new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableFunctionality>(new System.Collections.Generic.List<IImmutableFunctionality>(immutableApplicationProgramToCopy.Implements.Select(propertyToCopy => (IImmutableFunctionality)copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableFunctionality()))));

                // All values are computed first and then assigned through the private setters. The
                // copy's fields therefore change only after every nested copy has finished.
                copiedImmutableApplicationProgram._additionalProperties = copiedAdditionalProperties;
                copiedImmutableApplicationProgram._iri = copiedIri;
                copiedImmutableApplicationProgram.CertificationStatus = copiedCertificationStatus;
                copiedImmutableApplicationProgram.Description = copiedDescription;
                copiedImmutableApplicationProgram.Manufacturer = copiedManufacturer;
                copiedImmutableApplicationProgram.Model = copiedModel;
                copiedImmutableApplicationProgram.Title = copiedTitle;
                copiedImmutableApplicationProgram.Version = copiedVersion;
                copiedImmutableApplicationProgram.ContainsAsset = copiedContainsAsset;
                copiedImmutableApplicationProgram.Implements = copiedImplements;

                // Returning inside the using block still disposes the scope before control reaches
                // the caller.
                return copiedImmutableApplicationProgram;
            }
        }

        /// <summary>
        /// Creates a copy that can be used for scenarios where a copy that supports mutation is required.
        /// </summary>
        /// <returns>A mutable copy</returns>
        public IMutableApplicationProgram CopyToIMutableApplicationProgram()
        {
            // The mutable copy is built entirely by MutableApplicationProgram from this instance's
            // public state.
            return MutableApplicationProgram.CopyFromIImmutableApplicationProgram(this);
        }

        /// <summary>
        /// Creates a copy from an <see cref="IMutableApplicationProgram" /> that cannot be mutated anymore.
        /// </summary>
        /// <param name="copyFrom">The original state that should be copied to a new immutable copy</param>
        /// <returns>An immutable copy</returns>
        internal static IImmutableApplicationProgram CopyFromIMutableApplicationProgram(IMutableApplicationProgram copyFrom)
        {
            // Created empty for the same registration-before-filling order as the instance copy.
            var copiedImmutableApplicationProgram = new ImmutableApplicationProgram();

            using(var copyToEntityScope = CopyToEntityScope.GetOrCreateScope())
            {
                // The key registered here is the mutable source object, so nested copies that
                // reach the same mutable object through the scope meet this pair.
                copyToEntityScope.RegisterCopy(copyFrom, copiedImmutableApplicationProgram);

                // Fresh lists isolate the frozen copy from later edits to the mutable source's
                // collections.
                var copiedAdditionalProperties = new System.Collections.ObjectModel.ReadOnlyCollection<(string, VDS.RDF.INode)>(new System.Collections.Generic.List<(string, VDS.RDF.INode)>(copyFrom._additionalProperties));
                var copiedIri = copyFrom._iri;
                var copiedCertificationStatus = copyFrom.CertificationStatus;
                var copiedDescription = new System.Collections.ObjectModel.ReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(new System.Collections.Generic.List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(copyFrom.Description));
                var copiedManufacturer = copyFrom.Manufacturer;
                // The mutable source's Model and Version are read once here; later changes to the
                // source do not reach the copy.
                var copiedModel = copyFrom.Model;
                var copiedTitle = new System.Collections.ObjectModel.ReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(new System.Collections.Generic.List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(copyFrom.Title));
                var copiedVersion = copyFrom.Version;
                // The element type depends on the mutable interface, so each asset is checked. One
                // that is an IMutableAsset is frozen through its own CopyToIImmutableAsset. Any
                // other asset is cast with as to IImmutableAsset; for an element that is neither,
                // that cast yields null, which goes to InvalidOperationWhenNull before the copy
                // call. Both branches go through CopyOrReturnExistingCopy with the original
                // element as key.
                var copiedContainsAsset = new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableAsset>(new System.Collections.Generic.List<IImmutableAsset>(copyFrom.ContainsAsset.Select(propertyToCopy => (IImmutableAsset)(propertyToCopy is IMutableAsset mutableKimPropertyToCopy
                    ? copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, () => mutableKimPropertyToCopy.CopyToIImmutableAsset())
                    : copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, () => Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableAsset).CopyToIImmutableAsset())))));
                // Functionalities get the same mutable-or-immutable split as assets, using
                // IMutableFunctionality and IImmutableFunctionality.
                var copiedImplements = new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableFunctionality>(new System.Collections.Generic.List<IImmutableFunctionality>(copyFrom.Implements.Select(propertyToCopy => (IImmutableFunctionality)(propertyToCopy is IMutableFunctionality mutableKimPropertyToCopy
                    ? copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, () => mutableKimPropertyToCopy.CopyToIImmutableFunctionality())
                    : copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, () => Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableFunctionality).CopyToIImmutableFunctionality())))));

                // Assignment order matches the instance copy; only the sources of the values
                // differ.
                copiedImmutableApplicationProgram._additionalProperties = copiedAdditionalProperties;
                copiedImmutableApplicationProgram._iri = copiedIri;
                copiedImmutableApplicationProgram.CertificationStatus = copiedCertificationStatus;
                copiedImmutableApplicationProgram.Description = copiedDescription;
                copiedImmutableApplicationProgram.Manufacturer = copiedManufacturer;
                copiedImmutableApplicationProgram.Model = copiedModel;
                copiedImmutableApplicationProgram.Title = copiedTitle;
                copiedImmutableApplicationProgram.Version = copiedVersion;
                copiedImmutableApplicationProgram.ContainsAsset = copiedContainsAsset;
                copiedImmutableApplicationProgram.Implements = copiedImplements;


                // The scope is disposed as the method returns, after all related entities have
                // been copied into lists.
                return copiedImmutableApplicationProgram;
            }
        }
	}
}
