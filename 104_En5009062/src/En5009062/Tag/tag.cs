using System.Collections.Generic;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using En5009062.Core;using Unions;
namespace En5009062.Tag
{
    /// <summary>
    /// Tag kind with only the four members every class here shares: extra RDF properties, its own
    /// IRI, descriptions and titles. LocationUsage, Origin, PhenomenonType, PointFunctionType,
    /// PointInterface, PointOperation, Protocol, QuantityKind and StateType repeat this shape with
    /// identical Order numbers.
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#Locality"),]
    public class Locality:UniqueKimInstance, ILocality
    {
        /// <summary>
        /// Every member is a required argument. Description and title have the same type, so
        /// passing them in swapped order compiles without error and only shows up as titles and
        /// descriptions exchanged in the data.
        /// </summary>
        public Locality(
            ICollection<(string Key, VDS.RDF.INode Value)> _additionalproperties,
            string _iri,
            ICollection<string> description,
            ICollection<string> title
            )
        {
            // The parameter is spelled _additionalproperties and differs from the property only in
            // case, so this line would still reach the property without the this qualifier.
            this._additionalProperties = _additionalproperties;
            // Here the parameter and the property share the name _iri, so the this qualifier is
            // required: without it the line assigns the parameter to itself and the property stays
            // null.
            this._iri = _iri;
            this.Description = description;
            this.Title = title;
        }
        /// <summary>
        /// Pairs of a key and a dotNetRdf node, for properties that have no typed member.
        /// ICollection does not forbid two pairs with the same Key, and nothing in this class
        /// merges or rejects them.
        /// </summary>
        [Order(46), Iri("http://iot.cyteza.org/_additionalProperties")]
        public ICollection<(string Key, VDS.RDF.INode Value)> _additionalProperties { get; set; }
        /// <summary>
        /// Identifier of this instance as a string; the constructor accepts null or empty without
        /// complaint.
        /// </summary>
        [Order(57), Iri("http://iot.cyteza.org/_iri")]
        public string _iri { get; set; }
        /// <summary>
        /// A collection, so an instance may hold several descriptions or none; LiteralType names
        /// rdfs Literal as the literal type for each string.
        /// </summary>
        [Order(68), Iri("http://purl.org/dc/terms/description"), LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public ICollection<string> Description { get; set; }
        /// <summary>
        /// Title carries the highest Order of the four, 77. The numbers rise in declaration order
        /// (46, 57, 68, 77) and are the same in every four-member class, so a property added after
        /// Title keeps that pattern by taking a larger value.
        /// </summary>
        [Order(77), Iri("http://purl.org/dc/terms/title"), LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public ICollection<string> Title { get; set; }
    }
    /// <summary>
    /// Same four-member shape as Locality, typed as ILocationUsage so it can stand wherever that
    /// interface is expected.
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#LocationUsage"),]
    public class LocationUsage:UniqueKimInstance, ILocationUsage
    {
        /// <summary>
        /// Stores each argument by reference, so later changes the caller makes to the passed
        /// collections are visible through Description and Title.
        /// </summary>
        public LocationUsage(
            ICollection<(string Key, VDS.RDF.INode Value)> _additionalproperties,
            string _iri,
            ICollection<string> description,
            ICollection<string> title
            )
        {
            this._additionalProperties = _additionalproperties;
            this._iri = _iri;
            this.Description = description;
            this.Title = title;
        }
        [Order(46), Iri("http://iot.cyteza.org/_additionalProperties")]
        public ICollection<(string Key, VDS.RDF.INode Value)> _additionalProperties { get; set; }
        [Order(57), Iri("http://iot.cyteza.org/_iri")]
        public string _iri { get; set; }
        [Order(68), Iri("http://purl.org/dc/terms/description"), LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public ICollection<string> Description { get; set; }
        [Order(77), Iri("http://purl.org/dc/terms/title"), LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public ICollection<string> Title { get; set; }
    }
    /// <summary>
    /// The only class here that links to other tag objects: one origin, one point operation, and
    /// collections of point function types, state types and quality kinds. All are held by
    /// interface, so any implementation can be supplied.
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#OperationKind"),]
    public class OperationKind:UniqueKimInstance, IOperationKind
    {
        /// <summary>
        /// Ten arguments, with the four common ones first. hasStateType and relatesToStateType have
        /// the same type and sit two places apart, so exchanging them compiles and silently puts
        /// each set under the other's predicate IRI.
        /// </summary>
        public OperationKind(
            ICollection<(string Key, VDS.RDF.INode Value)> _additionalproperties,
            string _iri,
            ICollection<string> description,
            ICollection<string> title,
            IOrigin hasOrigin,
            ICollection<IPointFunctionType> hasPointFunctionType,
            IPointOperation hasPointOperation,
            ICollection<IStateType> hasStateType,
            ICollection<IQualityKind> refersTo,
            ICollection<IStateType> relatesToStateType
            )
        {
            this._additionalProperties = _additionalproperties;
            this._iri = _iri;
            this.Description = description;
            this.Title = title;
            // Single-valued, unlike most links here; null is accepted and simply leaves the object
            // without an origin.
            this.HasOrigin = hasOrigin;
            this.HasPointFunctionType = hasPointFunctionType;
            this.HasPointOperation = hasPointOperation;
            this.HasStateType = hasStateType;
            this.RefersTo = refersTo;
            // RefersTo and RelatesToStateType are assigned last, matching their parameter
            // positions; no link is checked for null or for pointing back at this object.
            this.RelatesToStateType = relatesToStateType;
        }
        /// <summary>
        /// Order numbering starts at 65 here rather than 46, and each later member adds eight to
        /// eleven, so the four common members sit below all six links, which run from 105 to 145.
        /// </summary>
        [Order(65), Iri("http://iot.cyteza.org/_additionalProperties")]
        public ICollection<(string Key, VDS.RDF.INode Value)> _additionalProperties { get; set; }
        [Order(76), Iri("http://iot.cyteza.org/_iri")]
        public string _iri { get; set; }
        [Order(87), Iri("http://purl.org/dc/terms/description"), LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public ICollection<string> Description { get; set; }
        [Order(96), Iri("http://purl.org/dc/terms/title"), LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public ICollection<string> Title { get; set; }
        /// <summary>
        /// Holds one IOrigin, which Origin implements; its predicate is in the tag namespace.
        /// </summary>
        [Order(105), Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasOrigin")]
        public IOrigin HasOrigin { get; set; }
        /// <summary>
        /// Collection of IPointFunctionType, the interface PointFunctionType implements; empty and
        /// null are both accepted.
        /// </summary>
        [Order(113), Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasPointFunctionType")]
        public ICollection<IPointFunctionType> HasPointFunctionType { get; set; }
        /// <summary>
        /// Single IPointOperation, implemented by PointOperation below.
        /// </summary>
        [Order(121), Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasPointOperation")]
        public IPointOperation HasPointOperation { get; set; }
        /// <summary>
        /// HasStateType and RelatesToStateType both hold IStateType, which StateType implements,
        /// but they map to different predicate IRIs, so the same StateType can appear in both with
        /// different meaning.
        /// </summary>
        [Order(129), Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasStateType")]
        public ICollection<IStateType> HasStateType { get; set; }
        /// <summary>
        /// The only predicate here from the core namespace rather than the tag namespace; its
        /// values are typed IQualityKind, which QualityKind implements.
        /// </summary>
        [Order(137), Iri("http://schema.cyteza.org/2023/en50090-6-2/core#refersTo")]
        public ICollection<IQualityKind> RefersTo { get; set; }
        [Order(145), Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#relatesToStateType")]
        public ICollection<IStateType> RelatesToStateType { get; set; }
    }
    /// <summary>
    /// Four-member tag kind; OperationKind.HasOrigin holds an instance of it through IOrigin.
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#Origin"),]
    public class Origin:UniqueKimInstance, IOrigin
    {
        public Origin(
            ICollection<(string Key, VDS.RDF.INode Value)> _additionalproperties,
            string _iri,
            ICollection<string> description,
            ICollection<string> title
            )
        {
            this._additionalProperties = _additionalproperties;
            this._iri = _iri;
            this.Description = description;
            this.Title = title;
        }
        [Order(46), Iri("http://iot.cyteza.org/_additionalProperties")]
        public ICollection<(string Key, VDS.RDF.INode Value)> _additionalProperties { get; set; }
        [Order(57), Iri("http://iot.cyteza.org/_iri")]
        public string _iri { get; set; }
        [Order(68), Iri("http://purl.org/dc/terms/description"), LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public ICollection<string> Description { get; set; }
        [Order(77), Iri("http://purl.org/dc/terms/title"), LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public ICollection<string> Title { get; set; }
    }
    /// <summary>
    /// Four common members plus HasTag. QualityKind has the identical layout and Order numbers but
    /// implements IQualityKind instead of IPhenomenonQualityKind.
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#PhenomenonQualityKind"),]
    public class PhenomenonQualityKind:UniqueKimInstance, IPhenomenonQualityKind
    {
        public PhenomenonQualityKind(
            ICollection<(string Key, VDS.RDF.INode Value)> _additionalproperties,
            string _iri,
            ICollection<string> description,
            ICollection<string> title,
            ICollection<IEquipmentTypeOrLocalityOrPhenomenonTypeOrQuantityKind> hasTag
            )
        {
            this._additionalProperties = _additionalproperties;
            this._iri = _iri;
            this.Description = description;
            this.Title = title;
            // HasTag is assigned as given; an empty collection and null are both kept as they are.
            this.HasTag = hasTag;
        }
        /// <summary>
        /// Order starts at 51 here, five above the four-member classes, with gaps of 11, 11, 9 and
        /// 9 up to HasTag at 91.
        /// </summary>
        [Order(51), Iri("http://iot.cyteza.org/_additionalProperties")]
        public ICollection<(string Key, VDS.RDF.INode Value)> _additionalProperties { get; set; }
        [Order(62), Iri("http://iot.cyteza.org/_iri")]
        public string _iri { get; set; }
        [Order(73), Iri("http://purl.org/dc/terms/description"), LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public ICollection<string> Description { get; set; }
        [Order(82), Iri("http://purl.org/dc/terms/title"), LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public ICollection<string> Title { get; set; }
        /// <summary>
        /// Holds items typed IEquipmentTypeOrLocalityOrPhenomenonTypeOrQuantityKind; the property
        /// maps to the tag namespace hasTag predicate, the same one QualityKind.HasTag uses.
        /// </summary>
        [Order(91), Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasTag")]
        public ICollection<IEquipmentTypeOrLocalityOrPhenomenonTypeOrQuantityKind> HasTag { get; set; }
    }
    /// <summary>
    /// Same shape as Locality; only its class IRI and interface tell it apart from the other
    /// four-member kinds.
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#PhenomenonType"),]
    public class PhenomenonType:UniqueKimInstance, IPhenomenonType
    {
        public PhenomenonType(
            ICollection<(string Key, VDS.RDF.INode Value)> _additionalproperties,
            string _iri,
            ICollection<string> description,
            ICollection<string> title
            )
        {
            this._additionalProperties = _additionalproperties;
            this._iri = _iri;
            this.Description = description;
            this.Title = title;
        }
        [Order(46), Iri("http://iot.cyteza.org/_additionalProperties")]
        public ICollection<(string Key, VDS.RDF.INode Value)> _additionalProperties { get; set; }
        [Order(57), Iri("http://iot.cyteza.org/_iri")]
        public string _iri { get; set; }
        [Order(68), Iri("http://purl.org/dc/terms/description"), LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public ICollection<string> Description { get; set; }
        [Order(77), Iri("http://purl.org/dc/terms/title"), LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public ICollection<string> Title { get; set; }
    }
    /// <summary>
    /// Four-member tag kind; OperationKind.HasPointFunctionType holds a collection of its
    /// interface, IPointFunctionType.
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#PointFunctionType"),]
    public class PointFunctionType:UniqueKimInstance, IPointFunctionType
    {
        public PointFunctionType(
            ICollection<(string Key, VDS.RDF.INode Value)> _additionalproperties,
            string _iri,
            ICollection<string> description,
            ICollection<string> title
            )
        {
            this._additionalProperties = _additionalproperties;
            this._iri = _iri;
            this.Description = description;
            this.Title = title;
        }
        [Order(46), Iri("http://iot.cyteza.org/_additionalProperties")]
        public ICollection<(string Key, VDS.RDF.INode Value)> _additionalProperties { get; set; }
        [Order(57), Iri("http://iot.cyteza.org/_iri")]
        public string _iri { get; set; }
        [Order(68), Iri("http://purl.org/dc/terms/description"), LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public ICollection<string> Description { get; set; }
        [Order(77), Iri("http://purl.org/dc/terms/title"), LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public ICollection<string> Title { get; set; }
    }
    /// <summary>
    /// Four-member tag kind implementing IPointInterface; no other class here refers to it.
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#PointInterface"),]
    public class PointInterface:UniqueKimInstance, IPointInterface
    {
        public PointInterface(
            ICollection<(string Key, VDS.RDF.INode Value)> _additionalproperties,
            string _iri,
            ICollection<string> description,
            ICollection<string> title
            )
        {
            this._additionalProperties = _additionalproperties;
            this._iri = _iri;
            this.Description = description;
            this.Title = title;
        }
        [Order(46), Iri("http://iot.cyteza.org/_additionalProperties")]
        public ICollection<(string Key, VDS.RDF.INode Value)> _additionalProperties { get; set; }
        [Order(57), Iri("http://iot.cyteza.org/_iri")]
        public string _iri { get; set; }
        [Order(68), Iri("http://purl.org/dc/terms/description"), LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public ICollection<string> Description { get; set; }
        [Order(77), Iri("http://purl.org/dc/terms/title"), LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public ICollection<string> Title { get; set; }
    }
    /// <summary>
    /// Four-member tag kind; OperationKind.HasPointOperation holds one instance through
    /// IPointOperation.
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#PointOperation"),]
    public class PointOperation:UniqueKimInstance, IPointOperation
    {
        public PointOperation(
            ICollection<(string Key, VDS.RDF.INode Value)> _additionalproperties,
            string _iri,
            ICollection<string> description,
            ICollection<string> title
            )
        {
            this._additionalProperties = _additionalproperties;
            this._iri = _iri;
            this.Description = description;
            this.Title = title;
        }
        [Order(46), Iri("http://iot.cyteza.org/_additionalProperties")]
        public ICollection<(string Key, VDS.RDF.INode Value)> _additionalProperties { get; set; }
        [Order(57), Iri("http://iot.cyteza.org/_iri")]
        public string _iri { get; set; }
        [Order(68), Iri("http://purl.org/dc/terms/description"), LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public ICollection<string> Description { get; set; }
        [Order(77), Iri("http://purl.org/dc/terms/title"), LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public ICollection<string> Title { get; set; }
    }
    /// <summary>
    /// Four-member tag kind implementing IProtocol, with the same constructor argument order as
    /// Locality.
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#Protocol"),]
    public class Protocol:UniqueKimInstance, IProtocol
    {
        public Protocol(
            ICollection<(string Key, VDS.RDF.INode Value)> _additionalproperties,
            string _iri,
            ICollection<string> description,
            ICollection<string> title
            )
        {
            this._additionalProperties = _additionalproperties;
            this._iri = _iri;
            this.Description = description;
            this.Title = title;
        }
        [Order(46), Iri("http://iot.cyteza.org/_additionalProperties")]
        public ICollection<(string Key, VDS.RDF.INode Value)> _additionalProperties { get; set; }
        [Order(57), Iri("http://iot.cyteza.org/_iri")]
        public string _iri { get; set; }
        [Order(68), Iri("http://purl.org/dc/terms/description"), LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public ICollection<string> Description { get; set; }
        [Order(77), Iri("http://purl.org/dc/terms/title"), LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public ICollection<string> Title { get; set; }
    }
    /// <summary>
    /// Same layout as PhenomenonQualityKind, including Order numbers 51 to 91;
    /// OperationKind.RefersTo holds its interface, IQualityKind.
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#QualityKind"),]
    public class QualityKind:UniqueKimInstance, IQualityKind
    {
        public QualityKind(
            ICollection<(string Key, VDS.RDF.INode Value)> _additionalproperties,
            string _iri,
            ICollection<string> description,
            ICollection<string> title,
            ICollection<IEquipmentTypeOrLocalityOrPhenomenonTypeOrQuantityKind> hasTag
            )
        {
            this._additionalProperties = _additionalproperties;
            this._iri = _iri;
            this.Description = description;
            this.Title = title;
            this.HasTag = hasTag;
        }
        [Order(51), Iri("http://iot.cyteza.org/_additionalProperties")]
        public ICollection<(string Key, VDS.RDF.INode Value)> _additionalProperties { get; set; }
        [Order(62), Iri("http://iot.cyteza.org/_iri")]
        public string _iri { get; set; }
        [Order(73), Iri("http://purl.org/dc/terms/description"), LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public ICollection<string> Description { get; set; }
        [Order(82), Iri("http://purl.org/dc/terms/title"), LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public ICollection<string> Title { get; set; }
        [Order(91), Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasTag")]
        public ICollection<IEquipmentTypeOrLocalityOrPhenomenonTypeOrQuantityKind> HasTag { get; set; }
    }
    /// <summary>
    /// Four-member tag kind implementing IQuantityKind.
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#QuantityKind"),]
    public class QuantityKind:UniqueKimInstance, IQuantityKind
    {
        public QuantityKind(
            ICollection<(string Key, VDS.RDF.INode Value)> _additionalproperties,
            string _iri,
            ICollection<string> description,
            ICollection<string> title
            )
        {
            this._additionalProperties = _additionalproperties;
            this._iri = _iri;
            this.Description = description;
            this.Title = title;
        }
        [Order(46), Iri("http://iot.cyteza.org/_additionalProperties")]
        public ICollection<(string Key, VDS.RDF.INode Value)> _additionalProperties { get; set; }
        [Order(57), Iri("http://iot.cyteza.org/_iri")]
        public string _iri { get; set; }
        [Order(68), Iri("http://purl.org/dc/terms/description"), LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public ICollection<string> Description { get; set; }
        [Order(77), Iri("http://purl.org/dc/terms/title"), LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public ICollection<string> Title { get; set; }
    }
    /// <summary>
    /// Four-member tag kind; OperationKind refers to it through IStateType in both HasStateType and
    /// RelatesToStateType.
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#StateType"),]
    public class StateType:UniqueKimInstance, IStateType
    {
        public StateType(
            ICollection<(string Key, VDS.RDF.INode Value)> _additionalproperties,
            string _iri,
            ICollection<string> description,
            ICollection<string> title
            )
        {
            // Like every constructor here, it keeps null arguments as null, so code reading
            // Description or Title cannot assume a collection is present.
            this._additionalProperties = _additionalproperties;
            this._iri = _iri;
            this.Description = description;
            this.Title = title;
        }
        [Order(46), Iri("http://iot.cyteza.org/_additionalProperties")]
        public ICollection<(string Key, VDS.RDF.INode Value)> _additionalProperties { get; set; }
        [Order(57), Iri("http://iot.cyteza.org/_iri")]
        public string _iri { get; set; }
        [Order(68), Iri("http://purl.org/dc/terms/description"), LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public ICollection<string> Description { get; set; }
        [Order(77), Iri("http://purl.org/dc/terms/title"), LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public ICollection<string> Title { get; set; }
    }
}
