/*
 * Holds an installation record as a fixed set of values with private setters: an IRI, comments,
 * contract and project numbers, a version string, a state, a modification time, language-tagged
 * titles and descriptions, extra RDF property pairs and the assets it contains. Values arrive in
 * one of two ways: the public constructor stores the given references, and the copy methods build
 * an empty instance with the private constructor and fill it through the private setters.
 * CopyToIImmutableInstallation and CopyFromIMutableInstallation run inside a CopyToEntityScope,
 * registering the new object before the contained assets are copied through that same scope. Every
 * interface-typed copy method forwards to one of the two typed copy methods.
 */
namespace En5009062.Core
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Cyteza.Kim.Common;
    using Cyteza.Kim.Common.TaggedString.Interfaces;
    using Cyteza.Kim.Kim.AttributeAnnotations;
    using Cyteza.Kim.Kim.Predefined;
    using Cyteza.Kim.Kim.Predefined.Owl;
    using VDS.RDF;
    
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#Installation")]
    public class ImmutableInstallation : UniqueKimInstance, IImmutableInstallation
    {
        /// <summary>
        /// Extra (string, INode) pairs kept beside the typed fields; a copy gets a new list, but
        /// each tuple still holds the same INode reference.
        /// </summary>
        private IReadOnlyCollection<(string, INode)> additionalproperties;
        
        private string iri;
        
        private IReadOnlyCollection<string> comment;
        
        private string contractNumber;
        
        private IReadOnlyCollection<ILanguageTaggedString> description;
        
        /// <summary>
        /// Nullable, and its getter returns it unchecked, so null is passed straight to callers,
        /// unlike the collection fields.
        /// </summary>
        private DateTime? lastModified;
        
        private string macVersion;
        
        private string projectInstallationNumber;
        
        private string state;
        
        private IReadOnlyCollection<ILanguageTaggedString> title;
        
        private IReadOnlyCollection<IImmutableAsset> containsAsset;
        
        /// <summary>
        /// Stores every argument as given, without copying any collection or checking for null; a
        /// null collection is kept and reaches NullableHelper.Required only when its property is
        /// read.
        /// </summary>
        public ImmutableInstallation(
                    IReadOnlyCollection<(string, INode)> additionalproperties,
                    string iri,
                    IReadOnlyCollection<string> comment,
                    string contractNumber,
                    IReadOnlyCollection<ILanguageTaggedString> description,
                    DateTime? lastModified,
                    string macVersion,
                    string projectInstallationNumber,
                    string state,
                    IReadOnlyCollection<ILanguageTaggedString> title,
                    IReadOnlyCollection<IImmutableAsset> containsAsset) : 
                base()
        {
            this.additionalproperties = additionalproperties;
            this.iri = iri;
            this.comment = comment;
            this.contractNumber = contractNumber;
            this.description = description;
            this.lastModified = lastModified;
            this.macVersion = macVersion;
            this.projectInstallationNumber = projectInstallationNumber;
            this.state = state;
            this.title = title;
            this.containsAsset = containsAsset;
        }

        /// <summary>
        /// Leaves every field at its default so that a copy method can create the target first,
        /// register it with the scope, and only then fill it through the private setters.
        /// </summary>
        private ImmutableInstallation() : 
                base()
        {
        }
        
        /// <summary>
        /// The Order and Iri attributes tie each property to an RDF predicate; collection and IRI
        /// getters pass their field through NullableHelper.Required, while ContractNumber,
        /// LastModified, MacVersion, ProjectInstallationNumber and State return theirs directly.
        /// </summary>
        [Order(82)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public IReadOnlyCollection<(string, INode)> _additionalProperties
        {
            get
            {
                return NullableHelper.Required(additionalproperties, null, 86);
            }
            private set
            {
                this.additionalproperties = value;
            }
        }
        
        [Order(91)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri
        {
            get
            {
                return NullableHelper.Required(iri, null, 95);
            }
            private set
            {
                this.iri = value;
            }
        }
        
        [Order(100)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public IReadOnlyCollection<string> Comment
        {
            get
            {
                return NullableHelper.Required(comment, null, 105);
            }
            private set
            {
                this.comment = value;
            }
        }
        
        [Order(110)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#contractNumber")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string ContractNumber
        {
            // Returned with no NullableHelper call, so a null contract number reaches the caller
            // as null; MacVersion, ProjectInstallationNumber and State behave the same way.
            get
            {
                return this.contractNumber;
            }
            private set
            {
                this.contractNumber = value;
            }
        }
        
        [Order(120)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IReadOnlyCollection<ILanguageTaggedString> Description
        {
            get
            {
                return NullableHelper.Required(description, null, 125);
            }
            private set
            {
                this.description = value;
            }
        }
        
        [Order(130)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#lastModified")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#dateTime")]
        public DateTime? LastModified
        {
            get
            {
                return this.lastModified;
            }
            private set
            {
                this.lastModified = value;
            }
        }
        
        [Order(140)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#macVersion")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string MacVersion
        {
            get
            {
                return this.macVersion;
            }
            private set
            {
                this.macVersion = value;
            }
        }
        
        [Order(150)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#projectInstallationNumber")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string ProjectInstallationNumber
        {
            get
            {
                return this.projectInstallationNumber;
            }
            private set
            {
                this.projectInstallationNumber = value;
            }
        }
        
        [Order(160)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#state")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string State
        {
            get
            {
                return this.state;
            }
            private set
            {
                this.state = value;
            }
        }
        
        [Order(170)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IReadOnlyCollection<ILanguageTaggedString> Title
        {
            get
            {
                return NullableHelper.Required(title, null, 175);
            }
            private set
            {
                this.title = value;
            }
        }
        
        /// <summary>
        /// The copy methods rebuild this collection element by element through the copy scope
        /// rather than sharing the list.
        /// </summary>
        [Order(180)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#containsAsset")]
        public IReadOnlyCollection<IImmutableAsset> ContainsAsset
        {
            get
            {
                return NullableHelper.Required(containsAsset, null, 184);
            }
            private set
            {
                this.containsAsset = value;
            }
        }
        
        /// <summary>
        /// Returns ContainsAsset itself, with no new list: because IReadOnlyCollection&lt;T&gt; is
        /// covariant, the IImmutableAsset collection can be handed out as
        /// IReadOnlyCollection&lt;IAsset&gt;.
        /// </summary>
        IReadOnlyCollection<IAsset> IAsset.ContainsAsset
        {
            get
            {
                return this.ContainsAsset;
            }
        }
        
        /// <summary>
        /// Builds a second immutable installation whose collections are new read-only wrappers over
        /// new lists. Strings, the DateTime? value, the tuples and the tagged strings carry over as
        /// the same values. Only the assets are copied one by one.
        /// </summary>
        public IImmutableInstallation CopyToIImmutableInstallation()
        {
            ImmutableInstallation copyFrom;
            copyFrom = this;
            ImmutableInstallation copyTo;
            copyTo = new ImmutableInstallation();
            // All nested asset copies below go through this one scope object, which is disposed
            // when the block ends, also when a nested copy throws.
            using (CopyToEntityScope scope = CopyToEntityScope.GetOrCreateScope())
            {
                // Registering comes before any field is read or any asset is copied. The scope
                // therefore already holds the pair copyFrom→copyTo while the nested
                // CopyOrReturnExistingCopy calls run, even though copyTo is still empty at that
                // point.
                scope.RegisterCopy(copyFrom, copyTo);
                IReadOnlyCollection<(string, INode)> additionalproperties;
                // ToList takes a snapshot of the current elements into a new List, and the
                // ReadOnlyCollection wrapper keeps callers from changing that list.
                additionalproperties = new System.Collections.ObjectModel.ReadOnlyCollection<(string, INode)>(copyFrom._additionalProperties.ToList());
                string iri;
                iri = copyFrom._iri;
                IReadOnlyCollection<string> comment;
                comment = new System.Collections.ObjectModel.ReadOnlyCollection<string>(copyFrom.Comment.ToList());
                string contractNumber;
                contractNumber = copyFrom.ContractNumber;
                IReadOnlyCollection<ILanguageTaggedString> description;
                description = new System.Collections.ObjectModel.ReadOnlyCollection<ILanguageTaggedString>(copyFrom.Description.ToList());
                DateTime? lastModified;
                lastModified = copyFrom.LastModified;
                string macVersion;
                macVersion = copyFrom.MacVersion;
                string projectInstallationNumber;
                projectInstallationNumber = copyFrom.ProjectInstallationNumber;
                string state;
                state = copyFrom.State;
                IReadOnlyCollection<ILanguageTaggedString> title;
                title = new System.Collections.ObjectModel.ReadOnlyCollection<ILanguageTaggedString>(copyFrom.Title.ToList());
                IReadOnlyCollection<IImmutableAsset> containsAsset;
                // Each asset goes to scope.CopyOrReturnExistingCopy together with its own
                // CopyToIImmutableAsset as the copy delegate. ToList forces every element to be
                // handled here, inside the using block, instead of lazily after the scope has been
                // disposed.
                containsAsset = new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableAsset>(copyFrom.ContainsAsset.Select((IImmutableAsset propertyToCopy) => 
                    {
                        return scope.CopyOrReturnExistingCopy<IImmutableAsset, IImmutableAsset>(propertyToCopy, propertyToCopy.CopyToIImmutableAsset);
                    }).ToList());
                // Nothing is assigned to copyTo until every collection and asset copy has
                // finished, so an exception part-way leaves copyTo unfilled and unreturned.
                copyTo._additionalProperties = additionalproperties;
                copyTo._iri = iri;
                copyTo.Comment = comment;
                copyTo.ContractNumber = contractNumber;
                copyTo.Description = description;
                copyTo.LastModified = lastModified;
                copyTo.MacVersion = macVersion;
                copyTo.ProjectInstallationNumber = projectInstallationNumber;
                copyTo.State = state;
                copyTo.Title = title;
                copyTo.ContainsAsset = containsAsset;
                return copyTo;
            }
        }
        
        /// <summary>
        /// Conversion to the mutable form is done by MutableInstallation, not here.
        /// </summary>
        public IMutableInstallation CopyToIMutableInstallation()
        {
            return MutableInstallation.CopyFromIImmutableInstallation(this);
        }
        
        /// <summary>
        /// Each explicit copy method forwards to a typed copy. A caller holding this object as an
        /// asset, a thing or a generated entity therefore still gets an installation back, typed as
        /// that interface.
        /// </summary>
        IImmutableAsset IImmutableAsset.CopyToIImmutableAsset()
        {
            return this.CopyToIImmutableInstallation();
        }
        
        IMutableAsset IImmutableAsset.CopyToIMutableAsset()
        {
            return this.CopyToIMutableInstallation();
        }
        
        /// <summary>
        /// This unqualified IImmutableThing and the fully qualified Owl one below must be distinct
        /// interfaces, since one interface cannot be explicitly implemented twice, so each needs
        /// its own pair of methods.
        /// </summary>
        IImmutableThing IImmutableThing.CopyToIImmutableThing()
        {
            return this.CopyToIImmutableInstallation();
        }
        
        IMutableThing IImmutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutableInstallation();
        }
        
        global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIImmutableThing()
        {
            return this.CopyToIImmutableInstallation();
        }
        
        global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutableInstallation();
        }
        
        ICodeGeneratedImmutableEntity ICodeGeneratedImmutableEntity.CopyToImmutableEntity()
        {
            return this.CopyToIImmutableInstallation();
        }
        
        ICodeGeneratedMutableEntity ICodeGeneratedImmutableEntity.CopyToMutableEntity()
        {
            return this.CopyToIMutableInstallation();
        }
        
        /// <summary>
        /// Turns a mutable installation into an immutable one by the same create, register and fill
        /// order. The List constructor copies each source collection, so items added to or removed
        /// from the mutable source later do not change the result.
        /// </summary>
        internal static IImmutableInstallation CopyFromIMutableInstallation(IMutableInstallation copyFrom)
        {
            ImmutableInstallation copyTo;
            copyTo = new ImmutableInstallation();
            using (CopyToEntityScope scope = CopyToEntityScope.GetOrCreateScope())
            {
                scope.RegisterCopy(copyFrom, copyTo);
                IReadOnlyCollection<(string, INode)> additionalproperties;
                additionalproperties = new System.Collections.ObjectModel.ReadOnlyCollection<(string, INode)>(new System.Collections.Generic.List<(string, INode)>(copyFrom._additionalProperties));
                string iri;
                iri = copyFrom._iri;
                IReadOnlyCollection<string> comment;
                comment = new System.Collections.ObjectModel.ReadOnlyCollection<string>(new System.Collections.Generic.List<string>(copyFrom.Comment));
                string contractNumber;
                contractNumber = copyFrom.ContractNumber;
                IReadOnlyCollection<ILanguageTaggedString> description;
                description = new System.Collections.ObjectModel.ReadOnlyCollection<ILanguageTaggedString>(new System.Collections.Generic.List<ILanguageTaggedString>(copyFrom.Description));
                DateTime? lastModified;
                lastModified = copyFrom.LastModified;
                string macVersion;
                macVersion = copyFrom.MacVersion;
                string projectInstallationNumber;
                projectInstallationNumber = copyFrom.ProjectInstallationNumber;
                string state;
                state = copyFrom.State;
                IReadOnlyCollection<ILanguageTaggedString> title;
                title = new System.Collections.ObjectModel.ReadOnlyCollection<ILanguageTaggedString>(new System.Collections.Generic.List<ILanguageTaggedString>(copyFrom.Title));
                IReadOnlyCollection<IImmutableAsset> containsAsset;
                // The source holds plain IAsset values, so each element picks its own converter. A
                // mutable asset uses its own CopyToIImmutableAsset. Any other element is cast to
                // IImmutableAsset and passed through NullableHelper.InvalidOperationWhenNull
                // before its CopyToIImmutableAsset is used. For example, an element implementing
                // only IAsset makes that cast yield null.
                containsAsset = new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableAsset>(copyFrom.ContainsAsset.Select<IAsset, IImmutableAsset>((IAsset propertyToCopy) => 
                        {
                            // The as cast yields null instead of throwing when the element is not
                            // mutable, which selects the first branch.
                            IMutableAsset copyable = (propertyToCopy as IMutableAsset);
                            if ((copyable == null))
                            {
                                return scope.CopyOrReturnExistingCopy<IAsset, IImmutableAsset>(propertyToCopy, NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableAsset, null, 331).CopyToIImmutableAsset);
                            }
                            else
                            {
                                return scope.CopyOrReturnExistingCopy<IAsset, IImmutableAsset>(propertyToCopy, copyable.CopyToIImmutableAsset);
                            }
                        }).ToList());
                // Same gather-then-fill order as in CopyToIImmutableInstallation.
                copyTo._additionalProperties = additionalproperties;
                copyTo._iri = iri;
                copyTo.Comment = comment;
                copyTo.ContractNumber = contractNumber;
                copyTo.Description = description;
                copyTo.LastModified = lastModified;
                copyTo.MacVersion = macVersion;
                copyTo.ProjectInstallationNumber = projectInstallationNumber;
                copyTo.State = state;
                copyTo.Title = title;
                copyTo.ContainsAsset = containsAsset;
                return copyTo;
            }
        }
    }
}
