namespace Extension.NGFC.Model.Shutter
{
    public enum ForcedOperationMode
    {
        Deactivated = 0x00,
        Activated1Bit0Active = 0x01,
        Activated1Bit1Active = 0x02,
        Activated2Bit = 0x03,
        /// <summary>No forced operation configured (the names the services use).</summary>
        None = Deactivated,
        Unknown = Deactivated
    }
}
