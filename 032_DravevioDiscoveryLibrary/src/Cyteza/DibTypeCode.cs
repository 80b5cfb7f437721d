namespace Dravevio.DiscoveryLibrary.Cyteza
{
    /// <summary>
    /// DIB codes that a search request may name in its RequestDibs SRP besides those of <see cref="DibType"/>.
    /// </summary>
    public static class DibTypeCode
    {
        /// <summary>
        /// Asks for the device data in the old Caterpillar property-list form (sent as a manufacturer data DIB).
        /// </summary>
        public const DibType OLD_CATERPILLAR_DATA = (DibType)0xFF;
    }
}
