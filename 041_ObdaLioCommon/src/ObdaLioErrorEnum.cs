/*
 * Error codes. None is 0, so an unset value means no error.
 */
namespace ObdaLio.Common
{
    public enum ObdaLioErrorEnum
    {
        None,
        NoSuchEndpoint,
        InvalidDirective
    }
}
