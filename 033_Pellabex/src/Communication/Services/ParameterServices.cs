/*
 * Collects registered services and forwards session and background-reading calls to the injected
 * session and reader. Parameters for a channel are gathered from every registered service derived
 * from BaseService. GetService looks a service up by the interfaces its type implements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pellabex.Communication.Requests;
using Pellabex.Communication.Services.Interfaces;

namespace Pellabex.Communication.Services
{
    public class ParameterServices : IParameterServices
    {
        private readonly ISession _session;
        private readonly IBackgroundParameterReaderService _backgroundParameterReaderService;
        private List<IService> _services;

        public ParameterServices(ISession session, IBackgroundParameterReaderService backgroundParameterReaderService)
        {
            _services = new List<IService>();
            _session = session;
            _backgroundParameterReaderService = backgroundParameterReaderService;
        }

        public void AddService(IService service)
        {
            _services.Add(service);
        }

        public void ResetSession()
        {
            _session.Reset();
        }

        public void RevokeSession()
        {
            _session.Revoke();
        }

        public void StopSession()
        {
            _session.Stop();
        }

        public void StartBackgroundParametersReading()
        {
            // The reader receives this instance, so it works with the same registered service
            // list.
            _backgroundParameterReaderService.StartBackgroundParametersReading(this);
        }

        public void ForceBackgroundReadingForChannel(ushort channelIndex)
        {
            _backgroundParameterReaderService.ForceBackgroundReadingForChannel(channelIndex);
        }

        public void ClearServices()
        {
            foreach (var service in _services)
            {
                service.Clear();
            }
        }

        /// <summary>
        /// Concatenates the read parameters in registration order and materializes the result;
        /// services not derived from BaseService contribute nothing.
        /// </summary>
        public virtual IEnumerable<Model.Parameters.IParameter> GetParametersForChannel(ushort channelIndex, string functionHandle)
        {
            return _services.OfType<BaseService>().SelectMany(service => service.GetReadParameters(channelIndex, functionHandle)).ToList();
        }

        public T GetService<T>() where T : IService
        {
            // Returns the first registered service whose type implements interface T and throws
            // InvalidOperationException when none does. A class type T never matches, since only
            // interfaces are compared.
            return (T) _services.First(x => x.GetType().GetInterfaces().Contains(typeof(T)));
        }
    }
}
