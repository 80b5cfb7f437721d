/*
 * The tools of the bus diagnostics: scanning a line for its devices, monitoring bus messages, and
 * identifying a device (by its individual address, on a line through programming mode, or by the
 * messages it sends).
 */
namespace JaldeMex.Omega.UI.Diagnostics.Cyteza.Model
{
    public enum DiagnosticToolType
    {
        None,
        ScanLine,
        BusMonitoring,
        Identification,
        IdentificationIndividual,
        IdentificationLine,
        IdentificationBus,
    }
}
