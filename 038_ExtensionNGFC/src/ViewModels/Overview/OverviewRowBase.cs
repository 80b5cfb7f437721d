/*
 * Shared base for overview rows: it holds the device, the header text and a header status that
 * starts as Undefined with empty text.
 */
using Extension.NGFC.Devices;
using lanleLor.Base;

namespace Extension.NGFC.ViewModels.Overview
{
    public abstract class OverviewRowBase
    {
        public NgfcDevice Device { get; }

        public string Header { get; }

        public StatusText HeaderStatus { get; }

        protected OverviewRowBase(NgfcDevice device, string header)
        {
            Device = device;
            Header = header;
            HeaderStatus = new StatusText(Status.Undefined, string.Empty); //Initialize with undefined status
        }

        /// <summary>
        /// Changes the existing StatusText instead of replacing it, because HeaderStatus has no
        /// setter.
        /// </summary>
        public void UpdateHeaderStatus(Status status, string text)
        {
            HeaderStatus.Status = status;
            HeaderStatus.Text = text;
        }
    }
}
