/*
 * Holds one RDF-mapped datapoint type as a mutable object: a maximum bit size, a major and an
 * optional minor number, language-tagged titles and descriptions, a list of field parts, an IRI
 * and extra (string, INode) pairs. Each value sits in a private field and is read back through a
 * public property, while the explicit interface properties hand out either the plain value or a
 * fresh List snapshot. Copying to a mutable object runs inside a CopyToEntityScope: the new object
 * is registered first, scalar values and list contents are taken over, and each field part is
 * converted through the scope's CopyOrReturnExistingCopy. The immutable direction is handed to
 * ImmutableDatapointType, and the generic copy methods of the base interfaces all route to these
 * two typed copy methods.
 */
namespace Ontology.Cyteza {
    using global::Cyteza.Kim.Common;
    using global::Cyteza.Kim.Kim;
    using global::Cyteza.Kim.Kim.AttributeAnnotations;
    using global::Cyteza.Kim.Kim.Predefined;
    using global::Cyteza.Kim.Kim.Predefined.Owl;
    using global::Cyteza.Kim.Common.TaggedString.Interfaces;
    using global::VDS.RDF;
    using global::VDS.RDF.Parsing;
    using global::En5009062.Core;
    using global::Ontology.Cyteza;
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;

    /// <summary>
    /// The Iri attribute ties the class to the DatapointType term of the Cyteza schema, and each
    /// property below carries its own Iri and LiteralType annotations in the same way.
    /// </summary>
    [Iri("http://schema.cyteza.org/2020/ontology/cyteza#DatapointType")]
    public class MutableDatapointType : UniqueKimInstance, IMutableDatapointType
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MutableDatapointType"/> class.
        /// </summary>
        public MutableDatapointType(IList<ValueTuple<string, INode>> additionalproperties, string iri, IList<ILanguageTaggedString> description, Int64 dptBitSizeMax, Int64 dptMajorNumber, Int64? dptMinorNumber, IList<ILanguageTaggedString> title, IList<IDatapointTypeField> isAssembledWith)
        {
            // The given references are stored as they are, without copying the lists, so later
            // changes to a list passed in show through the properties; the two required numbers
            // become non-null Int64? values here.
            this.additionalproperties = additionalproperties;
            this.iri = iri;
            this.description = description;
            this.dptBitSizeMax = dptBitSizeMax;
            this.dptMajorNumber = dptMajorNumber;
            this.dptMinorNumber = dptMinorNumber;
            this.title = title;
            this.isAssembledWith = isAssembledWith;
        }

        #region Constructors

        /// <summary>
        /// explicit parameterless constructor
        /// </summary>
        private MutableDatapointType()
        {
        }

        #endregion

        #region property _additionalProperties
        /// <summary>
        /// Extra (string, INode) pairs, where INode is a dotNetRDF node; the field stays null when
        /// the object comes from the private constructor until the setter runs.
        /// </summary>
        private IList<ValueTuple<string, INode>> additionalproperties;

