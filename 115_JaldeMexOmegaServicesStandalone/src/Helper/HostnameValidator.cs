/*
 * Decides whether a string can be used as a host. Blank input fails, and text that parses as an IP
 * address must be IPv6 or have exactly four dot-separated parts. Anything else is lowercased and
 * matched against a pattern that accepts either a dotted name ending in a top-level label or a
 * single label.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

namespace JaldeMex.Omega.Services.Standalone.Helper
{
    /// <summary>
    /// Hostname validator.
    /// </summary>
    public class HostnameValidator
    {
        // https://www.techonthenet.com/js/regexp_email_validation.php
        private const string HostnameMatcher = @"[a-z¡-\uffff0-9](?:[a-z¡-\uffff0-9-]{0,61}[a-z¡-\uffff0-9])?";

        // https://github.com/regexhq/domain-regex
        /* Match any letter, digit, and hyphen as well as unicode char between góöŋ.śłデサ */
        private const string DomainMatcher = @"(?:\.(?!-)[a-z¡-\uffff0-9-]{1,63}(?<!-))*";

        /* Match series of characters between [a-z] */
        private const string TldMatcher = @"\.(?!-)(?:[a-z¡-\uffff-]{2,63}|xn--[a-z0-9]{1,59})(?<!-)";

        // https://www.techonthenet.com/js/regexp_url_validation.php
        private const string HostMatcher =
            @"^(" +
            HostnameMatcher +
            DomainMatcher +
            TldMatcher +
            @"|" +
            HostnameMatcher +
            @")$";

        /// <summary>
        /// Determines whether the specified hostname is valid.
        /// </summary>
        /// <param name="hostname">The hostname.</param>
        /// <returns>
        ///   <c>true</c> if the specified hostname is valid; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsValid(string hostname)
        {
            // Check for null or empty string
            if (string.IsNullOrWhiteSpace(hostname))
            {
                return false;
            }

            if (IPAddress.TryParse(hostname, out var ipaddress))
            {
                var hostNameType = Uri.CheckHostName(hostname);
                var dotEntriesCount = hostname.Split('.').Length;
                return hostNameType == UriHostNameType.IPv6 || dotEntriesCount == 4;
            }

            // Checking against regex
            return Regex.IsMatch(hostname.ToLower(), HostMatcher);
        }
    }
}
