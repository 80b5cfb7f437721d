/*
 * Wraps a time parameter type. Size, unit, inclusive range and UI hint are all read through from
 * the object model on every access, and nothing is cached.
 */
using Cyteza.Ets.Common.Types.Enumerations;

namespace Cyteza.Ets.Sdk.Product
{
    public sealed class ParameterTypeTime : ParameterType
    {
        #region Constructors

        internal ParameterTypeTime(Cyteza.Ets.ObjectModel.Product.ParameterTypeTime deagleObject, ParameterTypeCollection parentCollection)
            : base(deagleObject, parentCollection)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Unlike the text and restriction types, whose size is a long, this size is an unsigned
        /// 32-bit value, so comparing sizes across types needs a widening step.
        /// </summary>
        public uint SizeInBit
        {
            get { return TypedDeagleObject.SizeInBit; }
        } 
        
        public TimeUnits TimeUnit
        {
            get { return TypedDeagleObject.TimeUnit; }
        }

        /// <summary>
        /// Both bounds are inclusive: with MinInclusive 0 and MaxInclusive 100, the values 0 and
        /// 100 are themselves inside the range.
        /// </summary>
        public long MinInclusive
        {
            get { return TypedDeagleObject.MinInclusive; }
        } 
        
        public long MaxInclusive
        {
            get { return TypedDeagleObject.MaxInclusive; }
        }
        
        public UiHint UiHint
        {
            get { return TypedDeagleObject.UiHint; }
        }

        #endregion

        #region Private methods

        private Cyteza.Ets.ObjectModel.Product.ParameterTypeTime TypedDeagleObject
        {
            get { return (Cyteza.Ets.ObjectModel.Product.ParameterTypeTime) DeagleObject; }
        }

        #endregion
    }
}
