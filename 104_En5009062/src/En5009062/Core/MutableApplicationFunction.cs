/*
 * MutableApplicationFunction is a mutable, settable record for an application-function entity,
 * with each property tied by attributes to an RDF IRI. Each property pairs a public get/set backed
 * by a field with an explicit read-only interface view, and the list views hand out a fresh List
 * copy on every read. The copy methods build a new mutable instance inside a scope taken from
 * CopyToEntityScope. They copy literal lists into new lists that still share their elements, and
 * they copy referenced entities one by one through the scope. Converting to the immutable form,
 * and building this type from an immutable one, runs through the matching static copy methods.
 */
namespace En5009062.Core
{
    using En5009062.Tag;
    using Cyteza.Kim.Common;
    using Cyteza.Kim.Common.TaggedString.Interfaces;
    using Cyteza.Kim.Kim.AttributeAnnotations;
    using Cyteza.Kim.Kim.Predefined;
    using Ontology.Cyteza;
    using VDS.RDF;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using Owl = Cyteza.Kim.Kim.Predefined.Owl;

    /// <summary>
    /// The class declares IMutableApplicationFunction, and many explicit members below implement
    /// inherited interfaces such as IThing, IAspect and IApplicationFunction. Callers can reach the
    /// same data through any of those views.
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#ApplicationFunction")]
    public class MutableApplicationFunction : UniqueKimInstance, IMutableApplicationFunction
    {
        /// <summary>
        /// Holds extra (key, node) pairs that have no typed property of their own. The nodes are
        /// dotNetRDF INode values, and the getter passes this list through the KimBakeableHelper
        /// call instead of returning it as it is.
        /// </summary>
        private IList<(string, INode)> additionalproperties;
        private string iri;
        /// <summary>
        /// These are literal-valued lists. Comment holds plain strings, while description and title
        /// hold language-tagged strings, so one entity can carry text in several languages.
        /// </summary>
        private IList<string> comment;
        private IList<ILanguageTaggedString> description;
        /// <summary>
        /// These are single-valued strings, unlike the list fields. Their getters return the field
        /// as it is, so null comes back unchanged when nothing was set.
        /// </summary>
        private string number;
        private string state;
        private IList<ILanguageTaggedString> title;
        /// <summary>
        /// These fields hold references to other entities. The two copy methods deep-copy each
        /// element through the scope, unlike the literal lists above, whose elements are shared.
        /// </summary>
        private IList<IPhenomenonQualityKind> actsOnPhenomenonQualityKind;
        private IList<IEquipmentQualityKind> adjustsEquipmentQualityKind;
        private IList<IPoint> groups;
        private IList<IFunctionPoint> hasFunctionPoint;
        private IList<IQualityKind> hasQualityKind;
        private IList<IEquipmentQualityKind> measuresEquipmentQualityKind;
        private IList<IPhenomenonQualityKind> observesPhenomenonQualityKind;
        private IList<ITrade> operatesForTrade;

        /// <summary>
        /// The constructor stores each argument reference directly with no defensive copy, so any
        /// later change the caller makes to a passed list shows up in this instance. Null arguments
        /// are accepted as they are.
        /// </summary>
        public MutableApplicationFunction(IList<(string, INode)> additionalproperties, string iri, IList<string> comment, IList<ILanguageTaggedString> description, string number, string state, IList<ILanguageTaggedString> title, IList<IPhenomenonQualityKind> actsOnPhenomenonQualityKind, IList<IEquipmentQualityKind> adjustsEquipmentQualityKind, IList<IPoint> groups, IList<IFunctionPoint> hasFunctionPoint, IList<IQualityKind> hasQualityKind, IList<IEquipmentQualityKind> measuresEquipmentQualityKind, IList<IPhenomenonQualityKind> observesPhenomenonQualityKind, IList<ITrade> operatesForTrade)
        {
            this.additionalproperties = additionalproperties;
            this.iri = iri;
            this.comment = comment;
            this.description = description;
            this.number = number;
            this.state = state;
            this.title = title;
            this.actsOnPhenomenonQualityKind = actsOnPhenomenonQualityKind;
            this.adjustsEquipmentQualityKind = adjustsEquipmentQualityKind;
            this.groups = groups;
            this.hasFunctionPoint = hasFunctionPoint;
            this.hasQualityKind = hasQualityKind;
            this.measuresEquipmentQualityKind = measuresEquipmentQualityKind;
            this.observesPhenomenonQualityKind = observesPhenomenonQualityKind;
            this.operatesForTrade = operatesForTrade;
        }

