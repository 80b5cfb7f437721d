/*
 * Wraps a memory parameter that belongs to a union. It exposes union-relative and plain offsets.
 * It resolves its code segment and parameter type to wrappers of the application program, reached
 * as Parent.Parent through the owning Union. Both lookups run on first access and are cached in
 * fields.
 */
using System.Linq;

namespace Cyteza.Ets.Sdk.Product
{
    public sealed class UnionMemoryParameter : Parameter
    {
        #region Fields

        private ParameterType _parameterType;
        private ApplicationSegment _codeSegment;

        #endregion

        #region Constructors

        internal UnionMemoryParameter(Cyteza.Ets.ObjectModel.Product.UnionMemoryParameter deagleObject, ParameterCollection parentCollection)
            : base(deagleObject, parentCollection)
        {
        }

        #endregion

        #region Properties

        public bool DefaultUnionParameter
        {
            get { return TypedDeagleObject.DefaultUnionParameter; }
        }

        /// <summary>
        /// UnionOffset and UnionBitOffset are read separately from Offset and BitOffset further
        /// down; this class never combines them.
        /// </summary>
        public uint UnionOffset
        {
            get { return TypedDeagleObject.UnionOffset; }
        }

        public byte UnionBitOffset
        {
            get { return TypedDeagleObject.UnionBitOffset; }
        }
        
        public ApplicationSegment CodeSegment
        {
            get 
            {
                if (_codeSegment == null)
                {
                    // Absolute segments are searched first, then relative ones, matching by object
                    // identity with the object model's code segment. If neither list holds it, the
                    // result stays null and both searches run again on the next read.
                    _codeSegment = Parent.Parent.AbsoluteSegments.Where(c => ReferenceEquals(c.DeagleObject, TypedDeagleObject.CodeSegment)).FirstOrDefault();
                    if (_codeSegment == null)
                    {
                        _codeSegment = Parent.Parent.RelativeSegments.Where(c => ReferenceEquals(c.DeagleObject, TypedDeagleObject.CodeSegment)).FirstOrDefault();
                    }
                }
                return _codeSegment; 
            }
        }

        public uint Offset
        {
            get { return TypedDeagleObject.Offset; }
        }

        public byte BitOffset
        {
            get { return TypedDeagleObject.BitOffset; }
        }

        public override ParameterType ParameterType
        {
            get
            {
                if (_parameterType == null)
                {
                    // The cast to DomCollectionBase selects the base collection indexer, keyed by
                    // the object model's parameter type object. Once cached, later changes to that
                    // collection are not reflected.
                    _parameterType = (ParameterType)((DomCollectionBase)Parent.Parent.ParameterTypes)[TypedDeagleObject.ParameterType];
                }
                return _parameterType;
            }
        }

        /// <summary>
        /// Hides the base Parent with the Union type. Code holding this object as a Parameter still
        /// gets the base property, because hiding with new depends on the reference's static type.
        /// </summary>
        public new Union Parent
        {
            get
            {
                return (Union)ParentInternal;
            }
        }

        /// <summary>
        /// Hidden with new like Parent, so which property runs depends on the static type of the
        /// reference.
        /// </summary>
        public new ParameterUnionCollection ParentCollection
        {
            get
            {
                return (ParameterUnionCollection)ParentCollectionInternal;
            }
        }

        #endregion

        #region Private methods

        private Cyteza.Ets.ObjectModel.Product.UnionMemoryParameter TypedDeagleObject
        {
            get { return (Cyteza.Ets.ObjectModel.Product.UnionMemoryParameter)DeagleObject; }
        }

        #endregion
    }
}
