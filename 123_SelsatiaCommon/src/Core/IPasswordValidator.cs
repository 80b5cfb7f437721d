namespace Selsatia.Common.Core
{
    /// <summary>
    /// Rates the strength of a password.
    /// </summary>
    public interface IPasswordValidator
    {
        PasswordStrength Validate(string password, string account = null);
    }
}
