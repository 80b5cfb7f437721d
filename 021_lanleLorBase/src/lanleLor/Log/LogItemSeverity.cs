/*
 * Log severities; Info is zero and so is the default value.
 */
namespace lanleLor.Log
{
	public enum LogItemSeverity
	{
		Info,
		Warning,
		Error,
		Debug
	}
}
