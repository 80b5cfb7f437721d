/*
 * Models a channel as a functional block, with an IRI, free-text titles and descriptions, and
 * links to sub-blocks, contained assets, points and application functions. The constructor copies
 * each argument straight into the matching settable property. Every link is typed as an interface
 * from the En5009062.Core namespace, so any implementation of that interface can be attached.
 * Relations are collections, so a channel may carry any number of each relation, including none.
 */
using System.Collections;
using System.Collections.Generic;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;


namespace Ontology.Cyteza
{
    /// <summary>
    /// Implementing the functionality, software, asset and thing interfaces lets a Channel be
    /// placed wherever those types are expected, such as another channel's ContainsAsset
    /// collection, which takes IAsset.
    /// </summary>
    [Iri("http://schema.cyteza.org/2020/ontology/cyteza#Channel")]
    public class Channel : UniqueKimInstance, IChannel, global::En5009062.Core.IFunctionality, global::En5009062.Core.ISoftware, global::En5009062.Core.IAsset, global::En5009062.Core.IThing, IKimEntity
    {
        public Channel(
            ICollection<(string DataProperty, global::VDS.RDF.INode Value)> _additionalproperties,
            string _iri,
            ICollection<string> description,
            ICollection<string> title,
            ICollection<global::En5009062.Core.IFunctionalBlock> comprises,
            ICollection<global::En5009062.Core.IAsset> containsAsset,
            ICollection<global::En5009062.Core.IPoint> hasPoint,
            ICollection<global::En5009062.Core.IApplicationFunction> isApplicableFunctionalityOf
        )
        {
            // These assignments keep the caller's references, and a null argument leaves the
            // property null because nothing here substitutes an empty collection.
            this._additionalProperties = _additionalproperties;
            this._iri = _iri;
            this.Description = description;
            this.Title = title;
            this.Comprises = comprises;
            this.ContainsAsset = containsAsset;
            this.HasPoint = hasPoint;
            this.IsApplicableFunctionalityOf = isApplicableFunctionalityOf;
        }

        /// <summary>
        /// The two bookkeeping properties get the lowest Order values, so they come before the
        /// ontology properties, whose values rise in declaration order.
        /// </summary>
        [Order(59)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public ICollection<(string DataProperty, global::VDS.RDF.INode Value)> _additionalProperties { get; set; }

        [Order(70)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri { get; set; }

        /// <summary>
        ///                     The phrase which sums up what a functional block does. The following verb form (specification of how it is done) defined in the ontology does not need to be repeated.
        ///                 
        /// </summary>
        [Order(81)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public ICollection<string> Description{ get; set; }

        /// <summary>
        ///                     The title drafts what a functional block does not in terms of capabilities/functionality, but in terms of managed assets.
        ///                 
        /// </summary>
        [Order(90)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public ICollection<string> Title{ get; set; }

        /// <summary>
        ///                      Possible decomposition of the functionality.
        /// </summary>
        [Order(99)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#comprises")]
        public ICollection<global::En5009062.Core.IFunctionalBlock> Comprises{ get; set; }

        /// <summary>
        ///                      The telegram relationship of the any:FunctionalBlock is established to a external App via the linked DatapointType - the channel and the App are thought of having the same datapointtype. The Telegram can be addressed to a channel.
        /// </summary>
        [Order(107)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#containsAsset")]
        public ICollection<global::En5009062.Core.IAsset> ContainsAsset{ get; set; }

        /// <summary>
        /// Holds the points belonging to this channel; FunctionPoint.Groups uses the same IPoint
        /// type, so both relations accept the same kinds of objects.
        /// </summary>
        [Order(115)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasPoint")]
        public ICollection<global::En5009062.Core.IPoint> HasPoint{ get; set; }

        [Order(123)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#isApplicableFunctionalityOf")]
        public ICollection<global::En5009062.Core.IApplicationFunction> IsApplicableFunctionalityOf{ get; set; }


    }
}
