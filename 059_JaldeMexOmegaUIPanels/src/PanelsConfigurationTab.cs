/*
 * Declares the tabs of the panels configuration view, one value per tab.
 */
namespace JaldeMex.Omega.UI.Panels
{
    public enum PanelsConfigurationTab
    {
        Actuators,
        Controller,
        CytezaTopology,
        ModbusTopology,
    }
}
