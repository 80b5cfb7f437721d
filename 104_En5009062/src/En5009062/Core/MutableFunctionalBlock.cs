/*
 * Holds one functional block entity as settable fields and copies it into new mutable or immutable
 * instances. Each public property pairs a backing field with an Iri attribute naming an RDF
 * predicate. Each getter passes its field through MaybeNullForPrototypeOrWhenBaked, and the
 * explicit interface members hand out fresh List snapshots of those getters.
 * CopyToIMutableFunctionalBlock and CopyFromIImmutableFunctionalBlock both start from a blank
 * instance made by the private constructor, register it in a copy scope, then fill every property,
 * passing referenced entities through that same scope. The explicit copy methods of the base
 * interfaces all forward to CopyToIMutableFunctionalBlock or CopyToIImmutableFunctionalBlock, and
 * the latter hands its work to ImmutableFunctionalBlock.
 */
using Cyteza.Kim.Common.TaggedString;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using Cyteza.Kim.Kim.Predefined.Owl;
using System;
using System.Linq;

namespace En5009062.Core
{
    /// <summary>
    /// The class-level Iri attribute ties the type to an RDF class IRI, the same way each
    /// property's Iri ties it to a predicate. The type derives from UniqueKimInstance and
    /// implements IMutableFunctionalBlock, whose base interfaces are satisfied by the explicit
    /// members further down.
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#FunctionalBlock")]
    public class MutableFunctionalBlock : Cyteza.Kim.Kim.Predefined.UniqueKimInstance, IMutableFunctionalBlock
    {
        /// <summary>
        /// Pairs of a string and a dotNetRDF INode; both copy methods build a new list but keep the
        /// same tuples, so the INode objects are shared with the source.
        /// </summary>
        System.Collections.Generic.IList<System.ValueTuple<string, VDS.RDF.INode>> additionalproperties;

        /// <summary>
        /// Identifier string; both copy methods copy the reference, which is enough because .NET
        /// strings cannot change.
        /// </summary>
        string iri;

        /// <summary>
        /// Language-tagged description texts; the list may hold several entries, and a copy gets a
        /// new list holding the same entries.
        /// </summary>
        System.Collections.Generic.IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> description;

        /// <summary>
        /// Stored as nullable although the public constructor and setter take a plain long, so only
        /// an instance made by the private constructor starts with no value here.
        /// </summary>
        System.Nullable<long> interfaceObjectType;

        System.Collections.Generic.IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> title;

        /// <summary>
        /// Unlike the literal lists above, these elements are entities, and the copy methods copy
        /// them one by one through the copy scope instead of sharing them.
        /// </summary>
        System.Collections.Generic.IList<En5009062.Core.IAsset> containsAsset;

        System.Collections.Generic.IList<En5009062.Core.IActionpoint> hasActionpoint;

        System.Collections.Generic.IList<En5009062.Core.IDatapoint> hasDatapoint;

        System.Collections.Generic.IList<En5009062.Core.IEventpoint> hasEventpoint;

        /// <summary>
        /// IPoint is a broader element type than the actionpoint, datapoint and eventpoint lists;
        /// it is copied through its own IPoint/IMutablePoint path.
        /// </summary>
        System.Collections.Generic.IList<En5009062.Core.IPoint> hasPoint;

        System.Collections.Generic.IList<En5009062.Core.IApplicationFunction> isApplicableFunctionalityOf;

        /// <summary>
        /// isComposedBy, isComposedByInput and isComposedByOutput all hold IDatapoint elements and
        /// are copied with the same datapoint path as hasDatapoint.
        /// </summary>
        System.Collections.Generic.IList<En5009062.Core.IDatapoint> isComposedBy;

        System.Collections.Generic.IList<En5009062.Core.IDatapoint> isComposedByInput;

        System.Collections.Generic.IList<En5009062.Core.IDatapoint> isComposedByOutput;

