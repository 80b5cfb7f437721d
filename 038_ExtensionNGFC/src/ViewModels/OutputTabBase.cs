/*
 * Base for per-output tabs that keeps the device and output index for subclasses; the
 * configuration argument is accepted but not stored.
 */
using lanleLor.Base.ViewModels;
using Extension.NGFC.Devices;
using Extension.NGFC.Model;

namespace Extension.NGFC.ViewModels
{
    public abstract class OutputTabBase : TabItemViewModelBase
    {
        protected NgfcDevice Device { get; }
        protected byte OutputIndex { get; }

        protected OutputTabBase(NgfcDevice device, byte outputIndex, OutputConfiguration outputConfignration)
        {
            Device = device;
            OutputIndex = outputIndex;
        }
    }
}
