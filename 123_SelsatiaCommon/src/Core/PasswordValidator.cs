/*
 * Rates a password as Invalid, Weak, Fair or Strong by checking rules in a fixed order, returning
 * at the first stage that fails. Invalid covers null or empty input, fewer than 8 characters, any
 * character outside the allowed set, and the account name appearing anywhere in the password,
 * ignoring case. Weak means at least one of the four character classes is absent. Fair means all
 * four are present but the password is shorter than 16 characters.
 */
using System.Text.RegularExpressions;

namespace Selsatia.Common.Core
{
    public sealed class PasswordValidator : IPasswordValidator
    {
        public const string ValidSpecialCharactersHint = ", . ; : + - _ ! ? & % $ # ( ) [ ] < > @ =";

        /// <summary>
        /// This negated class matches any character that is not a digit, an ASCII letter or one of
        /// the listed specials. The specials mirror ValidSpecialCharacters and the hint, so a
        /// change to one set needs the others to match.
        /// </summary>
        private const string InvalidCharacters = @"[^0-9A-Za-z,\.;:\+\-_!\?&%\$#\(\)\[\]<>@=]+";
        private const string ValidDigits = @"[0-9]+";
        private const string ValidUppercaseCharacters = @"[A-Z]+";
        private const string ValidLowercaseCharacters = @"[a-z]+";
        private const string ValidSpecialCharacters = @"[,\.;:\+\-_!\?&%\$#\(\)\[\]<>@=]+";

        private const int MinimumAccountLength = 3;
        private const int MinimumPasswordLength = 8;
        private const int OptimumPasswordLength = 16;

        private Regex invalidRegex;
        private Regex digitRegex;
        private Regex uppercaseRegex;
        private Regex lowercaseRegex;
        private Regex specialRegex;

        public PasswordValidator()
        {
            invalidRegex = new Regex(InvalidCharacters, RegexOptions.Compiled);
            digitRegex = new Regex(ValidDigits, RegexOptions.Compiled);
            uppercaseRegex = new Regex(ValidUppercaseCharacters, RegexOptions.Compiled);
            lowercaseRegex = new Regex(ValidLowercaseCharacters, RegexOptions.Compiled);
            specialRegex = new Regex(ValidSpecialCharacters, RegexOptions.Compiled);
        }

        public PasswordStrength Validate(string password, string account = null)
        {
            if (string.IsNullOrEmpty(password) ||
                password.Length < MinimumPasswordLength ||
                invalidRegex.IsMatch(password) ||
                (!string.IsNullOrEmpty(account) && password.IndexOf(account, System.StringComparison.OrdinalIgnoreCase)>=0))
            {
                return PasswordStrength.Invalid;
            }

            // Example: "abcdefgh1" passes the first stage but has no uppercase letter and no
            // special character, so it is Weak.
            if (!digitRegex.IsMatch(password)
                || !uppercaseRegex.IsMatch(password)
                || !lowercaseRegex.IsMatch(password)
                || !specialRegex.IsMatch(password))
            {
                return PasswordStrength.Weak;
            }

            // Example: "Abcdef1!" has 8 characters and all four classes, so it is Fair; extending
            // it to 16 allowed characters makes it Strong.
            if (password.Length < OptimumPasswordLength)
            {
                return PasswordStrength.Fair;
            }

            return PasswordStrength.Strong;
        }
    }
}