        [Order(70)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public IList<ValueTuple<string, INode>> _additionalProperties
        {
            get
            {
                // Reads go through NullableHelper.Required rather than returning the field
                // directly, so the unset case is left to that helper instead of this getter.
                return NullableHelper.Required<IList<ValueTuple<string, INode>>>(this.additionalproperties, null, 74);
            }
            set
            {
                this.additionalproperties = value;
            }
        }

        IReadOnlyCollection<ValueTuple<string, INode>> En5009062.Core.IThing._additionalProperties
        {
            get
            {
                // A new List is built from the current contents on every call, so the read-only
                // view is a snapshot: later edits to _additionalProperties do not show in it, and
                // casting it back to a list cannot change this object's list.
                return new List<ValueTuple<string, INode>>(_additionalProperties);
            }
        }
        #endregion property _additionalProperties

        #region property _iri
        /// <summary>
        /// Backing field for the IRI; null until the public constructor or the setter gives it a
        /// value.
        /// </summary>
        private string iri;

        [Order(82)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri
        {
            get
            {
                return NullableHelper.Required<string>(this.iri, null, 86);
            }
            set
            {
                this.iri = value;
            }
        }

        string En5009062.Core.IThing._iri
        {
            get
            {
                // Returns the same string as the public property, so the same required check
                // applies through the interface.
                return _iri;
            }
        }
        #endregion property _iri

        #region property Description
        private IList<ILanguageTaggedString> description;

        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        [Order(94)]
        public IList<ILanguageTaggedString> Description
        {
            get
            {
                return NullableHelper.Required<IList<ILanguageTaggedString>>(this.description, null, 99);
            }
            set
            {
                this.description = value;
            }
        }

        IReadOnlyCollection<ILanguageTaggedString> En5009062.Core.IThing.Description
        {
            get
            {
                // Like the other collection views, this is a fresh List holding the same
                // ILanguageTaggedString objects, not copies of them.
                return new List<ILanguageTaggedString>(Description);
            }
        }
        #endregion property Description

        #region property DptBitSizeMax
        /// <summary>
        /// The field is nullable although the property is Int64: the private constructor leaves it
        /// null, while the public constructor and the setter always give it a value.
        /// </summary>
        private Int64? dptBitSizeMax;

        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#dptBitSizeMax")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#positiveInteger")]
        [Order(107)]
        public Int64 DptBitSizeMax
        {
            get
            {
                return NullableHelper.Required<Int64>(this.dptBitSizeMax, null, 112);
            }
            set
            {
                // The setter accepts any Int64, including zero or negatives; the positiveInteger
                // range exists only in the LiteralType annotation.
                this.dptBitSizeMax = value;
            }
        }

        Int64 IDatapointType.DptBitSizeMax
        {
            get
            {
                return DptBitSizeMax;
            }
        }
        #endregion property DptBitSizeMax

        #region property DptMajorNumber
        private Int64? dptMajorNumber;

        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#dptMajorNumber")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#positiveInteger")]
        [Order(120)]
        public Int64 DptMajorNumber
        {
            get
            {
                return NullableHelper.Required<Int64>(this.dptMajorNumber, null, 125);
            }
            set
            {
                this.dptMajorNumber = value;
            }
        }

        Int64 IDatapointType.DptMajorNumber
        {
            get
            {
                return DptMajorNumber;
            }
        }
        #endregion property DptMajorNumber

        #region property DptMinorNumber
        /// <summary>
        /// Unlike the major number, null is a valid value here: the getter returns the field
        /// without NullableHelper, so an absent minor number reaches callers as null.
        /// </summary>
        private Int64? dptMinorNumber;

        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#dptMinorNumber")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#nonNegativeInteger")]
        [Order(133)]
        public Int64? DptMinorNumber
        {
            get
            {
                return this.dptMinorNumber;
            }
            set
            {
                this.dptMinorNumber = value;
            }
        }

        Int64? IDatapointType.DptMinorNumber
        {
            get
            {
                return DptMinorNumber;
            }
        }
        #endregion property DptMinorNumber

        #region property Title
        private IList<ILanguageTaggedString> title;

        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        [Order(146)]
        public IList<ILanguageTaggedString> Title
        {
            get
            {
                return NullableHelper.Required<IList<ILanguageTaggedString>>(this.title, null, 151);
            }
            set
            {
                this.title = value;
            }
        }

        IReadOnlyCollection<ILanguageTaggedString> En5009062.Core.IThing.Title
        {
            get
            {
                return new List<ILanguageTaggedString>(Title);
            }
        }
        #endregion property Title

        #region property IsAssembledWith
        /// <summary>
        /// Field parts of this datapoint type, typed as the common IDatapointTypeField interface so
        /// mutable and immutable parts can both sit in the list.
        /// </summary>
        private IList<IDatapointTypeField> isAssembledWith;

        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#isAssembledWith")]
        [Order(159)]
        public IList<IDatapointTypeField> IsAssembledWith
        {
            get
            {
                return NullableHelper.Required<IList<IDatapointTypeField>>(this.isAssembledWith, null, 163);
            }
            set
            {
                this.isAssembledWith = value;
            }
        }

        IReadOnlyCollection<IDatapointTypeField> IDatapointType.IsAssembledWith
        {
            get
            {
                // The snapshot holds the same part objects as the backing list; only the list
                // itself is new.
                return new List<IDatapointTypeField>(IsAssembledWith);
            }
        }
        #endregion property IsAssembledWith

        public IMutableDatapointType CopyToIMutableDatapointType()
        {
            MutableDatapointType copyFrom = this;

            // result is built with the private constructor, so all of its fields are null until
            // the setters at the end of the scope fill them.
            MutableDatapointType result = new MutableDatapointType();
            // The whole copy, including the nested part copies, runs inside one CopyToEntityScope,
            // which is disposed when the using block ends.
            using (CopyToEntityScope scope = CopyToEntityScope.GetOrCreateScope())
            {
                // copyFrom is registered against result before any field is read, so nested
                // CopyOrReturnExistingCopy calls made in this scope already see the pair.
                scope.RegisterCopy(copyFrom, result);

                // Lists are copied into new List instances but their elements are shared, so copy
                // and source can gain or lose entries independently while pointing to the same
                // tagged strings and nodes.
                IList<ValueTuple<string, INode>> additionalproperties = new List<ValueTuple<string, INode>>(copyFrom._additionalProperties);
                string iri = copyFrom._iri;
                IList<ILanguageTaggedString> description = new List<ILanguageTaggedString>(copyFrom.Description);
                // Required numbers are read through the properties, so the source's required check
                // applies to the copy as well.
                Int64 dptBitSizeMax = copyFrom.DptBitSizeMax;
                Int64 dptMajorNumber = copyFrom.DptMajorNumber;
                Int64? dptMinorNumber = copyFrom.DptMinorNumber;
                IList<ILanguageTaggedString> title = new List<ILanguageTaggedString>(copyFrom.Title);
                // Each part is converted to a mutable copy; two parts that are the same object go
                // through the scope separately, keyed by that object.
                IList<IDatapointTypeField> isAssembledWith = new List<IDatapointTypeField>(copyFrom.IsAssembledWith.Select(propertyToCopy =>
                {
                    // A part that is already mutable is copied through its own
                    // CopyToIMutableDatapointTypeField, wrapped in a lambda so the copy runs only
                    // when the scope invokes it.
                    IMutableDatapointTypeField copy = propertyToCopy as IMutableDatapointTypeField;
                    if (copy != null)
                    {
                        return scope.CopyOrReturnExistingCopy<IDatapointTypeField, IMutableDatapointTypeField>(propertyToCopy, () => copy.CopyToIMutableDatapointTypeField());
                    }

                    // Any other part is cast to IImmutableDatapointTypeField and passed to
                    // InvalidOperationWhenNull before the scope is asked, because building the
                    // method-group delegate needs its target object, so this check runs even when
                    // a copy of that part already exists.
                    return scope.CopyOrReturnExistingCopy<IDatapointTypeField, IMutableDatapointTypeField>(propertyToCopy, NullableHelper.InvalidOperationWhenNull<IImmutableDatapointTypeField>(propertyToCopy as IImmutableDatapointTypeField, null, 203).CopyToIMutableDatapointTypeField);
                }).ToList());

                // All values are gathered into locals first and assigned afterwards, so result
                // stays unfilled while the nested part copies run.
                result._additionalProperties = additionalproperties;
                result._iri = iri;
                result.Description = description;
                result.DptBitSizeMax = dptBitSizeMax;
                result.DptMajorNumber = dptMajorNumber;
                result.DptMinorNumber = dptMinorNumber;
                result.Title = title;
                result.IsAssembledWith = isAssembledWith;
            }

            // result is returned after the scope has been disposed, with every field set.
            return result;
        }
    
        public IImmutableDatapointType CopyToIImmutableDatapointType()
        {
            // The immutable copy is built by ImmutableDatapointType from this object, so that
            // conversion lives with the immutable type.
            return ImmutableDatapointType.CopyFromIMutableDatapointType(this);
        }

        /// <summary>
        /// Implementation of <see cref="En5009062.Core.IMutableThing"/> interface method.
        /// </summary>
        En5009062.Core.IImmutableThing En5009062.Core.IMutableThing.CopyToIImmutableThing()
        {
            // Two IMutableThing interfaces with the same member names exist, one in En5009062.Core
            // and one in the Owl namespace, so each needs its own explicit implementation; all of
            // them route to the two typed copy methods.
            return this.CopyToIImmutableDatapointType();
        }

        /// <summary>
        /// Implementation of <see cref="En5009062.Core.IMutableThing"/> interface method.
        /// </summary>
        En5009062.Core.IMutableThing En5009062.Core.IMutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutableDatapointType();
        }

        /// <summary>
        /// Implementation of <see cref="global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing"/> interface method.
        /// </summary>
        global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIImmutableThing()
        {
            return this.CopyToIImmutableDatapointType();
        }

        /// <summary>
        /// Implementation of <see cref="global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing"/> interface method.
        /// </summary>
        global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutableDatapointType();
        }

