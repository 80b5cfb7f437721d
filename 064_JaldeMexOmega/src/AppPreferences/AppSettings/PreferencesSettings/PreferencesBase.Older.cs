/*
 * Root object of the user settings file that Preferences writes with Newtonsoft.Json: a TYPE tag
 * and the USERS list, stored under those property names as JSON keys.
 */
namespace JaldeMex.Omega.AppPreferences.AppSettings.PreferencesSettings
{
    using System.Collections.Generic;

    /// <summary>
    /// Preferences settings for the PreferencesBase.json file.
    /// </summary>
    public class PreferencesBase
    {
        private string _TYPE;
        private List<PreferencesUser> _USERS;

        /// <summary>
        /// Initializes a new instance of the <see cref="PreferencesBase"/> class.
        /// </summary>
        public PreferencesBase()
        {
            // Deserialization runs this constructor first and then overwrites the properties from
            // the JSON. A file lacking USERS therefore leaves the list null, the loop in
            // Preferences.Load throws on it, and the defaults are used.
            this.TYPE = "User Settings";
            this.USERS = null;
        }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public string TYPE
        {
            get
            {
                return this._TYPE;
            }

            set
            {
                this._TYPE = value;
            }
        }

        /// <summary>
        /// Gets or sets the users.
        /// </summary>
        /// <value>
        /// The users.
        /// </value>
        public List<PreferencesUser> USERS
        {
            get
            {
                return this._USERS;
            }

            set
            {
                this._USERS = value;
            }
        }
    }
}
