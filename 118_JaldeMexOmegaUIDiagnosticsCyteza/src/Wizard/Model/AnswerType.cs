/*
 * How the user answers a wizard step, and the answer given: go on (Next), confirm (Ok), yes or no,
 * choose the programming-mode or the bus-message tool, or let the tool's result answer (Triggered).
 */
namespace JaldeMex.Omega.UI.Diagnostics.Cyteza.Wizard.Model
{
    public enum AnswerType
    {
        Next,
        Ok,
        YesNo,
        Yes,
        No,
        ProgBusTools,
        ProgTool,
        BusTool,
        Triggered,
    }
}
