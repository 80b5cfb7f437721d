namespace Cyteza.Ets5.Setup
{
    /// <summary>
    /// The Windows error codes the setup reports or receives from the engine.
    /// </summary>
    internal static class Win32Error
    {
        /// <summary>ERROR_INVALID_FUNCTION</summary>
        public const int InvalidFunction = 1;

        /// <summary>ERROR_CANCELLED: the user (or a program the setup ran) cancelled.</summary>
        public const int Cancelled = 1223;
    }
}
