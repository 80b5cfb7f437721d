/*
 * Holds the editable form of an Asset: an IRI, extra RDF node pairs, language-tagged descriptions
 * and titles, and the assets it contains. Each private field sits behind an RDF-annotated
 * property, and the interface views return new List copies of the live lists. Mutable copies are
 * made by CopyToIMutableAsset or, from an immutable source, by the internal
 * CopyFromIImmutableAsset, both inside a CopyToEntityScope that tracks copies already made. The
 * immutable copy is built by ImmutableAsset, and the explicit interface copy methods only forward
 * to these typed methods.
 */
#pragma warning disable 1591

using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using VDS.RDF;
using Cyteza.Kim.Common;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.Kim;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using Cyteza.Kim.Kim.Predefined.Owl;


namespace En5009062.Core
{
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#Asset")]
    public class MutableAsset : UniqueKimInstance, Core.IMutableAsset
    {
        /// <summary>
        /// Stores the passed lists by reference; nothing is copied or checked for null here.
        /// </summary>
        public MutableAsset(IList<(string, INode)> additionalproperties, string iri, IList<ILanguageTaggedString> description, IList<ILanguageTaggedString> title, IList<Core.IAsset> containsAsset)
        {
        
            this.additionalproperties = additionalproperties;
            this.iri = iri;
            this.description = description;
            this.title = title;
            this.containsAsset = containsAsset;
        }

        /// <summary>
        /// Used by the copy methods, which set every property on the new object before handing it
        /// out.
        /// </summary>
        private MutableAsset()
        {
        }


        [Order(58)][Iri("http://iot.cyteza.org/_additionalProperties")]
        public IList<(string, INode)> _additionalProperties
        {
            // Each getter hands its field to NullableHelper.Required instead of returning it raw,
            // so an instance whose setters never ran is not read as if complete.
            get => Cyteza.Kim.Common.NullableHelper.Required(additionalproperties);
            set => additionalproperties = value;
        }
        IReadOnlyCollection<(string, INode)> IThing._additionalProperties
        {
            // A fresh List per read: callers through the IThing view can change what they get
            // without touching this asset's own list.
            get => new List<(string, INode)>(this._additionalProperties);    
        }

        [Order(70)][Iri("http://iot.cyteza.org/_iri")]
        public string _iri
        {
            get => Cyteza.Kim.Common.NullableHelper.Required(iri);
            set => iri = value;
        }
        string IThing._iri
        {
            get => this._iri;    
        }

        [Order(82)][Iri("http://purl.org/dc/terms/description"), LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IList<ILanguageTaggedString> Description
        {
            get => Cyteza.Kim.Common.NullableHelper.Required(description);
            set => description = value;
        }
        IReadOnlyCollection<ILanguageTaggedString> IThing.Description
        {
            get => new List<ILanguageTaggedString>(this.Description);    
        }

        [Order(95)][Iri("http://purl.org/dc/terms/title"), LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IList<ILanguageTaggedString> Title
        {
            get => Cyteza.Kim.Common.NullableHelper.Required(title);
            set => title = value;
        }
        IReadOnlyCollection<ILanguageTaggedString> IThing.Title
        {
            get => new List<ILanguageTaggedString>(this.Title);    
        }

        [Order(108)][Iri("http://schema.cyteza.org/2023/en50090-6-2/core#containsAsset")]
        public IList<Core.IAsset> ContainsAsset
        {
            get => Cyteza.Kim.Common.NullableHelper.Required(containsAsset);
            set => containsAsset = value;
        }
        IReadOnlyCollection<Core.IAsset> Core.IAsset.ContainsAsset
        {
            get => new List<Core.IAsset>(this.ContainsAsset);    
        }


        public IMutableAsset CopyToIMutableAsset()
        {
            var @this = this;
            var copyTo = new MutableAsset();

            using(var copyToScope = CopyToEntityScope.GetOrCreateScope())
            {
                // Registering copyTo first matters because ContainsAsset can lead back to this
                // asset. If A lists A itself, the nested lookup for A can return copyTo, and the
                // copy then contains itself instead of recursing.
                copyToScope.RegisterCopy(@this, copyTo);
                // Value lists are copied shallowly; their elements are the same objects in the
                // source and the copy.
                var _additionalProperties = new List<(string, INode)>(@this._additionalProperties);
                var _iri = @this._iri;
                var Description = new List<ILanguageTaggedString>(@this.Description);
                var Title = new List<ILanguageTaggedString>(@this.Title);
                // Each contained asset is copied through the scope: a mutable one by
                // CopyToIMutableAsset, any other after a cast to IImmutableAsset. Because the
                // method group is created before CopyOrReturnExistingCopy is called,
                // InvalidOperationWhenNull is evaluated for each non-mutable item. An asset
                // contained twice yields one shared copy.
                var ContainsAsset = new List<IAsset>(@this.ContainsAsset.Select(delegate(IAsset propertyToCopy){var result = propertyToCopy is IMutableAsset temp ? copyToScope.CopyOrReturnExistingCopy(propertyToCopy, () => temp.CopyToIMutableAsset()) : copyToScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableAsset).InvalidOperationWhenNull().CopyToIMutableAsset); return result;}).ToList());

                copyTo._additionalProperties = _additionalProperties;
                copyTo._iri = _iri;
                copyTo.Description = Description;
                copyTo.Title = Title;
                copyTo.ContainsAsset = ContainsAsset;

                return copyTo;

            }
        }



