/*
 * A named block of binary data that an application program brings along (its devices keep their
 * own copy as DeviceBinaryData).
 */
namespace Cyteza.Ets.Sdk.Product
{
    public sealed class ApplicationBinaryData : DomObject
    {
        internal ApplicationBinaryData(Cyteza.Ets.ObjectModel.Product.ApplicationBinaryData deagleObject, ApplicationBinaryDataCollection parentCollection)
            : base(deagleObject, parentCollection.ParentInternal, parentCollection)
        {
        }

        public string Name
        {
            get { return TypedDeagleObject.Name; }
        }

        public byte[] Data
        {
            get { return TypedDeagleObject.Data; }
        }

        public ApplicationProgram Parent
        {
            get { return (ApplicationProgram)ParentInternal; }
        }

        internal Cyteza.Ets.ObjectModel.Product.ApplicationBinaryData TypedDeagleObject
        {
            get { return (Cyteza.Ets.ObjectModel.Product.ApplicationBinaryData)DeagleObject; }
        }
    }
}
