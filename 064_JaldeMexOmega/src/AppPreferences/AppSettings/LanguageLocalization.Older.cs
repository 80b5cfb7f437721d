namespace JaldeMex.Omega.AppPreferences.AppSettings
{
    /// <summary>
    /// Defines the <see cref="LanguageLocalization" />
    /// </summary>
    public enum LanguageLocalization
    {
        /// <summary>
        /// Defines the French.
        /// </summary>
        French,

        /// <summary>
        /// Defines the English.
        /// </summary>
        English,

        /// <summary>
        /// Defines the Italian.
        /// </summary>
        Italian,

        /// <summary>
        /// Defines the German.
        /// </summary>
        German,

        /// <summary>
        /// Defines the Russian.
        /// </summary>
        Russian,

        /// <summary>
        /// Defines the Danish.
        /// </summary>
        Danish,

        /// <summary>
        /// Defines the Finnish.
        /// </summary>
        Finnish,

        /// <summary>
        /// Defines the Norwegian.
        /// </summary>
        Norwegian,

        /// <summary>
        /// Defines the Portuguese.
        /// </summary>
        Portuguese,

        /// <summary>
        /// Defines the Spanish.
        /// </summary>
        Spanish,

        /// <summary>
        /// Defines the Swedish.
        /// </summary>
        Swedish,
        /// <summary>
        /// Defines the Dutch.
        /// </summary>
        Dutch,
        /// <summary>
        /// Defines the Polish.
        /// </summary>
        Polish,
    }
}
