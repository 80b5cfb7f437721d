/*
 * Ordered list of ImageSegment objects used for a download. Segments keep the order in which they
 * were added, and Count, enumeration and the indexer all read that same list.
 */
using System.Collections;
using System.Collections.Generic;

namespace Cyteza.Ets.Sdk.Network
{
    /// <summary>
    /// Handles a list of ImageSegments that are used for memory, property and resource download.
    /// </summary>
    public class ImageSegments : IEnumerable<ImageSegment>
    {
        /// <summary>
        /// Stores the image segment list.
        /// </summary>
        private readonly List<ImageSegment> _segments = new List<ImageSegment>();

        /// <summary>
        /// Gets the count of the image segment list.
        /// </summary>
        public int Count
        {
            get { return _segments.Count; }
        }

        /// <summary>
        /// Adds the specified <c>image segment</c> to the list.
        /// </summary>
        /// <param name="imageSegment">The image segment to add.</param>
        public void Add(ImageSegment imageSegment)
        {
            // No null or duplicate check is made. The same segment, or null, can be added and is
            // then enumerated like any other entry.
            _segments.Add(imageSegment);
        }

        /// <summary>
        /// Adds a collection of <c>image segments</c> to the list.
        /// </summary>
        /// <param name="imageSegments">A collection of all image segments to be added to the list.</param>
        public void AddRange(IEnumerable<ImageSegment> imageSegments)
        {
            // Appends in the order the source enumerates. A null argument makes List.AddRange
            // throw ArgumentNullException.
            _segments.AddRange(imageSegments);
        }

        #region IEnumerable<ImageSegment> Members

        /// <summary>
        /// Gets the data enumerator.
        /// </summary>
        public IEnumerator<ImageSegment> GetEnumerator()
        {
            // The List enumerator throws if segments are added while an enumeration is running.
            return _segments.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>An <see cref="System.Collections.IEnumerator"/> object that can be used to iterate through the collection.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        
        /// <summary>
        /// Get the image segment at the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>The ImageSegment for the index.</returns>
        public ImageSegment this[int index]
        {
            // Index 0 is the first segment added. An index outside 0 to Count minus 1 throws
            // ArgumentOutOfRangeException from the list.
            get { return _segments[index]; }
        }

        #endregion
    }
}
