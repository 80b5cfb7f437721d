/*
 * Holds an immutable location usage mapped to RDF: a collection of relation/node pairs, an IRI,
 * and language-tagged description and title collections. It can copy itself into a new immutable
 * instance or a mutable one, and it builds immutable instances from mutable ones. Each copy runs
 * inside a CopyToEntityScope, where the new object is registered against its source before its
 * fields are filled. The explicit interface members route every base copy method to the two typed
 * copy methods.
 */
using VDS.RDF;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using Cyteza.Kim.Common;
using Cyteza.Kim.Kim;
using Cyteza.Kim.Kim.Predefined;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Common.TaggedString.Interfaces;

namespace En5009062.Tag
{
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#LocationUsage")]
    public class ImmutableLocationUsage : UniqueKimInstance, IImmutableLocationUsage
    {
        /// <summary>
        /// Backing fields for the public properties; every getter reads them through
        /// NullableHelper.Required.
        /// </summary>
        private IReadOnlyCollection<(string Relation, INode Node)> additionalproperties;
        private string iri;
        private IReadOnlyCollection<ILanguageTaggedString> description;
        private IReadOnlyCollection<ILanguageTaggedString> title;

        public ImmutableLocationUsage(IReadOnlyCollection<(string Relation, INode Node)> additionalproperties, string iri, IReadOnlyCollection<ILanguageTaggedString> description, IReadOnlyCollection<ILanguageTaggedString> title)
        {
            this.additionalproperties = additionalproperties;
            this.iri = iri;
            this.description = description;
            this.title = title;
        }
    
        /// <summary>
        /// Leaves all fields unset; only the copy methods call it, and they assign every field
        /// through the private setters before returning.
        /// </summary>
        private ImmutableLocationUsage()
        {
        }
        
        /// <summary>
        /// Each property carries an Order value and an Iri; the Order values rise in declaration
        /// order, from 54 to 82.
        /// </summary>
        [Order(54),Iri("http://iot.cyteza.org/_additionalProperties")]
        public IReadOnlyCollection<(string, INode)> _additionalProperties { get => NullableHelper.Required(additionalproperties); private set => additionalproperties = value; }
        [Order(63),Iri("http://iot.cyteza.org/_iri")]
        public string _iri { get => NullableHelper.Required(iri); private set => iri = value; }
        [Order(72),Iri("http://purl.org/dc/terms/description"),LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IReadOnlyCollection<ILanguageTaggedString> Description { get => NullableHelper.Required(description); private set => description = value; }
        [Order(82),Iri("http://purl.org/dc/terms/title"),LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IReadOnlyCollection<ILanguageTaggedString> Title { get => NullableHelper.Required(title); private set => title = value; }
    
        /// <summary>
        ///Creates an identical copy of this immutable instance as <see cref="ImmutableLocationUsage" />
        /// </summary>
        /// <returns>
        /// Returns the created copy
        /// </returns>
        public IImmutableLocationUsage CopyToIImmutableLocationUsage()
        {
            var copyFrom = this;
            var newCopy = new ImmutableLocationUsage();
            // The scope is obtained or created here and disposed when the using block ends, after
            // the copy is complete.
            using(var scope = CopyToEntityScope.GetOrCreateScope())
            {
                // The source and the new copy are paired in the scope before any field is copied.
                scope.RegisterCopy(copyFrom, newCopy);
                // ToList builds a new list, so later changes to the source's collection cannot
                // reach the copy; the tuples still hold the same INode references.
                IReadOnlyCollection<(string Relation, INode Node)> additionalproperties = new ReadOnlyCollection<(string Relation, INode Node)>(copyFrom._additionalProperties.ToList());
                // Strings are immutable in .NET, so the copy can share the reference.
                string iri = copyFrom._iri;
                // The description and title lists are new, but the tagged-string items in them are
                // the same objects as in the source.
                IReadOnlyCollection<ILanguageTaggedString> description = new ReadOnlyCollection<ILanguageTaggedString>(copyFrom.Description.ToList());
                IReadOnlyCollection<ILanguageTaggedString> title = new ReadOnlyCollection<ILanguageTaggedString>(copyFrom.Title.ToList());
    
                // The private setters can be used here because newCopy is an instance of this same
                // class.
                newCopy._additionalProperties = additionalproperties;
                newCopy._iri = iri;
                newCopy.Description = description;
                newCopy.Title = title;
                return newCopy;
            }
        }
        /// <summary>
        ///Creates an identical copy of this immutable instance as <see cref="MutableLocationUsage" />
        /// </summary>
        /// <returns>
        /// Returns the created copy
        /// </returns>
        public IMutableLocationUsage CopyToIMutableLocationUsage() => MutableLocationUsage.CopyFromIImmutableLocationUsage(this);
        /// <summary>
        /// The explicit interface implementations from here down each return a copy of this
        /// location usage, whether typed as a tag, a thing or a code-generated entity.
        /// </summary>
        IImmutableTag IImmutableTag.CopyToIImmutableTag() => CopyToIImmutableLocationUsage();
    
        IMutableTag IImmutableTag.CopyToIMutableTag() => CopyToIMutableLocationUsage();
    
        Core.IImmutableThing Core.IImmutableThing.CopyToIImmutableThing() => this.CopyToIImmutableLocationUsage();
    
        Core.IMutableThing Core.IImmutableThing.CopyToIMutableThing() => this.CopyToIMutableLocationUsage();
    
        Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIImmutableThing() => this.CopyToIImmutableLocationUsage();
    
        Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIMutableThing() => this.CopyToIMutableLocationUsage();
    
        ICodeGeneratedImmutableEntity ICodeGeneratedImmutableEntity.CopyToImmutableEntity() => this.CopyToIImmutableLocationUsage();
    
        ICodeGeneratedMutableEntity ICodeGeneratedImmutableEntity.CopyToMutableEntity() => this.CopyToIMutableLocationUsage();
    
        /// <summary>
        /// Builds an immutable instance from a mutable one. Each collection is copied into a new
        /// List before it is wrapped, so later edits to the mutable source do not show through the
        /// read-only wrapper.
        /// </summary>
        internal static IImmutableLocationUsage CopyFromIMutableLocationUsage(IMutableLocationUsage copyFrom)
        {
            var newCopy = new ImmutableLocationUsage();
            using(var scope = CopyToEntityScope.GetOrCreateScope())
            {
                scope.RegisterCopy(copyFrom, newCopy);
                IReadOnlyCollection<(string Relation, INode Node)> additionalproperties = new ReadOnlyCollection<(string Relation, INode Node)>(new List<(string Relation, INode Node)>(copyFrom._additionalProperties));
                string iri = copyFrom._iri;
                IReadOnlyCollection<ILanguageTaggedString> description = new ReadOnlyCollection<ILanguageTaggedString>(new List<ILanguageTaggedString>(copyFrom.Description));
                IReadOnlyCollection<ILanguageTaggedString> title = new ReadOnlyCollection<ILanguageTaggedString>(new List<ILanguageTaggedString>(copyFrom.Title));
    
                newCopy._additionalProperties = additionalproperties;
                newCopy._iri = iri;
                newCopy.Description = description;
                newCopy.Title = title;
    
                return newCopy;
            }
        }
    }
}
