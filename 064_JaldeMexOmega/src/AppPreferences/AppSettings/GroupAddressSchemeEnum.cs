/*
 * Group address scheme choice, where Unknown (-1) means none chosen yet.
 */
namespace JaldeMex.Omega.AppPreferences.AppSettings
{
    public enum GroupAddressSchemeEnum
    {
        Unknown = -1,
        Incremental,
        Structured
    }
}
