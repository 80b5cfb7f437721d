/*
 * Three statuses with aliases: OK equals Ok, Pending equals Warning, and Failed equals Error.
 */
namespace lanleLor.Base.ViewModels
{
	public enum TriStateStatus
	{
		Ok,
		Warning,
		Error,
		OK = Ok,
		Pending = Warning,
		Failed = Error
	}
}
