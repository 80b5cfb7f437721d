/*
 * Range and format checks for wireless network settings. Numbers must be whole with no sign or
 * spaces, and the PAN id must be from 1 to 65534. The network key must be 16 hex pairs separated
 * by single whitespace characters, and the close time must be from 2 to 120.
 */
using System.Text.RegularExpressions;

namespace JaldeMex.Omega.Services.Helpers
{
    class ZigbeeConfigurationValidityChecker
    {
        public bool TryParseIntWithNoSpaces(string input, out int value)
        {
            string regexPattern = @"^\d+$";
            value = 0;

            // The digit pattern rejects inputs like "+5" and " 5". An overflowing input such as
            // "99999999999" still fails TryParse and leaves value at 0.
            return !string.IsNullOrEmpty(input) && Regex.IsMatch(input, regexPattern) && int.TryParse(input,out value);
        }

        public bool IsPanIdValid(int panId)
        {
            return panId >= 1 && panId <= 65534;
        }

        public bool IsNetworkKeyValid(string networkKey)
        {
            string regexPattern = @"^([0-9A-Fa-f]{2}\s){15}[0-9A-Fa-f]{2}$";

            return !string.IsNullOrEmpty(networkKey) && Regex.IsMatch(networkKey, regexPattern);
        }

        public bool IsAutomaticNetworkCloseTimeValid(int automaticNetworkCloseTime)
        {
            return automaticNetworkCloseTime >= 2 && automaticNetworkCloseTime <= 120;
        }
    }
}
