/*
 * Awaiting Search yields an observable of DeviceInfo results; it takes a wait time and a
 * cancellation token.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Dravevio.DiscoveryLibrary
{
    public interface IDiscoveryClient
    {
        Task<IObservable<DeviceInfo>> Search(TimeSpan waitTime, CancellationToken cancellationToken = new CancellationToken());
    }
}
