namespace JaldeMex.Omega.Services.Helpers
{
    /// <summary>
    /// Enum PasswordValiationCode.
    /// </summary>
    public enum PasswordValiationCode
    {
        /// <summary> Ok. </summary>
        Ok,
        /// <summary> Password is not 8 character long. </summary>
        InvalidLength,
        /// <summary> Does not contain a digit. </summary>
        MissingDigit,
        /// <summary> Does not contain a Lower case letter. </summary>
        MissingLowerCaseLetter,
        /// <summary> Does not contain an upper case letter. </summary>
        MissingUpperCaseLetter,
    }
}
