/*
 * Holds the datapoint type references assigned to a group address. It supplies the checks that
 * decide whether a type or subtype may be added. Each check passes the group address's
 * object-model form and the candidate's object-model form to
 * CommunicationObjectInstanceRefConsistencyChecker, and returns the DatapointTypeAssignmentErrors
 * it reports.
 */
using Cyteza.Ets.ObjectModel.ConsistencyRules;
using Cyteza.Ets.ObjectModel.Enumerations;
using Cyteza.Ets.Sdk.Project;

namespace Cyteza.Ets.Sdk.MasterData
{

    /// <summary>
    /// A collection of DatapointType references.
    /// </summary>
    public class RefGroupAddressDatapointTypeCollection : RefDatapointTypeCollection
    {
        internal RefGroupAddressDatapointTypeCollection(ObjectModel.ReadOnlyDomCollection deagleRefCollection, GroupAddress parent, DatapointTypeCollection rootCollection) :
            base(deagleRefCollection, parent, rootCollection)
        {
        }

        internal override DatapointTypeAssignmentErrors ValidateAddDatapointTypeOperation(DatapointType datapointType)
        {
            // The explicit cast throws InvalidCastException if ParentInternal is not a
            // GroupAddress; it relies on ParentInternal holding the GroupAddress the constructor
            // requires.
            GroupAddress parent = (GroupAddress)ParentInternal;
            // Unlike the communication-object variant, the parent here is taken from the SDK
            // object's TypedDeagleObject rather than from the wrapped collection's parent.
            return CommunicationObjectInstanceRefConsistencyChecker.CanAddDatapointType(parent.TypedDeagleObject, datapointType.TypedDeagleObject);
        }

        internal override DatapointTypeAssignmentErrors ValidateAddDatapointSubtypeOperation(DatapointSubtype datapointSubtype)
        {
            GroupAddress parent = (GroupAddress)ParentInternal;
            // Subtypes go through CanAddDatapointSubtype with the same group address, so type and
            // subtype checks see the same parent.
            return CommunicationObjectInstanceRefConsistencyChecker.CanAddDatapointSubtype(parent.TypedDeagleObject, datapointSubtype.TypedDeagleObject);
        }

    }
}
