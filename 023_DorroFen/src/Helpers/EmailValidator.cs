/*
 * Checks an e-mail address in stages and returns a pass flag with a message. Every failure returns
 * the same format message, with the optional extra text on a new line. MailAddress.TryCreate does
 * the basic parse, and further checks on the host and user parts reject forms that it accepts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using SIPSorcery.Sys;

namespace DorroFen.Helpers
{
    public static class EmailValidator
    {
        public static (bool, string) ValidateEmail(string emailAddress, string attemptsRemaining)
        {
            string errorMessage = "Please check the format of the email address.";
            // The extra text is appended only when it is not blank, so a blank value leaves the
            // message as it is.
            if (!attemptsRemaining.IsNullOrBlank())
                errorMessage += "\n" + attemptsRemaining;


            if (emailAddress.IsNullOrBlank())
                return (false, errorMessage);

            // Can't end with a '.'
            if (emailAddress.Trim().EndsWith("."))
                return (false, errorMessage);

            // Create a new MailAddress. This handles basic validation
            if (!MailAddress.TryCreate(emailAddress, out MailAddress? address))
                return (false, errorMessage);

            // Tests for certain invalid email address types - based on the @ character
            List<string> hostParts = address.Host.Split('.').ToList();
            // check we have at least one '.' on split
            if (hostParts.Count == 1)
                return (false, errorMessage);

            // check for nothing on right-hand side
            if (hostParts.Any(p => p == string.Empty))
                return (false, errorMessage);

            // check for TLD name - empty or not
            if (hostParts[hostParts.Count - 1].Length < 2)
                return (false, errorMessage);

            // Tests for certain invalid email address types - based on the . characters user part
            if (address.User.Contains(' '))
                return (false, errorMessage);
            // Splitting the user part on '.' yields an empty piece for a leading, trailing or
            // doubled dot, so "a..b" gives ["a", "", "b"] and fails.
            if (address.User.Split('.').Any(p => p == string.Empty))
                return (false, errorMessage);

            // On success the message is empty.
            return (true, "");
        }
    }
}
