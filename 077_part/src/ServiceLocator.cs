/// <summary>
/// Holds one process-wide GuidResolver in a static field that any caller can read or replace
/// without locking.
/// </summary>
public class ServiceLocator
{
    #region ClassFields
    private static GuidResolver resolver;
    #endregion
    #region Properties
    public static GuidResolver Resolver
    {
        get
        {
            return ServiceLocator.resolver;
        }
        set
        {
            ServiceLocator.resolver = value;
        }
    }
    #endregion
}
