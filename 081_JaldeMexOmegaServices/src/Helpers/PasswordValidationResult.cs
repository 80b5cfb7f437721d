/*
 * Carries the outcome of a password check as a code and a message; Ok is paired with an empty
 * message. Both can still be changed after construction.
 */
namespace JaldeMex.Omega.Services.Helpers
{    
    public class PasswordValidationResult
    {
        public PasswordValidationResult(PasswordValiationCode errorCode, string errorMessage)
        {
            ErrorCode = errorCode;
            ErrorMessage = errorMessage;
        }

        public PasswordValiationCode ErrorCode { get; set; }
        public string ErrorMessage { get; set; }
    }
}
