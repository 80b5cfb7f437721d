/*
 * Holds a trade with the same four fields as a tag set: name and RDF node pairs, an IRI, and
 * language-tagged descriptions and titles. The public getters go through NullableHelper.Required,
 * and the IThing view hands out a new list on each read. Copying goes through CopyToIMutableTrade
 * or the internal CopyFromIImmutableTrade: each makes an empty instance, records the source and
 * copy pair in a CopyToEntityScope, and then assigns fresh lists. The immutable copy comes from
 * ImmutableTrade.CopyFromIMutableTrade. Every interface-level copy method, including those of
 * IMutableTag, forwards to one of these, so each returns a trade.
 */
using System.Collections.Generic;
using Cyteza.Kim.Common;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.Kim;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using Cyteza.Kim.Kim.Predefined.Owl;
using VDS.RDF;
namespace En5009062.Tag
{
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#Trade")]
    public class MutableTrade : UniqueKimInstance, IMutableTrade
    {
        /// <summary>
        /// Null after the private constructor until a copy method sets it; the constructor that
        /// takes arguments may also store null here.
        /// </summary>
        private IList<(string, INode)> additionalproperties;

        private string iri;

        private IList<ILanguageTaggedString> description;

        private IList<ILanguageTaggedString> title;

        [Order(54)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public IList<(string, INode)> _additionalProperties
        {
            get
            {
                // What a caller sees when the field is unset is decided by
                // NullableHelper.Required, which is given the field, null and a fixed number.
                return NullableHelper.Required<IList<(string, INode)>>(additionalproperties, null, 58);
            }

            set
            {
                this.additionalproperties = value;
            }
        }

        /// <summary>
        /// Each read returns a new List snapshot, so callers holding only IThing cannot alter the
        /// stored entries.
        /// </summary>
        IReadOnlyCollection<(string, INode)> En5009062.Core.IThing._additionalProperties
        {
            get
            {
                return new List<(string, INode)>(this._additionalProperties);
            }
        }

        [Order(66)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri
        {
            get
            {
                return NullableHelper.Required<string>(iri, null, 70);
            }

            set
            {
                this.iri = value;
            }
        }

        /// <summary>
        /// Goes through the public _iri getter, so the NullableHelper.Required check applies here
        /// too.
        /// </summary>
        string En5009062.Core.IThing._iri
        {
            get
            {
                return this._iri;
            }
        }

        [Order(78)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IList<ILanguageTaggedString> Description
        {
            get
            {
                return NullableHelper.Required<IList<ILanguageTaggedString>>(description, null, 83);
            }

            set
            {
                this.description = value;
            }
        }

        /// <summary>
        /// Same snapshot pattern as above: a new list each time, built from the current Description
        /// getter.
        /// </summary>
        IReadOnlyCollection<ILanguageTaggedString> En5009062.Core.IThing.Description
        {
            get
            {
                return new List<ILanguageTaggedString>(this.Description);
            }
        }

        [Order(91)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IList<ILanguageTaggedString> Title
        {
            get
            {
                return NullableHelper.Required<IList<ILanguageTaggedString>>(title, null, 96);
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
                return new List<ILanguageTaggedString>(this.Title);
            }
        }

        /// <summary>
        /// The caller's lists are kept by reference, not copied, so changes the caller makes
        /// afterwards are visible here.
        /// </summary>
        public MutableTrade(IList<(string, INode)> additionalproperties, string iri, IList<ILanguageTaggedString> description, IList<ILanguageTaggedString> title)
        {
            this.additionalproperties = additionalproperties;
            this.iri = iri;
            this.description = description;
            this.title = title;
        }

        /// <summary>
        /// Only the copy methods use this empty instance, and they assign every field before
        /// handing it out.
        /// </summary>
        private MutableTrade()
        {
        }

        public IMutableTrade CopyToIMutableTrade()
        {
            MutableTrade original = this;
            MutableTrade mutableTrade = new MutableTrade();
            using (CopyToEntityScope copyToEntityScope = CopyToEntityScope.GetOrCreateScope())
            {
                // Registration in the scope comes first, before any field is read from the source
                // or set on the copy.
                copyToEntityScope.RegisterCopy(original, mutableTrade);
                // Every source value is read before any is assigned to the copy. Each list becomes
                // a new List holding the same entries, so a source with three descriptions gives a
                // copy with its own three-item list of those same entries, while the IRI string is
                // shared.
                IList<(string, INode)> collection = new List<(string, INode)>(original._additionalProperties);
                string item = original._iri;
                IList<ILanguageTaggedString> collection2 = new List<ILanguageTaggedString>(original.Description);
                IList<ILanguageTaggedString> collection3 = new List<ILanguageTaggedString>(original.Title);
                mutableTrade._additionalProperties = collection;
                mutableTrade._iri = item;
                mutableTrade.Description = collection2;
                mutableTrade.Title = collection3;
                return mutableTrade;
            }
        }

        public IImmutableTrade CopyToIImmutableTrade()
        {
            // ImmutableTrade.CopyFromIMutableTrade builds the immutable version from this
            // instance.
            return ImmutableTrade.CopyFromIMutableTrade(this);
        }

        /// <summary>
        /// Implementing IMutableTag means a trade can be copied through the tag interface as well.
        /// The result is still a trade: CopyToIImmutableTrade here, and CopyToIMutableTrade in the
        /// next method.
        /// </summary>
        IImmutableTag IMutableTag.CopyToIImmutableTag()
        {
            return this.CopyToIImmutableTrade();
        }

        IMutableTag IMutableTag.CopyToIMutableTag()
        {
            return this.CopyToIMutableTrade();
        }

        /// <summary>
        /// From here on, each remaining explicit copy method forwards to either
        /// CopyToIImmutableTrade or CopyToIMutableTrade.
        /// </summary>
        En5009062.Core.IImmutableThing En5009062.Core.IMutableThing.CopyToIImmutableThing()
        {
            return this.CopyToIImmutableTrade();
        }

        En5009062.Core.IMutableThing En5009062.Core.IMutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutableTrade();
        }

        IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIImmutableThing()
        {
            return this.CopyToIImmutableTrade();
        }

        IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutableTrade();
        }

        Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity.CopyToImmutableEntity()
        {
            return this.CopyToIImmutableTrade();
        }

        Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity.CopyToMutableEntity()
        {
            return this.CopyToIMutableTrade();
        }

        /// <summary>
        /// Turns any IImmutableTrade into a new mutable trade by the same steps as
        /// CopyToIMutableTrade, registering the immutable source against the copy. Because it is
        /// internal, only code in this assembly can call it.
        /// </summary>
        internal static IMutableTrade CopyFromIImmutableTrade(IImmutableTrade copyFrom)
        {
            MutableTrade mutableTrade = new MutableTrade();
            using (CopyToEntityScope copyToEntityScope = CopyToEntityScope.GetOrCreateScope())
            {
                copyToEntityScope.RegisterCopy(copyFrom, mutableTrade);
                // The new lists keep the copy's entries apart from whatever collections the
                // immutable source exposes.
                IList<(string, INode)> collection = new List<(string, INode)>(copyFrom._additionalProperties);
                string text = copyFrom._iri;
                IList<ILanguageTaggedString> collection2 = new List<ILanguageTaggedString>(copyFrom.Description);
                IList<ILanguageTaggedString> collection3 = new List<ILanguageTaggedString>(copyFrom.Title);
                mutableTrade._additionalProperties = collection;
                mutableTrade._iri = text;
                mutableTrade.Description = collection2;
                mutableTrade.Title = collection3;
                return mutableTrade;
            }
        }
    }
}
