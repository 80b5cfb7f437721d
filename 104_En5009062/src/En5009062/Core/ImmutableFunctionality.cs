/*
 * Builds a read-only object graph node for a functionality entity and copies such graphs in both
 * directions. The public constructor stores thirteen collections and strings as given. Each getter
 * passes its backing field through NullableHelper.Required. The two copy paths, from this object
 * or from an IMutableFunctionality, create an empty instance with the private constructor and open
 * a shared CopyToEntityScope. They register the source/copy pair, build every property value, and
 * only then assign them through the private setters. The many explicit interface members route
 * base-interface views and copy calls to the typed members and the two copy methods.
 */
namespace En5009062.Core
{
    using Cyteza.Kim.Kim.AttributeAnnotations;
    using Cyteza.Kim.Kim.Predefined;
    using Cyteza.Kim.Kim.Predefined.Owl;
    using Cyteza.Kim.Common.TaggedString.Interfaces;
    using System.Linq;
    using Cyteza.Kim.Common;
    using System.Collections.ObjectModel;
    using System.Collections.Generic;
    using VDS.RDF;

    /// <summary>
    /// The Iri attribute ties the class to the functionality IRI in the en50090-6-2 core schema,
    /// and each property below carries the predicate IRI it is tied to in the same way. After
    /// construction, values are only ever assigned through private setters, and only the copy
    /// methods in this class call them.
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#Functionality")]
    public class ImmutableFunctionality : UniqueKimInstance, IImmutableFunctionality
    {
        /// <summary>
        /// Free-form extra properties as pairs of a string and a dotNetRDF INode. Both copy methods
        /// put these pairs into a new list, but the INode objects themselves are shared with the
        /// source.
        /// </summary>
        private IReadOnlyCollection<(string, INode)> additionalproperties;

        /// <summary>
        /// Kept as a plain string and copied by reference, which is enough because .NET strings
        /// cannot be changed.
        /// </summary>
        private string iri;

        /// <summary>
        /// Language-tagged literals. Like title, it is copied element by element into a new list,
        /// with the tagged-string objects shared rather than copied.
        /// </summary>
        private IReadOnlyCollection<ILanguageTaggedString> description;

        private IReadOnlyCollection<ILanguageTaggedString> title;

        /// <summary>
        /// This and the other entity-valued collections are typed to the immutable interfaces. In
        /// both copy methods each element is turned into an immutable copy through the scope, not
        /// shared.
        /// </summary>
        private IReadOnlyCollection<IImmutableAsset> containsAsset;

        private IReadOnlyCollection<IImmutableActionpoint> hasActionpoint;

        private IReadOnlyCollection<IImmutableDatapoint> hasDatapoint;

        private IReadOnlyCollection<IImmutableEventpoint> hasEventpoint;

        private IReadOnlyCollection<IImmutablePoint> hasPoint;

        private IReadOnlyCollection<IImmutableApplicationFunction> isApplicableFunctionalityOf;

        /// <summary>
        /// isComposedBy, isComposedByInput and isComposedByOutput are three independent datapoint
        /// collections. Nothing in this class relates them to each other or to hasDatapoint.
        /// </summary>
        private IReadOnlyCollection<IImmutableDatapoint> isComposedBy;

        private IReadOnlyCollection<IImmutableDatapoint> isComposedByInput;

        private IReadOnlyCollection<IImmutableDatapoint> isComposedByOutput;

        /// <summary>
        /// Stores each argument by reference without copying or checking it. A collection passed in
        /// therefore stays the same object the caller holds, and a null argument is only met later,
        /// when its getter calls NullableHelper.Required.
        /// </summary>
        public ImmutableFunctionality(
            IReadOnlyCollection<(string, INode)> additionalproperties,
            string iri,
            IReadOnlyCollection<ILanguageTaggedString> description,
            IReadOnlyCollection<ILanguageTaggedString> title,
            IReadOnlyCollection<IImmutableAsset> containsAsset,
            IReadOnlyCollection<IImmutableActionpoint> hasActionpoint,
            IReadOnlyCollection<IImmutableDatapoint> hasDatapoint,
            IReadOnlyCollection<IImmutableEventpoint> hasEventpoint,
            IReadOnlyCollection<IImmutablePoint> hasPoint,
            IReadOnlyCollection<IImmutableApplicationFunction> isApplicableFunctionalityOf,
            IReadOnlyCollection<IImmutableDatapoint> isComposedBy,
            IReadOnlyCollection<IImmutableDatapoint> isComposedByInput,
            IReadOnlyCollection<IImmutableDatapoint> isComposedByOutput)
        {
            this.additionalproperties = additionalproperties;
            this.iri = iri;
            this.description = description;
            this.title = title;
            this.containsAsset = containsAsset;
            this.hasActionpoint = hasActionpoint;
            this.hasDatapoint = hasDatapoint;
            this.hasEventpoint = hasEventpoint;
            this.hasPoint = hasPoint;
            this.isApplicableFunctionalityOf = isApplicableFunctionalityOf;
            this.isComposedBy = isComposedBy;
            this.isComposedByInput = isComposedByInput;
            this.isComposedByOutput = isComposedByOutput;
        }

