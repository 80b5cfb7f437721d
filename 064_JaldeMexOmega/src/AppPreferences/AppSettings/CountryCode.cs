namespace JaldeMex.Omega.AppPreferences.AppSettings
{
    /// <summary>
    /// Defines the <see cref="CountryCode" />
    /// </summary>
    public enum CountryCode
    {
        /// <summary>
        /// Defines the ALL.
        /// </summary>
        ALL,

        /// <summary>
        /// Defines the DE.
        /// </summary>
        DE,

        /// <summary>
        /// Defines the AT.
        /// </summary>
        AT,

        /// <summary>
        /// Defines the CH.
        /// </summary>
        CH,

        /// <summary>
        /// Defines the FR.
        /// </summary>
        FR,

        /// <summary>
        /// Defines the IT.
        /// </summary>
        IT,

        /// <summary>
        /// Defines the DK.
        /// </summary>
        DK,

        /// <summary>
        /// Defines the SE.
        /// </summary>
        SE,

        /// <summary>
        /// Defines the NO.
        /// </summary>
        NO,

        /// <summary>
        /// Defines the TR.
        /// </summary>
        TR,

        /// <summary>
        /// Defines the PL.
        /// </summary>
        PL,

        /// <summary>
        /// Defines the FI.
        /// </summary>
        FI,

        /// <summary>
        /// Defines the RU.
        /// </summary>
        RU,

        /// <summary>
        /// Defines the PT.
        /// </summary>
        PT,

        /// <summary>
        /// Defines the ES.
        /// </summary>
        ES,
        /// <summary>
        /// Defines the CL.
        /// </summary>
        CL,
        /// <summary>
        /// Defines the BE.
        /// </summary>
        BE,
        /// <summary>
        /// Defines the AU.
        /// </summary>
        AU,
        /// <summary>
        /// Defines the MX.
        /// </summary>
        MX,
        /// <summary>
        /// Defines the CO.
        /// </summary>
        CO,
        /// <summary>
        /// Defines the BR.
        /// </summary>
        BR,

        /// <summary>
        /// Defines the AR.
        /// </summary>
        AR,
        /// <summary>
        /// Defines the IL.
        /// </summary>
        IL,
        /// <summary>
        /// Defines the NL.
        /// </summary>
        NL,
        /// <summary>
        /// Defines the RO.
        /// </summary>
        RO
    }
}
