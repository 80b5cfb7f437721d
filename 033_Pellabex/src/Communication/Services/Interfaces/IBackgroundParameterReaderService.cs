namespace Pellabex.Communication.Services.Interfaces
{
	public interface IBackgroundParameterReaderService
	{
		/// <summary>
		/// Starts reading parameter values from device that refer to selected functions on each channels. <seealso cref="Requests.OperationCreator.CreateReadSelectedFunction(ushort)"/>
		/// </summary>
		/// <param name="parameterServices">Parameter services from device controller</param>
		void StartBackgroundParametersReading(IParameterServices parameterServices);

		void ForceBackgroundReadingForChannel(ushort channelIndex);
	}
}
