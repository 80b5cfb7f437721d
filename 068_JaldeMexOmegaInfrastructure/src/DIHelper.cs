/*
 * Holds one process-wide service collection and the provider built from it, so all callers share
 * the same registrations. Every AddSingleton overload appends a registration and then rebuilds the
 * provider, which makes the registration resolvable at once. The Get methods read whichever
 * provider was built last. Remove disposes the current instance and deletes its registration, and
 * DisposeServiceProvider disposes every registered service, empties the collection and disposes
 * the provider.
 */
#region Imports
using System;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
#endregion //Imports

namespace JaldeMex.Omega.Infrastructure
{
    /// <summary>
    /// Provides methods to create, build and stop the service provider object.
    /// </summary>
    public abstract class DIHelper
    {
        #region Private Properties

        /// <summary>
        /// Null until the first AddSingleton or BuildServiceProvider call, so resolving before then
        /// throws a NullReferenceException.
        /// </summary>
        private static ServiceProvider ServiceProvider { get; set; }

        private static ServiceCollection Services { get; } = new ServiceCollection();

        #endregion //Private Properties

        #region Public methods
        /// <summary>
        /// Builds the IServieProvider object.
        /// </summary>
        public static void BuildServiceProvider()
        {
            // Replaces the provider without disposing the old one. The new provider creates its
            // own instances, so a type-registered singleton resolved before a rebuild is a
            // different object from one resolved after it, while an instance passed to
            // AddSingleton(obj) stays the same object.
            ServiceProvider = Services.BuildServiceProvider();
        }

        /// <summary>
        /// Causes to dispose all disposable services.
        /// </summary>
        public static void DisposeServiceProvider()
        {
            // Call dispose methods for all disoposable services
            foreach(var sv in Services)
            {
                (ServiceProvider.GetRequiredService(sv.ServiceType) as IDisposable)?.Dispose();
            }
            // The loop above resolves each registered type, which creates any singleton not built
            // yet just to dispose it; clearing afterwards means later AddSingleton calls start
            // from an empty collection.
            Services.Clear();
            // ServiceProvider stays assigned to this disposed provider until the next AddSingleton
            // or BuildServiceProvider call.
            ServiceProvider.Dispose();
        }

        /// <summary>
        /// Adds a service of the type specified in serviceType with an implementation
        /// type specified in TService to the specified System.IServiceCollection.
        /// </summary>
        /// <typeparam name="TService">The type of the service to add.</typeparam>
        public static void AddSingleton<TService>() where TService : class
        {
            // Registering the same TService twice keeps both descriptors, and resolving returns
            // the one added last.
            Services.AddSingleton<TService>();
            BuildServiceProvider();
        }

        /// <summary>
        ///  Adds a singleton service of the type specified in TService with an implementation
        ///  type specified in TImplementation to the specified System.IServiceCollection.
        /// </summary>
        /// <typeparam name="TService">The type of the service to add.</typeparam>
        /// <typeparam name="TImplementation">The implementation type of the service.</typeparam>
        public static void AddSingleton<TService,TImplementation>() where TService : class where TImplementation : class, TService
        {
            Services.AddSingleton<TService,TImplementation>();
            BuildServiceProvider();
        }

        /// <summary>
        /// Adds a service of the type specified in serviceType with an implementation
        /// type specified in TService to the provided System.IServiceCollection.
        /// </summary>
        /// <typeparam name="TService">The type of the service to add.</typeparam>
        /// <param name="implementationInstance">Service implementation object.</param>
        public static void AddSingleton<TService>(TService implementationInstance) where TService : class
        {
            // The given object itself is returned on every resolve and survives rebuilds; Remove
            // and DisposeServiceProvider still call its Dispose.
            Services.AddSingleton<TService>(implementationInstance);
            BuildServiceProvider();
        }

        /// <summary>
        /// Removes the service of specified type.
        /// </summary>
        /// <typeparam name="TService">The type of the service to remove.</typeparam>
        public static void Remove<TService>() where TService : class
        {
            (ServiceProvider.GetRequiredService(typeof(TService)) as IDisposable)?.Dispose();
            // The type is resolved first, so an unregistered type throws before anything is
            // removed; if the type was registered more than once, only its first descriptor is
            // deleted.
            var serviceDescriptor = Services.FirstOrDefault(descriptor =>
                descriptor.ServiceType == typeof(TService));
            Services.Remove(serviceDescriptor);
        }

        /// <summary>
        /// Gets the service of type provided.
        /// </summary>
        /// <typeparam name="T">Type of service to get.</typeparam>
        /// <returns>A service object of type TService or throws an exception if the 
        /// System.IServiceProvider cannot create the object</returns>
        public static object GetRequiredService<T>()
        {
            // Throws InvalidOperationException when T is not registered.
            return ServiceProvider.GetRequiredService(typeof(T));
        }

        /// <summary>
        /// Gets the service of type provided.
        /// </summary>
        /// <param name="type">An object that specifies the type of service object to get.</param>
        /// <returns>A service object of type serviceType-or-throws an exception if the 
        /// System.IServiceProvider cannot create the object.</returns>
        public static object GetRequiredService(Type type)
        {
            return ServiceProvider.GetRequiredService(type);
        }

        /// <summary>
        /// Gets the service of type provided.
        /// </summary>
        /// <typeparam name="T">Specifies the type of service object to get.</typeparam>
        public static object GetService<T>()
        {
            // Unlike GetRequiredService, returns null when T is not registered.
            return ServiceProvider.GetService<T>();
        }
        #endregion //Public methods
    }
}
