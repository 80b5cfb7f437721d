/*
 * Holds a read-only protocol tag with four values: additional property pairs, an IRI string, and
 * language-tagged description and title collections. The values are set once, either by the public
 * constructor or by one of the two copy methods. Each value is read through its property, which
 * passes the stored field through Required(). Copying, whether from this instance or from a
 * mutable one, creates a bare instance, registers the source and target pair with a copy scope,
 * and then fills it with fresh read-only snapshots of the source collections. Every explicit
 * interface copy method forwards to either the immutable or the mutable copy.
 */
using En5009062.Core;
using Cyteza.Kim.Common;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.Kim;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using Cyteza.Kim.Kim.Predefined.Owl;
using VDS.RDF;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace En5009062.Tag
{
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#Protocol")]
    public class ImmutableProtocol : UniqueKimInstance, IImmutableProtocol
    {
        /// <summary>
        /// Stores the given references as they are, without snapshotting them, so a caller that
        /// passes a mutable collection and later edits it changes what this instance reports.
        /// </summary>
        public ImmutableProtocol(IReadOnlyCollection<(string, INode)> additionalproperties, string iri, IReadOnlyCollection<ILanguageTaggedString> description, IReadOnlyCollection<ILanguageTaggedString> title)
        {
            this.additionalproperties = additionalproperties;
            this.iri = iri;
            this.description = description;
            this.title = title;
        }
        [Order(54)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public IReadOnlyCollection<(string, INode)> _additionalProperties
        {
            get { return additionalproperties.Required(); }
            // The private setters are used only by the copy methods, which fill an instance built
            // with the parameterless constructor.
            private set { additionalproperties = value; }
        }
        [Order(63)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri
        {
            get { return iri.Required(); }
            private set { iri = value; }
        }
        [Order(72)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IReadOnlyCollection<ILanguageTaggedString> Description
        {
            get { return description.Required(); }
            private set { description = value; }
        }
        [Order(82)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IReadOnlyCollection<ILanguageTaggedString> Title
        {
            get { return title.Required(); }
            private set { title = value; }
        }

        /// <summary>
        /// Leaves every field null; only the copy methods use it, and they assign all four
        /// properties before returning.
        /// </summary>
        private ImmutableProtocol() { }

        public IImmutableProtocol CopyToIImmutableProtocol()
        {
            var copyFrom = this;
            var copyTo = new ImmutableProtocol();
            // The scope comes from GetOrCreateScope and is disposed when the using block ends,
            // right after the copy is returned.
            using (var scope = CopyToEntityScope.GetOrCreateScope())
            {
                // The source and target pair is registered before any property is read or
                // assigned.
                scope.RegisterCopy(copyFrom, copyTo);

                // ToList copies the element references into a new list and ReadOnlyCollection
                // wraps it, so later changes to the source collection don't reach the copy; the
                // tuple and tagged string elements themselves are shared, not cloned.
                var _additionalProperties = new ReadOnlyCollection<(string, INode)>(copyFrom._additionalProperties.ToList());
                // Strings are immutable, so the IRI reference is shared directly.
                var _iri = copyFrom._iri;
                var Description = new ReadOnlyCollection<ILanguageTaggedString>(copyFrom.Description.ToList());
                var Title = new ReadOnlyCollection<ILanguageTaggedString>(copyFrom.Title.ToList());
                copyTo._additionalProperties = _additionalProperties;
                copyTo._iri = _iri;
                copyTo.Description = Description;
                copyTo.Title = Title;
                return copyTo;
            }
        }

        public IMutableProtocol CopyToIMutableProtocol()
        {
            // The mutable copy is built by MutableProtocol, with this instance as its source.
            return MutableProtocol.CopyFromIImmutableProtocol(this);
        }

        /// <summary>
        /// Each explicit interface copy method from here on forwards to CopyToIImmutableProtocol or
        /// CopyToIMutableProtocol, so each copy direction has a single implementation.
        /// </summary>
        IImmutableTag IImmutableTag.CopyToIImmutableTag()
        {
            return CopyToIImmutableProtocol();
        }

        IMutableTag IImmutableTag.CopyToIMutableTag()
        {
            return CopyToIMutableProtocol();
        }

        En5009062.Core.IImmutableThing En5009062.Core.IImmutableThing.CopyToIImmutableThing()
        {
            return CopyToIImmutableProtocol();
        }

        En5009062.Core.IMutableThing En5009062.Core.IImmutableThing.CopyToIMutableThing()
        {
            return CopyToIMutableProtocol();
        }

        global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIImmutableThing()
        {
            return CopyToIImmutableProtocol();
        }

        global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIMutableThing()
        {
            return CopyToIMutableProtocol();
        }

        global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity.CopyToImmutableEntity()
        {
            return CopyToIImmutableProtocol();
        }

        global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity.CopyToMutableEntity()
        {
            return CopyToIMutableProtocol();
        }
        /// <summary>
        /// Mirrors CopyToIImmutableProtocol but takes a mutable source; being internal, it lets
        /// code in this assembly build the immutable form from a mutable one.
        /// </summary>
        internal static IImmutableProtocol CopyFromIMutableProtocol(IMutableProtocol copyFrom)
        {
            var copyTo = new ImmutableProtocol();
            using (var scope = CopyToEntityScope.GetOrCreateScope())
            {
                scope.RegisterCopy(copyFrom, copyTo);

                // Building a new List from the source takes a snapshot at this moment, so edits to
                // the mutable source afterwards leave this copy unchanged.
                var _additionalProperties = new ReadOnlyCollection<(string, INode)>(new List<(string, INode)>(copyFrom._additionalProperties));
                var _iri = copyFrom._iri;
                var Description = new ReadOnlyCollection<ILanguageTaggedString>(new List<ILanguageTaggedString>(copyFrom.Description));
                var Title = new ReadOnlyCollection<ILanguageTaggedString>(new List<ILanguageTaggedString>(copyFrom.Title));
                copyTo._additionalProperties = _additionalProperties;
                copyTo._iri = _iri;
                copyTo.Description = Description;
                copyTo.Title = Title;
                return copyTo;
            }
        }
        /// <summary>
        /// Backing fields, null on an instance from the parameterless constructor until a copy
        /// method assigns them, or when the public constructor is given null.
        /// </summary>
        private IReadOnlyCollection<(string, INode)> additionalproperties;
        private string iri;
        private IReadOnlyCollection<ILanguageTaggedString> description;
        private IReadOnlyCollection<ILanguageTaggedString> title;
    }
}
