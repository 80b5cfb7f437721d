/*
 * A subtype of a data point type (for example 1.001, switch). Name, number and text are read from
 * the wrapped object-model subtype on each access.
 */
namespace Cyteza.Ets.Sdk.MasterData
{
    public sealed class DatapointSubtype : DomObject
    {
        internal DatapointSubtype(Cyteza.Ets.ObjectModel.MasterData.DatapointSubtype deagleObject, DatapointSubtypeCollection parentCollection)
            : base(deagleObject, parentCollection.ParentInternal, parentCollection)
        {
        }

        public string Name
        {
            get { return TypedDeagleObject.Name; }
        }

        public uint Number
        {
            get { return TypedDeagleObject.Number; }
        }

        public string Text
        {
            get { return TypedDeagleObject.Text; }
        }

        public DatapointType Parent
        {
            get { return (DatapointType)ParentInternal; }
        }

        public DatapointSubtypeCollection ParentCollection
        {
            get { return (DatapointSubtypeCollection)ParentCollectionInternal; }
        }

        internal Cyteza.Ets.ObjectModel.MasterData.DatapointSubtype TypedDeagleObject
        {
            get { return (Cyteza.Ets.ObjectModel.MasterData.DatapointSubtype)DeagleObject; }
        }
    }
}