        /// <summary>
        /// Implementation of <see cref="global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity"/> interface method.
        /// </summary>
        global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity.CopyToImmutableEntity()
        {
            // The code-generated entity interfaces map onto the same pair: immutable requests to
            // CopyToIImmutableDatapointType and mutable ones to CopyToIMutableDatapointType.
            return this.CopyToIImmutableDatapointType();
        }

        /// <summary>
        /// Implementation of <see cref="global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity"/> interface method.
        /// </summary>
        global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity.CopyToMutableEntity()
        {
            return this.CopyToIMutableDatapointType();
        }
    
        #region Copy methods

        /// <summary>
        /// Creates a new copy of <paramref name="copyFrom"/>.
        /// </summary>
        /// <param name="copyFrom">
        /// The object to create a copy from.
        /// </param>
        internal static IMutableDatapointType CopyFromIImmutableDatapointType(IImmutableDatapointType copyFrom)
        {
            // Mirrors CopyToIMutableDatapointType for an immutable source, with the same order:
            // create an empty result, register it, read every value, then assign.
            MutableDatapointType result = new MutableDatapointType();
            using (CopyToEntityScope scope = CopyToEntityScope.GetOrCreateScope())
            {
                scope.RegisterCopy(copyFrom, result);

                IList<ValueTuple<string, INode>> additionalproperties = new List<ValueTuple<string, INode>>(copyFrom._additionalProperties);
                string iri = copyFrom._iri;
                IList<ILanguageTaggedString> description = new List<ILanguageTaggedString>(copyFrom.Description);
                Int64 dptBitSizeMax = copyFrom.DptBitSizeMax;
                Int64 dptMajorNumber = copyFrom.DptMajorNumber;
                Int64? dptMinorNumber = copyFrom.DptMinorNumber;
                IList<ILanguageTaggedString> title = new List<ILanguageTaggedString>(copyFrom.Title);
                // Every part of an immutable source is typed IImmutableDatapointTypeField, so no
                // type test or null check is needed before handing it to the scope.
                IList<IDatapointTypeField> isAssembledWith = new List<IDatapointTypeField>(copyFrom.IsAssembledWith
                    .Select(propertyToCopy => scope.CopyOrReturnExistingCopy<IImmutableDatapointTypeField, IMutableDatapointTypeField>(propertyToCopy, () => propertyToCopy.CopyToIMutableDatapointTypeField()))
                    .ToList());

                result._additionalProperties = additionalproperties;
                result._iri = iri;
                result.Description = description;
                result.DptBitSizeMax = dptBitSizeMax;
                result.DptMajorNumber = dptMajorNumber;
                result.DptMinorNumber = dptMinorNumber;
                result.Title = title;
                result.IsAssembledWith = isAssembledWith;

                // Returning inside the using block still disposes the scope, after result has been
                // taken as the return value.
                return result;
            }
        }
        #endregion
    }
}
