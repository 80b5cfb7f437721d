namespace BOSCommon.Drivers
{
    /// <summary>CancelAsync for drivers on .NET Framework, whose CancellationTokenSource has Cancel only.</summary>
    public static class CancellationTokenSourceExtensions
    {
        /// <summary>Cancels the source on a worker thread, so that callbacks registered on its token don't run on the caller's.</summary>
        public static Task CancelAsync(this CancellationTokenSource source) => Task.Run(source.Cancel);
    }
}