        public IImmutableAsset CopyToIImmutableAsset()
        {
            return ImmutableAsset.CopyFromIMutableAsset(this);
        }



        IImmutableThing IMutableThing.CopyToIImmutableThing()
        {
            return this.CopyToIImmutableAsset();
        }
        IMutableThing IMutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutableAsset();
        }
        Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIImmutableThing()
        {
            return this.CopyToIImmutableAsset();
        }
        Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutableAsset();
        }

        /// <summary>
        /// These entity-level copies reach the same two typed methods as the IMutableThing copies
        /// above.
        /// </summary>
        ICodeGeneratedImmutableEntity ICodeGeneratedMutableEntity.CopyToImmutableEntity()
        {
            return CopyToIImmutableAsset();
        }
        ICodeGeneratedMutableEntity ICodeGeneratedMutableEntity.CopyToMutableEntity()
        {
            return CopyToIMutableAsset();
        }
        /// <summary>
        /// Follows the steps of CopyToIMutableAsset; contained items are already IImmutableAsset,
        /// so each goes straight to CopyToIMutableAsset through the scope.
        /// </summary>
        internal static IMutableAsset CopyFromIImmutableAsset(IImmutableAsset copyFrom)
        {
            var copyTo = new MutableAsset();
            using(var copyToScope = CopyToEntityScope.GetOrCreateScope())
            {
                copyToScope.RegisterCopy(copyFrom, copyTo);
                var _additionalProperties = new List<(string, INode)>(copyFrom._additionalProperties);
                var _iri = copyFrom._iri;
                var Description = new List<ILanguageTaggedString>(copyFrom.Description);
                var Title = new List<ILanguageTaggedString>(copyFrom.Title);
                var ContainsAsset = new List<IAsset>(copyFrom.ContainsAsset.Select(delegate(IImmutableAsset propertyToCopy){var result = copyToScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIMutableAsset()); return result;}).ToList());

                copyTo._additionalProperties = _additionalProperties;
                copyTo._iri = _iri;
                copyTo.Description = Description;
                copyTo.Title = Title;
                copyTo.ContainsAsset = ContainsAsset;

                return copyTo;

            }        
        }




        /// <summary>
        /// Backing state for the properties above; unset after the private constructor until a copy
        /// method assigns it.
        /// </summary>
        private IList<(string, INode)> additionalproperties;
        private string iri;
        private IList<ILanguageTaggedString> description;
        private IList<ILanguageTaggedString> title;
        private IList<Core.IAsset> containsAsset;















    }
}
#pragma warning restore 1591
