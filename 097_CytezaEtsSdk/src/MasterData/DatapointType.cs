/*
 * A data point type of the CYTEZA master data (for example 1.xxx, the 1-bit values) with its
 * subtypes. Name, number and text are read from the wrapped object-model type on each access.
 */
namespace Cyteza.Ets.Sdk.MasterData
{
    public sealed class DatapointType : DomObject
    {
        private DatapointSubtypeCollection _datapointSubtypes;

        internal DatapointType(Cyteza.Ets.ObjectModel.MasterData.DatapointType deagleObject, DatapointTypeCollection parentCollection)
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

        public DatapointSubtypeCollection DatapointSubtypes
        {
            get
            {
                if (_datapointSubtypes == null)
                {
                    _datapointSubtypes = new DatapointSubtypeCollection(TypedDeagleObject.DatapointSubtypes, this);
                }
                return _datapointSubtypes;
            }
        }

        public CytezaMasterData Parent
        {
            get { return (CytezaMasterData)ParentInternal; }
        }

        public DatapointTypeCollection ParentCollection
        {
            get { return (DatapointTypeCollection)ParentCollectionInternal; }
        }

        internal Cyteza.Ets.ObjectModel.MasterData.DatapointType TypedDeagleObject
        {
            get { return (Cyteza.Ets.ObjectModel.MasterData.DatapointType)DeagleObject; }
        }
    }
}
