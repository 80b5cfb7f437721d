/*
 * Provides the tab for a deactivated output: it passes everything to OutputTabBase and sets
 * Caption from 'A'.Offset(outputIndex) followed by the localized deactivated text.
 */
using Extension.NGFC.Devices;
using Extension.NGFC.Localization;
using Extension.NGFC.Model;
using lanleLor.Utils;

namespace Extension.NGFC.ViewModels
{
    public class DeactivatedOutputTab : OutputTabBase
    {
        public DeactivatedOutputTab(NgfcDevice device, byte outputIndex, OutputConfiguration outputConfignration) : base(device, outputIndex, outputConfignration)
        {
            Caption = $"{'A'.Offset(outputIndex)} - {LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcDeactivated)]}";
        }
    }
}