        /// <summary>
        /// Only the copy methods use this constructor. Every field stays null here until those
        /// methods assign it through the property setters.
        /// </summary>
        private MutableApplicationFunction()
        {
        }

        /// <summary>
        /// Get and set http://iot.cyteza.org/_additionalProperties which is mapped as an additional properties.
        /// </summary>
        [Order(98)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public IList<(string, INode)> _additionalProperties
        {
            get
            {
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(this.additionalproperties); // As this is an additionalProperties, MaybeNullForPrototypeOrWhenBaked is needeed when there is no value.
            }

            set
            {
                this.additionalproperties = value;
            }
        }

        /// <summary>
        /// See http://iot.cyteza.org/_additionalProperties which is mapped as an additional properties.
        /// </summary>
        IReadOnlyCollection<(string, INode)> IThing._additionalProperties
        {
            get
            {
                // ToList builds a new List every time this view is read, so callers get a snapshot
                // and changes to it don't reach the backing field. If the public getter yields
                // null, ToList throws ArgumentNullException.
                return this._additionalProperties.ToList();
            }
        }

        /// <summary>
        /// Get and set http://iot.cyteza.org/_iri which is mapped as a datatype property.
        /// </summary>
        [Order(110)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri
        {
            get
            {
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(this.iri); // As this is an Iri, MaybeNullForPrototypeOrWhenBaked is needeed when there is no value.
            }

            set
            {
                this.iri = value;
            }
        }

        /// <summary>
        /// See http://iot.cyteza.org/_iri which is mapped as a datatype property.
        /// </summary>
        string IThing._iri
        {
            get
            {
                // Routing through the public _iri getter keeps the KimBakeableHelper step in force
                // for this interface view too, instead of reading the field directly.
                return this._iri;
            }
        }

        /// <summary>
        /// Get and set http://schema.cyteza.org/2023/en50090-6-2/core#comment which is mapped to an OWL dataproperty.
        /// </summary>
        [Order(122)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public IList<string> Comment
        {
            get
            {
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(this.comment); // As this is a ValueEnumerable, MaybeNullForPrototypeOrWhenBaked is needeed when there is no list.
            }

            set
            {
                this.comment = value;
            }
        }

        /// <summary>
        /// See http://schema.cyteza.org/2023/en50090-6-2/core#comment which is mapped to an OWL dataproperty.
        /// </summary>
        IReadOnlyCollection<string> IApplicationFunction.Comment
        {
            get
            {
                // The explicit view widens IList to IReadOnlyCollection through a copied list.
                // Adding or removing items through the interface is not possible, but the string
                // elements are the same ones held by the field.
                return this.Comment.ToList();
            }
        }

        /// <summary>
        /// Get and set http://purl.org/dc/terms/description which is mapped to an OWL dataproperty.
        /// </summary>
        [Order(135)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IList<ILanguageTaggedString> Description
        {
            get
            {
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(this.description); // As this is a ValueEnumerable, MaybeNullForPrototypeOrWhenBaked is needeed when there is no list.
            }

            set
            {
                this.description = value;
            }
        }

        /// <summary>
        /// See http://purl.org/dc/terms/description which is mapped to an OWL dataproperty.
        /// </summary>
        IReadOnlyCollection<ILanguageTaggedString> IThing.Description
        {
            get
            {
                return this.Description.ToList();
            }
        }

        /// <summary>
        /// Get and set http://schema.cyteza.org/2023/en50090-6-2/core#number which is mapped to an OWL dataproperty.
        /// </summary>
        [Order(148)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#number")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string Number
        {
            get
            {
                // Unlike the list properties, Number skips KimBakeableHelper and returns the raw
                // field, so a null number is returned as null.
                return this.number;
            }

            set
            {
                this.number = value;
            }
        }

        /// <summary>
        /// See http://schema.cyteza.org/2023/en50090-6-2/core#number which is mapped to an OWL dataproperty.
        /// </summary>
        string IApplicationFunction.Number
        {
            get
            {
                return this.Number;
            }
        }

        /// <summary>
        /// Get and set http://schema.cyteza.org/2023/en50090-6-2/core#state which is mapped to an OWL dataproperty.
        /// </summary>
        [Order(161)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#state")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string State
        {
            get
            {
                // State is handled the same way as Number: it reads and writes the raw field with
                // no helper involved.
                return this.state;
            }

            set
            {
                this.state = value;
            }
        }

        /// <summary>
        /// See http://schema.cyteza.org/2023/en50090-6-2/core#state which is mapped to an OWL dataproperty.
        /// </summary>
        string IApplicationFunction.State
        {
            get
            {
                return this.State;
            }
        }

        /// <summary>
        /// Get and set http://purl.org/dc/terms/title which is mapped to an OWL dataproperty.
        /// </summary>
        [Order(174)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IList<ILanguageTaggedString> Title
        {
            get
            {
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(this.title); // As this is a ValueEnumerable, MaybeNullForPrototypeOrWhenBaked is needeed when there is no list.
            }

            set
            {
                this.title = value;
            }
        }

        /// <summary>
        /// See http://purl.org/dc/terms/title which is mapped to an OWL dataproperty.
        /// </summary>
        IReadOnlyCollection<ILanguageTaggedString> IThing.Title
        {
            get
            {
                return this.Title.ToList();
            }
        }

        /// <summary>
        /// Get and set http://schema.cyteza.org/2020/ontology/cyteza#actsOnPhenomenonQualityKind which is mapped to a list-valued property.
        /// </summary>
        [Order(187)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#actsOnPhenomenonQualityKind")]
        public IList<IPhenomenonQualityKind> ActsOnPhenomenonQualityKind
        {
            get
            {
                // Every reference-list getter uses the same helper call as the literal lists, so
                // the prototype/baked handling applies the same way to entity references.
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(this.actsOnPhenomenonQualityKind); // As this is a ValueEnumerable, MaybeNullForPrototypeOrWhenBaked is needeed when there is no list.
            }

            set
            {
                this.actsOnPhenomenonQualityKind = value;
            }
        }

        /// <summary>
        /// See http://schema.cyteza.org/2020/ontology/cyteza#actsOnPhenomenonQualityKind which is mapped to a list-valued property.
        /// </summary>
        IReadOnlyCollection<IPhenomenonQualityKind> IApplicationFunction.ActsOnPhenomenonQualityKind
        {
            get
            {
                // The snapshot copies only the list. The IPhenomenonQualityKind objects in it are
                // the same instances that this entity holds.
                return this.ActsOnPhenomenonQualityKind.ToList();
            }
        }

        /// <summary>
        /// Get and set http://schema.cyteza.org/2020/ontology/cyteza#adjustsEquipmentQualityKind which is mapped to a list-valued property.
        /// </summary>
        [Order(199)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#adjustsEquipmentQualityKind")]
        public IList<IEquipmentQualityKind> AdjustsEquipmentQualityKind
        {
            get
            {
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(this.adjustsEquipmentQualityKind); // As this is a ValueEnumerable, MaybeNullForPrototypeOrWhenBaked is needeed when there is no list.
            }

            set
            {
                this.adjustsEquipmentQualityKind = value;
            }
        }

        /// <summary>
        /// See http://schema.cyteza.org/2020/ontology/cyteza#adjustsEquipmentQualityKind which is mapped to a list-valued property.
        /// </summary>
        IReadOnlyCollection<IEquipmentQualityKind> IApplicationFunction.AdjustsEquipmentQualityKind
        {
            get
            {
                return this.AdjustsEquipmentQualityKind.ToList();
            }
        }

        /// <summary>
        /// Get and set http://schema.cyteza.org/2023/en50090-6-2/core#groups which is mapped to a list-valued property.
        /// </summary>
        [Order(211)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#groups")]
        public IList<IPoint> Groups
        {
            get
            {
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(this.groups); // As this is a ValueEnumerable, MaybeNullForPrototypeOrWhenBaked is needeed when there is no list.
            }

            set
            {
                this.groups = value;
            }
        }

        /// <summary>
        /// See http://schema.cyteza.org/2023/en50090-6-2/core#groups which is mapped to a list-valued property.
        /// </summary>
        IReadOnlyCollection<IPoint> IAspect.Groups
        {
            get
            {
                // Groups is exposed through IAspect instead of IApplicationFunction, so code typed
                // to IAspect sees the same points as a read-only copy.
                return this.Groups.ToList();
            }
        }

        /// <summary>
        /// Get and set http://schema.cyteza.org/2020/ontology/cyteza#hasFunctionPoint which is mapped to a list-valued property.
        /// </summary>
        [Order(223)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#hasFunctionPoint")]
        public IList<IFunctionPoint> HasFunctionPoint
        {
            get
            {
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(this.hasFunctionPoint); // As this is a ValueEnumerable, MaybeNullForPrototypeOrWhenBaked is needeed when there is no list.
            }

            set
            {
                this.hasFunctionPoint = value;
            }
        }

        /// <summary>
        /// See http://schema.cyteza.org/2020/ontology/cyteza#hasFunctionPoint which is mapped to a list-valued property.
        /// </summary>
        IReadOnlyCollection<IFunctionPoint> IApplicationFunction.HasFunctionPoint
        {
            get
            {
                return this.HasFunctionPoint.ToList();
            }
        }

        /// <summary>
        /// Get and set http://schema.cyteza.org/2020/ontology/cyteza#hasQualityKind which is mapped to a list-valued property.
        /// </summary>
        [Order(235)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#hasQualityKind")]
        public IList<IQualityKind> HasQualityKind
        {
            get
            {
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(this.hasQualityKind); // As this is a ValueEnumerable, MaybeNullForPrototypeOrWhenBaked is needeed when there is no list.
            }

            set
            {
                this.hasQualityKind = value;
            }
        }

        /// <summary>
        /// See http://schema.cyteza.org/2020/ontology/cyteza#hasQualityKind which is mapped to a list-valued property.
        /// </summary>
        IReadOnlyCollection<IQualityKind> IApplicationFunction.HasQualityKind
        {
            get
            {
                return this.HasQualityKind.ToList();
            }
        }

        /// <summary>
        /// Get and set http://schema.cyteza.org/2020/ontology/cyteza#measuresEquipmentQualityKind which is mapped to a list-valued property.
        /// </summary>
        [Order(247)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#measuresEquipmentQualityKind")]
        public IList<IEquipmentQualityKind> MeasuresEquipmentQualityKind
        {
            get
            {
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(this.measuresEquipmentQualityKind); // As this is a ValueEnumerable, MaybeNullForPrototypeOrWhenBaked is needeed when there is no list.
            }

            set
            {
                this.measuresEquipmentQualityKind = value;
            }
        }

        /// <summary>
        /// See http://schema.cyteza.org/2020/ontology/cyteza#measuresEquipmentQualityKind which is mapped to a list-valued property.
        /// </summary>
        IReadOnlyCollection<IEquipmentQualityKind> IApplicationFunction.MeasuresEquipmentQualityKind
        {
            get
            {
                return this.MeasuresEquipmentQualityKind.ToList();
            }
        }

        /// <summary>
        /// Get and set http://schema.cyteza.org/2020/ontology/cyteza#observesPhenomenonQualityKind which is mapped to a list-valued property.
        /// </summary>
        [Order(259)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#observesPhenomenonQualityKind")]
        public IList<IPhenomenonQualityKind> ObservesPhenomenonQualityKind
        {
            get
            {
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(this.observesPhenomenonQualityKind); // As this is a ValueEnumerable, MaybeNullForPrototypeOrWhenBaked is needeed when there is no list.
            }

            set
            {
                this.observesPhenomenonQualityKind = value;
            }
        }

        /// <summary>
        /// See http://schema.cyteza.org/2020/ontology/cyteza#observesPhenomenonQualityKind which is mapped to a list-valued property.
        /// </summary>
        IReadOnlyCollection<IPhenomenonQualityKind> IApplicationFunction.ObservesPhenomenonQualityKind
        {
            get
            {
                return this.ObservesPhenomenonQualityKind.ToList();
            }
        }

        /// <summary>
        /// Get and set http://schema.cyteza.org/2023/en50090-6-2/tag#operatesForTrade which is mapped to a list-valued property.
        /// </summary>
        [Order(271)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#operatesForTrade")]
        public IList<ITrade> OperatesForTrade
        {
            get
            {
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(this.operatesForTrade); // As this is a ValueEnumerable, MaybeNullForPrototypeOrWhenBaked is needeed when there is no list.
            }

            set
            {
                this.operatesForTrade = value;
            }
        }

        /// <summary>
        /// See http://schema.cyteza.org/2023/en50090-6-2/tag#operatesForTrade which is mapped to a list-valued property.
        /// </summary>
        IReadOnlyCollection<ITrade> IApplicationFunction.OperatesForTrade
        {
            get
            {
                return this.OperatesForTrade.ToList();
            }
        }

        /// <summary>
        /// Template is a plain auto-property with no IRI mapping. Neither copy method assigns it,
        /// so every copy starts with Template set to null.
        /// </summary>
        public IKimTemplate Template { get; set; }

        /// <summary>
        /// Builds a new mutable instance. The literal lists and scalar strings are copied
        /// shallowly, and each referenced entity is copied through the shared scope. All new lists
        /// are built while the scope is open, and only then are the properties of copyTo assigned.
        /// </summary>
        public IMutableApplicationFunction CopyToIMutableApplicationFunction()
        {
            var copyFrom = this;
            // GetOrCreateScope is called in the using header, so the scope is disposed when this
            // block ends. That happens on return and also when any element copy throws.
            using (var scope = CopyToEntityScope.GetOrCreateScope())
            {
                var copyTo = new MutableApplicationFunction();
                // The new instance is registered against its source before any referenced entity
                // is copied. So the pair is already recorded in the scope while the reference
                // lists below are walked.
                scope.RegisterCopy(copyFrom, copyTo);
                // new List<T>(source) copies the items into a fresh list. The tuples are value
                // copies, but the INode, ILanguageTaggedString and string objects they hold are
                // shared with the source.
                var copyOf_additionalProperties = new List<(string, INode)>(copyFrom._additionalProperties);
                // Strings are immutable in .NET, so assigning the same reference is enough and the
                // copy still can't affect the source.
                var copyOf_iri = copyFrom._iri;
                var copyOfComment = new List<string>(copyFrom.Comment);
                var copyOfDescription = new List<ILanguageTaggedString>(copyFrom.Description);
                var copyOfNumber = copyFrom.Number;
                var copyOfState = copyFrom.State;
                var copyOfTitle = new List<ILanguageTaggedString>(copyFrom.Title);
                // Each element becomes a delegate call through scope.CopyOrReturnExistingCopy,
                // with the original element as its key. The method group passed in is invoked
                // through the scope instead of being called directly here.
                var copyOfActsOnPhenomenonQualityKind = new List<IPhenomenonQualityKind>(copyFrom.ActsOnPhenomenonQualityKind.Select(propertyToCopy => {
                    // If the element isn't the mutable variant, it is cast with 'as' to the
                    // immutable variant. An element of neither type produces null, which is handed
                    // to InvalidOperationWhenNull before any copy method is bound.
                    if (!(propertyToCopy is IMutablePhenomenonQualityKind converted)) 
                        return scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutablePhenomenonQualityKind).InvalidOperationWhenNull().CopyToIMutablePhenomenonQualityKind);
                    // Already-mutable elements use their own CopyToIMutablePhenomenonQualityKind,
                    // so the result is a new mutable copy and not the same instance placed in the
                    // new list.
                    return scope.CopyOrReturnExistingCopy(propertyToCopy, converted.CopyToIMutablePhenomenonQualityKind);
                }).ToList()
                );
                // The adjusts and measures lists both go through the same scope with the original
                // element as key. An entity that appears in both lists is handed to
                // CopyOrReturnExistingCopy twice.
                var copyOfAdjustsEquipmentQualityKind = new List<IEquipmentQualityKind>(copyFrom.AdjustsEquipmentQualityKind.Select(propertyToCopy => {
                    if (!(propertyToCopy is IMutableEquipmentQualityKind converted)) 
                        return scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableEquipmentQualityKind).InvalidOperationWhenNull().CopyToIMutableEquipmentQualityKind);
                    return scope.CopyOrReturnExistingCopy(propertyToCopy, converted.CopyToIMutableEquipmentQualityKind);
                }).ToList()
                );
                var copyOfGroups = new List<IPoint>(copyFrom.Groups.Select(propertyToCopy => {
                    if (!(propertyToCopy is IMutablePoint converted)) 
                        return scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutablePoint).InvalidOperationWhenNull().CopyToIMutablePoint);
                    return scope.CopyOrReturnExistingCopy(propertyToCopy, converted.CopyToIMutablePoint);
                }).ToList()
                );
                // Function points follow the same two-branch pattern. The inner ToList runs the
                // Select at once, so every element copy finishes inside this using block.
                var copyOfHasFunctionPoint = new List<IFunctionPoint>(copyFrom.HasFunctionPoint.Select(propertyToCopy => {
                    if (!(propertyToCopy is IMutableFunctionPoint converted)) 
                        return scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableFunctionPoint).InvalidOperationWhenNull().CopyToIMutableFunctionPoint);
                    return scope.CopyOrReturnExistingCopy(propertyToCopy, converted.CopyToIMutableFunctionPoint);
                }).ToList()
                );
                var copyOfHasQualityKind = new List<IQualityKind>(copyFrom.HasQualityKind.Select(propertyToCopy => {
                    if (!(propertyToCopy is IMutableQualityKind converted)) 
                        return scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableQualityKind).InvalidOperationWhenNull().CopyToIMutableQualityKind);
                    return scope.CopyOrReturnExistingCopy(propertyToCopy, converted.CopyToIMutableQualityKind);
                }).ToList()
                );
                var copyOfMeasuresEquipmentQualityKind = new List<IEquipmentQualityKind>(copyFrom.MeasuresEquipmentQualityKind.Select(propertyToCopy => {
                    if (!(propertyToCopy is IMutableEquipmentQualityKind converted)) 
                        return scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableEquipmentQualityKind).InvalidOperationWhenNull().CopyToIMutableEquipmentQualityKind);
                    return scope.CopyOrReturnExistingCopy(propertyToCopy, converted.CopyToIMutableEquipmentQualityKind);
                }).ToList()
                );
                var copyOfObservesPhenomenonQualityKind = new List<IPhenomenonQualityKind>(copyFrom.ObservesPhenomenonQualityKind.Select(propertyToCopy => {
                    if (!(propertyToCopy is IMutablePhenomenonQualityKind converted)) 
                        return scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutablePhenomenonQualityKind).InvalidOperationWhenNull().CopyToIMutablePhenomenonQualityKind);
                    return scope.CopyOrReturnExistingCopy(propertyToCopy, converted.CopyToIMutablePhenomenonQualityKind);
                }).ToList()
                );
                // Trades use the same pattern with the Tag-namespace interfaces IMutableTrade and
                // IImmutableTrade.
                var copyOfOperatesForTrade = new List<ITrade>(copyFrom.OperatesForTrade.Select(propertyToCopy => {
                    if (!(propertyToCopy is IMutableTrade converted)) 
                        return scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableTrade).InvalidOperationWhenNull().CopyToIMutableTrade);
                    return scope.CopyOrReturnExistingCopy(propertyToCopy, converted.CopyToIMutableTrade);
                }).ToList()
                );
                // Assignment comes only after every list is built, so an exception during any
                // element copy leaves copyTo with all its fields still null.
                copyTo._additionalProperties = copyOf_additionalProperties;
                copyTo._iri = copyOf_iri;
                copyTo.Comment = copyOfComment;
                copyTo.Description = copyOfDescription;
                copyTo.Number = copyOfNumber;
                copyTo.State = copyOfState;
                copyTo.Title = copyOfTitle;
                copyTo.ActsOnPhenomenonQualityKind = copyOfActsOnPhenomenonQualityKind;
                copyTo.AdjustsEquipmentQualityKind = copyOfAdjustsEquipmentQualityKind;
                copyTo.Groups = copyOfGroups;
                copyTo.HasFunctionPoint = copyOfHasFunctionPoint;
                copyTo.HasQualityKind = copyOfHasQualityKind;
                copyTo.MeasuresEquipmentQualityKind = copyOfMeasuresEquipmentQualityKind;
                copyTo.ObservesPhenomenonQualityKind = copyOfObservesPhenomenonQualityKind;
                copyTo.OperatesForTrade = copyOfOperatesForTrade;
                return copyTo;
            }
        }
        public IImmutableApplicationFunction CopyToIImmutableApplicationFunction()
        {
            // The immutable conversion is delegated to
            // ImmutableApplicationFunction.CopyFromIMutableApplicationFunction and receives this
            // instance as its source.
            return ImmutableApplicationFunction.CopyFromIMutableApplicationFunction(this);
        }
        /// <summary>
        /// These explicit implementations map each inherited interface's copy methods onto the two
        /// typed methods. A caller holding only IMutableAspect, IMutableThing or
        /// ICodeGeneratedMutableEntity therefore gets a MutableApplicationFunction or its immutable
        /// counterpart.
        /// </summary>
        IImmutableAspect IMutableAspect.CopyToIImmutableAspect()
        {
            return this.CopyToIImmutableApplicationFunction();
        }

