/*
 * Holds a datapoint type as a read-only entity whose properties carry RDF IRIs, literal types and
 * order values through attributes, and converts it to other immutable or mutable forms. The fields
 * are nullable so that the private constructor can create an empty instance, which the copy
 * methods then fill through the private setters. Each getter except the one for the minor number
 * passes its field through Required(). Both copy paths open a CopyToEntityScope, register the new
 * instance, snapshot every collection into a fresh read-only list, and copy the IsAssembledWith
 * elements through the scope. All explicit interface copy methods delegate to the two typed ones.
 */
using System.Linq;
using En5009062.Core;
using Cyteza.Kim.Common;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.Kim;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using VDS.RDF;
namespace Ontology.Cyteza
{
    /// <summary>
    /// The class-level IRI names the RDF class, and each property below carries its own predicate
    /// IRI plus an Order value.
    /// </summary>
    [Iri("http://schema.cyteza.org/2020/ontology/cyteza#DatapointType")]
    public class ImmutableDatapointType: UniqueKimInstance, IImmutableDatapointType
    {
        /// <summary>
        /// Each pair holds a string and a dotNetRDF INode. The field is nullable only so that an
        /// instance built by the private constructor can exist before the copy code assigns it.
        /// </summary>
        private System.Collections.Generic.
            IReadOnlyCollection<(System.String, INode)>?
            additionalproperties;
        private System.String? iri;
        private System.Collections.Generic.IReadOnlyCollection<ILanguageTaggedString>? description;
        private System.Int64? dptBitSizeMax;
        private System.Int64? dptMajorNumber;
        /// <summary>
        /// This is the only field whose property getter skips Required(), so null is a legal stored
        /// value that stands for "no minor number".
        /// </summary>
        private System.Int64? dptMinorNumber;
        private System.Collections.Generic.IReadOnlyCollection<ILanguageTaggedString>? title;
        private System.Collections.Generic.IReadOnlyCollection<IImmutableDatapointTypeField>? isAssembledWith;

        /// <summary>
        /// Stores the given references as they are, without copying the collections. The copy
        /// methods, by contrast, wrap fresh lists.
        /// </summary>
        public ImmutableDatapointType(System.Collections.Generic.
            IReadOnlyCollection<(System.String, INode)> additionalproperties,
            System.String iri,
            System.Collections.Generic.IReadOnlyCollection<ILanguageTaggedString> description,
            System.Int64 dptBitSizeMax, 
            System.Int64 dptMajorNumber,
            System.Int64? dptMinorNumber,
            System.Collections.Generic.IReadOnlyCollection<ILanguageTaggedString> title,
            System.Collections.Generic.IReadOnlyCollection<IImmutableDatapointTypeField> isAssembledWith)
        {
            this.additionalproperties = additionalproperties;
            this.iri = iri;
            this.description = description;
            this.dptBitSizeMax = dptBitSizeMax;
            this.dptMajorNumber = dptMajorNumber;
            this.dptMinorNumber = dptMinorNumber;
            this.title = title;
            this.isAssembledWith = isAssembledWith;
        }
        /// <summary>
        /// Called only by the two copy methods in this class. Every field stays null until the copy
        /// code sets it through the private setters.
        /// </summary>
        private ImmutableDatapointType()
        {
        }

        [Order(70)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public System.Collections.Generic.IReadOnlyCollection<(System.String, INode)> _additionalProperties
        {
            get => this.additionalproperties.Required();
            private set => this.additionalproperties = value;
        }
        [Order(79)]
        [Iri("http://iot.cyteza.org/_iri")]
        public System.String _iri
        {
            get => this.iri.Required();
            private set => this.iri = value;
        }
        [Order(88)] 
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType( "http://www.w3.org/2000/01/rdf-schema#Literal")]
        public System.Collections.Generic.IReadOnlyCollection<ILanguageTaggedString> Description
        {
            get => this.description.Required();
            private set => this.description = value;
        }
        
        [Order(98)] 
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#dptBitSizeMax")]
        [LiteralType( "http://www.w3.org/2001/XMLSchema#positiveInteger")]
        public System.Int64 DptBitSizeMax
        {
            get => this.dptBitSizeMax.Required();
            private set => this.dptBitSizeMax = value;
        }

        [Order(108)] 
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#dptMajorNumber")]
        [LiteralType( "http://www.w3.org/2001/XMLSchema#positiveInteger")]
        public System.Int64 DptMajorNumber
        {
            get => this.dptMajorNumber.Required();
            private set => this.dptMajorNumber = value;
        }

        [Order(118)] 
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#dptMinorNumber")]
        [LiteralType( "http://www.w3.org/2001/XMLSchema#nonNegativeInteger")]
        public System.Int64? DptMinorNumber
        {
            // Returns the stored value directly, so a datapoint type without a minor number yields
            // null rather than failing a Required() check.
            get => this.dptMinorNumber;
            private set => this.dptMinorNumber = value;
        }

