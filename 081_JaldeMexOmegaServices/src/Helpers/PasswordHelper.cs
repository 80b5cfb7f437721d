/*
 * Validates an admin password with ordered checks and returns the first failure's code and
 * localized message, or Ok with an empty message. The checks run in this order: length from 8 to
 * 32, a digit, any letter, a lower-case letter, and an upper-case letter. PasswordUtils supplies
 * the letter stripping and upper-casing the checks rely on.
 */
using JaldeMex.Omega.Services.Resources;
using System.Text.RegularExpressions;

namespace JaldeMex.Omega.Services.Helpers
{
    public class PasswordHelper
    {
        private static readonly Regex _regexDigits = new Regex(@"[0-9]");
        /// <summary>
        /// Letters cover ASCII, the accented Latin ranges, Cyrillic, Greek and both sharp-s forms.
        /// Characters outside these, such as CJK, count as non-letters.
        /// </summary>
        private static readonly Regex _regexLetters = new Regex(@"[a-zA-ZÀ-ÖØ-öø-žа-яА-Яα-ωΑ-ΩẞßёЁ]");

        public static Regex RegexDigits
        {
            get { return _regexDigits; }
        }

        public static Regex RegexLetters
        {
            get { return _regexLetters; }
        }

        public PasswordValidationResult AdminPasswordCheck(string password)
        {
            if (string.IsNullOrEmpty(password))
            {
                var message = string.Format(Resources_Preferences.txtPasswordLength, 8, 32);
                return new PasswordValidationResult(PasswordValiationCode.InvalidLength, message);
            }
	        else if (password.Length < 8 || password.Length > 32)
			{
                var message = string.Format(Resources_Preferences.txtPasswordLength, 8, 32);
				return new PasswordValidationResult(PasswordValiationCode.InvalidLength, message);
			}
	        else if (!_regexDigits.IsMatch(password))
	        {
		        return new PasswordValidationResult(PasswordValiationCode.MissingDigit, Resources_Preferences.txtPasswordMissingDigit);
	        }
	        else if (password == PasswordUtils.FilterLetters(_regexLetters, password))
	        {
		        return new PasswordValidationResult(PasswordValiationCode.MissingLowerCaseLetter, Resources_Preferences.txtPasswordLowerCaseLetter);
	        }
	        else if (PasswordUtils.ToUpper(password) == password)
	        {
		        return new PasswordValidationResult(PasswordValiationCode.MissingLowerCaseLetter, Resources_Preferences.txtPasswordLowerCaseLetter);
	        }
	        else if (password.ToLower() == password)
	        {
		        return new PasswordValidationResult(PasswordValiationCode.MissingUpperCaseLetter, Resources_Preferences.txtPasswordUpperCaseLetter);
	        }

	        return new PasswordValidationResult(PasswordValiationCode.Ok, string.Empty);
        }
    }

    public static class PasswordUtils
    {
        public static string FilterLetters(Regex regex, string str)
        {
            return regex.Replace(str, string.Empty);
        }

        public static string ToUpper(string str)
        {
            // Uses current-culture upper-casing; ß is handled separately on the next line.
            str = str.ToUpper();
            str = str.Replace("ß", "ẞ");
            return str;
        }

        public static string ToLower(string str)
        {
            str = str.ToLower();
            return str;
        }
    }
}
