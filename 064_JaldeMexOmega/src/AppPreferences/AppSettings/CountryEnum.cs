namespace JaldeMex.Omega.AppPreferences.AppSettings
{
    /// <summary>
    /// Defines the <see cref="CountryEnum" />
    /// </summary>
    public enum CountryEnum
    {
        /// <summary>
        /// Defines the All.
        /// </summary>
        All,

        /// <summary>
        /// Defines the Germany.
        /// </summary>
        Germany,

        /// <summary>
        /// Defines the Austria.
        /// </summary>
        Austria,

        /// <summary>
        /// Defines the Switzerland.
        /// </summary>
        Switzerland,

        /// <summary>
        /// Defines the France.
        /// </summary>
        France,

        /// <summary>
        /// Defines the Italy.
        /// </summary>
        Italy,

        /// <summary>
        /// Defines the Denmark.
        /// </summary>
        Denmark,

        /// <summary>
        /// Defines the Sweden.
        /// </summary>
        Sweden,

        /// <summary>
        /// Defines the Norway.
        /// </summary>
        Norway,

        /// <summary>
        /// Defines the Turkey.
        /// </summary>
        Turkey,

        /// <summary>
        /// Defines the Poland.
        /// </summary>
        Poland,

        /// <summary>
        /// Defines the Finland.
        /// </summary>
        Finland,

        /// <summary>
        /// Defines the Russia.
        /// </summary>
        Russia,

        /// <summary>
        /// Defines the Spain.
        /// </summary>
        Spain,

        /// <summary>
        /// Defines the Portugal.
        /// </summary>
        Portugal,

        /// <summary>
        /// Defines the Chile.
        /// </summary>
        Chile,

        /// <summary>
        /// Defines the Belgium.
        /// </summary>
        Belgium,

        /// <summary>
        /// Defines the Australia.
        /// </summary>
        Australia,

        /// <summary>
        /// Defines the Mexico.
        /// </summary>
        Mexico,

        /// <summary>
        /// Defines the Columbia.
        /// </summary>
        Columbia,

        /// <summary>
        /// Defines the Brazil.
        /// </summary>
        Brazil,

        /// <summary>
        /// Defines the Argentina.
        /// </summary>
        Argentina,

        /// <summary>
        /// Defines the Israel.
        /// </summary>
        Israel,

        /// <summary>
        /// Defines the Netherlands.
        /// </summary>
        Netherlands,

        /// <summary>
        /// Defines the Romania.
        /// </summary>
        Romania
    }
}
