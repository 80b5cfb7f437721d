/*
 * Holds the editable form of one datapoint type field from an RDF-based ontology: scalar
 * descriptors such as index, name, resolution, size, string schema, type and unit, language-tagged
 * titles and descriptions, extra property pairs, and lists that link the field to other things,
 * fields and datapoint types. Each public property carries an attribute tying it to an IRI, and
 * each also has an explicit interface counterpart that hands out a fresh list snapshot or the
 * plain value. Copies are deep and run inside a shared CopyToEntityScope, either from this
 * instance or, through the static helper, from an immutable field. Every explicit copy member from
 * the base interfaces funnels into the two typed copy methods.
 */
namespace Ontology.Cyteza
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using global::Cyteza.Kim.Common;
    using global::Cyteza.Kim.Common.TaggedString.Interfaces;
    using global::Cyteza.Kim.Kim;
    using global::Cyteza.Kim.Kim.AttributeAnnotations;
    using global::Cyteza.Kim.Kim.Predefined;
    using global::Cyteza.Kim.Kim.Predefined.Owl;
    using Schema.Qudt;
    using VDS.RDF;
    /// <summary>
    /// 
    ///             For identifying interchangeable datapoint types.
    ///             
    /// </summary>
    /// <seealso cref="UniqueKimInstance" />
    /// <seealso cref="IMutableDatapointTypeField" />
    [Iri("http://schema.cyteza.org/2020/ontology/cyteza#DatapointTypeField")]
    public class MutableDatapointTypeField : UniqueKimInstance, IMutableDatapointTypeField
    {

        /// <summary>
        /// Extra property pairs, each a string with a dotNetRDF node, kept next to the typed fields
        /// and copied as a new list of the same pairs.
        /// </summary>
        private IList<(string, INode)> additionalproperties;

        /// <summary>
        /// Identity string of the instance; unlike the descriptive string fields, its getter goes
        /// through Required.
        /// </summary>
        private string iri;

        private IList<ILanguageTaggedString> description;

        /// <summary>
        /// Nullable so that an absent index stays distinguishable from zero; null is stored and
        /// returned as is.
        /// </summary>
        private long? fieldIndex;

        private string fieldName;

        /// <summary>
        /// Nullable float; no check that it is positive or nonzero happens anywhere in this class.
        /// </summary>
        private float? fieldResolution;

        private long? fieldSize;

        private string fieldStringSchema;

        private string fieldType;

        private IList<ILanguageTaggedString> title;

        /// <summary>
        /// The seven link lists below are the only fields whose elements are copied one by one,
        /// each through its own copy method, rather than shared by reference.
        /// </summary>
        private IList<IThing> includes;

        private IList<IDatapointTypeField> includesCounter;

        private IList<IThing> includesDigit;

        private IList<IDatapointType> includesDPT;

        private IList<IDatapointTypeField> includesDPTField;

        private IList<IThing> includesKVPair;

        private IList<IThing> includesReservedBit;

        /// <summary>
        /// Single optional reference; its getter skips Required, so the copy methods must handle a
        /// null unit explicitly.
        /// </summary>
        private IUnit unit;

        /// <summary>
        /// Stores every argument exactly as given, with no null checks and no copying, so the lists
        /// stay shared with the caller and later changes the caller makes to them show up here.
        /// </summary>
        public MutableDatapointTypeField(IList<(string, INode)> additionalproperties, string iri, IList<ILanguageTaggedString> description, long? fieldIndex,
            string fieldName, float? fieldResolution, long? fieldSize, string fieldStringSchema, string fieldType, IList<ILanguageTaggedString> title,
            IList<IThing> includes, IList<IDatapointTypeField> includesCounter, IList<IThing> includesDigit, IList<IDatapointType> includesDPT,
            IList<IDatapointTypeField> includesDPTField, IList<IThing> includesKVPair, IList<IThing> includesReservedBit, IUnit unit)
        {
            this.additionalproperties = additionalproperties;
            this.iri = iri;
            this.description = description;
            this.fieldIndex = fieldIndex;
            this.fieldName = fieldName;
            this.fieldResolution = fieldResolution;
            this.fieldSize = fieldSize;
            this.fieldStringSchema = fieldStringSchema;
            this.fieldType = fieldType;
            this.title = title;
            this.includes = includes;
            this.includesCounter = includesCounter;
            this.includesDigit = includesDigit;
            this.includesDPT = includesDPT;
            this.includesDPTField = includesDPTField;
            this.includesKVPair = includesKVPair;
            this.includesReservedBit = includesReservedBit;
            this.unit = unit;
        }

        /// <summary>
        /// Used only by the copy routines, which start from an instance whose fields are all null
        /// and then fill each one through its setter.
        /// </summary>
        private MutableDatapointTypeField()
        {
        }

        /// <summary>
        /// Gets or sets the _additional properties.
        /// </summary>
        /// <value>
        /// The _additional properties.
        /// </value>
        [Order(110)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public IList<(string, INode)> _additionalProperties
        {
            // List and identity getters route the backing field through Required, while the
            // nullable scalar, string and unit getters return their field directly.
            get
            {
                return this.additionalproperties.Required<IList<(string, INode)>>(message:null, sourceLineNumber:114);
            }
            set
            {
                this.additionalproperties = value;
            }
        }

        /// <summary>
        /// Builds a new List on every read, so a caller of this read-only view cannot change the
        /// backing list through it; if three pairs are read and a fourth is then added through the
        /// setter's list, the earlier snapshot still holds three.
        /// </summary>
        IReadOnlyCollection<(string, INode)> En5009062.Core.IThing._additionalProperties
        {
            get
            {
                return new List<(string, INode)>(this._additionalProperties);
            }
        }

        /// <summary>
        /// Gets or sets the _iri.
        /// </summary>
        /// <value>
        /// The _iri.
        /// </value>
        [Order(122)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri
        {
            // The same Required path as the list getters, used here for a single string.
            get
            {
                return this.iri.Required<string>(message:null, sourceLineNumber:126);
            }
            set
            {
                this.iri = value;
            }
        }

        /// <summary>
        /// Forwards to the public property, so both views pass through the same Required call.
        /// </summary>
        string En5009062.Core.IThing._iri
        {
            get
            {
                return this._iri;
            }
        }

        /// <summary>
        /// Gets or sets the description.
        /// 
        ///             Purpose: Description of a thing provided via RDFS model.
        ///             
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        [Order(134)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IList<ILanguageTaggedString> Description
        {
            get
            {
                return this.description.Required<IList<ILanguageTaggedString>>(message:null, sourceLineNumber:139);
            }
            set
            {
                this.description = value;
            }
        }

        /// <summary>
        /// Snapshot list holding the same tagged-string objects; only the list itself is new, not
        /// its elements.
        /// </summary>
        IReadOnlyCollection<ILanguageTaggedString> En5009062.Core.IThing.Description
        {
            get
            {
                return new List<ILanguageTaggedString>(this.Description);
            }
        }

        /// <summary>
        /// Gets or sets the field index.
        /// 
        ///             Purpose: Used to put measurements in the same order as in the ETS CYTEZA device parameter UI.
        ///             
        /// </summary>
        /// <value>
        /// The field index.
        /// </value>
        [Order(147)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#fieldIndex")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#nonNegativeInteger")]
        public long? FieldIndex
        {
            // Returns null when no index was set; callers of the interface view get the same value
            // unwrapped from nothing.
            get
            {
                return this.fieldIndex;
            }
            // Accepts any long, negatives included; the nonNegativeInteger literal type is not
            // enforced at this point.
            set
            {
                this.fieldIndex = value;
            }
        }

        long? IDatapointTypeField.FieldIndex
        {
            get
            {
                return this.FieldIndex;
            }
        }

        /// <summary>
        /// Gets or sets the name of the field.
        /// 
        ///             Purpose: To better grasp its meaning.
        ///             
        /// </summary>
        /// <value>
        /// The name of the field.
        /// </value>
        [Order(160)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#fieldName")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string FieldName
        {
            // Plain string storage; null and empty are both stored and returned unchanged.
            get
            {
                return this.fieldName;
            }
            set
            {
                this.fieldName = value;
            }
        }

        string IDatapointTypeField.FieldName
        {
            get
            {
                return this.FieldName;
            }
        }

        /// <summary>
        /// Gets or sets the field resolution.
        /// 
        ///             Purpose: Field value can only be a multiple of this.
        ///             
        /// </summary>
        /// <value>
        /// The field resolution.
        /// </value>
        [Order(173)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#fieldResolution")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#float")]
        public float? FieldResolution
        {
            // Returned without adjustment; a stored value of 0.5 comes back as 0.5 or null, never
            // rounded or validated.
            get
            {
                return this.fieldResolution;
            }
            set
            {
                this.fieldResolution = value;
            }
        }

        float? IDatapointTypeField.FieldResolution
        {
            get
            {
                return this.FieldResolution;
            }
        }

        /// <summary>
        /// Gets or sets the size of the field.
        /// 
        ///             Purpose: Used to compute the size of the DatapointType.
        ///             
        /// </summary>
        /// <value>
        /// The size of the field.
        /// </value>
        [Order(186)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#fieldSize")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#positiveInteger")]
        public long? FieldSize
        {
            // Accepts zero and negative values even though the literal type is positiveInteger;
            // nothing here checks the range.
            get
            {
                return this.fieldSize;
            }
            set
            {
                this.fieldSize = value;
            }
        }

        long? IDatapointTypeField.FieldSize
        {
            get
            {
                return this.FieldSize;
            }
        }

        /// <summary>
        /// Gets or sets the field string schema.
        /// 
        ///             Purpose: Field value has to respect this rule.
        ///             
        /// </summary>
        /// <value>
        /// The field string schema.
        /// </value>
        [Order(199)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#fieldStringSchema")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string FieldStringSchema
        {
            // Held only as text; nothing in this class parses or applies the schema.
            get
            {
                return this.fieldStringSchema;
            }
            set
            {
                this.fieldStringSchema = value;
            }
        }

        string IDatapointTypeField.FieldStringSchema
        {
            get
            {
                return this.FieldStringSchema;
            }
        }

        /// <summary>
        /// Gets or sets the type of the field.
        /// 
        ///             Purpose: Type of the field value.
        ///             
        /// </summary>
        /// <value>
        /// The type of the field.
        /// </value>
        [Order(212)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#fieldType")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string FieldType
        {
            // Stored as a free string with no check against a fixed set of type names.
            get
            {
                return this.fieldType;
            }
            set
            {
                this.fieldType = value;
            }
        }

        string IDatapointTypeField.FieldType
        {
            get
            {
                return this.FieldType;
            }
        }

        /// <summary>
        /// Gets or sets the title.
        /// 
        ///             Purpose: Title of a thing provided via RDFS model.
        ///             
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        [Order(225)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IList<ILanguageTaggedString> Title
        {
            // Same Required path as Description, applied to the language-tagged titles.
            get
            {
                return this.title.Required<IList<ILanguageTaggedString>>(message:null, sourceLineNumber:230);
            }
            set
            {
                this.title = value;
            }
        }

        /// <summary>
        /// Fresh list on each call, so repeated reads return distinct list objects with equal
        /// contents.
        /// </summary>
        IReadOnlyCollection<ILanguageTaggedString> En5009062.Core.IThing.Title
        {
            get
            {
                return new List<ILanguageTaggedString>(this.Title);
            }
        }

        /// <summary>
        /// Gets or sets the includes.
        /// 
        ///             Purpose: Joins datapoint type fields to location that should be read or written at this part of
        ///             the datapoint type.
        ///             
        /// </summary>
        /// <value>
        /// The includes.
        /// </value>
        [Order(238)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#includes")]
        public IList<IThing> Includes
        {
            // Mixed list of things; the copy methods decide per element whether it is mutable or
            // immutable.
            get
            {
                return this.includes.Required<IList<IThing>>(message:null, sourceLineNumber:242);
            }
            set
            {
                this.includes = value;
            }
        }

        /// <summary>
        /// Snapshot of the current list; elements are the same objects, so changes made to an
        /// element are visible through both views.
        /// </summary>
        IReadOnlyCollection<IThing> IDatapointTypeField.Includes
        {
            get
            {
                return new List<IThing>(this.Includes);
            }
        }

        /// <summary>
        /// Gets or sets the includes counter.
        /// 
        ///             Purpose: Joins datapoint type fields to shifts which should be read or written at this part of the datapoint type.
        ///             
        /// </summary>
        /// <value>
        /// The includes counter.
        /// </value>
        [Order(250)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#includesCounter")]
        public IList<IDatapointTypeField> IncludesCounter
        {
            get
            {
                // Holds other datapoint type fields, which may themselves be instances of this
                // class and get copied through this class's own copy method.
                return this.includesCounter.Required<IList<IDatapointTypeField>>(message:null, sourceLineNumber:254);
            }
            set
            {
                this.includesCounter = value;
            }
        }

        /// <summary>
        /// The read-only copy is taken when the property is read, so later additions to the backing
        /// list are not reflected in it.
        /// </summary>
        IReadOnlyCollection<IDatapointTypeField> IDatapointTypeField.IncludesCounter
        {
            get
            {
                return new List<IDatapointTypeField>(this.IncludesCounter);
            }
        }

        /// <summary>
        /// Gets or sets the includes digit.
        /// 
        ///             Purpose: Joins datapoint type fields to digits which should be read or written at this part of the datapoint type.
        ///             
        /// </summary>
        /// <value>
        /// The includes digit.
        /// </value>
        [Order(262)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#includesDigit")]
        public IList<IThing> IncludesDigit
        {
            get
            {
                // Same Required path as the other link lists.
                return this.includesDigit.Required<IList<IThing>>(message:null, sourceLineNumber:266);
            }
            set
            {
                this.includesDigit = value;
            }
        }

        IReadOnlyCollection<IThing> IDatapointTypeField.IncludesDigit
        {
            get
            {
                return new List<IThing>(this.IncludesDigit);
            }
        }

        /// <summary>
        /// Gets or sets the includes DPT.
        /// 
        ///             Purpose: Joins datapoint type fields to datapoint types which should be read or written at this part of the object.
        ///             
        /// </summary>
        /// <value>
        /// The includes DPT.
        /// </value>
        [Order(274)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#includesDPT")]
        public IList<IDatapointType> IncludesDPT
        {
            get
            {
                // Links to whole datapoint types rather than fields, so copying its elements calls
                // the datapoint type copy methods.
                return this.includesDPT.Required<IList<IDatapointType>>(message:null, sourceLineNumber:278);
            }
            set
            {
                this.includesDPT = value;
            }
        }

        IReadOnlyCollection<IDatapointType> IDatapointTypeField.IncludesDPT
        {
            get
            {
                // Fresh List per read, typed as the read-only interface collection.
                return new List<IDatapointType>(this.IncludesDPT);
            }
        }

        /// <summary>
        /// Gets or sets the includes DPT field.
        /// 
        ///             Purpose: Joins datapoint type fields to a datapoint types which are mandatory at this part of
        ///             the object.
        ///             
        /// </summary>
        /// <value>
        /// The includes DPT field.
        /// </value>
        [Order(286)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#includesDPTField")]
        public IList<IDatapointTypeField> IncludesDPTField
        {
            get
            {
                // Same element type as IncludesCounter, so both lists copy their elements with the
                // same branch logic.
                return this.includesDPTField.Required<IList<IDatapointTypeField>>(message:null, sourceLineNumber:290);
            }
            set
            {
                this.includesDPTField = value;
            }
        }

        IReadOnlyCollection<IDatapointTypeField> IDatapointTypeField.IncludesDPTField
        {
            get
            {
                return new List<IDatapointTypeField>(this.IncludesDPTField);
            }
        }

        /// <summary>
        /// Gets or sets the includes k v pair.
        /// 
        ///             Purpose: Joins datapoint type fields to key/value pairs which should be read or written at this part of the datapoint type.
        ///             
        /// </summary>
        /// <value>
        /// The includes k v pair.
        /// </value>
        [Order(298)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#includesKVPair")]
        public IList<IThing> IncludesKVPair
        {
            get
            {
                // Same Required path as the other link lists.
                return this.includesKVPair.Required<IList<IThing>>(message:null, sourceLineNumber:302);
            }
            set
            {
                this.includesKVPair = value;
            }
        }

        IReadOnlyCollection<IThing> IDatapointTypeField.IncludesKVPair
        {
            get
            {
                return new List<IThing>(this.IncludesKVPair);
            }
        }

        /// <summary>
        /// Gets or sets the includes reserved bit.
        /// 
        ///             Purpose: Joins datapoint type fields to reserved bits which should be read or written at this part of the datapoint type.
        ///             
        /// </summary>
        /// <value>
        /// The includes reserved bit.
        /// </value>
        [Order(310)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#includesReservedBit")]
        public IList<IThing> IncludesReservedBit
        {
            get
            {
                // Same Required path as the other link lists.
                return this.includesReservedBit.Required<IList<IThing>>(message:null, sourceLineNumber:314);
            }
            set
            {
                this.includesReservedBit = value;
            }
        }

        IReadOnlyCollection<IThing> IDatapointTypeField.IncludesReservedBit
        {
            get
            {
                return new List<IThing>(this.IncludesReservedBit);
            }
        }

        /// <summary>
        /// Gets or sets the unit.
        /// </summary>
        /// <value>
        /// The unit.
        /// </value>
        [Order(322)]
        [Iri("http://qudt.org/schema/qudt/unit")]
        public IUnit Unit
        {
            // May return null; both copy methods test for null before touching the scope.
            get
            {
                return this.unit;
            }
            set
            {
                this.unit = value;
            }
        }

        /// <summary>
        /// Passes the same unit reference through without a snapshot, since it is a single object
        /// rather than a list.
        /// </summary>
        IUnit IDatapointTypeField.Unit
        {
            get
            {
                return this.Unit;
            }
        }

        /// <summary>
        /// Copies to I mutable datapoint type field.
        /// </summary>
        /// <returns></returns>
        public IMutableDatapointTypeField CopyToIMutableDatapointTypeField()
        {
            // Reads below go through the public getters, so the Required checks run on the source
            // while its values are gathered.
            var copyFrom = this;
            // Starts from the private constructor so that the target exists, still empty, before
            // any nested copy can refer to it.
            var copyTo = new MutableDatapointTypeField();

            // The using declaration disposes the scope only when this method returns, after every
            // nested copy below has finished.
            using var scope = CopyToEntityScope.GetOrCreateScope();

            // The source and target are paired before any linked element is copied, so the pairing
            // is already in the scope while the nested CopyOrReturnExistingCopy calls run.
            scope.RegisterCopy(copyFrom, copyTo);

            // New list of the same pairs; the tuples are copied by value, but the nodes inside
            // them are the same objects.
            var __additionalProperties = new List<(string, INode)>(copyFrom._additionalProperties);
            // Strings are immutable, so sharing the reference is enough.
            var __iri = copyFrom._iri;
            var _Description = new List<ILanguageTaggedString>(copyFrom.Description);
            // Nullable value types are copied by value, so a later change to the source does not
            // reach the copy.
            var _FieldIndex = copyFrom.FieldIndex;
            var _FieldName = copyFrom.FieldName;
            var _FieldResolution = copyFrom.FieldResolution;
            var _FieldSize = copyFrom.FieldSize;
            var _FieldStringSchema = copyFrom.FieldStringSchema;
            var _FieldType = copyFrom.FieldType;
            // Titles and descriptions get a new list but keep the same tagged-string objects.
            var _Title = new List<ILanguageTaggedString>(copyFrom.Title);
            // For each element, a mutable thing supplies its own copy method; anything else is
            // cast to the immutable interface and its copy method is used. An element that is
            // neither becomes null after the cast and reaches InvalidOperationWhenNull. The method
            // group is passed to the scope as a delegate, so it is not invoked here.
            var _Includes = new List<IThing>(copyFrom.Includes
                .Select(propertyToCopy => 
                    propertyToCopy is IMutableThing mutablething ? 
                        scope.CopyOrReturnExistingCopy(propertyToCopy, mutablething.CopyToIMutableThing) :
                        scope.CopyOrReturnExistingCopy(propertyToCopy, 
                            (propertyToCopy as IImmutableThing)
                        .InvalidOperationWhenNull(null, 375).CopyToIMutableThing)).ToList());
            // Elements may be other MutableDatapointTypeField instances, in which case this same
            // method runs again for them within the shared scope.
            var _IncludesCounter = new List<IDatapointTypeField>(copyFrom.IncludesCounter
                .Select(propertyToCopy => 
                    propertyToCopy is IMutableDatapointTypeField mutabledatapointtypefield ? 
                        scope.CopyOrReturnExistingCopy(propertyToCopy, mutabledatapointtypefield.CopyToIMutableDatapointTypeField) :
                        scope.CopyOrReturnExistingCopy(propertyToCopy, 
                            (propertyToCopy as IImmutableDatapointTypeField)
                        .InvalidOperationWhenNull(null, 383).CopyToIMutableDatapointTypeField)).ToList());
            // Same mutable/immutable branch as Includes, applied to the digit links.
            var _IncludesDigit = new List<IThing>(copyFrom.IncludesDigit
                .Select(propertyToCopy => 
                    propertyToCopy is IMutableThing mutablething ? 
                        scope.CopyOrReturnExistingCopy(propertyToCopy, mutablething.CopyToIMutableThing) :
                        scope.CopyOrReturnExistingCopy(propertyToCopy, 
                            (propertyToCopy as IImmutableThing)
                        .InvalidOperationWhenNull(null, 391).CopyToIMutableThing)).ToList());
            // Uses the datapoint type copy methods; a datapoint type that is neither mutable nor
            // immutable reaches InvalidOperationWhenNull as null.
            var _IncludesDPT = new List<IDatapointType>(copyFrom.IncludesDPT
                .Select(propertyToCopy => 
                    propertyToCopy is IMutableDatapointType mutabledatapointtype ? 
                        scope.CopyOrReturnExistingCopy(propertyToCopy, mutabledatapointtype.CopyToIMutableDatapointType) :
                        scope.CopyOrReturnExistingCopy(propertyToCopy, 
                            (propertyToCopy as IImmutableDatapointType)
                        .InvalidOperationWhenNull(null, 399).CopyToIMutableDatapointType)).ToList());
            // Same branch logic as IncludesCounter; a field listed in both lists goes through the
            // scope from each list.
            var _IncludesDPTField = new List<IDatapointTypeField>(copyFrom.IncludesDPTField
                .Select(propertyToCopy => 
                    propertyToCopy is IMutableDatapointTypeField mutabledatapointtypefield ? 
                        scope.CopyOrReturnExistingCopy(propertyToCopy, mutabledatapointtypefield.CopyToIMutableDatapointTypeField) :
                        scope.CopyOrReturnExistingCopy(propertyToCopy, 
                            (propertyToCopy as IImmutableDatapointTypeField)
                        .InvalidOperationWhenNull(null, 407).CopyToIMutableDatapointTypeField)).ToList());
            // Same mutable/immutable branch as Includes, applied to the key/value pair links.
            var _IncludesKVPair = new List<IThing>(copyFrom.IncludesKVPair
                .Select(propertyToCopy => 
                    propertyToCopy is IMutableThing mutablething ? 
                        scope.CopyOrReturnExistingCopy(propertyToCopy, mutablething.CopyToIMutableThing) :
                        scope.CopyOrReturnExistingCopy(propertyToCopy, 
                            (propertyToCopy as IImmutableThing)
                        .InvalidOperationWhenNull(null, 415).CopyToIMutableThing)).ToList());
            // Same mutable/immutable branch as Includes, applied to the reserved bit links.
            var _IncludesReservedBit = new List<IThing>(copyFrom.IncludesReservedBit
                .Select(propertyToCopy => 
                    propertyToCopy is IMutableThing mutablething ? 
                        scope.CopyOrReturnExistingCopy(propertyToCopy, mutablething.CopyToIMutableThing) :
                        scope.CopyOrReturnExistingCopy(propertyToCopy, 
                            (propertyToCopy as IImmutableThing)
                        .InvalidOperationWhenNull(null, 423).CopyToIMutableThing)).ToList());
            // A null unit stays null without entering the scope; otherwise the unit takes the same
            // mutable-or-immutable branch as the list elements.
            var _Unit = copyFrom.Unit == null ? null : copyFrom.Unit is IMutableUnit mutableunit ? 
                        scope.CopyOrReturnExistingCopy(copyFrom.Unit, mutableunit.CopyToIMutableUnit) :
                        scope.CopyOrReturnExistingCopy(copyFrom.Unit, 
                            (copyFrom.Unit as IImmutableUnit)
                        .InvalidOperationWhenNull(null, 432).CopyToIMutableUnit);

            // All values are collected first and assigned only afterwards, so every nested copy is
            // complete before the target's properties are set.
            copyTo._additionalProperties = __additionalProperties;
            copyTo._iri = __iri;
            copyTo.Description = _Description;
            copyTo.FieldIndex = _FieldIndex;
            copyTo.FieldName = _FieldName;
            copyTo.FieldResolution = _FieldResolution;
            copyTo.FieldSize = _FieldSize;
            copyTo.FieldStringSchema = _FieldStringSchema;
            copyTo.FieldType = _FieldType;
            copyTo.Title = _Title;
            copyTo.Includes = _Includes;
            copyTo.IncludesCounter = _IncludesCounter;
            copyTo.IncludesDigit = _IncludesDigit;
            copyTo.IncludesDPT = _IncludesDPT;
            copyTo.IncludesDPTField = _IncludesDPTField;
            copyTo.IncludesKVPair = _IncludesKVPair;
            copyTo.IncludesReservedBit = _IncludesReservedBit;
            copyTo.Unit = _Unit;

            // The caller owns the returned copy; apart from shared elements such as tagged strings
            // and nodes, it holds no list objects in common with the source.
            return copyTo;
        }

        /// <summary>
        /// Copies to I immutable datapoint type field.
        /// </summary>
        /// <returns></returns>
        public IImmutableDatapointTypeField CopyToIImmutableDatapointTypeField()
        {
            
            // Conversion to the immutable form is delegated entirely to
            // ImmutableDatapointTypeField, which reads this instance as its source.
            return ImmutableDatapointTypeField.CopyFromIMutableDatapointTypeField(this);
        }

        /// <summary>
        /// Copies to i immutable thing.
        /// </summary>
        /// <returns></returns>
        En5009062.Core.IImmutableThing En5009062.Core.IMutableThing.CopyToIImmutableThing()
        {
            // Both IThing interface families forward to the typed methods, so the result is always
            // a datapoint type field whichever interface the caller uses.
            return this.CopyToIImmutableDatapointTypeField();
        }

        /// <summary>
        /// Copies to I mutable thing.
        /// </summary>
        /// <returns></returns>
        En5009062.Core.IMutableThing En5009062.Core.IMutableThing.CopyToIMutableThing()
        {
            // Returns the full datapoint type field copy, typed here as the core mutable thing.
            return this.CopyToIMutableDatapointTypeField();
        }

        /// <summary>
        /// Copies to i immutable thing.
        /// </summary>
        /// <returns></returns>
        global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIImmutableThing()
        {
            // Forwards to the same immutable conversion as the core interface member above.
            return this.CopyToIImmutableDatapointTypeField();
        }

        /// <summary>
        /// Copies to I mutable thing.
        /// </summary>
        /// <returns></returns>
        global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIMutableThing()
        {
            // Forwards to the same mutable copy, typed as the Owl mutable thing.
            return this.CopyToIMutableDatapointTypeField();
        }

        /// <summary>
        /// Copies to immutable entity.
        /// </summary>
        /// <returns></returns>
        global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity.CopyToImmutableEntity()
        {
            // The code-generated entity interface also forwards to the typed immutable conversion.
            return this.CopyToIImmutableDatapointTypeField();
        }

        /// <summary>
        /// Copies to mutable entity.
        /// </summary>
        /// <returns></returns>
        global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity.CopyToMutableEntity()
        {
            // Same forwarding for the mutable entity copy.
            return this.CopyToIMutableDatapointTypeField();
        }
        /// <summary>
        /// Builds a mutable copy from an immutable source with the same scope, registration and
        /// collect-then-assign order as CopyToIMutableDatapointTypeField.
        /// </summary>
        internal static IMutableDatapointTypeField CopyFromIImmutableDatapointTypeField(IImmutableDatapointTypeField copyFrom)
        {
            // Empty target from the private constructor, filled only after every value is
            // gathered.
            var copyTo = new MutableDatapointTypeField();

            // Same scope handling as the instance copy method; it is disposed when this method
            // returns.
            using var scope = CopyToEntityScope.GetOrCreateScope();

            // The immutable source is paired with its new mutable copy before any linked element
            // is walked.
            scope.RegisterCopy(copyFrom, copyTo);

            // New list holding the same string and node pairs as the immutable source.
            var _additionalProperties = new List<(string, INode)>(copyFrom._additionalProperties);
            // The identity string is shared, since strings cannot change.
            var _iri = copyFrom._iri;
            var _Description = new List<ILanguageTaggedString>(copyFrom.Description);
            var _FieldIndex = copyFrom.FieldIndex;
            var _FieldName = copyFrom.FieldName;
            var _FieldResolution = copyFrom.FieldResolution;
            var _FieldSize = copyFrom.FieldSize;
            var _FieldStringSchema = copyFrom.FieldStringSchema;
            var _FieldType = copyFrom.FieldType;
            var _Title = new List<ILanguageTaggedString>(copyFrom.Title);
            // No type test here: each element's CopyToIMutableThing is called through the
            // element's static type, still routed through the scope.
            var _Includes = new List<IThing>(copyFrom.Includes
                .Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableThing)).ToList());
            // Counter fields are copied through the scope with their own
            // CopyToIMutableDatapointTypeField, with no mutable/immutable branch.
            var _IncludesCounter = new List<IDatapointTypeField>(copyFrom.IncludesCounter
                .Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableDatapointTypeField)).ToList());
            var _IncludesDigit = new List<IThing>(copyFrom.IncludesDigit
                .Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableThing)).ToList());
            // Linked datapoint types use CopyToIMutableDatapointType, again without a
            // mutable/immutable branch.
            var _IncludesDPT = new List<IDatapointType>(copyFrom.IncludesDPT
                .Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableDatapointType)).ToList());
            var _IncludesDPTField = new List<IDatapointTypeField>(copyFrom.IncludesDPTField
                .Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableDatapointTypeField)).ToList());
            var _IncludesKVPair = new List<IThing>(copyFrom.IncludesKVPair
                .Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableThing)).ToList());
            var _IncludesReservedBit = new List<IThing>(copyFrom.IncludesReservedBit
                .Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableThing)).ToList());
            // Null stays null; otherwise the unit is copied through the scope with its own
            // CopyToIMutableUnit.
            var _Unit = copyFrom.Unit == null ? null : scope.CopyOrReturnExistingCopy(copyFrom.Unit, copyFrom.Unit.CopyToIMutableUnit);

            // Assigned through the public setters, so the target ends up with exactly the gathered
            // values and lists.
            copyTo._additionalProperties = _additionalProperties;
            copyTo._iri = _iri;
            copyTo.Description = _Description;
            copyTo.FieldIndex = _FieldIndex;
            copyTo.FieldName = _FieldName;
            copyTo.FieldResolution = _FieldResolution;
            copyTo.FieldSize = _FieldSize;
            copyTo.FieldStringSchema = _FieldStringSchema;
            copyTo.FieldType = _FieldType;
            copyTo.Title = _Title;
            copyTo.Includes = _Includes;
            copyTo.IncludesCounter = _IncludesCounter;
            copyTo.IncludesDigit = _IncludesDigit;
            copyTo.IncludesDPT = _IncludesDPT;
            copyTo.IncludesDPTField = _IncludesDPTField;
            copyTo.IncludesKVPair = _IncludesKVPair;
            copyTo.IncludesReservedBit = _IncludesReservedBit;
            copyTo.Unit = _Unit;

            // The returned object is a new mutable instance; the immutable source is only read.
            return copyTo;
        }
    }
}
