/*
 * A memory segment of an application program: absolute (at a fixed address) or relative (at an
 * offset that the device's load state machine assigns). Size and the segment's initial data are
 * read from the wrapped object-model segment.
 */
namespace Cyteza.Ets.Sdk.Product
{
    public abstract class ApplicationSegment : DomObject
    {
        internal ApplicationSegment(Cyteza.Ets.ObjectModel.Product.ApplicationSegment deagleObject, ApplicationSegmentCollection parentCollection)
            : base(deagleObject, parentCollection.ParentInternal, parentCollection)
        {
        }

        public uint Size
        {
            get { return ((Cyteza.Ets.ObjectModel.Product.ApplicationSegment)DeagleObject).Size; }
        }

        public byte[] Data
        {
            get { return ((Cyteza.Ets.ObjectModel.Product.ApplicationSegment)DeagleObject).Data; }
        }

        public ApplicationProgram Parent
        {
            get { return (ApplicationProgram)ParentInternal; }
        }
    }
}
