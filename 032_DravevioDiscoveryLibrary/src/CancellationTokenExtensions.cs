/*
 * Provides two helpers for awaiting tasks. WithCancellation races a task against a token and
 * throws CanceledException when the token fires first. WithExceptionHandler awaits a task and
 * hands any exception to a callback instead of rethrowing it.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Dravevio.DiscoveryLibrary
{
    public class CanceledException : Exception
    {
        public CanceledException()
        {
        }
    }

    public static class AsyncExtensions
    {
        public static async Task<T> WithCancellation<T>(this Task<T> task, CancellationToken cancellationToken)
        {
            var tcs = new TaskCompletionSource<bool>();
            using (cancellationToken.Register(s => ((TaskCompletionSource<bool>)s).TrySetResult(true), tcs))
            {
                // When the token wins, the wrapped task keeps running; only this wait ends.
                if (task != await Task.WhenAny(task, tcs.Task))
                {
                    throw new CanceledException();
                }
            }

            return task.Result;
        }

        public static async Task WithExceptionHandler(this Task task, Action<Exception> action)
        {
            try
            {
                await task;
            }
            catch (Exception e)
            {
                action(e);
            }
        }
    }
}
