/*
 * Holds one decoded safety parameter as its handle, raw value and numeric index, all fixed once
 * the constructor has returned.
 */
using System;
using Pellabex.Communication.Model.Parameters;
using Extension.NGFC.Communication.Model.Handle;

namespace Extension.NGFC.Communication.Model.Parameters
{
    public class NgfcSafetyParameter : IParameter
    {
        #region Properties

        public NgfcSafetyParameterHandle Handle { get; }
        public object Value { get; }
        public ushort Index { get; }

        #endregion

        public NgfcSafetyParameter(NgfcSafetyParameterHandle handle, object value, string index)
        {
            Handle = handle;
            Value = value;
            // Hex parsing means "2C" becomes 44; non-hex text throws.
            Index = Convert.ToUInt16(index, 16);
        }
    }
}
