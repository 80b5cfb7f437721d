/*
 * Gives the severity of a reported entry: error, warning or info.
 */
namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.Validation
{
    public enum ValidationResultErrorType
    {
        Error,
        Warning,
        Info
    }
}
