using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.Values;
using Cyteza.Kim.OWL2Reasoner;

namespace Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.InstanceInfo;

/// <summary>
/// Class Representation of an instance, which is located in an individuals file. 
/// <br/>This class is used by the configuration container to create and fill an instance of the referenced class. Afterwards it can be collected from the container.
/// <seealso cref="PropertyValues"/>
/// </summary>
/// <param Name="InstanceIri">Iri of the found instance</param>
/// <param Name="ClassIri">Iri of the corresponding class</param>
/// <param Name="Values">Found values, which must be set to object instance of the corresponding class</param>
public record InstanceValueInformation(Iri InstanceIri, Iri ClassIri, IEnumerable<PropertyValues> Values, IEnumerable<(Iri PropertyIri, IOWLLiteral Literal)>? AdditionalDataPropertyValues = null, IEnumerable<(Iri PropertyIri, Iri RelationIri)>? AdditionalObjectPropertyValues = null);
