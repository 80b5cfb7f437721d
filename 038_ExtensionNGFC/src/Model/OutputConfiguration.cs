namespace Extension.NGFC.Model
{
    public enum OutputConfiguration
    {
        Switch = 0x00,
        Blind = 0x01,
        Shutter = 0x02,
        Deactivated = 0x03,
        /// <summary>The overview's name for a switch output (light or ventilation flap).</summary>
        Light = Switch
    }
}
