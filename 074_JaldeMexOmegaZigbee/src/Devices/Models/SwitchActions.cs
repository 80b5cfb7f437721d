/*
 * Switch action codes read by SwitchAction. Each inverse code is 254 minus its plain action, so
 * Dimmer 1 pairs with DimmerInverse 253.
 */
namespace JaldeMex.Omega.Zigbee.Devices.Models
{
    public enum SwitchActions
    {
        Light = 0,
        Dimmer = 1,
        StandardShutter = 2,
        ZallanexShutter = 3,
        Scene = 4,
        ToggleLight = 5,
        ToggleDimmer = 6,
        Undefined = 127,
        ZallanexShutterInverse = 251,
        StandardShutterInverse = 252,
        DimmerInverse = 253,
        LightInverse = 254,
    }
}
