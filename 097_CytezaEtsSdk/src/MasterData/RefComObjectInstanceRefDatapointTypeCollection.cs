/*
 * Holds the datapoint type references of a communication object instance reference. It defines how
 * this collection checks whether a type or subtype may be added. Both checks hand the object-model
 * parent and the object-model form of the candidate to
 * CommunicationObjectInstanceRefConsistencyChecker, then return its DatapointTypeAssignmentErrors
 * result unchanged.
 */
using Cyteza.Ets.ObjectModel.ConsistencyRules;
using Cyteza.Ets.ObjectModel.Enumerations;
using Cyteza.Ets.ObjectModel.Project;
using Cyteza.Ets.Sdk.Project;

namespace Cyteza.Ets.Sdk.MasterData
{

    /// <summary>
    /// A collection of DatapointType references.
    /// </summary>
    public class RefComObjectInstanceRefDatapointTypeCollection : RefDatapointTypeCollection
    {
        internal RefComObjectInstanceRefDatapointTypeCollection(ObjectModel.ReadOnlyDomCollection deagleRefCollection, ComObjectInstanceRef parent, DatapointTypeCollection rootCollection) :
            base(deagleRefCollection, parent, rootCollection)
        {
        }

        internal override DatapointTypeAssignmentErrors ValidateAddDatapointTypeOperation(DatapointType datapointType)
        {
            // The parent is read from the wrapped object-model collection, not from the SDK
            // parent, and the as cast passes null to the checker if that parent is not a
            // CommunicationObjectInstanceReference.
            return CommunicationObjectInstanceRefConsistencyChecker.CanAddDatapointType(((ObjectModel.DomObject)DeagleCollection).ParentInternal as CommunicationObjectInstanceReference, datapointType.TypedDeagleObject);
        }

        internal override DatapointTypeAssignmentErrors ValidateAddDatapointSubtypeOperation(DatapointSubtype subtype)
        {
            // Subtypes are checked by a separate checker method, using the same parent lookup as
            // for whole types.
            return CommunicationObjectInstanceRefConsistencyChecker.CanAddDatapointSubtype(((ObjectModel.DomObject)DeagleCollection).ParentInternal as CommunicationObjectInstanceReference, subtype.TypedDeagleObject);
        }

    }
}
