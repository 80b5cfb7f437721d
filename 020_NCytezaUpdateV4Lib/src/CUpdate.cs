namespace NCytezaUpdateV4Lib
{
    /// <summary>
    ///     Versionstext der Firmware eines Geräts
    /// </summary>
    public static class CUpdate
    {
        /// <summary>
        ///     Firmwareversion (High Byte Major, Low Byte Minor) als "1.005"; 0 heißt unbekannt
        /// </summary>
        public static string zfnParsePidVersion(uint uVersion)
        {
            if (uVersion == 0)
            {
                return "";
            }
            return string.Format("{0}.{1:D3}", uVersion >> 8, uVersion & 0xFF);
        }
    }
}
