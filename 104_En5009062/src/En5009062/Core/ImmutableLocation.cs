/*
 * Holds a location as an IRI, extra RDF property pairs, and language-tagged titles and
 * descriptions, with private setters and no entity-valued properties. The public constructor
 * stores the given references. The copy methods create an empty instance, register it in a
 * CopyToEntityScope, copy each collection into a new read-only list and then fill it through the
 * private setters. Every interface-typed copy method forwards to CopyToIImmutableLocation or
 * CopyToIMutableLocation.
 */
namespace En5009062.Core
{
    using System.Collections.Generic;
    using System.Linq;
    using Cyteza.Kim.Common;
    using Cyteza.Kim.Common.TaggedString.Interfaces;
    using Cyteza.Kim.Kim.AttributeAnnotations;
    using Cyteza.Kim.Kim.Predefined;
    using Cyteza.Kim.Kim.Predefined.Owl;
    using VDS.RDF;
    
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#Location")]
    public class ImmutableLocation : UniqueKimInstance, IImmutableLocation
    {
        /// <summary>
        /// Extra (string, INode) pairs; copies get a new list holding the same INode references.
        /// </summary>
        private IReadOnlyCollection<(string, INode)> additionalproperties;
        
        private string iri;
        
        private IReadOnlyCollection<ILanguageTaggedString> description;
        
        private IReadOnlyCollection<ILanguageTaggedString> title;
        
        /// <summary>
        /// Stores each argument as given, with no copying and no null check; a null collection is
        /// kept and reaches NullableHelper.Required only when its property is read.
        /// </summary>
        public ImmutableLocation(
                    IReadOnlyCollection<(string, INode)> additionalproperties,
                    string iri,
                    IReadOnlyCollection<ILanguageTaggedString> description,
                    IReadOnlyCollection<ILanguageTaggedString> title) : 
                base()
        {
            this.additionalproperties = additionalproperties;
            this.iri = iri;
            this.description = description;
            this.title = title;
        }

        /// <summary>
        /// Lets the copy methods create and register the target before its fields are filled
        /// through the private setters.
        /// </summary>
        private ImmutableLocation() : 
                base()
        {
        }
        
        /// <summary>
        /// The getter passes the field through NullableHelper.Required instead of returning it
        /// directly, and so do _iri, Description and Title.
        /// </summary>
        [Order(54)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public IReadOnlyCollection<(string, INode)> _additionalProperties
        {
            get
            {
                return NullableHelper.Required(additionalproperties, null, 58);
            }
            private set
            {
                this.additionalproperties = value;
            }
        }
        
        [Order(63)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri
        {
            get
            {
                return NullableHelper.Required(iri, null, 67);
            }
            private set
            {
                this.iri = value;
            }
        }
        
        [Order(72)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IReadOnlyCollection<ILanguageTaggedString> Description
        {
            get
            {
                return NullableHelper.Required(description, null, 77);
            }
            private set
            {
                this.description = value;
            }
        }
        
        [Order(82)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IReadOnlyCollection<ILanguageTaggedString> Title
        {
            get
            {
                return NullableHelper.Required(title, null, 87);
            }
            private set
            {
                this.title = value;
            }
        }
        
        /// <summary>
        /// Since a location has no nested entities, this method never asks the scope for a nested
        /// copy. Registering still records the pair copyFrom→copyTo for the duration of the scope.
        /// </summary>
        public IImmutableLocation CopyToIImmutableLocation()
        {
            ImmutableLocation copyFrom;
            copyFrom = this;
            ImmutableLocation copyTo;
            copyTo = new ImmutableLocation();
            using (CopyToEntityScope scope = CopyToEntityScope.GetOrCreateScope())
            {
                scope.RegisterCopy(copyFrom, copyTo);
                IReadOnlyCollection<(string, INode)> additionalproperties;
                // ToList takes a snapshot into a new list, so the copy shares no list with the
                // source, only its elements.
                additionalproperties = new System.Collections.ObjectModel.ReadOnlyCollection<(string, INode)>(copyFrom._additionalProperties.ToList());
                string iri;
                iri = copyFrom._iri;
                IReadOnlyCollection<ILanguageTaggedString> description;
                description = new System.Collections.ObjectModel.ReadOnlyCollection<ILanguageTaggedString>(copyFrom.Description.ToList());
                IReadOnlyCollection<ILanguageTaggedString> title;
                title = new System.Collections.ObjectModel.ReadOnlyCollection<ILanguageTaggedString>(copyFrom.Title.ToList());
                // Assignments wait until every value is gathered, so an exception while copying
                // leaves copyTo unfilled and unreturned.
                copyTo._additionalProperties = additionalproperties;
                copyTo._iri = iri;
                copyTo.Description = description;
                copyTo.Title = title;
                return copyTo;
            }
        }
        
        /// <summary>
        /// Conversion to the mutable form is done by MutableLocation.
        /// </summary>
        public IMutableLocation CopyToIMutableLocation()
        {
            return MutableLocation.CopyFromIImmutableLocation(this);
        }
        
        /// <summary>
        /// Every explicit copy method forwards to a typed copy, so callers holding the object as a
        /// thing or a generated entity still get a location.
        /// </summary>
        IImmutableThing IImmutableThing.CopyToIImmutableThing()
        {
            return this.CopyToIImmutableLocation();
        }
        
        IMutableThing IImmutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutableLocation();
        }
        
        /// <summary>
        /// This fully qualified Owl interface differs from the unqualified IImmutableThing above,
        /// since one interface cannot be explicitly implemented twice, so each needs its own
        /// methods.
        /// </summary>
        global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIImmutableThing()
        {
            return this.CopyToIImmutableLocation();
        }
        
        global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutableLocation();
        }
        
        ICodeGeneratedImmutableEntity ICodeGeneratedImmutableEntity.CopyToImmutableEntity()
        {
            return this.CopyToIImmutableLocation();
        }
        
        ICodeGeneratedMutableEntity ICodeGeneratedImmutableEntity.CopyToMutableEntity()
        {
            return this.CopyToIMutableLocation();
        }
        
        /// <summary>
        /// Turns a mutable location into an immutable one by the same create, register and fill
        /// order as CopyToIImmutableLocation.
        /// </summary>
        internal static IImmutableLocation CopyFromIMutableLocation(IMutableLocation copyFrom)
        {
            ImmutableLocation copyTo;
            copyTo = new ImmutableLocation();
            using (CopyToEntityScope scope = CopyToEntityScope.GetOrCreateScope())
            {
                scope.RegisterCopy(copyFrom, copyTo);
                IReadOnlyCollection<(string, INode)> additionalproperties;
                // The List constructor copies the current members, so items added to or removed
                // from the mutable source later do not appear in the result.
                additionalproperties = new System.Collections.ObjectModel.ReadOnlyCollection<(string, INode)>(new System.Collections.Generic.List<(string, INode)>(copyFrom._additionalProperties));
                string iri;
                iri = copyFrom._iri;
                IReadOnlyCollection<ILanguageTaggedString> description;
                description = new System.Collections.ObjectModel.ReadOnlyCollection<ILanguageTaggedString>(new System.Collections.Generic.List<ILanguageTaggedString>(copyFrom.Description));
                IReadOnlyCollection<ILanguageTaggedString> title;
                title = new System.Collections.ObjectModel.ReadOnlyCollection<ILanguageTaggedString>(new System.Collections.Generic.List<ILanguageTaggedString>(copyFrom.Title));
                copyTo._additionalProperties = additionalproperties;
                copyTo._iri = iri;
                copyTo.Description = description;
                copyTo.Title = title;
                return copyTo;
            }
        }
    }
}
