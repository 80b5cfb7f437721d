/*
 * Plain data holder that collects the outcome of an identification: which tool was used, the
 * project, one device, the scanned line and the lists of devices found.
 */
using System.Collections.Generic;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Model;

namespace JaldeMex.Omega.UI.Diagnostics.Cyteza.Tools.IdentifyDevice.Model
{
    public class IdentifyDeviceDto
    {
        public DiagnosticToolType SelectedTool { get; set; }
        public string ProjectName { get; set; }
        public BusDevice  IndividualDevice { get; set; }
        public string  LineScanned { get; set; }
        public List<BusDevice> ProgMoDevices { get; set; }
        public List<BusDevice> BusMessagesDevices { get; set; }
    }
}
