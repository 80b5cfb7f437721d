/*
 * Builds a label row holding one letter per available output of the device, each made by
 * offsetting 'A' by that output's number.
 */
using Extension.NGFC.Devices;
using lanleLor.Utils;
using System.Collections.Generic;
using System.Linq;

namespace Extension.NGFC.ViewModels.Overview
{
    public class OutputLabelsRow : OverviewRowBase
    {
        public IEnumerable<string> OutputLabels { get; }

        public OutputLabelsRow(NgfcDevice device, string header) : base(device, header)
        {
            // ToArray runs the lazy iterator once, so the device is queried only here and not each
            // time the labels are read.
            OutputLabels = CreateOutputLabels(device).ToArray();
        }

        private IEnumerable<string> CreateOutputLabels(NgfcDevice device)
        {
            var availableOutputs = device.GetAvailableOutputs();
            foreach (var availableOutput in availableOutputs)
            {
                yield return 'A'.Offset(availableOutput).ToString();
            }
        }
    }
}
