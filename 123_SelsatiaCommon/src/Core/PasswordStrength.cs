namespace Selsatia.Common.Core
{
    /// <summary>
    /// Strength of a password, from unusable to strong.
    /// </summary>
    public enum PasswordStrength
    {
        Invalid,
        Weak,
        Fair,
        Strong
    }
}
