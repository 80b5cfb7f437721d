/*
 * Carries one live-check outcome, a pass flag and a localized message, from TestCompleted to its
 * handlers.
 */
namespace JaldeMex.Omega.Services.Standalone
{
    public class TestResultEventArgs : global::System.EventArgs
    {
        public bool Result { get; set; }

        public string Message { get; set; }

        public TestResultEventArgs(bool result, string message)
        {
            Result = result;
            Message = message;
        }
    }
}
