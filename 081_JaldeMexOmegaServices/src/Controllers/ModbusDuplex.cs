namespace JaldeMex.Omega.Services.Controllers
{
    /// <summary>
    /// Indicates the Modbus mode (Duplex or Half-duplex).
    /// </summary>
    public enum ModbusDuplex
    {
        /// <summary> Half-duplex </summary>
        HalfDuplex,

        /// <summary> Full-duplex </summary>
        FullDuplex,

        // The names the controller screen (059) uses.
        Half = HalfDuplex,
        Full = FullDuplex,
    }
}
