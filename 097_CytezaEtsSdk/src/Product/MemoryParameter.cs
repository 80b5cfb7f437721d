/*
 * Wraps a memory parameter, exposing its byte and bit offsets and resolving the application
 * segment that holds it. The segment is looked up among the parent's absolute segments and then
 * its relative segments, matched against the object model's own segment, and cached once found.
 */
using System;
using System.Linq;

namespace Cyteza.Ets.Sdk.Product
{
    /// <summary>
    /// Represents a Memory parameter. See common documentation for <see cref="Parameter">Parameter</see>.
    /// </summary>
    public class MemoryParameter : Parameter
    {
        #region Internal

        /// <summary>
        /// Cache for CodeSegment; it stays null until a matching segment is found.
        /// </summary>
        private ApplicationSegment _codeSegment;

        internal MemoryParameter(Ets.ObjectModel.Product.Parameter deagleObject, ParameterCollection parentCollection)
            : base(deagleObject, parentCollection)
        {
        }

        #endregion Internal

        #region Public

        /// <summary>
        /// Gets the codesegment that contains the definition of the Memory.
        /// </summary>
        /// <returns>Returns the <see cref="ApplicationSegment">applicationsegment</see> that contains the definition of the Memory.</returns>
        public ApplicationSegment CodeSegment
        {
            get
            {
                // The search runs only when nothing is cached and the object model names a
                // segment. With no segment named, the property returns null without searching.
                if (_codeSegment == null && (DeagleObject as Ets.ObjectModel.Product.MemoryParameter).CodeSegment != null)
                {
                    // Absolute segments are searched first, so a segment found in both lists
                    // resolves to the absolute one.
                    _codeSegment = Parent.AbsoluteSegments.Where(p => (p.DeagleObject ==
                         (DeagleObject as Ets.ObjectModel.Product.MemoryParameter).CodeSegment)).FirstOrDefault();
                    // If neither list matches, the cache stays null and the next access searches
                    // again.
                    if (_codeSegment == null)
                    {
                        _codeSegment = Parent.RelativeSegments.Where(p => (p.DeagleObject ==
                             (DeagleObject as Ets.ObjectModel.Product.MemoryParameter).CodeSegment)).FirstOrDefault();
                    }
                }
                return _codeSegment;
            }
        }

        /// <summary>
        /// Gets the offset of the Memory Parameter.
        /// </summary>
        /// <returns>Returns the offset of the Memory Parameter.</returns>
        public uint Offset
        {
            // Offset and BitOffset are read from the object model on every access and are not
            // cached.
            get { return (DeagleObject as Ets.ObjectModel.Product.MemoryParameter).Offset; }
        }

        /// <summary>
        /// Gets the bit offset of the Memory Parameter.
        /// </summary>
        /// <returns>Returns the bit offset of the Memory Parameter.</returns>
        public byte BitOffset
        {
            get { return (DeagleObject as Ets.ObjectModel.Product.MemoryParameter).BitOffset; }
        }

        #endregion Public
    }
}
