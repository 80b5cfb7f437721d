/*
 * Enables or disables the update button through two separate calls.
 */
namespace lanleLor.Base.Interfaces
{
	public interface IUpdateButtonController
	{
		void EnableUpdateButton();
		void DisableUpdateButton();
	}
}
