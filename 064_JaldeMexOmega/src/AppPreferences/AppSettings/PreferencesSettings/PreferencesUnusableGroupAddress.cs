/*
 * Holds a start and stop text pair for an unusable group-address range, both empty by default; the
 * copy constructor copies both strings and throws when given null.
 */
namespace JaldeMex.Omega.AppPreferences.AppSettings.PreferencesSettings
{
	public class PreferencesUnusableGroupAddress
	{
		private string start;
		private string stop;
    public PreferencesUnusableGroupAddress()
		{
			this.start = "";
			this.stop = "";
		}

		public PreferencesUnusableGroupAddress(PreferencesUnusableGroupAddress _preferencesUnusableGroupAddress)
		{
			this.start = _preferencesUnusableGroupAddress.start;
			this.stop = _preferencesUnusableGroupAddress.stop;
		}

		public string Start
		{
			get { return this.start; }
			set { this.start = value; }
		}

		public string Stop
		{
			get { return this.stop; }
			set { this.stop = value; }
		}
	}

}
