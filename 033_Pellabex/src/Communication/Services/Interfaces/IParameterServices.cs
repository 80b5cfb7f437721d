/*
 * Registry of IService instances that also controls the device session, starts background
 * parameter reading and lists a channel's parameters for a function handle.
 */
using System.Collections.Generic;
using Pellabex.Communication.Model.Parameters;
using Pellabex.Communication.Services.Events;

namespace Pellabex.Communication.Services.Interfaces
{
    /// <summary>
    /// Provides methods for reading parameters
    /// </summary>
    public interface IParameterServices
    {
        void AddService(IService service);

        void ResetSession();

        void RevokeSession();

        void StopSession();

        void StartBackgroundParametersReading();

        void ForceBackgroundReadingForChannel(ushort channelIndex);

        void ClearServices();

        /// <summary>
        /// Typed lookup among the services added through AddService.
        /// </summary>
        T GetService<T>() where T : IService;


        IEnumerable<IParameter> GetParametersForChannel(ushort channelIndex, string functionHandle);
	}
}
