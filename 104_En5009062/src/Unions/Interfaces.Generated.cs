/*
 * Interfaces of the generated classes that the classes of this namespace implement and that were
 * not in the code base: each declares the members its classes implement for it (derived from the
 * classes).
 */
#pragma warning disable CS0108
using System.Collections.Generic;
using VDS.RDF;
using Cyteza.Kim.Common.TaggedString.Interfaces;

namespace Unions
{
    public partial interface IEquipmentTypeOrILocalityOrIPhenomenonTypeOrIQuantityKind : global::Cyteza.Kim.Kim.Predefined.Owl.IThing, global::Cyteza.Kim.Kim.Predefined.IKimEntity, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedEntity
    {
    }

    public partial interface IImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind : global::Unions.IEquipmentTypeOrILocalityOrIPhenomenonTypeOrIQuantityKind, global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing, global::Cyteza.Kim.Kim.Predefined.IImmutableKimEntity, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity
    {
        global::Unions.IImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind CopyToIImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind();
        global::Unions.IMutableEquipmentTypeOrIMutableLocalityOrIMutablePhenomenonTypeOrIMutableQuantityKind CopyToIMutableEquipmentTypeOrIMutableLocalityOrIMutablePhenomenonTypeOrIMutableQuantityKind();
    }

    public partial interface IImmutableOperationKindOrIImmutableQualityKind : global::Unions.IOperationKindOrIQualityKind, global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing, global::Cyteza.Kim.Kim.Predefined.IImmutableKimEntity, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity
    {
        global::Unions.IImmutableOperationKindOrIImmutableQualityKind CopyToIImmutableOperationKindOrIImmutableQualityKind();
        global::Unions.IMutableOperationKindOrIMutableQualityKind CopyToIMutableOperationKindOrIMutableQualityKind();
    }

    public partial interface IMutableEquipmentTypeOrIMutableLocalityOrIMutablePhenomenonTypeOrIMutableQuantityKind : global::Unions.IEquipmentTypeOrILocalityOrIPhenomenonTypeOrIQuantityKind, global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing, global::Cyteza.Kim.Kim.Predefined.IMutableKimEntity, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity
    {
        global::Unions.IImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind CopyToIImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind();
        global::Unions.IMutableEquipmentTypeOrIMutableLocalityOrIMutablePhenomenonTypeOrIMutableQuantityKind CopyToIMutableEquipmentTypeOrIMutableLocalityOrIMutablePhenomenonTypeOrIMutableQuantityKind();
    }

    public partial interface IMutableOperationKindOrIMutableQualityKind : global::Unions.IOperationKindOrIQualityKind, global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing, global::Cyteza.Kim.Kim.Predefined.IMutableKimEntity, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity
    {
        global::Unions.IImmutableOperationKindOrIImmutableQualityKind CopyToIImmutableOperationKindOrIImmutableQualityKind();
        global::Unions.IMutableOperationKindOrIMutableQualityKind CopyToIMutableOperationKindOrIMutableQualityKind();
    }

    public partial interface IOperationKindOrIQualityKind : global::Cyteza.Kim.Kim.Predefined.Owl.IThing, global::Cyteza.Kim.Kim.Predefined.IKimEntity, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedEntity
    {
    }
}
