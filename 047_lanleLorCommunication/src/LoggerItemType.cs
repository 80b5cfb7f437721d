/*
 * Two severities for log entries inside this assembly: information or error.
 */
namespace lanleLor.Communication
{
    internal enum LoggerItemType
    {
        Info,
        Error
    }
}
