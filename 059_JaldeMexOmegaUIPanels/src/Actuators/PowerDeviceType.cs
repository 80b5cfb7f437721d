/*
 * Enumerates power device kinds, numbered from 0 in declaration order.
 */
namespace JaldeMex.Omega.UI.Panels.Actuators
{
    public enum PowerDeviceType
    {
        switching10A = 0,
        switching16A,
        switching16Acurrent,
        dimming250W,
        dimming500W,
        dimming1000W,
        garage10A,
        shutter230V,
    }
}
