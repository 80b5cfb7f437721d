/*
 * Gives a read-only view of an application program's association table: the segment it sits in,
 * its offset and its maximum entry count. Offset and MaxEntries are read from the data object on
 * every call. Segment is looked up once in the given segment collection and then cached.
 */
using System.Linq;
using DO = Cyteza.Ets.ObjectModel;
using DOProduct = Cyteza.Ets.ObjectModel.Product;

namespace Cyteza.Ets.Sdk.Product
{
    /// <summary>
    /// Represents an association table.
    /// </summary>
    public sealed class AssociationTable
    {
        DOProduct.ApplicationProgram _parent;
        ApplicationAbsoluteSegment _segment;
        ApplicationSegmentCollection _applicationSegmentCollection;

        internal AssociationTable(DOProduct.ApplicationProgram deagleObject, ApplicationSegmentCollection applicationSegmentCollection)
        {
            _parent = deagleObject;
            _applicationSegmentCollection = applicationSegmentCollection;
        }

        /// <summary>
        /// Gets the segment.
        /// </summary>
        /// <value>The segment.</value>
        public ApplicationAbsoluteSegment Segment
        {
            get
            {
                if (_segment == null)
                {
                    // Matches by data-object identity within the collection passed in, which
                    // ApplicationProgram supplies as its absolute segments. With no match the
                    // result stays null, so the search runs again on each later read.
                    _segment =
                        (ApplicationAbsoluteSegment)_applicationSegmentCollection.
                        FirstOrDefault(p => p.DeagleObject == _parent.AssociationTable.Segment);
                }
                return _segment;
            }

        }

        /// <summary>
        /// Gets the offset.
        /// </summary>
        /// <value>The offset.</value>
        public uint Offset
        {
            get { return _parent.AssociationTable.Offset; }
        }

        /// <summary>
        /// Gets the max entries.
        /// </summary>
        /// <value>The max entries.</value>
        public uint MaxEntries
        {
            get { return _parent.AssociationTable.MaxEntries; }
        }
    }
}
