/*
 * Holds a read-only Channel entity and makes copies of it. The public constructor stores thirteen
 * collections and an IRI string as given. Each public property reads its field through
 * NullableHelper.Required, and its private setter is used only by this class's copy methods.
 * CopyToIImmutableChannel and CopyFromIMutableChannel both start from the private empty
 * constructor, open or join a CopyToEntityScope and register source and target. They then rebuild
 * every collection while the scope is open and fill the target through the private setters.
 * Mutable copies go through MutableChannel.CopyFromIImmutableChannel, and explicit interface
 * members route every base-level copy call to these Channel-level copies.
 */
using Cyteza.Kim.Common;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using VDS.RDF;
using En5009062.Core;
using Cyteza.Kim.Kim.Predefined;

namespace Ontology.Cyteza
{
    /// <summary>
    /// The class-level Iri attribute ties this type to the Channel class IRI. The property-level
    /// Iri attributes below do the same for each predicate, and LiteralType marks the two
    /// language-tagged text properties.
    /// </summary>
    [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2020/ontology/cyteza#Channel")]
    public class ImmutableChannel: UniqueKimInstance, IImmutableChannel
    {
        /// <summary>
        /// Stores every argument directly, with no copying or checking. A caller that passes a
        /// mutable list behind one of these IReadOnlyCollection parameters and changes it later
        /// also changes what this instance reports, so pass collections that will not change
        /// afterwards.
        /// </summary>
        public ImmutableChannel(IReadOnlyCollection<System.ValueTuple<String, INode>> additionalproperties,String iri,IReadOnlyCollection<ILanguageTaggedString> description,IReadOnlyCollection<ILanguageTaggedString> title,IReadOnlyCollection<IImmutableFunctionalBlock> comprises,IReadOnlyCollection<IImmutableAsset> containsAsset,IReadOnlyCollection<IImmutableActionpoint> hasActionpoint,IReadOnlyCollection<IImmutableDatapoint> hasDatapoint,IReadOnlyCollection<IImmutableEventpoint> hasEventpoint,IReadOnlyCollection<IImmutablePoint> hasPoint,IReadOnlyCollection<IImmutableApplicationFunction> isApplicableFunctionalityOf,IReadOnlyCollection<IImmutableDatapoint> isComposedBy,IReadOnlyCollection<IImmutableDatapoint> isComposedByInput,IReadOnlyCollection<IImmutableDatapoint> isComposedByOutput)
        {
            this.additionalproperties=additionalproperties;
            this.iri=iri;
            this.description=description;
            this.title=title;
            this.comprises=comprises;
            this.containsAsset=containsAsset;
            this.hasActionpoint=hasActionpoint;
            this.hasDatapoint=hasDatapoint;
            this.hasEventpoint=hasEventpoint;
            this.hasPoint=hasPoint;
            this.isApplicableFunctionalityOf=isApplicableFunctionalityOf;
            this.isComposedBy=isComposedBy;
            this.isComposedByInput=isComposedByInput;
            this.isComposedByOutput=isComposedByOutput;
        }

        /// <summary>
        /// Leaves every field null. Being private, it is called only by the two copy methods below,
        /// and both assign every field through the private setters before returning the instance.
        /// </summary>
        ImmutableChannel()
        {
        }

        /// <summary>
        /// Each element pairs a string with a dotNetRDF INode. The tuple is a value type, but the
        /// INode inside it is a reference.
        /// </summary>
        IReadOnlyCollection<System.ValueTuple<String, INode>> additionalproperties;
        String iri;
        IReadOnlyCollection<ILanguageTaggedString> description;
        IReadOnlyCollection<ILanguageTaggedString> title;
        IReadOnlyCollection<IImmutableFunctionalBlock> comprises;
        IReadOnlyCollection<IImmutableAsset> containsAsset;
        IReadOnlyCollection<IImmutableActionpoint> hasActionpoint;
        IReadOnlyCollection<IImmutableDatapoint> hasDatapoint;
        IReadOnlyCollection<IImmutableEventpoint> hasEventpoint;
        IReadOnlyCollection<IImmutablePoint> hasPoint;
        IReadOnlyCollection<IImmutableApplicationFunction> isApplicableFunctionalityOf;
        IReadOnlyCollection<IImmutableDatapoint> isComposedBy;
        IReadOnlyCollection<IImmutableDatapoint> isComposedByInput;
        IReadOnlyCollection<IImmutableDatapoint> isComposedByOutput;
        /// <summary>
        /// The Order attributes carry values that rise in declaration order across the properties
        /// of this class.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(94)]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://iot.cyteza.org/_additionalProperties")]
        public IReadOnlyCollection<System.ValueTuple<String, INode>> _additionalProperties
        {

            // Every getter in the class returns its field through NullableHelper.Required, so no
            // read bypasses that helper, including on an instance made by the private constructor.
            get{ return NullableHelper.Required(additionalproperties);}
            // The private setter lets the copy methods fill an instance created empty; outside
            // this class the property can only be read.
            private set{ additionalproperties=value;}
        }

        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(103)]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://iot.cyteza.org/_iri")]
        public String _iri
        {

            // The IRI is a single string, not a collection, and it goes through the same helper on
            // every read.
            get{ return NullableHelper.Required(iri);}
            private set{ iri=value;}
        }

        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(112)]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://purl.org/dc/terms/description")]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IReadOnlyCollection<ILanguageTaggedString> Description
        {

            get{ return NullableHelper.Required(description);}
            private set{ description=value;}
        }

        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(122)]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://purl.org/dc/terms/title")]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IReadOnlyCollection<ILanguageTaggedString> Title
        {

            get{ return NullableHelper.Required(title);}
            private set{ title=value;}
        }

        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(132)]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2020/ontology/cyteza#comprises")]
        public IReadOnlyCollection<IImmutableFunctionalBlock> Comprises
        {

            get{ return NullableHelper.Required(comprises);}
            private set{ comprises=value;}
        }

        /// <summary>
        /// Returns the same collection object, not a copy. IReadOnlyCollection&lt;T&gt; is
        /// covariant, so the IImmutableFunctionalBlock collection can be handed out as
        /// IReadOnlyCollection&lt;IFunctionalBlock&gt;. Every explicit collection member below
        /// follows this pattern.
        /// </summary>
        IReadOnlyCollection<IFunctionalBlock> IChannel.Comprises
        {

            get{ return Comprises;}

        }

        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(144)]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2023/en50090-6-2/core#containsAsset")]
        public IReadOnlyCollection<IImmutableAsset> ContainsAsset
        {

            get{ return NullableHelper.Required(containsAsset);}
            private set{ containsAsset=value;}
        }

        /// <summary>
        /// This member belongs to IAsset, one of the base interfaces this class implements, and it
        /// exposes the same elements as ContainsAsset.
        /// </summary>
        IReadOnlyCollection<IAsset> IAsset.ContainsAsset
        {

            get{ return ContainsAsset;}

        }

        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(156)]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasActionpoint")]
        public IReadOnlyCollection<IImmutableActionpoint> HasActionpoint
        {

            get{ return NullableHelper.Required(hasActionpoint);}
            private set{ hasActionpoint=value;}
        }

        /// <summary>
        /// The IFunctionality members from here down forward to the typed properties. A caller
        /// using the base interface therefore sees exactly the elements a caller of this class
        /// sees.
        /// </summary>
        IReadOnlyCollection<IActionpoint> IFunctionality.HasActionpoint
        {

            get{ return HasActionpoint;}

        }

        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(168)]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasDatapoint")]
        public IReadOnlyCollection<IImmutableDatapoint> HasDatapoint
        {

            get{ return NullableHelper.Required(hasDatapoint);}
            private set{ hasDatapoint=value;}
        }

        IReadOnlyCollection<IDatapoint> IFunctionality.HasDatapoint
        {

            get{ return HasDatapoint;}

        }

        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(180)]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasEventpoint")]
        public IReadOnlyCollection<IImmutableEventpoint> HasEventpoint
        {

            get{ return NullableHelper.Required(hasEventpoint);}
            private set{ hasEventpoint=value;}
        }

        IReadOnlyCollection<IEventpoint> IFunctionality.HasEventpoint
        {

            get{ return HasEventpoint;}

        }

        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(192)]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasPoint")]
        public IReadOnlyCollection<IImmutablePoint> HasPoint
        {

            get{ return NullableHelper.Required(hasPoint);}
            private set{ hasPoint=value;}
        }

        IReadOnlyCollection<IPoint> IFunctionality.HasPoint
        {

            get{ return HasPoint;}

        }

        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(204)]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2023/en50090-6-2/core#isApplicableFunctionalityOf")]
        public IReadOnlyCollection<IImmutableApplicationFunction> IsApplicableFunctionalityOf
        {

            get{ return NullableHelper.Required(isApplicableFunctionalityOf);}
            private set{ isApplicableFunctionalityOf=value;}
        }

        IReadOnlyCollection<IApplicationFunction> IFunctionality.IsApplicableFunctionalityOf
        {

            get{ return IsApplicableFunctionalityOf;}

        }

        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(216)]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2020/ontology/cyteza#isComposedBy")]
        public IReadOnlyCollection<IImmutableDatapoint> IsComposedBy
        {

            get{ return NullableHelper.Required(isComposedBy);}
            private set{ isComposedBy=value;}
        }

        IReadOnlyCollection<IDatapoint> IFunctionality.IsComposedBy
        {

            get{ return IsComposedBy;}

        }

        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(228)]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2020/ontology/cyteza#isComposedByInput")]
        public IReadOnlyCollection<IImmutableDatapoint> IsComposedByInput
        {

            get{ return NullableHelper.Required(isComposedByInput);}
            private set{ isComposedByInput=value;}
        }

        IReadOnlyCollection<IDatapoint> IFunctionality.IsComposedByInput
        {

            get{ return IsComposedByInput;}

        }

        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(240)]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2020/ontology/cyteza#isComposedByOutput")]
        public IReadOnlyCollection<IImmutableDatapoint> IsComposedByOutput
        {

            get{ return NullableHelper.Required(isComposedByOutput);}
            private set{ isComposedByOutput=value;}
        }

        IReadOnlyCollection<IDatapoint> IFunctionality.IsComposedByOutput
        {

            get{ return IsComposedByOutput;}

        }

        /// <summary>
        /// Builds a new immutable channel. Its literal collections are fresh snapshots, and its
        /// entity collections hold whatever CopyOrReturnExistingCopy returns for each related
        /// entity, not the original entities.
        /// </summary>
        public IImmutableChannel CopyToIImmutableChannel()
        {
            var copyFrom = this;
            // copyTo keeps every field null until the assignments that follow the construction of
            // all collections.
            var copyTo = new ImmutableChannel();
            {
                // GetOrCreateScope lets a copy started inside another copy share one scope, so
                // entities reached along several paths are handled by the same scope. The using
                // block calls Dispose on it when this method leaves.
                using (CopyToEntityScope scope = CopyToEntityScope.GetOrCreateScope())
                {
                    // The pair is registered before any child is copied. It is therefore already
                    // in the scope when the child copies below call CopyOrReturnExistingCopy,
                    // including a child whose own copy leads back to this channel.
                    scope.RegisterCopy(copyFrom, copyTo);
                    // ToList takes a snapshot and ReadOnlyCollection wraps it. The tuples are
                    // copied as values, but each INode is the same object. Description and Title
                    // are snapshotted the same way and share their tagged-string elements with the
                    // source.
                    IReadOnlyCollection<System.ValueTuple<String, INode>> additionalproperties = new ReadOnlyCollection<System.ValueTuple<String, INode>>(copyFrom._additionalProperties.ToList());
                    // Strings are immutable in .NET, so sharing the reference is enough here.
                    String iri = copyFrom._iri;
                    IReadOnlyCollection<ILanguageTaggedString> description = new ReadOnlyCollection<ILanguageTaggedString>(copyFrom.Description.ToList());
                    IReadOnlyCollection<ILanguageTaggedString> title = new ReadOnlyCollection<ILanguageTaggedString>(copyFrom.Title.ToList());
                    // Each related entity goes to scope.CopyOrReturnExistingCopy together with a
                    // lambda that calls the entity's own typed copy method. The lambda is passed,
                    // not invoked, so the call is left to CopyOrReturnExistingCopy. ToList matters
                    // because Select is lazy: without it, these calls would run only when the
                    // collection was first enumerated, after the using block had disposed the
                    // scope. An empty source gives an empty result.
                    IReadOnlyCollection<IImmutableFunctionalBlock> comprises = new ReadOnlyCollection<IImmutableFunctionalBlock>(copyFrom.Comprises.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, copyPropertyToTo: () => propertyToCopy.CopyToIImmutableFunctionalBlock())).ToList());
                    IReadOnlyCollection<IImmutableAsset> containsAsset = new ReadOnlyCollection<IImmutableAsset>(copyFrom.ContainsAsset.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, copyPropertyToTo: () => propertyToCopy.CopyToIImmutableAsset())).ToList());
                    IReadOnlyCollection<IImmutableActionpoint> hasActionpoint = new ReadOnlyCollection<IImmutableActionpoint>(copyFrom.HasActionpoint.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, copyPropertyToTo: () => propertyToCopy.CopyToIImmutableActionpoint())).ToList());
                    // hasDatapoint and the three isComposedBy collections all hold
                    // IImmutableDatapoint and use the same scope. A datapoint listed in several of
                    // them is therefore passed to CopyOrReturnExistingCopy as the same source each
                    // time.
                    IReadOnlyCollection<IImmutableDatapoint> hasDatapoint = new ReadOnlyCollection<IImmutableDatapoint>(copyFrom.HasDatapoint.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, copyPropertyToTo: () => propertyToCopy.CopyToIImmutableDatapoint())).ToList());
                    IReadOnlyCollection<IImmutableEventpoint> hasEventpoint = new ReadOnlyCollection<IImmutableEventpoint>(copyFrom.HasEventpoint.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, copyPropertyToTo: () => propertyToCopy.CopyToIImmutableEventpoint())).ToList());
                    IReadOnlyCollection<IImmutablePoint> hasPoint = new ReadOnlyCollection<IImmutablePoint>(copyFrom.HasPoint.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, copyPropertyToTo: () => propertyToCopy.CopyToIImmutablePoint())).ToList());
                    // Same pattern as the lines above, using the application function's own
                    // CopyToIImmutableApplicationFunction.
                    IReadOnlyCollection<IImmutableApplicationFunction> isApplicableFunctionalityOf = new ReadOnlyCollection<IImmutableApplicationFunction>(copyFrom.IsApplicableFunctionalityOf.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, copyPropertyToTo: () => propertyToCopy.CopyToIImmutableApplicationFunction())).ToList());
                    IReadOnlyCollection<IImmutableDatapoint> isComposedBy = new ReadOnlyCollection<IImmutableDatapoint>(copyFrom.IsComposedBy.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, copyPropertyToTo: () => propertyToCopy.CopyToIImmutableDatapoint())).ToList());
                    IReadOnlyCollection<IImmutableDatapoint> isComposedByInput = new ReadOnlyCollection<IImmutableDatapoint>(copyFrom.IsComposedByInput.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, copyPropertyToTo: () => propertyToCopy.CopyToIImmutableDatapoint())).ToList());
                    IReadOnlyCollection<IImmutableDatapoint> isComposedByOutput = new ReadOnlyCollection<IImmutableDatapoint>(copyFrom.IsComposedByOutput.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, copyPropertyToTo: () => propertyToCopy.CopyToIImmutableDatapoint())).ToList());
                    // Fields are set only after every collection is built. If a child copy throws,
                    // the method exits before these assignments and copyTo is not returned.
                    copyTo._additionalProperties=additionalproperties;
                    copyTo._iri=iri;
                    copyTo.Description=description;
                    copyTo.Title=title;
                    copyTo.Comprises=comprises;
                    copyTo.ContainsAsset=containsAsset;
                    copyTo.HasActionpoint=hasActionpoint;
                    copyTo.HasDatapoint=hasDatapoint;
                    copyTo.HasEventpoint=hasEventpoint;
                    copyTo.HasPoint=hasPoint;
                    copyTo.IsApplicableFunctionalityOf=isApplicableFunctionalityOf;
                    copyTo.IsComposedBy=isComposedBy;
                    copyTo.IsComposedByInput=isComposedByInput;
                    copyTo.IsComposedByOutput=isComposedByOutput;
                    // Returning from inside the using block still disposes the scope before the
                    // caller receives copyTo.
                    return copyTo;
                }
            }
        }

        /// <summary>
        /// Delegates to MutableChannel.CopyFromIImmutableChannel, the mutable counterpart of
        /// CopyFromIMutableChannel below.
        /// </summary>
        public IMutableChannel CopyToIMutableChannel()
        {
            return MutableChannel.CopyFromIImmutableChannel(this);
        }

        /// <summary>
        /// Each base interface's copy method is implemented explicitly and forwards to the
        /// Channel-level copy. Copying through IImmutableFunctionality, IImmutableSoftware,
        /// IImmutableAsset or either IImmutableThing therefore yields a full channel with all its
        /// collections. The cast calls the public CopyToIImmutableChannel through the interface.
        /// </summary>
        IImmutableFunctionality IImmutableFunctionality.CopyToIImmutableFunctionality()
        {
            return ((IImmutableChannel)this).CopyToIImmutableChannel();
        }

        /// <summary>
        /// The mutable counterpart: every base-level mutable copy also comes back as a full channel
        /// built by MutableChannel.
        /// </summary>
        IMutableFunctionality IImmutableFunctionality.CopyToIMutableFunctionality()
        {
            return ((IImmutableChannel)this).CopyToIMutableChannel();
        }

        IImmutableSoftware IImmutableSoftware.CopyToIImmutableSoftware()
        {
            return ((IImmutableChannel)this).CopyToIImmutableChannel();
        }

        IMutableSoftware IImmutableSoftware.CopyToIMutableSoftware()
        {
            return ((IImmutableChannel)this).CopyToIMutableChannel();
        }

        IImmutableAsset IImmutableAsset.CopyToIImmutableAsset()
        {
            return ((IImmutableChannel)this).CopyToIImmutableChannel();
        }

        IMutableAsset IImmutableAsset.CopyToIMutableAsset()
        {
            return ((IImmutableChannel)this).CopyToIMutableChannel();
        }

        IImmutableThing IImmutableThing.CopyToIImmutableThing()
        {
            return ((IImmutableChannel)this).CopyToIImmutableChannel();
        }

        IMutableThing IImmutableThing.CopyToIMutableThing()
        {
            return ((IImmutableChannel)this).CopyToIMutableChannel();
        }

        /// <summary>
        /// Two distinct IImmutableThing interfaces are implemented: the unqualified one above and
        /// the Owl one written here with its full namespace. Both map to the same channel copies.
        /// </summary>
        global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIImmutableThing()
        {
            return ((IImmutableChannel)this).CopyToIImmutableChannel();
        }

        global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIMutableThing()
        {
            return ((IImmutableChannel)this).CopyToIMutableChannel();
        }

        /// <summary>
        /// The untyped ICodeGeneratedImmutableEntity copy methods also route to the Channel-level
        /// copies.
        /// </summary>
        ICodeGeneratedImmutableEntity ICodeGeneratedImmutableEntity.CopyToImmutableEntity()
        {
            return ((IImmutableChannel)this).CopyToIImmutableChannel();
        }

        ICodeGeneratedMutableEntity ICodeGeneratedImmutableEntity.CopyToMutableEntity()
        {
            return ((IImmutableChannel)this).CopyToIMutableChannel();
        }

        /// <summary>
        /// Builds an immutable channel from a mutable one. Like CopyToIImmutableChannel, it starts
        /// from the private constructor, registers the source before copying any child, and sets
        /// fields only after all collections are built.
        /// </summary>
        internal static IImmutableChannel CopyFromIMutableChannel(IMutableChannel copyFrom)
        {
            // Static, yet it can call the private constructor and setters because it is a member
            // of this class.
            var copyTo = new ImmutableChannel();
            {
                using (CopyToEntityScope scope = CopyToEntityScope.GetOrCreateScope())
                {
                    // The mutable source is the key registered for copyTo. A child whose own copy
                    // leads back to that mutable source finds this pair already in the scope.
                    scope.RegisterCopy(copyFrom, copyTo);
                    // The literal collections and the IRI are snapshotted exactly as in
                    // CopyToIImmutableChannel.
                    IReadOnlyCollection<System.ValueTuple<String, INode>> additionalproperties = new ReadOnlyCollection<System.ValueTuple<String, INode>>(copyFrom._additionalProperties.ToList());
                    String iri = copyFrom._iri;
                    IReadOnlyCollection<ILanguageTaggedString> description = new ReadOnlyCollection<ILanguageTaggedString>(copyFrom.Description.ToList());
                    IReadOnlyCollection<ILanguageTaggedString> title = new ReadOnlyCollection<ILanguageTaggedString>(copyFrom.Title.ToList());
                    // An element of a mutable channel may be mutable or immutable, and the
                    // IMutableFunctionalBlock test runs first. A mutable element is copied through
                    // a deferred lambda. Otherwise the as cast to IImmutableFunctionalBlock goes
                    // to NullableHelper.InvalidOperationWhenNull, and its result supplies the
                    // method group. A method group's receiver is evaluated when the argument is
                    // built, so that helper runs for every non-mutable element before
                    // CopyOrReturnExistingCopy is called. An element of neither type reaches the
                    // helper as null.
                    IReadOnlyCollection<IImmutableFunctionalBlock> comprises = new ReadOnlyCollection<IImmutableFunctionalBlock>(copyFrom.Comprises.Select(propertyToCopy => propertyToCopy is IMutableFunctionalBlock propertyToCopyUnScoped ? scope.CopyOrReturnExistingCopy(propertyToCopy, copyPropertyToTo: () => propertyToCopyUnScoped.CopyToIImmutableFunctionalBlock()) : scope.CopyOrReturnExistingCopy(propertyToCopy, copyPropertyToTo: NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableFunctionalBlock).CopyToIImmutableFunctionalBlock)).ToList());
                    // Example: if ContainsAsset holds a mutable asset a followed by an immutable
                    // asset b, a takes the lambda branch and b the method-group branch. Both go
                    // through the same scope, and because Select preserves order, the result lists
                    // their results in that order.
                    IReadOnlyCollection<IImmutableAsset> containsAsset = new ReadOnlyCollection<IImmutableAsset>(copyFrom.ContainsAsset.Select(propertyToCopy => propertyToCopy is IMutableAsset propertyToCopyUnScoped ? scope.CopyOrReturnExistingCopy(propertyToCopy, copyPropertyToTo: () => propertyToCopyUnScoped.CopyToIImmutableAsset()) : scope.CopyOrReturnExistingCopy(propertyToCopy, copyPropertyToTo: NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableAsset).CopyToIImmutableAsset)).ToList());
                    IReadOnlyCollection<IImmutableActionpoint> hasActionpoint = new ReadOnlyCollection<IImmutableActionpoint>(copyFrom.HasActionpoint.Select(propertyToCopy => propertyToCopy is IMutableActionpoint propertyToCopyUnScoped ? scope.CopyOrReturnExistingCopy(propertyToCopy, copyPropertyToTo: () => propertyToCopyUnScoped.CopyToIImmutableActionpoint()) : scope.CopyOrReturnExistingCopy(propertyToCopy, copyPropertyToTo: NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableActionpoint).CopyToIImmutableActionpoint)).ToList());
                    IReadOnlyCollection<IImmutableDatapoint> hasDatapoint = new ReadOnlyCollection<IImmutableDatapoint>(copyFrom.HasDatapoint.Select(propertyToCopy => propertyToCopy is IMutableDatapoint propertyToCopyUnScoped ? scope.CopyOrReturnExistingCopy(propertyToCopy, copyPropertyToTo: () => propertyToCopyUnScoped.CopyToIImmutableDatapoint()) : scope.CopyOrReturnExistingCopy(propertyToCopy, copyPropertyToTo: NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableDatapoint).CopyToIImmutableDatapoint)).ToList());
                    IReadOnlyCollection<IImmutableEventpoint> hasEventpoint = new ReadOnlyCollection<IImmutableEventpoint>(copyFrom.HasEventpoint.Select(propertyToCopy => propertyToCopy is IMutableEventpoint propertyToCopyUnScoped ? scope.CopyOrReturnExistingCopy(propertyToCopy, copyPropertyToTo: () => propertyToCopyUnScoped.CopyToIImmutableEventpoint()) : scope.CopyOrReturnExistingCopy(propertyToCopy, copyPropertyToTo: NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableEventpoint).CopyToIImmutableEventpoint)).ToList());
                    IReadOnlyCollection<IImmutablePoint> hasPoint = new ReadOnlyCollection<IImmutablePoint>(copyFrom.HasPoint.Select(propertyToCopy => propertyToCopy is IMutablePoint propertyToCopyUnScoped ? scope.CopyOrReturnExistingCopy(propertyToCopy, copyPropertyToTo: () => propertyToCopyUnScoped.CopyToIImmutablePoint()) : scope.CopyOrReturnExistingCopy(propertyToCopy, copyPropertyToTo: NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutablePoint).CopyToIImmutablePoint)).ToList());
                    // The remaining collections repeat the two-branch pattern with their own
                    // interface pair. The four datapoint collections share IMutableDatapoint and
                    // IImmutableDatapoint.
                    IReadOnlyCollection<IImmutableApplicationFunction> isApplicableFunctionalityOf = new ReadOnlyCollection<IImmutableApplicationFunction>(copyFrom.IsApplicableFunctionalityOf.Select(propertyToCopy => propertyToCopy is IMutableApplicationFunction propertyToCopyUnScoped ? scope.CopyOrReturnExistingCopy(propertyToCopy, copyPropertyToTo: () => propertyToCopyUnScoped.CopyToIImmutableApplicationFunction()) : scope.CopyOrReturnExistingCopy(propertyToCopy, copyPropertyToTo: NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableApplicationFunction).CopyToIImmutableApplicationFunction)).ToList());
                    IReadOnlyCollection<IImmutableDatapoint> isComposedBy = new ReadOnlyCollection<IImmutableDatapoint>(copyFrom.IsComposedBy.Select(propertyToCopy => propertyToCopy is IMutableDatapoint propertyToCopyUnScoped ? scope.CopyOrReturnExistingCopy(propertyToCopy, copyPropertyToTo: () => propertyToCopyUnScoped.CopyToIImmutableDatapoint()) : scope.CopyOrReturnExistingCopy(propertyToCopy, copyPropertyToTo: NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableDatapoint).CopyToIImmutableDatapoint)).ToList());
                    IReadOnlyCollection<IImmutableDatapoint> isComposedByInput = new ReadOnlyCollection<IImmutableDatapoint>(copyFrom.IsComposedByInput.Select(propertyToCopy => propertyToCopy is IMutableDatapoint propertyToCopyUnScoped ? scope.CopyOrReturnExistingCopy(propertyToCopy, copyPropertyToTo: () => propertyToCopyUnScoped.CopyToIImmutableDatapoint()) : scope.CopyOrReturnExistingCopy(propertyToCopy, copyPropertyToTo: NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableDatapoint).CopyToIImmutableDatapoint)).ToList());
                    // ToList again forces every copy while the scope opened above is still live.
                    IReadOnlyCollection<IImmutableDatapoint> isComposedByOutput = new ReadOnlyCollection<IImmutableDatapoint>(copyFrom.IsComposedByOutput.Select(propertyToCopy => propertyToCopy is IMutableDatapoint propertyToCopyUnScoped ? scope.CopyOrReturnExistingCopy(propertyToCopy, copyPropertyToTo: () => propertyToCopyUnScoped.CopyToIImmutableDatapoint()) : scope.CopyOrReturnExistingCopy(propertyToCopy, copyPropertyToTo: NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableDatapoint).CopyToIImmutableDatapoint)).ToList());
                    // copyTo is an ImmutableChannel, so the private setters are available here
                    // even though the method is static.
                    copyTo._additionalProperties=additionalproperties;
                    copyTo._iri=iri;
                    copyTo.Description=description;
                    copyTo.Title=title;
                    copyTo.Comprises=comprises;
                    copyTo.ContainsAsset=containsAsset;
                    copyTo.HasActionpoint=hasActionpoint;
                    copyTo.HasDatapoint=hasDatapoint;
                    copyTo.HasEventpoint=hasEventpoint;
                    copyTo.HasPoint=hasPoint;
                    copyTo.IsApplicableFunctionalityOf=isApplicableFunctionalityOf;
                    copyTo.IsComposedBy=isComposedBy;
                    copyTo.IsComposedByInput=isComposedByInput;
                    copyTo.IsComposedByOutput=isComposedByOutput;
                    // As in the other copy method, the using block disposes the scope before the
                    // caller receives copyTo.
                    return copyTo;
                }
            }
        }
    }
}
