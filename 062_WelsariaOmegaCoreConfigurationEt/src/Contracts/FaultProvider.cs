using System;
using System.ServiceModel;

namespace Welsaria.Omega.Core.Configuration.Ets
{
    /// <summary>
    /// Turns an exception a service raised into the fault sent to the caller.
    /// </summary>
    public interface IFaultProvider
    {
        /// <summary>The fault for the exception, or null when the exception is not of this provider's type.</summary>
        FaultException GetFault(Exception exception);
    }

    /// <summary>
    /// Sends an exception of type T as a fault whose detail is a fresh T built by the factory from the
    /// caught one (only the values the factory copies cross the boundary).
    /// </summary>
    public class FaultProvider<T> : IFaultProvider where T : Exception
    {
        /// <summary>A new T through its parameterless constructor.</summary>
        public static readonly Func<T, T> DEFAULT_CONSTRUCTOR = ex => (T)Activator.CreateInstance(typeof(T));

        /// <summary>A new T through its constructor that takes the message.</summary>
        public static readonly Func<T, T> MESSAGE_CONSTRUCTOR = ex => (T)Activator.CreateInstance(typeof(T), ex.Message);

        private readonly Func<T, T> m_factory;

        public FaultProvider(Func<T, T> factory)
        {
            m_factory = factory;
        }

        public FaultException GetFault(Exception exception)
        {
            if (exception is T typed && exception.GetType() == typeof(T))
            {
                return new FaultException<T>(m_factory(typed), new FaultReason(exception.Message));
            }
            return null;
        }
    }
}
