namespace Extension.NGFC.Model.Shutter
{
    public enum OperatingMode
    {
        BlindShutterWithSlatAdjustment = 0x00,
        BlindShutterWithoutSlatAdjustment = 0x01,
        /// <summary>The renderers' name for the mode with slats (venetian blind), whose slat positions are shown.</summary>
        BumpyCeiling = BlindShutterWithSlatAdjustment
    }
}
