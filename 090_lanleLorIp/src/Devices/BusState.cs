/*
 * Bus state with display text from Description; Na, shown as "-", is the default.
 */
using System.ComponentModel;

namespace lanleLor.Ip.Devices
{
    public enum BusState
    {
        [Description("-")]
        Na,
        [Description("OK")]
        Ok, 
        [Description("Not OK")]
        Nok,
        [Description("-")]
        Unknown = Na,
        [Description("OK")]
        Addressable = Ok,
        [Description("Not OK")]
        Inaddressible = Nok
    }
}