        /// <summary>
        /// Leaves every field null. It is used only by the two copy methods, which register the
        /// empty object with the scope first and fill it through the private setters afterwards.
        /// </summary>
        ImmutableFunctionality()
        {
        }

        [Order(90)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public IReadOnlyCollection<(string, INode)> _additionalProperties
        {
            get
            {
                // Every getter has this form: the backing field goes through
                // NullableHelper.Required with its own number, and the result is returned. On an
                // object from the private constructor the field is still null until the copy
                // assigns it.
                return NullableHelper.Required(this.additionalproperties, null, 94);
            }

            // Private setters are the only way the copy methods can fill a copyTo created by the
            // parameterless constructor. No other code in this class calls them.
            private set
            {
                this.additionalproperties = value;
            }
        }

        [Order(99)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri
        {
            get
            {
                return NullableHelper.Required(this.iri, null, 103);
            }

            private set
            {
                this.iri = value;
            }
        }

        /// <summary>
        /// Uses the Dublin Core description predicate, and LiteralType marks the values as
        /// rdfs:Literal. Title below uses the same pattern with the Dublin Core title predicate.
        /// </summary>
        [Order(108)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IReadOnlyCollection<ILanguageTaggedString> Description
        {
            get
            {
                return NullableHelper.Required(this.description, null, 113);
            }

            private set
            {
                this.description = value;
            }
        }

        [Order(118)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IReadOnlyCollection<ILanguageTaggedString> Title
        {
            get
            {
                return NullableHelper.Required(this.title, null, 123);
            }

            private set
            {
                this.title = value;
            }
        }

        /// <summary>
        /// Assets held by this functionality, returned as immutable asset interfaces. The explicit
        /// IAsset member after it exposes the same collection through the base interface.
        /// </summary>
        [Order(128)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#containsAsset")]
        public IReadOnlyCollection<IImmutableAsset> ContainsAsset
        {
            get
            {
                return NullableHelper.Required(this.containsAsset, null, 132);
            }

            private set
            {
                this.containsAsset = value;
            }
        }

        /// <summary>
        /// Returns the same collection object, not a copy. IReadOnlyCollection&lt;T&gt; is
        /// covariant, so a collection of IImmutableAsset can be returned as a collection of IAsset.
        /// </summary>
        IReadOnlyCollection<IAsset> IAsset.ContainsAsset
        {
            get
            {
                return this.ContainsAsset;
            }
        }

        [Order(140)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasActionpoint")]
        public IReadOnlyCollection<IImmutableActionpoint> HasActionpoint
        {
            get
            {
                return NullableHelper.Required(this.hasActionpoint, null, 144);
            }

            private set
            {
                this.hasActionpoint = value;
            }
        }

        /// <summary>
        /// Each IFunctionality member returns the typed immutable collection by the same
        /// covariance. Callers holding only the base interface therefore read the very same
        /// elements.
        /// </summary>
        IReadOnlyCollection<IActionpoint> IFunctionality.HasActionpoint
        {
            get
            {
                return this.HasActionpoint;
            }
        }

        [Order(152)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasDatapoint")]
        public IReadOnlyCollection<IImmutableDatapoint> HasDatapoint
        {
            get
            {
                return NullableHelper.Required(this.hasDatapoint, null, 156);
            }

            private set
            {
                this.hasDatapoint = value;
            }
        }

        IReadOnlyCollection<IDatapoint> IFunctionality.HasDatapoint
        {
            get
            {
                return this.HasDatapoint;
            }
        }

        [Order(164)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasEventpoint")]
        public IReadOnlyCollection<IImmutableEventpoint> HasEventpoint
        {
            get
            {
                return NullableHelper.Required(this.hasEventpoint, null, 168);
            }

            private set
            {
                this.hasEventpoint = value;
            }
        }

        IReadOnlyCollection<IEventpoint> IFunctionality.HasEventpoint
        {
            get
            {
                return this.HasEventpoint;
            }
        }

        [Order(176)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasPoint")]
        public IReadOnlyCollection<IImmutablePoint> HasPoint
        {
            get
            {
                return NullableHelper.Required(this.hasPoint, null, 180);
            }

            private set
            {
                this.hasPoint = value;
            }
        }

        IReadOnlyCollection<IPoint> IFunctionality.HasPoint
        {
            get
            {
                return this.HasPoint;
            }
        }

        /// <summary>
        /// Application functions are linked through the isApplicableFunctionalityOf predicate of
        /// the en50090-6-2 core schema. The class only stores the references and maintains no
        /// reverse link on its own.
        /// </summary>
        [Order(188)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#isApplicableFunctionalityOf")]
        public IReadOnlyCollection<IImmutableApplicationFunction> IsApplicableFunctionalityOf
        {
            get
            {
                return NullableHelper.Required(this.isApplicableFunctionalityOf, null, 192);
            }

            private set
            {
                this.isApplicableFunctionalityOf = value;
            }
        }

        IReadOnlyCollection<IApplicationFunction> IFunctionality.IsApplicableFunctionalityOf
        {
            get
            {
                return this.IsApplicableFunctionalityOf;
            }
        }

        /// <summary>
        /// IsComposedBy and its Input and Output variants take their predicates from the 2020
        /// cyteza ontology, not from the en50090-6-2 schema used by HasDatapoint.
        /// </summary>
        [Order(200)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#isComposedBy")]
        public IReadOnlyCollection<IImmutableDatapoint> IsComposedBy
        {
            get
            {
                return NullableHelper.Required(this.isComposedBy, null, 204);
            }

            private set
            {
                this.isComposedBy = value;
            }
        }

        IReadOnlyCollection<IDatapoint> IFunctionality.IsComposedBy
        {
            get
            {
                return this.IsComposedBy;
            }
        }

        [Order(212)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#isComposedByInput")]
        public IReadOnlyCollection<IImmutableDatapoint> IsComposedByInput
        {
            get
            {
                return NullableHelper.Required(this.isComposedByInput, null, 216);
            }

            private set
            {
                this.isComposedByInput = value;
            }
        }

        IReadOnlyCollection<IDatapoint> IFunctionality.IsComposedByInput
        {
            get
            {
                return this.IsComposedByInput;
            }
        }

        [Order(224)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#isComposedByOutput")]
        public IReadOnlyCollection<IImmutableDatapoint> IsComposedByOutput
        {
            get
            {
                return NullableHelper.Required(this.isComposedByOutput, null, 228);
            }

            private set
            {
                this.isComposedByOutput = value;
            }
        }

        IReadOnlyCollection<IDatapoint> IFunctionality.IsComposedByOutput
        {
            get
            {
                return this.IsComposedByOutput;
            }
        }

        /// <summary>
        /// Produces a new ImmutableFunctionality with fresh collection wrappers. Literal values are
        /// shared with this object, and every referenced entity is copied through the scope.
        /// </summary>
        public IImmutableFunctionality CopyToIImmutableFunctionality()
        {
            ImmutableFunctionality copyFrom = this;
            // Starts empty so the object can be registered before its contents exist. Its fields
            // stay null until the assignments at the end.
            ImmutableFunctionality copyTo = new ImmutableFunctionality();

            // GetOrCreateScope either joins a surrounding copy or starts one. Every nested copy of
            // referenced entities below uses this same scope, and the using block disposes it when
            // the method returns or throws.
            using (CopyToEntityScope copyToEntityScope = CopyToEntityScope.GetOrCreateScope())
            {
                // The pair is registered before any child is copied. During the nested copies
                // below, the scope therefore already holds copyTo for this source, even though
                // none of copyTo's properties are set yet.
                copyToEntityScope.RegisterCopy(copyFrom, copyTo);
                // ToList takes a snapshot into a new list, and ReadOnlyCollection wraps that list.
                // The copy's collection is a separate object from the source's, while the tuples
                // inside are the same values.
                IReadOnlyCollection<(string, INode)> _additionalProperties = new ReadOnlyCollection<(string, INode)>(copyFrom._additionalProperties.ToList());
                string _iri = copyFrom._iri;
                IReadOnlyCollection<ILanguageTaggedString> Description = new ReadOnlyCollection<ILanguageTaggedString>(copyFrom.Description.ToList());
                IReadOnlyCollection<ILanguageTaggedString> Title = new ReadOnlyCollection<ILanguageTaggedString>(copyFrom.Title.ToList());
                // Select is lazy, so ToList forces every element copy to run now, while the scope
                // is still open. Each element is passed to CopyOrReturnExistingCopy with a factory
                // that calls the element's own immutable copy method. The copy's order matches the
                // source's order.
                IReadOnlyCollection<IImmutableAsset> ContainsAsset = new ReadOnlyCollection<IImmutableAsset>(copyFrom.ContainsAsset.Select((IImmutableAsset propertyToCopy) => copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableAsset())).ToList());
                IReadOnlyCollection<IImmutableActionpoint> HasActionpoint = new ReadOnlyCollection<IImmutableActionpoint>(copyFrom.HasActionpoint.Select((IImmutableActionpoint propertyToCopy) => copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableActionpoint())).ToList());
                // HasDatapoint and the three IsComposedBy collections all copy datapoints through
                // the same scope, so whatever reuse CopyOrReturnExistingCopy gives for an
                // already-seen source also applies across these four collections.
                IReadOnlyCollection<IImmutableDatapoint> HasDatapoint = new ReadOnlyCollection<IImmutableDatapoint>(copyFrom.HasDatapoint.Select((IImmutableDatapoint propertyToCopy) => copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableDatapoint())).ToList());
                IReadOnlyCollection<IImmutableEventpoint> HasEventpoint = new ReadOnlyCollection<IImmutableEventpoint>(copyFrom.HasEventpoint.Select((IImmutableEventpoint propertyToCopy) => copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableEventpoint())).ToList());
                IReadOnlyCollection<IImmutablePoint> HasPoint = new ReadOnlyCollection<IImmutablePoint>(copyFrom.HasPoint.Select((IImmutablePoint propertyToCopy) => copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutablePoint())).ToList());
                IReadOnlyCollection<IImmutableApplicationFunction> IsApplicableFunctionalityOf = new ReadOnlyCollection<IImmutableApplicationFunction>(copyFrom.IsApplicableFunctionalityOf.Select((IImmutableApplicationFunction propertyToCopy) => copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableApplicationFunction())).ToList());
                IReadOnlyCollection<IImmutableDatapoint> IsComposedBy = new ReadOnlyCollection<IImmutableDatapoint>(copyFrom.IsComposedBy.Select((IImmutableDatapoint propertyToCopy) => copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableDatapoint())).ToList());
                IReadOnlyCollection<IImmutableDatapoint> IsComposedByInput = new ReadOnlyCollection<IImmutableDatapoint>(copyFrom.IsComposedByInput.Select((IImmutableDatapoint propertyToCopy) => copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableDatapoint())).ToList());
                IReadOnlyCollection<IImmutableDatapoint> IsComposedByOutput = new ReadOnlyCollection<IImmutableDatapoint>(copyFrom.IsComposedByOutput.Select((IImmutableDatapoint propertyToCopy) => copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableDatapoint())).ToList());
                // All values are computed before any is assigned. If a nested copy throws, these
                // assignments never run, and the exception leaves the using block with copyTo
                // half-built and unreturned.
                copyTo._additionalProperties = _additionalProperties;
                copyTo._iri = _iri;
                copyTo.Description = Description;
                copyTo.Title = Title;
                copyTo.ContainsAsset = ContainsAsset;
                copyTo.HasActionpoint = HasActionpoint;
                copyTo.HasDatapoint = HasDatapoint;
                copyTo.HasEventpoint = HasEventpoint;
                copyTo.HasPoint = HasPoint;
                copyTo.IsApplicableFunctionalityOf = IsApplicableFunctionalityOf;
                copyTo.IsComposedBy = IsComposedBy;
                copyTo.IsComposedByInput = IsComposedByInput;
                copyTo.IsComposedByOutput = IsComposedByOutput;
                // Returning inside the using block still disposes the scope after the return value
                // is taken.
                return copyTo;
            }
        }

        /// <summary>
        /// The mutable copy is left entirely to MutableFunctionality, which receives this object as
        /// its source.
        /// </summary>
        public IMutableFunctionality CopyToIMutableFunctionality()
        {
            return MutableFunctionality.CopyFromIImmutableFunctionality(this);
        }

        /// <summary>
        /// Copy requests made through the software, asset and thing base interfaces all resolve to
        /// the two functionality copy methods. Callers therefore get a full functionality copy even
        /// when they only asked for the base type.
        /// </summary>
        IImmutableSoftware IImmutableSoftware.CopyToIImmutableSoftware()
        {
            return this.CopyToIImmutableFunctionality();
        }

        IMutableSoftware IImmutableSoftware.CopyToIMutableSoftware()
        {
            return this.CopyToIMutableFunctionality();
        }

        IImmutableAsset IImmutableAsset.CopyToIImmutableAsset()
        {
            return this.CopyToIImmutableFunctionality();
        }

        IMutableAsset IImmutableAsset.CopyToIMutableAsset()
        {
            return this.CopyToIMutableFunctionality();
        }

        IImmutableThing IImmutableThing.CopyToIImmutableThing()
        {
            return this.CopyToIImmutableFunctionality();
        }

        IMutableThing IImmutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutableFunctionality();
        }

        /// <summary>
        /// The IImmutableThing reached by the usings above and this fully qualified Owl
        /// IImmutableThing are implemented separately. Both route to the same functionality copy
        /// methods.
        /// </summary>
        Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIImmutableThing()
        {
            return this.CopyToIImmutableFunctionality();
        }

        Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutableFunctionality();
        }

        /// <summary>
        /// The generic code-generated entity interface is routed the same way, so entity-level copy
        /// requests also produce functionality copies.
        /// </summary>
        ICodeGeneratedImmutableEntity ICodeGeneratedImmutableEntity.CopyToImmutableEntity()
        {
            return this.CopyToIImmutableFunctionality();
        }

        ICodeGeneratedMutableEntity ICodeGeneratedImmutableEntity.CopyToMutableEntity()
        {
            return this.CopyToIMutableFunctionality();
        }

        /// <summary>
        /// Builds an immutable copy of a mutable functionality. It follows the same
        /// register-then-fill order as CopyToIImmutableFunctionality and uses the same shared
        /// scope.
        /// </summary>
        internal static IImmutableFunctionality CopyFromIMutableFunctionality(IMutableFunctionality copyFrom)
        {
            // Created empty so it can be registered against the mutable source before any of its
            // fields are filled.
            ImmutableFunctionality copyTo = new ImmutableFunctionality();

            using (CopyToEntityScope copyToEntityScope = CopyToEntityScope.GetOrCreateScope())
            {
                // The key registered here is the mutable source object, so nested copies in this
                // scope meet copyFrom, not an immutable version of it.
                copyToEntityScope.RegisterCopy(copyFrom, copyTo);
                // new List copies the mutable collection's current contents. Changes made to the
                // source after this point do not reach the copy.
                IReadOnlyCollection<(string, INode)> _additionalProperties = new ReadOnlyCollection<(string, INode)>(new List<(string, INode)>(copyFrom._additionalProperties));
                string _iri = copyFrom._iri;
                IReadOnlyCollection<ILanguageTaggedString> Description = new ReadOnlyCollection<ILanguageTaggedString>(new List<ILanguageTaggedString>(copyFrom.Description));
                IReadOnlyCollection<ILanguageTaggedString> Title = new ReadOnlyCollection<ILanguageTaggedString>(new List<ILanguageTaggedString>(copyFrom.Title));
                // Elements of a mutable collection may be mutable or immutable. Mutable elements
                // are copied through their own CopyToIImmutableAsset. Any other element is cast to
                // IImmutableAsset and passed through NullableHelper.InvalidOperationWhenNull, and
                // its copy method becomes the factory. That helper call and the method-group
                // delegate are evaluated for each such element before CopyOrReturnExistingCopy
                // runs.
                IReadOnlyCollection<IImmutableAsset> ContainsAsset = new ReadOnlyCollection<IImmutableAsset>(copyFrom.ContainsAsset.Select((IAsset propertyToCopy) => propertyToCopy is IMutableAsset asMutableAsset ? copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, () => asMutableAsset.CopyToIImmutableAsset()) : copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableAsset, null, 397).CopyToIImmutableAsset)).ToList());
                // Actionpoints, datapoints, eventpoints, points and application functions use the
                // same mutable-or-immutable branch. Each line has its own number passed to
                // InvalidOperationWhenNull.
                IReadOnlyCollection<IImmutableActionpoint> HasActionpoint = new ReadOnlyCollection<IImmutableActionpoint>(copyFrom.HasActionpoint.Select((IActionpoint propertyToCopy) => propertyToCopy is IMutableActionpoint asMutableActionpoint ? copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, () => asMutableActionpoint.CopyToIImmutableActionpoint()) : copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableActionpoint, null, 405).CopyToIImmutableActionpoint)).ToList());
                IReadOnlyCollection<IImmutableDatapoint> HasDatapoint = new ReadOnlyCollection<IImmutableDatapoint>(copyFrom.HasDatapoint.Select((IDatapoint propertyToCopy) => propertyToCopy is IMutableDatapoint asMutableDatapoint ? copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, () => asMutableDatapoint.CopyToIImmutableDatapoint()) : copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableDatapoint, null, 413).CopyToIImmutableDatapoint)).ToList());
                IReadOnlyCollection<IImmutableEventpoint> HasEventpoint = new ReadOnlyCollection<IImmutableEventpoint>(copyFrom.HasEventpoint.Select((IEventpoint propertyToCopy) => propertyToCopy is IMutableEventpoint asMutableEventpoint ? copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, () => asMutableEventpoint.CopyToIImmutableEventpoint()) : copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableEventpoint, null, 421).CopyToIImmutableEventpoint)).ToList());
                IReadOnlyCollection<IImmutablePoint> HasPoint = new ReadOnlyCollection<IImmutablePoint>(copyFrom.HasPoint.Select((IPoint propertyToCopy) => propertyToCopy is IMutablePoint asMutablePoint ? copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, () => asMutablePoint.CopyToIImmutablePoint()) : copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutablePoint, null, 429).CopyToIImmutablePoint)).ToList());
                IReadOnlyCollection<IImmutableApplicationFunction> IsApplicableFunctionalityOf = new ReadOnlyCollection<IImmutableApplicationFunction>(copyFrom.IsApplicableFunctionalityOf.Select((IApplicationFunction propertyToCopy) => propertyToCopy is IMutableApplicationFunction asMutableApplicationFunction ? copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, () => asMutableApplicationFunction.CopyToIImmutableApplicationFunction()) : copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableApplicationFunction, null, 437).CopyToIImmutableApplicationFunction)).ToList());
                // The composition collections copy datapoints through the same scope as
                // HasDatapoint. ToList again forces all of those copies before the scope is
                // disposed.
                IReadOnlyCollection<IImmutableDatapoint> IsComposedBy = new ReadOnlyCollection<IImmutableDatapoint>(copyFrom.IsComposedBy.Select((IDatapoint propertyToCopy) => propertyToCopy is IMutableDatapoint asMutableDatapoint ? copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, () => asMutableDatapoint.CopyToIImmutableDatapoint()) : copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableDatapoint, null, 445).CopyToIImmutableDatapoint)).ToList());
                IReadOnlyCollection<IImmutableDatapoint> IsComposedByInput = new ReadOnlyCollection<IImmutableDatapoint>(copyFrom.IsComposedByInput.Select((IDatapoint propertyToCopy) => propertyToCopy is IMutableDatapoint asMutableDatapoint ? copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, () => asMutableDatapoint.CopyToIImmutableDatapoint()) : copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableDatapoint, null, 453).CopyToIImmutableDatapoint)).ToList());
                IReadOnlyCollection<IImmutableDatapoint> IsComposedByOutput = new ReadOnlyCollection<IImmutableDatapoint>(copyFrom.IsComposedByOutput.Select((IDatapoint propertyToCopy) => propertyToCopy is IMutableDatapoint asMutableDatapoint ? copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, () => asMutableDatapoint.CopyToIImmutableDatapoint()) : copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableDatapoint, null, 461).CopyToIImmutableDatapoint)).ToList());
                // Assignment happens only after every collection has been built, in the same order
                // as the immutable-to-immutable path.
                copyTo._additionalProperties = _additionalProperties;
                copyTo._iri = _iri;
                copyTo.Description = Description;
                copyTo.Title = Title;
                copyTo.ContainsAsset = ContainsAsset;
                copyTo.HasActionpoint = HasActionpoint;
                copyTo.HasDatapoint = HasDatapoint;
                copyTo.HasEventpoint = HasEventpoint;
                copyTo.HasPoint = HasPoint;
                copyTo.IsApplicableFunctionalityOf = IsApplicableFunctionalityOf;
                copyTo.IsComposedBy = IsComposedBy;
                copyTo.IsComposedByInput = IsComposedByInput;
                copyTo.IsComposedByOutput = IsComposedByOutput;
                // The object returned is the one registered in the scope, so other copies made in
                // the same scope may already hold references to it.
                return copyTo;
            }
        }
    }
}
