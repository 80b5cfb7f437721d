using System;
using System.Collections.Generic;
using DO = Cyteza.Ets.ObjectModel;
using DOProduct = Cyteza.Ets.ObjectModel.Product;
using Cyteza.Ets.Sdk.MasterData;

namespace Cyteza.Ets.Sdk.Product
{
    /// <summary>
    /// Represents an ETS-application-fix-up configuration record which tells
    /// ETS in what way the content of an application may be changed.
    /// </summary>
    public sealed class ApplicationFixUp
    {
        DOProduct.ApplicationFixUp _applicationFixUp;
        MaskEntry _maskEntry;
        ApplicationAbsoluteSegment _codeSegment;
        ApplicationProgram _parentApplicationProgram;

        internal ApplicationFixUp(DOProduct.ApplicationFixUp deagleObject, ApplicationProgram applicationProgram)
        {
            _applicationFixUp = deagleObject;
            _parentApplicationProgram = applicationProgram;
        }

        /// <summary>
        /// Gets the offsets.
        /// </summary>
        /// <value>The offsets.</value>
        public IEnumerable<UInt32> Offsets
        {
            get { return _applicationFixUp.Offsets; }
        }

        /// <summary>
        /// Gets the function reference.
        /// </summary>
        /// <value>The function reference.</value>
        public MaskEntry FunctionReference
        {
            get
            {
                if (_maskEntry == null)
                {
                    _maskEntry = new MaskEntry(_applicationFixUp.FunctionReference, new MaskEntryCollection(_applicationFixUp.FunctionReference.ParentCollection, _parentApplicationProgram));
                }
                return _maskEntry;
            }
        }

        /// <summary>
        /// Gets the code segment.
        /// </summary>
        /// <value>The code segment.</value>
        public ApplicationAbsoluteSegment CodeSegment
        {
            get
            {
                if (_codeSegment == null)
                {
                    _codeSegment = new ApplicationAbsoluteSegment(_applicationFixUp.CodeSegment, _parentApplicationProgram.AbsoluteSegments);
                }
                return _codeSegment;
            }
        }
    }
}
