/*
 * Interfaces of the generated classes that the classes of this namespace implement and that were
 * not in the code base: each declares the members its classes implement for it (derived from the
 * classes).
 */
#pragma warning disable CS0108
using System.Collections.Generic;
using VDS.RDF;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Unions;

namespace Schema.Qudt
{
    public partial interface IImmutableUnit : global::Schema.Qudt.IUnit, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity, global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing
    {
        new IReadOnlyCollection<(string, global::VDS.RDF.INode)> _additionalProperties { get; }
        new string _iri { get; }
        global::Schema.Qudt.IImmutableUnit CopyToIImmutableUnit();
        global::Schema.Qudt.IMutableUnit CopyToIMutableUnit();
    }

    public partial interface IMutableUnit : global::Schema.Qudt.IUnit, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity, global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing
    {
        new IList<(string, global::VDS.RDF.INode)> _additionalProperties { get; set; }
        new string _iri { get; set; }
        global::Schema.Qudt.IImmutableUnit CopyToIImmutableUnit();
        global::Schema.Qudt.IMutableUnit CopyToIMutableUnit();
    }

    public partial interface IUnit : global::Cyteza.Kim.Kim.Predefined.Owl.IThing, global::Cyteza.Kim.Kim.Predefined.IKimEntity, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedEntity
    {
        IReadOnlyCollection<(string, global::VDS.RDF.INode)> _additionalProperties { get; }
        string _iri { get; }
    }
}
