/*
 * Service that can clear its state and report whether its device is simulated.
 */
namespace Pellabex.Communication.Services.Interfaces
{
	public interface IService
	{
		void Clear();

		bool IsSimulatedDevice();
	}
}
