/*
 * Plain data holder pairing a project name and a scanned-line string with three settable lists of
 * bus devices: found, missing and unknown.
 */
using System.Collections.Generic;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Model;

namespace JaldeMex.Omega.UI.Diagnostics.Cyteza.Tools.ScanBusDevices.Model;

public class ScanLineDto
{
    public string ProjectName { get; set; }
    public string LineScanned { get; set; }
    public List<BusDevice> FoundDevices { get; set; }
    public List<BusDevice> MissingDevices { get; set; }
    public List<BusDevice> UnknownDevices { get; set; }
}
