/*
 * Holds one switch parameter built by NgfcSwitch's constructor as its handle, raw value and
 * numeric index, all fixed afterwards.
 */
using System;
using Pellabex.Communication.Model.Parameters;
using Extension.NGFC.Communication.Model.Handle;

namespace Extension.NGFC.Communication.Model.Parameters
{
    public class NgfcSwitchParameter : IParameter
    {
        #region Properties

        public NgfcSwitchParameterHandle Handle { get; }
        /// <summary>
        /// This is a byte or whatever BigEndian.Create returned, depending on the parameter's
        /// width.
        /// </summary>
        public object Value { get; }
        public ushort Index { get; }

        #endregion

        public NgfcSwitchParameter(NgfcSwitchParameterHandle handle, object value, string index)
        {
            Handle = handle;
            Value = value;
            // Hex parsing turns "05" into 5.
            Index = Convert.ToUInt16(index, 16);
        }
    }
}