        IMutableAspect IMutableAspect.CopyToIMutableAspect()
        {
            return this.CopyToIMutableApplicationFunction();
        }

        IImmutableThing IMutableThing.CopyToIImmutableThing()
        {
            return this.CopyToIImmutableApplicationFunction();
        }

        IMutableThing IMutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutableApplicationFunction();
        }

        /// <summary>
        /// Owl.IMutableThing is a separate interface from the Core IMutableThing above, both named
        /// through the alias, so it needs its own pair of explicit implementations.
        /// </summary>
        Owl.IImmutableThing Owl.IMutableThing.CopyToIImmutableThing()
        {
            return this.CopyToIImmutableApplicationFunction();
        }

        Owl.IMutableThing Owl.IMutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutableApplicationFunction();
        }

        /// <summary>
        /// These are the entity-level entry points, and they also forward to the typed
        /// application-function copies.
        /// </summary>
        ICodeGeneratedImmutableEntity ICodeGeneratedMutableEntity.CopyToImmutableEntity()
        {
            return this.CopyToIImmutableApplicationFunction();
        }

        ICodeGeneratedMutableEntity ICodeGeneratedMutableEntity.CopyToMutableEntity()
        {
            return this.CopyToIMutableApplicationFunction();
        }

        /// <summary>
        /// This is the reverse of the immutable conversion: it builds a mutable instance from an
        /// IImmutableApplicationFunction inside the same kind of scope as
        /// CopyToIMutableApplicationFunction.
        /// </summary>
        internal static IMutableApplicationFunction CopyFromIImmutableApplicationFunction (IImmutableApplicationFunction copyFrom)
        {
            using (var scope = CopyToEntityScope.GetOrCreateScope())
            {
                var copyTo = new MutableApplicationFunction();
                // The source being registered here is the immutable object. Referenced entities
                // copied below are looked up in the same scope that holds this pair.
                scope.RegisterCopy(copyFrom, copyTo);
                var copyOf_additionalProperties = new List<(string, INode)>(copyFrom._additionalProperties);
                var copyOf_iri = copyFrom._iri;
                var copyOfComment = new List<string>(copyFrom.Comment);
                var copyOfDescription = new List<ILanguageTaggedString>(copyFrom.Description);
                var copyOfNumber = copyFrom.Number;
                var copyOfState = copyFrom.State;
                var copyOfTitle = new List<ILanguageTaggedString>(copyFrom.Title);
                // No type check is made here: each element's CopyToIMutable method is used
                // directly as the delegate for CopyOrReturnExistingCopy. A null element would
                // throw NullReferenceException while that delegate is bound.
                var copyOfActsOnPhenomenonQualityKind = new List<IPhenomenonQualityKind>(copyFrom.ActsOnPhenomenonQualityKind.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutablePhenomenonQualityKind)).ToList());
                var copyOfAdjustsEquipmentQualityKind = new List<IEquipmentQualityKind>(copyFrom.AdjustsEquipmentQualityKind.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableEquipmentQualityKind)).ToList());
                var copyOfGroups = new List<IPoint>(copyFrom.Groups.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutablePoint)).ToList());
                var copyOfHasFunctionPoint = new List<IFunctionPoint>(copyFrom.HasFunctionPoint.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableFunctionPoint)).ToList());
                var copyOfHasQualityKind = new List<IQualityKind>(copyFrom.HasQualityKind.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableQualityKind)).ToList());
                var copyOfMeasuresEquipmentQualityKind = new List<IEquipmentQualityKind>(copyFrom.MeasuresEquipmentQualityKind.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableEquipmentQualityKind)).ToList());
                var copyOfObservesPhenomenonQualityKind = new List<IPhenomenonQualityKind>(copyFrom.ObservesPhenomenonQualityKind.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutablePhenomenonQualityKind)).ToList());
                var copyOfOperatesForTrade = new List<ITrade>(copyFrom.OperatesForTrade.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableTrade)).ToList());
                // As in the instance copy, the properties are set only after every list has been
                // built, and Template is not carried over.
                copyTo._additionalProperties = copyOf_additionalProperties;
                copyTo._iri = copyOf_iri;
                copyTo.Comment = copyOfComment;
                copyTo.Description = copyOfDescription;
                copyTo.Number = copyOfNumber;
                copyTo.State = copyOfState;
                copyTo.Title = copyOfTitle;
                copyTo.ActsOnPhenomenonQualityKind = copyOfActsOnPhenomenonQualityKind;
                copyTo.AdjustsEquipmentQualityKind = copyOfAdjustsEquipmentQualityKind;
                copyTo.Groups = copyOfGroups;
                copyTo.HasFunctionPoint = copyOfHasFunctionPoint;
                copyTo.HasQualityKind = copyOfHasQualityKind;
                copyTo.MeasuresEquipmentQualityKind = copyOfMeasuresEquipmentQualityKind;
                copyTo.ObservesPhenomenonQualityKind = copyOfObservesPhenomenonQualityKind;
                copyTo.OperatesForTrade = copyOfOperatesForTrade;
                return copyTo;
            }
        }
    }
}
