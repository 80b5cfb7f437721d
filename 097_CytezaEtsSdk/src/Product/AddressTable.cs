using System.Linq;
using DOProduct = Cyteza.Ets.ObjectModel.Product;

namespace Cyteza.Ets.Sdk.Product
{
    /// <summary>
    /// Where the group address table of an application program lies: its segment, its offset in it
    /// and the number of entries it holds at most.
    /// </summary>
    public sealed class AddressTable
    {
        DOProduct.ApplicationProgram _parent;
        ApplicationProgram _applicationProgram;
        ApplicationAbsoluteSegment _segment;

        internal AddressTable(DOProduct.ApplicationProgram deagleObject, ApplicationProgram applicationProgram)
        {
            _parent = deagleObject;
            _applicationProgram = applicationProgram;
        }

        public ApplicationAbsoluteSegment Segment
        {
            get
            {
                if (_segment == null)
                {
                    _segment = (ApplicationAbsoluteSegment)_applicationProgram.AbsoluteSegments.FirstOrDefault(p => p.DeagleObject == _parent.AddressTable.Segment);
                }
                return _segment;
            }
        }

        public uint Offset
        {
            get { return _parent.AddressTable.Offset; }
        }

        public uint MaxEntries
        {
            get { return _parent.AddressTable.MaxEntries; }
        }
    }
}
