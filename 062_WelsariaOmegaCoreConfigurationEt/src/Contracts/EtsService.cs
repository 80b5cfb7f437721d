/*
 * Base of the services the add-in serves over net.tcp (one instance per host, on the open project).
 * Its behaviour sends a typed exception of the service as a fault whose detail is that exception
 * (through the service's fault providers); any other exception goes out as a plain fault.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using Cyteza.Ets.Sdk.Project;
using NLog;

namespace Welsaria.Omega.Core.Configuration.Ets
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    [EtsService.FaultProviding]
    public abstract class EtsService
    {
        private static readonly Logger LOG = LogManager.GetCurrentClassLogger();

        /// <param name="project">the open project the service works on</param>
        /// <param name="localMode">true: the service works on the project alone and opens no bus connection</param>
        protected EtsService(Project project, bool localMode)
        {
            Project = project;
            IsLocalMode = localMode;
        }

        protected Project Project { get; }

        protected bool IsLocalMode { get; }

        protected abstract IEnumerable<IFaultProvider> FaultProviders { get; }

        /// <summary>The fault of the first provider that takes the exception, or null.</summary>
        internal FaultException GetFault(Exception exception)
        {
            foreach (IFaultProvider provider in FaultProviders)
            {
                FaultException fault = provider.GetFault(exception);
                if (fault != null)
                {
                    return fault;
                }
            }
            return null;
        }

        [AttributeUsage(AttributeTargets.Class)]
        internal sealed class FaultProvidingAttribute : Attribute, IServiceBehavior, IErrorHandler
        {
            private EtsService m_service;

            public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
            {
            }

            public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
            {
                m_service = (serviceHostBase as ServiceHost)?.SingletonInstance as EtsService;
                foreach (ChannelDispatcherBase dispatcher in serviceHostBase.ChannelDispatchers)
                {
                    (dispatcher as ChannelDispatcher)?.ErrorHandlers.Add(this);
                }
            }

            public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
            {
            }

            public bool HandleError(Exception error)
            {
                LOG.Warn(error, "Service call failed");
                return false;
            }

            public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
            {
                FaultException faultException = m_service?.GetFault(error);
                if (faultException != null)
                {
                    fault = Message.CreateMessage(version, faultException.CreateMessageFault(), faultException.Action);
                }
            }
        }
    }
}
