/*
 * An entry of a mask version: a named address in the system software of the devices with this
 * mask (for example a routine that an application's fix-up refers to).
 */
namespace Cyteza.Ets.Sdk.MasterData
{
    public sealed class MaskEntry : DomObject
    {
        internal MaskEntry(Cyteza.Ets.ObjectModel.MasterData.MaskEntry deagleObject, MaskEntryCollection parentCollection)
            : base(deagleObject, parentCollection.ParentInternal, parentCollection)
        {
        }

        public string Name
        {
            get { return TypedDeagleObject.Name; }
        }

        public ushort Address
        {
            get { return TypedDeagleObject.Address; }
        }

        public MaskEntryCollection ParentCollection
        {
            get { return (MaskEntryCollection)ParentCollectionInternal; }
        }

        internal Cyteza.Ets.ObjectModel.MasterData.MaskEntry TypedDeagleObject
        {
            get { return (Cyteza.Ets.ObjectModel.MasterData.MaskEntry)DeagleObject; }
        }
    }
}
