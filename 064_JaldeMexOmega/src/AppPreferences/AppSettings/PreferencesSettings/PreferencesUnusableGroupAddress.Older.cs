/*
 * Holds one group address range, a start and a stop, as plain strings for the preferences data,
 * with a copy constructor for duplicating a range.
 */
namespace JaldeMex.Omega.AppPreferences.AppSettings.PreferencesSettings
{
    /// <summary>
    /// The unusable group anddress
    /// </summary>
    public class PreferencesUnusableGroupAddress
    {
        /// <summary>
        /// The start
        /// </summary>
        private string start;

        /// <summary>
        /// The stop
        /// </summary>
        private string stop;

        /// <summary>
        /// Initializes a new instance of the <see cref="PreferencesUnusableGroupAddress"/> class.
        /// </summary>
        public PreferencesUnusableGroupAddress()
        {
            // A new range holds empty strings rather than null. Neither value is parsed or
            // validated, and nothing here keeps start at or below stop.
            this.start = string.Empty;
            this.stop = string.Empty;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PreferencesUnusableGroupAddress"/> class.
        /// </summary>
        /// <param name="_preferencesUnusableGroupAddress">The _preferences unusable group address.</param>
        public PreferencesUnusableGroupAddress(PreferencesUnusableGroupAddress _preferencesUnusableGroupAddress)
        {
            // Only the two string references are copied; strings are immutable, so later
            // assignments on either object leave the other unchanged.
            this.start = _preferencesUnusableGroupAddress.start;
            this.stop = _preferencesUnusableGroupAddress.stop;
        }

        /// <summary>
        /// Gets or sets the start address.
        /// </summary>
        /// <value>
        /// The start address.
        /// </value>
        public string Start
        {
            get { return this.start; }
            set { this.start = value; }
        }

        /// <summary>
        /// Gets or sets the stop address.
        /// </summary>
        /// <value>
        /// The stop address.
        /// </value>
        public string Stop
        {
            get { return this.stop; }
            set { this.stop = value; }
        }
    }
}
