namespace Extension.NGFC.Model.Shutter
{
    public enum OperatingMode
    {
        BlindShutterWithSlatAdjustment = 0x00,
        BlindShutterWithoutSlatAdjustment = 0x01
    }
}