        [Order(128)] 
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType( "http://www.w3.org/2000/01/rdf-schema#Literal")]
        public System.Collections.Generic.IReadOnlyCollection<ILanguageTaggedString> Title
        {
            get => this.title.Required();
            private set => this.title = value;
        }

        [Order(138)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#isAssembledWith")] 
        public System.Collections.Generic.IReadOnlyCollection<IImmutableDatapointTypeField> IsAssembledWith
        {
            get => this.isAssembledWith.Required();
            private set => this.isAssembledWith = value;
        }

        /// <summary>
        /// Satisfies the base interface without copying anything. IReadOnlyCollection&lt;T&gt; is
        /// covariant, so the collection of immutable fields is returned as a collection of
        /// IDatapointTypeField.
        /// </summary>
        System.Collections.Generic.
            IReadOnlyCollection<IDatapointTypeField> IDatapointType.IsAssembledWith => this.IsAssembledWith;

        /// <summary>
        /// Builds a new immutable instance from this one. Plain values and the IRI string are
        /// copied directly. The three simple collections are snapshotted into new
        /// ReadOnlyCollection instances, while their elements stay shared references. The assembled
        /// fields are copied one by one through the scope.
        /// </summary>
        public IImmutableDatapointType CopyToIImmutableDatapointType()
        {
            var copyFrom = this;
            var copyTo = new ImmutableDatapointType();
            // The using block disposes the scope when the method returns, so all nested copies
            // made here must finish inside it.
            using (var copyToEntityScope = CopyToEntityScope.GetOrCreateScope())
            {
                // The new instance is registered with the scope before any nested copy of an
                // assembled field is requested through that same scope.
                copyToEntityScope.RegisterCopy(copyFrom, copyTo);
                // ToList takes a snapshot, so the copy does not share the source's list object
                // even though the tuples inside are the same.
                System.Collections.Generic.IReadOnlyCollection<(System.String, INode)> 
                    propertyToCopy_additionalproperties = new System.Collections.ObjectModel.ReadOnlyCollection
                    <(System.String, INode)>(copyFrom._additionalProperties.
                        ToList());
                System.String 
                    propertyToCopy_iri = copyFrom._iri;
                System.Collections.Generic.IReadOnlyCollection<ILanguageTaggedString> 
                    propertyToCopy_description = new System.Collections.ObjectModel.ReadOnlyCollection
                    <ILanguageTaggedString>(copyFrom.Description.
                        ToList());
                System.Int64 
                    propertyToCopy_dptBitSizeMax = copyFrom.DptBitSizeMax;
                System.Int64 
                    propertyToCopy_dptMajorNumber = copyFrom.DptMajorNumber;
                System.Int64? 
                    propertyToCopy_dptMinorNumber = copyFrom.DptMinorNumber;
                System.Collections.Generic.IReadOnlyCollection<ILanguageTaggedString> 
                    propertyToCopy_title = new System.Collections.ObjectModel.ReadOnlyCollection
                    <ILanguageTaggedString>(copyFrom.Title.
                        ToList());
                // Each element is passed to CopyOrReturnExistingCopy together with its own
                // CopyToIImmutableDatapointTypeField method as the copy delegate. Because Select
                // is lazy, the ToList call is what makes these copies run while the scope is still
                // open.
                System.Collections.Generic.IReadOnlyCollection<IImmutableDatapointTypeField> 
                    propertyToCopy_isAssembledWith = new System.Collections.ObjectModel.ReadOnlyCollection
                    <IImmutableDatapointTypeField>(copyFrom.IsAssembledWith.
                        Select(propertyToCopy => 
                            copyToEntityScope.CopyOrReturnExistingCopy< 
                                Ontology.Cyteza.IImmutableDatapointTypeField,
                                Ontology.Cyteza.IImmutableDatapointTypeField>(
                            propertyToCopy, propertyToCopy.CopyToIImmutableDatapointTypeField)).
                        ToList());
                // Assignments happen only after every value above has been computed. The private
                // setters are reachable here because copyTo is the same class.
                copyTo._additionalProperties = 
                    propertyToCopy_additionalproperties;
                copyTo._iri = 
                    propertyToCopy_iri;
                copyTo.Description = 
                    propertyToCopy_description;
                copyTo.DptBitSizeMax = 
                    propertyToCopy_dptBitSizeMax;
                copyTo.DptMajorNumber = 
                    propertyToCopy_dptMajorNumber;
                copyTo.DptMinorNumber = 
                    propertyToCopy_dptMinorNumber;
                copyTo.Title = 
                    propertyToCopy_title;
                copyTo.IsAssembledWith = 
                    propertyToCopy_isAssembledWith;

                return copyTo;
            }
        }
        
        /// <summary>
        /// Conversion to the mutable form lives in MutableDatapointType, which receives this
        /// instance as its source.
        /// </summary>
        public IMutableDatapointType CopyToIMutableDatapointType()
        {
            return MutableDatapointType.CopyFromIImmutableDatapointType(this);
        }

        /// <summary>
        /// This and the following explicit implementations, for both IImmutableThing interfaces and
        /// ICodeGeneratedImmutableEntity, return the result of the two typed copy methods. A caller
        /// therefore gets the same copy whichever interface it uses.
        /// </summary>
        En5009062.Core.IImmutableThing En5009062.Core.IImmutableThing.CopyToIImmutableThing()
        {
            return this.CopyToIImmutableDatapointType();
        }

        En5009062.Core.IMutableThing En5009062.Core.IImmutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutableDatapointType();
        }

