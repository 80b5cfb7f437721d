/*
 * Specializes the generic values row to Buttons values and passes all of its constructor arguments
 * to the base unchanged.
 */
using Extension.NGFC.Devices;
using Extension.NGFC.Model;
using System.Collections.Generic;

namespace Extension.NGFC.ViewModels.Overview
{
    public class ButtonsRow : ValuesRow<Buttons>
    {
        /// <summary>
        /// Adds no state of its own, so the rows differ from other values rows only in their
        /// element type.
        /// </summary>
        public ButtonsRow(NgfcDevice device, string header, IEnumerable<byte> enabledOutputs, System.Func<int, Buttons> valueInitializer, RowCategory rowCategory)
            : base(device, header, enabledOutputs, valueInitializer, rowCategory)
        {
        }
    }
}
