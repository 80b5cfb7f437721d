/*
 * Runs a caller's delegate and repeats it after a fixed pause when it throws, up to a total
 * attempt count. Each failure that will be retried is logged as a warning, and the last failure as
 * an error before giving up. ExecuteAsync awaits Task.Delay between attempts, Execute blocks the
 * thread with Thread.Sleep, and both rethrow cancellation at once.
 */
#region Imports
using System;
using System.Threading;
using System.Threading.Tasks;
using NLog;
#endregion //Imports

namespace JaldeMex.Omega.Infrastructure
{
    public class RetriableExecutor
    {
        #region private members

        /// <summary>
        /// Default period time between retries
        /// </summary>
        public TimeSpan  DefaultDelay => TimeSpan.FromMilliseconds(500);

        private readonly Logger logger = LogManager.GetCurrentClassLogger();
        private readonly TimeSpan _delay;
        private readonly int      _retryCount;
        #endregion //private members

        /// <summary>
        /// retryCount counts total attempts: with the default 3 and 500 ms, failures 1 and 2 warn
        /// and wait, and failure 3 logs an error and rethrows, so at most 1 s is spent waiting;
        /// zero or a negative value still allows one attempt.
        /// </summary>
        public RetriableExecutor(int retryCount = 3, TimeSpan? delay = null)
        {
            _delay      = delay ?? DefaultDelay;
            _retryCount = retryCount;
        }

        /// <summary>
        /// Executes the asynchronous action, retrying it after a delay when it fails,
        /// until the retry count is reached. Cancellation is not retried.
        /// </summary>
        public async Task<T> ExecuteAsync<T>(Func<Task<T>> action)
        {
            int index = 0;

            while (true)
            {
                try
                {
                    index++;
                    return await action.Invoke();
                }
                catch (OperationCanceledException)
                {
                    // Also catches TaskCanceledException, so cancelled work fails immediately
                    // without logging or waiting.
                    throw;
                }
                catch (Exception e)
                {
                    if (index >= _retryCount)
                    {
                        logger.Error($"Call failed ({index}/{_retryCount}).");
                        // A bare throw keeps the original exception and stack trace; the error log
                        // line itself omits the exception.
                        throw;
                    }

                    logger.Warn($"Call failed ({index}/{_retryCount}). Will retry in {_delay.TotalMilliseconds} ms. Exception: {e}");
                }
                // Reached only after a logged, retryable failure, because success returns from
                // inside the try.
                await Task.Delay(_delay);
            }
        }

        public T Execute<T>(Func<T> action)
        {
            int index = 0;

            while (true)
            {
                try
                {
                    index++;
                    return action.Invoke();
                }
                catch (OperationCanceledException)
                {
                    throw;
                }
                catch (Exception e)
                {
                    if (index >= _retryCount)
                    {
                        logger.Error($"Call failed ({index}/{_retryCount}).");
                        throw;
                    }

                    logger.Warn($"Call failed ({index}/{_retryCount}). Will retry in {_delay.TotalMilliseconds} ms. Exception: {e}");
                }
                // Blocks the calling thread for the full delay.
                Thread.Sleep(_delay);
            }
        }
    }
}
