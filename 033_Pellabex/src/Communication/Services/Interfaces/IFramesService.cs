/*
 * Reports whether short frames are used, along with the maximum frame and APDU lengths.
 */
namespace Pellabex.Communication.Services.Interfaces
{
	public interface IFramesService
	{
		bool IsShortFrames { get; }

		byte GetMaxFramesLengthForFpc();

		byte GetMaxApduLength();
	}
}
