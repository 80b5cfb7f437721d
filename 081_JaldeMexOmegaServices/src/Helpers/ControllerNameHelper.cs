/*
 * A valid controller name starts with an ASCII letter, ends with a letter or digit, and has only
 * letters, digits and hyphens in between, so it needs at least two characters. For example, "a-1"
 * passes, while "a" and "ab-" fail.
 */
using System.Text.RegularExpressions;

namespace JaldeMex.Omega.Services.Helpers
{
    public class ControllerNameHelper
    {
        private const string ControllerNamePattern = @"^[a-zA-Z][-a-zA-Z0-9]*[a-zA-Z0-9]$";  //Forbid "_" char for controller name.

        public static bool IsControllerNameValid(string controllerName)
        {
            return Regex.IsMatch(controllerName, ControllerNamePattern);
        }
    }
}