        global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIImmutableThing() 
        {
            return CopyToIImmutableDatapointType();
        }

        global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutableDatapointType();
        }

        global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity.CopyToImmutableEntity()
        {
            return CopyToIImmutableDatapointType();
        }

        global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity.CopyToMutableEntity()
        {
            return this.CopyToIMutableDatapointType();
        }

        /// <summary>
        /// Builds the immutable form from a mutable source and mirrors
        /// CopyToIImmutableDatapointType step by step. The mutable source is registered in the
        /// scope as the original, and its collections are snapshotted the same way.
        /// </summary>
        internal static IImmutableDatapointType CopyFromIMutableDatapointType(
            IMutableDatapointType copyFrom)
        {
            var copyTo = new ImmutableDatapointType();
            using (var copyToEntityScope = CopyToEntityScope.GetOrCreateScope())
            {
                copyToEntityScope.RegisterCopy(copyFrom, copyTo);
                System.Collections.Generic.IReadOnlyCollection<(System.String, INode)> 
                    propertyToCopy_additionalproperties = new System.Collections.ObjectModel.ReadOnlyCollection
                    <(System.String, INode)>(copyFrom._additionalProperties
                        .ToList());
                System.String 
                    propertyToCopy_iri = copyFrom._iri;
                System.Collections.Generic.IReadOnlyCollection<ILanguageTaggedString> 
                    propertyToCopy_description = new System.Collections.ObjectModel.ReadOnlyCollection
                    <ILanguageTaggedString>(copyFrom.Description
                        .ToList());
                System.Int64 
                    propertyToCopy_dptBitSizeMax = copyFrom.DptBitSizeMax;
                System.Int64 
                    propertyToCopy_dptMajorNumber = copyFrom.DptMajorNumber;
                System.Int64? 
                    propertyToCopy_dptMinorNumber = copyFrom.DptMinorNumber;
                System.Collections.Generic.IReadOnlyCollection<ILanguageTaggedString> 
                    propertyToCopy_title = new System.Collections.ObjectModel.ReadOnlyCollection
                    <ILanguageTaggedString>(copyFrom.Title
                        .ToList());
                // Elements of the mutable source are typed as IDatapointTypeField, so each one is
                // handled according to its actual kind before being copied through the scope. The
                // trailing ToList runs these copies inside the open scope.
                System.Collections.Generic.IReadOnlyCollection<IImmutableDatapointTypeField> 
                    propertyToCopy_isAssembledWith = new System.Collections.ObjectModel.ReadOnlyCollection
                    <IImmutableDatapointTypeField>(copyFrom.IsAssembledWith
                        .Select((propertyToCopy) => {
                            // A mutable element supplies its own method for producing the
                            // immutable field. The scope key is typed as IDatapointTypeField here,
                            // whereas the immutable-to-immutable path uses
                            // IImmutableDatapointTypeField.
                            if (propertyToCopy is IMutableDatapointTypeField 
                                propertyToCopyMutableEntity)
                            {
                                return copyToEntityScope.CopyOrReturnExistingCopy
                                    < 
                                        IDatapointTypeField,
                                        IImmutableDatapointTypeField>
                                    (
                                    propertyToCopy, propertyToCopyMutableEntity.CopyToIImmutableDatapointTypeField);
                            }
                            else {
                                // Any element that is not mutable is cast with "as" to the
                                // immutable field interface. The result passes through
                                // InvalidOperationWhenNull before its own immutable copy method is
                                // taken as the delegate.
                                return copyToEntityScope.CopyOrReturnExistingCopy
                                    < 
                                        IDatapointTypeField,
                                        IImmutableDatapointTypeField>
                                    (
                                    propertyToCopy, (propertyToCopy 
                                        as IImmutableDatapointTypeField)
                                        .InvalidOperationWhenNull()
                                        .CopyToIImmutableDatapointTypeField);
                            }
                        })
                        .ToList());
                // As in the other copy path, fields are set only after all nested copies exist.
                copyTo._additionalProperties = 
                    propertyToCopy_additionalproperties;
                copyTo._iri = 
                    propertyToCopy_iri;
                copyTo.Description = 
                    propertyToCopy_description;
                copyTo.DptBitSizeMax = 
                    propertyToCopy_dptBitSizeMax;
                copyTo.DptMajorNumber = 
                    propertyToCopy_dptMajorNumber;
                copyTo.DptMinorNumber = 
                    propertyToCopy_dptMinorNumber;
                copyTo.Title = 
                    propertyToCopy_title;
                copyTo.IsAssembledWith = 
                    propertyToCopy_isAssembledWith;

                return copyTo;
            }
        }
    }
}
