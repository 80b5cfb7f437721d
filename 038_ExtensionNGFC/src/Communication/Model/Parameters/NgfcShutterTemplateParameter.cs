/*
 * Holds one decoded shutter-template parameter as its handle, raw value and numeric index, with
 * every property fixed once the constructor has run.
 */
using System;
using Pellabex.Communication.Model.Parameters;
using Extension.NGFC.Communication.Model.Handle;

namespace Extension.NGFC.Communication.Model.Parameters
{
    public class NgfcShutterTemplateParameter : IParameter
    {
        #region Properties

        public NgfcShutterTemplateParameterHandle Handle { get; }
        public object Value { get; }
        public ushort Index { get; }

        #endregion

        public NgfcShutterTemplateParameter(NgfcShutterTemplateParameterHandle handle, object value, string index)
        {
            Handle = handle;
            Value = value;
            // The index is parsed as hex, so "18" becomes 24.
            Index = Convert.ToUInt16(index, 16);
        }
    }
}
