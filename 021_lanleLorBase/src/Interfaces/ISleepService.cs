/*
 * Pauses for a number of milliseconds behind an injectable interface.
 */
namespace lanleLor.Base.Interfaces
{
	public interface ISleepService
	{
		void Sleep(int miliseconds);
	}
}
