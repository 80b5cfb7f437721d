/*
 * Defines three RDF-mapped entity classes. Each holds an IRI, title and description collections,
 * and extra triples, and can produce an independent immutable copy of itself or a mutable
 * counterpart. Values come either from the public constructor or from the private constructor
 * followed by private setters inside the copy methods. Every copy path gets or creates a
 * CopyToEntityScope and registers source and target before reading any value. Collections go into
 * fresh lists wrapped read-only, while their elements and the IRI string stay shared. Generic
 * interface copy methods forward to typed ones, so a copy keeps its source's class.
 */
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Cyteza.Kim.Common;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.Kim;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using VDS.RDF;

namespace En5009062.Tag
{
    /// <summary>
    /// The Iri attribute binds the class to its RDF type, while each property below carries its own
    /// predicate IRI; ImmutableTagSet and ImmutableTrade repeat this same layout with their own
    /// type IRIs.
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#Tag")]
    public class ImmutableTag
        : UniqueKimInstance
        , IImmutableTag
    {
        /// <summary>
        /// After the private constructor these backing fields stay null until a copy method assigns
        /// them; no getter returns them directly, each passes its field through Required() first.
        /// </summary>
        private IReadOnlyCollection<(string, INode)> _additionalPropertiesField;
        private string _iriField;
        private IReadOnlyCollection<ILanguageTaggedString> _descriptionField;
        private IReadOnlyCollection<ILanguageTaggedString> _titleField;

        /// <summary>
        /// Stores the four references exactly as given, without the fresh-list wrapping that the
        /// copy methods apply to collections.
        /// </summary>
        public ImmutableTag(IReadOnlyCollection<(string, INode)> additionalproperties, string iri, IReadOnlyCollection<ILanguageTaggedString> description, IReadOnlyCollection<ILanguageTaggedString> title)
        {
            _additionalPropertiesField = additionalproperties;
            _iriField = iri;
            _descriptionField = description;
            _titleField = title;
        }

        /// <summary>
        /// Reached only from the copy methods of this class, which assign all four properties
        /// through the private setters right after construction.
        /// </summary>
        private ImmutableTag()
        {
        }

        /// <summary>
        /// These triples are to preserve custom properties at their appropriate positions when
        /// converting between JSON and RDF. These contain triples that are used in the passed
        /// RDF-resources but which are not part of our ontologies.
        /// </summary>
        [Order(54)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public IReadOnlyCollection<(string, INode)> _additionalProperties
        {
            // Because every read goes through Required(), a copy method reading a source instance
            // also sends each source value through Required() before copying it.
            get => _additionalPropertiesField.Required();
            // Private, yet usable on the new copy inside the copy methods, since C# private access
            // is granted per class, not per object.
            private set => _additionalPropertiesField = value;
        }

        /// <inheritdoc cref="IThing._iri"/>
        [Order(63)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri
        {
            get => _iriField.Required();
            private set => _iriField = value;
        }

        /// <inheritdoc cref="IThing.Description"/>
        [Order(72)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IReadOnlyCollection<ILanguageTaggedString> Description
        {
            get => _descriptionField.Required();
            private set => _descriptionField = value;
        }

        /// <inheritdoc cref="IThing.Title"/>
        [Order(82)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IReadOnlyCollection<ILanguageTaggedString> Title
        {
            get => _titleField.Required();
            private set => _titleField = value;
        }

        /// <summary>
        /// Builds a new ImmutableTag in three steps: create an empty target, register it against
        /// this instance in the scope, then fill it from this instance's getters.
        /// </summary>
        public IImmutableTag CopyToIImmutableTag()
        {
            var copyFrom = this;
            // Made with the private constructor, so its fields remain null until the four
            // assignments further down.
            var copyTo = new ImmutableTag();

            // The using declaration disposes the scope when the method returns, which is after all
            // four properties of the target are set.
            using var scope = CopyToEntityScope.GetOrCreateScope();
            // Registration precedes every read, so the source-to-copy pairing is already recorded
            // in the scope while the values are being gathered.
            scope.RegisterCopy(copyFrom, copyTo);

            // ToList creates a new list holding the same (string, INode) tuples, so source and
            // copy never share a list object, although the INode values inside are shared.
            var _additionalProperties = new ReadOnlyCollection<(string, INode)>(copyFrom._additionalProperties.ToList());
            // Strings are immutable in .NET, so sharing the reference is enough here.
            var _iri = copyFrom._iri;
            var Description = new ReadOnlyCollection<ILanguageTaggedString>(copyFrom.Description.ToList());
            var Title = new ReadOnlyCollection<ILanguageTaggedString>(copyFrom.Title.ToList());

            copyTo._additionalProperties = _additionalProperties;
            copyTo._iri = _iri;
            copyTo.Description = Description;
            copyTo.Title = Title;

            return copyTo;
        }

        /// <summary>
        /// Conversion to the mutable form is handed to MutableTag's static method, with this
        /// instance as its source.
        /// </summary>
        public IMutableTag CopyToIMutableTag() => MutableTag.CopyFromIImmutableTag(this);

        /// <summary>
        /// Each explicit interface member below forwards to a typed copy method, so whatever
        /// interface a caller holds, the result is a new ImmutableTag or MutableTag.
        /// </summary>
        En5009062.Core.IImmutableThing En5009062.Core.IImmutableThing.CopyToIImmutableThing() => CopyToIImmutableTag();

        En5009062.Core.IMutableThing En5009062.Core.IImmutableThing.CopyToIMutableThing() => CopyToIMutableTag();

        Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIImmutableThing() => CopyToIImmutableTag();

        Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIMutableThing() => CopyToIMutableTag();

        ICodeGeneratedImmutableEntity ICodeGeneratedImmutableEntity.CopyToImmutableEntity() => CopyToIImmutableTag();

        ICodeGeneratedMutableEntity ICodeGeneratedImmutableEntity.CopyToMutableEntity() => CopyToIMutableTag();

        /// <summary>
        /// Turns a mutable tag into an immutable snapshot using the same steps as
        /// CopyToIImmutableTag: empty target, scope registration, then property copies.
        /// </summary>
        internal static IImmutableTag CopyFromIMutableTag(IMutableTag copyFrom)
        {
            var copyTo = new ImmutableTag();

            using var scope = CopyToEntityScope.GetOrCreateScope();
            scope.RegisterCopy(copyFrom, copyTo);

            // The List constructor enumerates the source collection at this moment, so later
            // additions to or removals from the mutable tag's collections do not reach the
            // immutable copy.
            var _additionalProperties = new ReadOnlyCollection<(string, INode)>(new List<(string, INode)>(copyFrom._additionalProperties));
            var _iri = copyFrom._iri;
            var Description = new ReadOnlyCollection<ILanguageTaggedString>(new List<ILanguageTaggedString>(copyFrom.Description));
            var Title = new ReadOnlyCollection<ILanguageTaggedString>(new List<ILanguageTaggedString>(copyFrom.Title));

            // All four reads finish before the first assignment, so the target is filled only once
            // every source value has been obtained.
            copyTo._additionalProperties = _additionalProperties;
            copyTo._iri = _iri;
            copyTo.Description = Description;
            copyTo.Title = Title;

            return copyTo;
        }
    }

    /// <summary>
    /// Same fields, constructors and copy logic as ImmutableTag, bound to the TagSet RDF type;
    /// copies made from it stay ImmutableTagSet or MutableTagSet.
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#TagSet")]
    public class ImmutableTagSet
        : UniqueKimInstance
        , IImmutableTagSet
    {
        private IReadOnlyCollection<(string, INode)> _additionalPropertiesField;
        private string _iriField;
        private IReadOnlyCollection<ILanguageTaggedString> _descriptionField;
        private IReadOnlyCollection<ILanguageTaggedString> _titleField;

        /// <summary>
        /// Keeps the passed references as they are; only the copy methods wrap collections in fresh
        /// lists.
        /// </summary>
        public ImmutableTagSet(IReadOnlyCollection<(string, INode)> additionalproperties, string iri, IReadOnlyCollection<ILanguageTaggedString> description, IReadOnlyCollection<ILanguageTaggedString> title)
        {
            _additionalPropertiesField = additionalproperties;
            _iriField = iri;
            _descriptionField = description;
            _titleField = title;
        }

        /// <summary>
        /// Used only by the copy methods below, which set every field right after creating the
        /// instance.
        /// </summary>
        private ImmutableTagSet()
        {
        }

        /// <summary>
        /// These triples are to preserve custom properties at their appropriate positions when
        /// converting between JSON and RDF. These contain triples that are used in the passed
        /// RDF-resources but which are not part of our ontologies.
        /// </summary>
        [Order(54)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public IReadOnlyCollection<(string, INode)> _additionalProperties
        {
            // Like every getter in these classes, returns the field only through Required(),
            // including when the value is read as a copy source.
            get => _additionalPropertiesField.Required();
            private set => _additionalPropertiesField = value;
        }

        /// <inheritdoc cref="IThing._iri"/>
        [Order(63)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri
        {
            get => _iriField.Required();
            private set => _iriField = value;
        }

        /// <inheritdoc cref="IThing.Description"/>
        [Order(72)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IReadOnlyCollection<ILanguageTaggedString> Description
        {
            get => _descriptionField.Required();
            private set => _descriptionField = value;
        }

        /// <inheritdoc cref="IThing.Title"/>
        [Order(82)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IReadOnlyCollection<ILanguageTaggedString> Title
        {
            get => _titleField.Required();
            private set => _titleField = value;
        }

        /// <summary>
        /// Builds an ImmutableTagSet copy: empty target, scope registration, then fresh read-only
        /// lists over the same elements plus the shared IRI string.
        /// </summary>
        public IImmutableTagSet CopyToIImmutableTagSet()
        {
            var copyFrom = this;
            var copyTo = new ImmutableTagSet();

            // Disposed when the method returns, after the target has been fully assigned.
            using var scope = CopyToEntityScope.GetOrCreateScope();
            scope.RegisterCopy(copyFrom, copyTo);

            // A new list per collection means that changing one instance's collection object
            // cannot affect the other, while the elements themselves stay shared.
            var _additionalProperties = new ReadOnlyCollection<(string, INode)>(copyFrom._additionalProperties.ToList());
            var _iri = copyFrom._iri;
            var Description = new ReadOnlyCollection<ILanguageTaggedString>(copyFrom.Description.ToList());
            var Title = new ReadOnlyCollection<ILanguageTaggedString>(copyFrom.Title.ToList());

            copyTo._additionalProperties = _additionalProperties;
            copyTo._iri = _iri;
            copyTo.Description = Description;
            copyTo.Title = Title;

            return copyTo;
        }

        /// <summary>
        /// MutableTagSet performs the conversion, with this instance as its source.
        /// </summary>
        public IMutableTagSet CopyToIMutableTagSet() => MutableTagSet.CopyFromIImmutableTagSet(this);

        /// <summary>
        /// These explicit members route every generic copy request to the typed TagSet copy
        /// methods.
        /// </summary>
        En5009062.Core.IImmutableThing En5009062.Core.IImmutableThing.CopyToIImmutableThing() => CopyToIImmutableTagSet();

        En5009062.Core.IMutableThing En5009062.Core.IImmutableThing.CopyToIMutableThing() => CopyToIMutableTagSet();

        Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIImmutableThing() => CopyToIImmutableTagSet();

        Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIMutableThing() => CopyToIMutableTagSet();

        ICodeGeneratedImmutableEntity ICodeGeneratedImmutableEntity.CopyToImmutableEntity() => CopyToIImmutableTagSet();

        ICodeGeneratedMutableEntity ICodeGeneratedImmutableEntity.CopyToMutableEntity() => CopyToIMutableTagSet();

        /// <summary>
        /// Makes an immutable snapshot of a mutable tag set by taking its current collection
        /// contents at call time.
        /// </summary>
        internal static IImmutableTagSet CopyFromIMutableTagSet(IMutableTagSet copyFrom)
        {
            var copyTo = new ImmutableTagSet();

            using var scope = CopyToEntityScope.GetOrCreateScope();
            scope.RegisterCopy(copyFrom, copyTo);

            // Copying happens here, so later edits to the mutable set's collections are not seen
            // by the returned instance.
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
    /// Also implements IImmutableTag, so a trade can stand wherever a tag is expected; its fields,
    /// constructors and copy steps match the other two classes.
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#Trade")]
    public class ImmutableTrade
        : UniqueKimInstance
        , IImmutableTrade
        , IImmutableTag
    {
        private IReadOnlyCollection<(string, INode)> _additionalPropertiesField;
        private string _iriField;
        private IReadOnlyCollection<ILanguageTaggedString> _descriptionField;
        private IReadOnlyCollection<ILanguageTaggedString> _titleField;

        /// <summary>
        /// Stores the given references directly, as the other two classes do.
        /// </summary>
        public ImmutableTrade(IReadOnlyCollection<(string, INode)> additionalproperties, string iri, IReadOnlyCollection<ILanguageTaggedString> description, IReadOnlyCollection<ILanguageTaggedString> title)
        {
            _additionalPropertiesField = additionalproperties;
            _iriField = iri;
            _descriptionField = description;
            _titleField = title;
        }

        /// <summary>
        /// Used only by the copy methods below, which set every field through the private setters.
        /// </summary>
        private ImmutableTrade()
        {
        }

        /// <summary>
        /// These triples are to preserve custom properties at their appropriate positions when
        /// converting between JSON and RDF. These contain triples that are used in the passed
        /// RDF-resources but which are not part of our ontologies.
        /// </summary>
        [Order(54)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public IReadOnlyCollection<(string, INode)> _additionalProperties
        {
            // Passes the field through Required() on each read, as the other properties of this
            // class do.
            get => _additionalPropertiesField.Required();
            private set => _additionalPropertiesField = value;
        }

        /// <inheritdoc cref="IThing._iri"/>
        [Order(63)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri
        {
            get => _iriField.Required();
            private set => _iriField = value;
        }

        /// <inheritdoc cref="IThing.Description"/>
        [Order(72)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IReadOnlyCollection<ILanguageTaggedString> Description
        {
            get => _descriptionField.Required();
            private set => _descriptionField = value;
        }

        /// <inheritdoc cref="IThing.Title"/>
        [Order(82)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IReadOnlyCollection<ILanguageTaggedString> Title
        {
            get => _titleField.Required();
            private set => _titleField = value;
        }

        /// <summary>
        /// Builds an ImmutableTrade copy: empty target, scope registration, then the same
        /// per-property copying as ImmutableTag.
        /// </summary>
        public IImmutableTrade CopyToIImmutableTrade()
        {
            var copyFrom = this;
            var copyTo = new ImmutableTrade();

            using var scope = CopyToEntityScope.GetOrCreateScope();
            // Registered before the reads, so the pairing of this instance and its copy is already
            // in the scope while the copy is filled.
            scope.RegisterCopy(copyFrom, copyTo);

            var _additionalProperties = new ReadOnlyCollection<(string, INode)>(copyFrom._additionalProperties.ToList());
            var _iri = copyFrom._iri;
            var Description = new ReadOnlyCollection<ILanguageTaggedString>(copyFrom.Description.ToList());
            var Title = new ReadOnlyCollection<ILanguageTaggedString>(copyFrom.Title.ToList());

            copyTo._additionalProperties = _additionalProperties;
            copyTo._iri = _iri;
            copyTo.Description = Description;
            copyTo.Title = Title;

            return copyTo;
        }

        /// <summary>
        /// MutableTrade performs the conversion to the mutable form, with this instance as its
        /// source.
        /// </summary>
        public IMutableTrade CopyToIMutableTrade() => MutableTrade.CopyFromIImmutableTrade(this);

        /// <summary>
        /// Copying through the IImmutableTag view still returns an ImmutableTrade, so the trade
        /// keeps its own type instead of being narrowed to an ImmutableTag.
        /// </summary>
        IImmutableTag IImmutableTag.CopyToIImmutableTag() => CopyToIImmutableTrade();

        /// <summary>
        /// Likewise returns a MutableTrade, not a MutableTag, when reached through the tag view.
        /// </summary>
        IMutableTag IImmutableTag.CopyToIMutableTag() => CopyToIMutableTrade();

        /// <summary>
        /// The remaining explicit members also route to the trade copy methods, so every interface
        /// view of a trade yields trade copies.
        /// </summary>
        En5009062.Core.IImmutableThing En5009062.Core.IImmutableThing.CopyToIImmutableThing() => CopyToIImmutableTrade();

        En5009062.Core.IMutableThing En5009062.Core.IImmutableThing.CopyToIMutableThing() => CopyToIMutableTrade();

        Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIImmutableThing() => CopyToIImmutableTrade();

        Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIMutableThing() => CopyToIMutableTrade();

        ICodeGeneratedImmutableEntity ICodeGeneratedImmutableEntity.CopyToImmutableEntity() => CopyToIImmutableTrade();

        ICodeGeneratedMutableEntity ICodeGeneratedImmutableEntity.CopyToMutableEntity() => CopyToIMutableTrade();

        /// <summary>
        /// Creates an immutable snapshot of a mutable trade, reading each of its properties once.
        /// </summary>
        internal static IImmutableTrade CopyFromIMutableTrade(IMutableTrade copyFrom)
        {
            var copyTo = new ImmutableTrade();

            using var scope = CopyToEntityScope.GetOrCreateScope();
            scope.RegisterCopy(copyFrom, copyTo);

            // The List constructor takes the collection contents at this moment, so later changes
            // to the mutable trade's collections are not seen here.
            var _additionalProperties = new ReadOnlyCollection<(string, INode)>(new List<(string, INode)>(copyFrom._additionalProperties));
            var _iri = copyFrom._iri;
            var Description = new ReadOnlyCollection<ILanguageTaggedString>(new List<ILanguageTaggedString>(copyFrom.Description));
            var Title = new ReadOnlyCollection<ILanguageTaggedString>(new List<ILanguageTaggedString>(copyFrom.Title));

            // The assignments start only after all reads, and the scope is disposed once the
            // method returns the filled target.
            copyTo._additionalProperties = _additionalProperties;
            copyTo._iri = _iri;
            copyTo.Description = Description;
            copyTo.Title = Title;

            return copyTo;
        }
    }
}
