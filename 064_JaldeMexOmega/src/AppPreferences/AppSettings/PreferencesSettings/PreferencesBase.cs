/*
 * Top-level settings record with a type tag set to "User Settings" by default and a user list that
 * stays null until a caller assigns one.
 */
using System.Collections.Generic;

namespace JaldeMex.Omega.AppPreferences.AppSettings.PreferencesSettings
{
  public class PreferencesBase
  {
    #region Private values

    private string _TYPE;
    private List<PreferencesUser> _USERS;

    #endregion Private values

    #region public properties
    public string TYPE { get => _TYPE; set => _TYPE = value; }
    public List<PreferencesUser> USERS { get => _USERS; set => _USERS = value; }

    #endregion public properties

    public PreferencesBase()
		{
      TYPE = "User Settings";
      USERS = null;
		}
	}
}