        /// <summary>
        /// This constructor supports strict creation of this class to guarantee that all required parameters are provided at creation.
        /// </summary>
        /// <param name="additionalproperties">_additionalProperties</param>
        /// <param name="iri">_iri / Identifier</param>
        /// <param name="description">Description</param>
        /// <param name="interfaceObjectType">InterfaceObjectType / Interface object type</param>
        /// <param name="title">Title</param>
        /// <param name="containsAsset">&lt;p&gt;Instructs the User-IDE (in our case the CYTEZA-IDE) to access a reference to an asset located inside another knwon entity.
        /// &lt;/p&gt;
        /// &lt;p&gt;Incoming links from entities of type &lt;/p&gt;
        /// &lt;ul&gt;
        ///  &lt;li&gt;DeviceRepresentationAddInOrContainerApp&lt;/li&gt;
        ///  &lt;li&gt;ApplicationCollection&lt;/li&gt;
        /// &lt;/ul&gt;
        /// &lt;p&gt;are followed in order to calculate the set of in-scope assets for a device, which can later be extended.&lt;/p&gt;
        /// &lt;p&gt;Outgoing links to entities of type&lt;/p&gt;
        /// &lt;ul&gt;
        ///  &lt;li&gt;Asset&lt;/li&gt;
        ///  &lt;li&gt;via subproperties &lt;/li&gt;
        ///  &lt;ul&gt;
        ///   &lt;li&gt;containsAddIn&lt;/li&gt;
        ///   &lt;li&gt;containsDescription&lt;/li&gt;
        ///   &lt;li&gt;containsReadme&lt;/li&gt;
        ///  &lt;/ul&gt;
        /// &lt;/ul&gt;
        /// &lt;p&gt;
        /// are followed, and those assets are added.
        /// &lt;/p&gt;</param>
        /// <param name="hasActionpoint">HasActionpoint</param>
        /// <param name="hasDatapoint">HasDatapoint</param>
        /// <param name="hasEventpoint">HasEventpoint</param>
        /// <param name="hasPoint">HasPoint</param>
        /// <param name="isApplicableFunctionalityOf">IsApplicableFunctionalityOf</param>
        /// <param name="isComposedBy">isComposedBy</param>
        /// <param name="isComposedByInput">isComposedByInput</param>
        /// <param name="isComposedByOutput">isComposedByOutput</param>
        public MutableFunctionalBlock(System.Collections.Generic.IList<System.ValueTuple<string, VDS.RDF.INode>> additionalproperties, string iri, System.Collections.Generic.IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> description, long interfaceObjectType, System.Collections.Generic.IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> title, System.Collections.Generic.IList<En5009062.Core.IAsset> containsAsset, System.Collections.Generic.IList<En5009062.Core.IActionpoint> hasActionpoint, System.Collections.Generic.IList<En5009062.Core.IDatapoint> hasDatapoint, System.Collections.Generic.IList<En5009062.Core.IEventpoint> hasEventpoint, System.Collections.Generic.IList<En5009062.Core.IPoint> hasPoint, System.Collections.Generic.IList<En5009062.Core.IApplicationFunction> isApplicableFunctionalityOf, System.Collections.Generic.IList<En5009062.Core.IDatapoint> isComposedBy, System.Collections.Generic.IList<En5009062.Core.IDatapoint> isComposedByInput, System.Collections.Generic.IList<En5009062.Core.IDatapoint> isComposedByOutput)
        {
            // Every argument is stored as given, with no null checks and no defensive copies, so
            // the caller's lists become this object's lists and later edits by the caller show up
            // here.
            this.additionalproperties = additionalproperties;
            this.iri = iri;
            this.description = description;
            // The long converts implicitly to the nullable field, so an object built this way has
            // a value here, and the public setter, which also takes a long, never sets it back to
            // null.
            this.interfaceObjectType = interfaceObjectType;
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
        /// Leaves every field null and interfaceObjectType without a value; being private it is
        /// used only by this class's copy methods, which set every property except Template right
        /// after.
        /// </summary>
        private MutableFunctionalBlock() { }

        /// <summary>
        /// Order values rise with declaration order, from 94 here up to 253 on IsComposedByOutput.
        /// </summary>
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        [Order(94)]
        public System.Collections.Generic.IList<System.ValueTuple<string, VDS.RDF.INode>> _additionalProperties
        {
            // Returns the field through MaybeNullForPrototypeOrWhenBaked rather than directly; the
            // explicit IThing member below wraps this result in a new List, and the List
            // constructor throws ArgumentNullException if the result is null.
            get => additionalproperties.MaybeNullForPrototypeOrWhenBaked();
            // Keeps the given list itself, not a copy, so callers that set a list and keep editing
            // it change this entity.
            set => additionalproperties = value;
        }

        /*                            Implementation of IThing                         */
        System.Collections.Generic.IReadOnlyCollection<System.ValueTuple<string, VDS.RDF.INode>> IThing._additionalProperties => new System.Collections.Generic.List<System.ValueTuple<string, VDS.RDF.INode>>(_additionalProperties);

        [Iri("http://iot.cyteza.org/_iri")]
        [Order(106)]
        public string _iri
        {
            // The explicit IThing._iri member returns this same property, so both read paths run
            // through this getter.
            get => iri.MaybeNullForPrototypeOrWhenBaked();
            set => iri = value;
        }

        /* ------------------------------------------------------------------------------ */
        /*                           Implementation of IThing                             */
        string IThing._iri => this._iri;

        /// <summary>
        /// LiteralType names rdfs:Literal as the datatype of the description values.
        /// </summary>
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        [Order(118)]
        public System.Collections.Generic.IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description
        {
            // IThing.Description is a snapshot: a List built from this result at the moment it is
            // read, so items added to Description later do not appear in a view obtained earlier.
            get => description.MaybeNullForPrototypeOrWhenBaked();
            set => description = value;
        }

        /* ------------------------------------------------------------------------------ */
        /*                           Implementation of IThing                             */
        System.Collections.Generic.IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> IThing.Description => new System.Collections.Generic.List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(Description);

        /// <summary>
        /// The literal type is XML Schema unsignedShort, whose range is 0 to 65535, while the
        /// property is a long; the setter itself accepts any long.
        /// </summary>
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#interfaceObjectType")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#unsignedShort")]
        [Order(131)]
        public long InterfaceObjectType
        {
            // The nullable field goes through MaybeNullForPrototypeOrWhenBaked and comes out as
            // long; IFunctionalBlock.InterfaceObjectType reads through this same getter.
            get => interfaceObjectType.MaybeNullForPrototypeOrWhenBaked();
            set => interfaceObjectType = value;
        }

        /* ------------------------------------------------------------------------------ */
        /*                           Implementation of IFunctionalBlock                   */
        long IFunctionalBlock.InterfaceObjectType => this.InterfaceObjectType;

        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        [Order(144)]
        public System.Collections.Generic.IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title
        {
            // Same pattern as Description: IThing.Title builds a new List from this getter on
            // every read.
            get => title.MaybeNullForPrototypeOrWhenBaked();
            set => title = value;
        }

        /* ------------------------------------------------------------------------------ */
        /*                           Implementation of IThing                             */
        System.Collections.Generic.IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> IThing.Title => new System.Collections.Generic.List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(Title);

        /// <summary>
        /// Because this class implements IAsset, a functional block is itself an IAsset and so may
        /// appear in this list, including in another block's list.
        /// </summary>
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#containsAsset")]
        [Order(157)]
        public System.Collections.Generic.IList<En5009062.Core.IAsset> ContainsAsset
        {
            // The IAsset view copies this list on each read; it is read-only to its holder, and
            // later edits here do not reach snapshots already taken.
            get => containsAsset.MaybeNullForPrototypeOrWhenBaked();
            set => containsAsset = value;
        }

        /* ------------------------------------------------------------------------------ */
        /*                           Implementation of IAsset                             */
        System.Collections.Generic.IReadOnlyCollection<En5009062.Core.IAsset> IAsset.ContainsAsset => new System.Collections.Generic.List<En5009062.Core.IAsset>(ContainsAsset);

        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasActionpoint")]
        [Order(169)]
        public System.Collections.Generic.IList<En5009062.Core.IActionpoint> HasActionpoint
        {
            // This list and the relation lists after it are exposed through IFunctionality, each
            // as a fresh List built from its getter at read time.
            get => hasActionpoint.MaybeNullForPrototypeOrWhenBaked();
            set => hasActionpoint = value;
        }

        /* ------------------------------------------------------------------------------ */
        /*                           Implementation of IFunctionality                     */
        System.Collections.Generic.IReadOnlyCollection<En5009062.Core.IActionpoint> IFunctionality.HasActionpoint => new System.Collections.Generic.List<En5009062.Core.IActionpoint>(HasActionpoint);

        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasDatapoint")]
        [Order(181)]
        public System.Collections.Generic.IList<En5009062.Core.IDatapoint> HasDatapoint
        {
            // HasDatapoint holds the same element type as the three IsComposedBy lists, so a
            // datapoint may be referenced from several of them at once.
            get => hasDatapoint.MaybeNullForPrototypeOrWhenBaked();
            set => hasDatapoint = value;
        }

        /* ------------------------------------------------------------------------------ */
        /*                           Implementation of IFunctionality                     */
        System.Collections.Generic.IReadOnlyCollection<En5009062.Core.IDatapoint> IFunctionality.HasDatapoint => new System.Collections.Generic.List<En5009062.Core.IDatapoint>(HasDatapoint);

        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasEventpoint")]
        [Order(193)]
        public System.Collections.Generic.IList<En5009062.Core.IEventpoint> HasEventpoint
        {
            get => hasEventpoint.MaybeNullForPrototypeOrWhenBaked();
            set => hasEventpoint = value;
        }

        /* ------------------------------------------------------------------------------ */
        /*                           Implementation of IFunctionality                     */
        System.Collections.Generic.IReadOnlyCollection<En5009062.Core.IEventpoint> IFunctionality.HasEventpoint => new System.Collections.Generic.List<En5009062.Core.IEventpoint>(HasEventpoint);

        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasPoint")]
        [Order(205)]
        public System.Collections.Generic.IList<En5009062.Core.IPoint> HasPoint
        {
            get => hasPoint.MaybeNullForPrototypeOrWhenBaked();
            set => hasPoint = value;
        }

        /* ------------------------------------------------------------------------------ */
        /*                           Implementation of IFunctionality                     */
        System.Collections.Generic.IReadOnlyCollection<En5009062.Core.IPoint> IFunctionality.HasPoint => new System.Collections.Generic.List<En5009062.Core.IPoint>(HasPoint);

        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#isApplicableFunctionalityOf")]
        [Order(217)]
        public System.Collections.Generic.IList<En5009062.Core.IApplicationFunction> IsApplicableFunctionalityOf
        {
            get => isApplicableFunctionalityOf.MaybeNullForPrototypeOrWhenBaked();
            set => isApplicableFunctionalityOf = value;
        }

        /* ------------------------------------------------------------------------------ */
        /*                           Implementation of IFunctionality                     */
        System.Collections.Generic.IReadOnlyCollection<En5009062.Core.IApplicationFunction> IFunctionality.IsApplicableFunctionalityOf => new System.Collections.Generic.List<En5009062.Core.IApplicationFunction>(IsApplicableFunctionalityOf);

        /// <summary>
        /// This predicate and the two after it come from the 2020 cyteza ontology namespace, not
        /// the en50090-6-2 core namespace used by the hasX predicates above.
        /// </summary>
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#isComposedBy")]
        [Order(229)]
        public System.Collections.Generic.IList<En5009062.Core.IDatapoint> IsComposedBy
        {
            get => isComposedBy.MaybeNullForPrototypeOrWhenBaked();
            set => isComposedBy = value;
        }

        /* ------------------------------------------------------------------------------ */
        /*                           Implementation of IFunctionality                     */
        System.Collections.Generic.IReadOnlyCollection<En5009062.Core.IDatapoint> IFunctionality.IsComposedBy => new System.Collections.Generic.List<En5009062.Core.IDatapoint>(IsComposedBy);

        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#isComposedByInput")]
        [Order(241)]
        public System.Collections.Generic.IList<En5009062.Core.IDatapoint> IsComposedByInput
        {
            // The explicit IFunctionality member reads this getter and copies it into a new List,
            // like the other relation lists.
            get => isComposedByInput.MaybeNullForPrototypeOrWhenBaked();
            set => isComposedByInput = value;
        }

        /* ------------------------------------------------------------------------------ */
        /*                           Implementation of IFunctionality                     */
        System.Collections.Generic.IReadOnlyCollection<En5009062.Core.IDatapoint> IFunctionality.IsComposedByInput => new System.Collections.Generic.List<En5009062.Core.IDatapoint>(IsComposedByInput);

        /// <summary>
        /// (For Datenpunkt-Schnittstelle interface object, must be DPT_DataPointCompositionRef.) A list of datapoints which together make up the composition represented by this interface object. The order in the list is exactly the order in which the datapoints must be composed to yield the value that the interface object commands. A list item type of Datapoint is used, which is a common super type of AssignedDataPoint and DataPointComposition. If AssignedDataPoint is used, the datapoint must be an input datapoint if the reference is in property isComposedByInput and an output datapoint if the reference is in isComposedByOutput. If DataPointComposition is used, it must be fully commissioned.
        /// </summary>
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#isComposedByOutput")]
        [Order(253)]
        public System.Collections.Generic.IList<En5009062.Core.IDatapoint> IsComposedByOutput
        {
            // Element order carries meaning per the summary above; both copy methods keep it,
            // because Select and ToList preserve sequence order.
            get => isComposedByOutput.MaybeNullForPrototypeOrWhenBaked();
            set => isComposedByOutput = value;
        }

        /* ------------------------------------------------------------------------------ */
        /*                           Implementation of IFunctionality                     */
        System.Collections.Generic.IReadOnlyCollection<En5009062.Core.IDatapoint> IFunctionality.IsComposedByOutput => new System.Collections.Generic.List<En5009062.Core.IDatapoint>(IsComposedByOutput);

        /// <summary>
        /// Auto-property with no Iri or Order attribute; neither copy method sets it, so a copy
        /// starts with Template null.
        /// </summary>
        public Cyteza.Kim.Kim.Predefined.IKimTemplate Template { get; set; }

        /// <summary>
        /// Gets a copy of the current entity as <see cref="IMutableFunctionalBlock"/>.
        /// </summary>
        public IMutableFunctionalBlock CopyToIMutableFunctionalBlock()
        {
            var copyFrom = this;
            // Uses the private constructor, so the copy begins with all fields null and is filled
            // property by property below.
            var copy = new MutableFunctionalBlock();
            // The scope comes from GetOrCreateScope and is disposed when this method returns,
            // after every nested copy made through it.
            using var _copyHelper = Cyteza.Kim.Kim.Predefined.CopyToEntityScope.GetOrCreateScope();
            // The pair is registered before any referenced entity is copied, so the scope already
            // knows this block's copy during all the nested copies below.
            _copyHelper.RegisterCopy(copyFrom, copy);

            // Literal lists get new List instances holding the same tuples and tagged strings, so
            // adding to or removing from the copy's lists leaves the source lists untouched.
            copy._additionalProperties = new System.Collections.Generic.List<System.ValueTuple<string, VDS.RDF.INode>>(copyFrom._additionalProperties);
            copy._iri = copyFrom._iri;
            copy.Description = new System.Collections.Generic.List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(copyFrom.Description);
            // Read through the getter, so the copy receives the long the getter returns and the
            // copy's field holds a value afterwards.
            copy.InterfaceObjectType = copyFrom.InterfaceObjectType;
            copy.Title = new System.Collections.Generic.List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(copyFrom.Title);
            // Each asset goes to the scope with a factory. A mutable element supplies its own
            // CopyToIMutableAsset; any other element is cast to IImmutableAsset, and a failed cast
            // passes null to InvalidOperationWhenNull. The factory is a method group handed over
            // as a delegate, not called here.
            copy.ContainsAsset = new System.Collections.Generic.List<En5009062.Core.IAsset>(copyFrom.ContainsAsset.Select(propertyToCopy => _copyHelper.CopyOrReturnExistingCopy<IAsset, IMutableAsset>(propertyToCopy, (propertyToCopy is not IMutableAsset asMutable)
                    ? Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as En5009062.Core.IImmutableAsset).CopyToIMutableAsset
                    : asMutable.CopyToIMutableAsset)).ToList());
            // Same pattern for actionpoints: an element implementing IMutableActionpoint takes the
            // second branch, so its own CopyToIMutableActionpoint becomes the factory passed to
            // the scope.
            copy.HasActionpoint = new System.Collections.Generic.List<En5009062.Core.IActionpoint>(copyFrom.HasActionpoint.Select(propertyToCopy => _copyHelper.CopyOrReturnExistingCopy<IActionpoint, IMutableActionpoint>(propertyToCopy, (propertyToCopy is not IMutableActionpoint asMutable)
                    ? Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as En5009062.Core.IImmutableActionpoint).CopyToIMutableActionpoint
                    : asMutable.CopyToIMutableActionpoint)).ToList());
            // Datapoints here and in the three IsComposedBy lists go to the same scope, so a
            // datapoint listed in both HasDatapoint and IsComposedByInput is passed to
            // CopyOrReturnExistingCopy twice within one scope.
            copy.HasDatapoint = new System.Collections.Generic.List<En5009062.Core.IDatapoint>(copyFrom.HasDatapoint.Select(propertyToCopy => _copyHelper.CopyOrReturnExistingCopy<IDatapoint, IMutableDatapoint>(propertyToCopy, (propertyToCopy is not IMutableDatapoint asMutable)
                    ? Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as En5009062.Core.IImmutableDatapoint).CopyToIMutableDatapoint
                    : asMutable.CopyToIMutableDatapoint)).ToList());
            copy.HasEventpoint = new System.Collections.Generic.List<En5009062.Core.IEventpoint>(copyFrom.HasEventpoint.Select(propertyToCopy => _copyHelper.CopyOrReturnExistingCopy<IEventpoint, IMutableEventpoint>(propertyToCopy, (propertyToCopy is not IMutableEventpoint asMutable)
                    ? Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as En5009062.Core.IImmutableEventpoint).CopyToIMutableEventpoint
                    : asMutable.CopyToIMutableEventpoint)).ToList());
            copy.HasPoint = new System.Collections.Generic.List<En5009062.Core.IPoint>(copyFrom.HasPoint.Select(propertyToCopy => _copyHelper.CopyOrReturnExistingCopy<IPoint, IMutablePoint>(propertyToCopy, (propertyToCopy is not IMutablePoint asMutable)
                    ? Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as En5009062.Core.IImmutablePoint).CopyToIMutablePoint
                    : asMutable.CopyToIMutablePoint)).ToList());
            // Application functions use their own mutable/immutable interface pair, chosen by the
            // same type test as the lists above.
            copy.IsApplicableFunctionalityOf = new System.Collections.Generic.List<En5009062.Core.IApplicationFunction>(copyFrom.IsApplicableFunctionalityOf.Select(propertyToCopy => _copyHelper.CopyOrReturnExistingCopy<IApplicationFunction, IMutableApplicationFunction>(propertyToCopy, (propertyToCopy is not IMutableApplicationFunction asMutable)
                    ? Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as En5009062.Core.IImmutableApplicationFunction).CopyToIMutableApplicationFunction
                    : asMutable.CopyToIMutableApplicationFunction)).ToList());
            // The Select result is materialised with ToList and then copied again into a new List;
            // either way the copy keeps the source order.
            copy.IsComposedBy = new System.Collections.Generic.List<En5009062.Core.IDatapoint>(copyFrom.IsComposedBy.Select(propertyToCopy => _copyHelper.CopyOrReturnExistingCopy<IDatapoint, IMutableDatapoint>(propertyToCopy, (propertyToCopy is not IMutableDatapoint asMutable)
                    ? Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as En5009062.Core.IImmutableDatapoint).CopyToIMutableDatapoint
                    : asMutable.CopyToIMutableDatapoint)).ToList());
            copy.IsComposedByInput = new System.Collections.Generic.List<En5009062.Core.IDatapoint>(copyFrom.IsComposedByInput.Select(propertyToCopy => _copyHelper.CopyOrReturnExistingCopy<IDatapoint, IMutableDatapoint>(propertyToCopy, (propertyToCopy is not IMutableDatapoint asMutable)
                    ? Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as En5009062.Core.IImmutableDatapoint).CopyToIMutableDatapoint
                    : asMutable.CopyToIMutableDatapoint)).ToList());
            copy.IsComposedByOutput = new System.Collections.Generic.List<En5009062.Core.IDatapoint>(copyFrom.IsComposedByOutput.Select(propertyToCopy => _copyHelper.CopyOrReturnExistingCopy<IDatapoint, IMutableDatapoint>(propertyToCopy, (propertyToCopy is not IMutableDatapoint asMutable)
                    ? Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as En5009062.Core.IImmutableDatapoint).CopyToIMutableDatapoint
                    : asMutable.CopyToIMutableDatapoint)).ToList());

            // The returned object shares no list instance with the source, though literal elements
            // and INode values are shared.
            return copy;
        }

        public IImmutableFunctionalBlock CopyToIImmutableFunctionalBlock()
        {
            // Passes this object to ImmutableFunctionalBlock.CopyFromIMutableFunctionalBlock,
            // where the immutable copy is built.
            return ImmutableFunctionalBlock.CopyFromIMutableFunctionalBlock(this);
        }

        /// <summary>
        /// This and the explicit members below let a caller holding only a base interface still get
        /// a full FunctionalBlock copy, returned typed as that base interface.
        /// </summary>
        IImmutableFunctionality IMutableFunctionality.CopyToIImmutableFunctionality()
        {
            return this.CopyToIImmutableFunctionalBlock();
        }

        IMutableFunctionality IMutableFunctionality.CopyToIMutableFunctionality()
        {
            return this.CopyToIMutableFunctionalBlock();
        }

        /// <summary>
        /// Software-level copies also produce FunctionalBlock instances, mutable or immutable to
        /// match the requested method.
        /// </summary>
        IImmutableSoftware IMutableSoftware.CopyToIImmutableSoftware()
        {
            return this.CopyToIImmutableFunctionalBlock();
        }

        IMutableSoftware IMutableSoftware.CopyToIMutableSoftware()
        {
            return this.CopyToIMutableFunctionalBlock();
        }

        /// <summary>
        /// Asset-level copies forward the same way, so copying a block found in another entity's
        /// ContainsAsset yields a FunctionalBlock, not a plain asset.
        /// </summary>
        IImmutableAsset IMutableAsset.CopyToIImmutableAsset()
        {
            return this.CopyToIImmutableFunctionalBlock();
        }

        IMutableAsset IMutableAsset.CopyToIMutableAsset()
        {
            return this.CopyToIMutableFunctionalBlock();
        }

        /// <summary>
        /// The unqualified IMutableThing here is a different interface from the fully qualified Owl
        /// IMutableThing implemented just below; both forward to the same FunctionalBlock methods.
        /// </summary>
        IImmutableThing IMutableThing.CopyToIImmutableThing()
        {
            return this.CopyToIImmutableFunctionalBlock();
        }

        IMutableThing IMutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutableFunctionalBlock();
        }

        Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIImmutableThing()
        {
            return this.CopyToIImmutableFunctionalBlock();
        }

        Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutableFunctionalBlock();
        }

        /// <summary>
        /// Generic copies through ICodeGeneratedMutableEntity also end in the FunctionalBlock
        /// methods, typed as the generated-entity interfaces.
        /// </summary>
        Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity.CopyToImmutableEntity()
        {
            return this.CopyToIImmutableFunctionalBlock();
        }

        Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity.CopyToMutableEntity()
        {
            return this.CopyToIMutableFunctionalBlock();
        }

        /// <summary>
        /// Builds a mutable block from an immutable one; being internal, it is callable only from
        /// this assembly. It mirrors CopyToIMutableFunctionalBlock, except that the elements are
        /// already immutable interfaces, so no type test or cast is needed.
        /// </summary>
        internal static IMutableFunctionalBlock CopyFromIImmutableFunctionalBlock(IImmutableFunctionalBlock copyFrom)
        {
            var copy = new MutableFunctionalBlock();
            using var _copyHelper = Cyteza.Kim.Kim.Predefined.CopyToEntityScope.GetOrCreateScope();
            // Registers the immutable source against the new mutable copy, as the instance method
            // does for a mutable source, before any nested entity is copied.
            _copyHelper.RegisterCopy(copyFrom, copy);

            // Literal lists are again rebuilt as new List instances holding the same elements.
            copy._additionalProperties = new System.Collections.Generic.List<System.ValueTuple<string, VDS.RDF.INode>>(copyFrom._additionalProperties);
            copy._iri = copyFrom._iri;
            copy.Description = new System.Collections.Generic.List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(copyFrom.Description);
            copy.InterfaceObjectType = copyFrom.InterfaceObjectType;
            copy.Title = new System.Collections.Generic.List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(copyFrom.Title);
            // The lambda parameter is typed IImmutableAsset, so its own CopyToIMutableAsset is
            // passed straight to the scope as the factory.
            copy.ContainsAsset = new System.Collections.Generic.List<En5009062.Core.IAsset>(copyFrom.ContainsAsset.Select(propertyToCopy => _copyHelper.CopyOrReturnExistingCopy<IImmutableAsset, IMutableAsset>(propertyToCopy, propertyToCopy.CopyToIMutableAsset)).ToList());
            copy.HasActionpoint = new System.Collections.Generic.List<En5009062.Core.IActionpoint>(copyFrom.HasActionpoint.Select(propertyToCopy => _copyHelper.CopyOrReturnExistingCopy<IImmutableActionpoint, IMutableActionpoint>(propertyToCopy, propertyToCopy.CopyToIMutableActionpoint)).ToList());
            copy.HasDatapoint = new System.Collections.Generic.List<En5009062.Core.IDatapoint>(copyFrom.HasDatapoint.Select(propertyToCopy => _copyHelper.CopyOrReturnExistingCopy<IImmutableDatapoint, IMutableDatapoint>(propertyToCopy, propertyToCopy.CopyToIMutableDatapoint)).ToList());
            copy.HasEventpoint = new System.Collections.Generic.List<En5009062.Core.IEventpoint>(copyFrom.HasEventpoint.Select(propertyToCopy => _copyHelper.CopyOrReturnExistingCopy<IImmutableEventpoint, IMutableEventpoint>(propertyToCopy, propertyToCopy.CopyToIMutableEventpoint)).ToList());
            copy.HasPoint = new System.Collections.Generic.List<En5009062.Core.IPoint>(copyFrom.HasPoint.Select(propertyToCopy => _copyHelper.CopyOrReturnExistingCopy<IImmutablePoint, IMutablePoint>(propertyToCopy, propertyToCopy.CopyToIMutablePoint)).ToList());
            copy.IsApplicableFunctionalityOf = new System.Collections.Generic.List<En5009062.Core.IApplicationFunction>(copyFrom.IsApplicableFunctionalityOf.Select(propertyToCopy => _copyHelper.CopyOrReturnExistingCopy<IImmutableApplicationFunction, IMutableApplicationFunction>(propertyToCopy, propertyToCopy.CopyToIMutableApplicationFunction)).ToList());
            // IsComposedBy and its input and output variants use the same datapoint conversion as
            // HasDatapoint, within the same scope.
            copy.IsComposedBy = new System.Collections.Generic.List<En5009062.Core.IDatapoint>(copyFrom.IsComposedBy.Select(propertyToCopy => _copyHelper.CopyOrReturnExistingCopy<IImmutableDatapoint, IMutableDatapoint>(propertyToCopy, propertyToCopy.CopyToIMutableDatapoint)).ToList());
            copy.IsComposedByInput = new System.Collections.Generic.List<En5009062.Core.IDatapoint>(copyFrom.IsComposedByInput.Select(propertyToCopy => _copyHelper.CopyOrReturnExistingCopy<IImmutableDatapoint, IMutableDatapoint>(propertyToCopy, propertyToCopy.CopyToIMutableDatapoint)).ToList());
            copy.IsComposedByOutput = new System.Collections.Generic.List<En5009062.Core.IDatapoint>(copyFrom.IsComposedByOutput.Select(propertyToCopy => _copyHelper.CopyOrReturnExistingCopy<IImmutableDatapoint, IMutableDatapoint>(propertyToCopy, propertyToCopy.CopyToIMutableDatapoint)).ToList());

            // As with the instance copy, Template is not set on the result.
            return copy;
        }
    }
}
