using System.Net;

namespace DorroFen.Helpers
{
    /// <summary>The HTML bodies of the e-mails the server sends its users.</summary>
    public static class EmailGenerator
    {
        /// <summary>An alert forwarded to a user's e-mail address.</summary>
        public static string GenerateAlertEmail(string subject, string message, string serverName) =>
            "<h2>" + WebUtility.HtmlEncode(subject) + "</h2>" +
            "<p>" + WebUtility.HtmlEncode(message ?? "").Replace("\r\n", "<br>").Replace("\n", "<br>") + "</p>" +
            "<p>Sent from " + WebUtility.HtmlEncode(serverName) + "</p>";
    }
}
