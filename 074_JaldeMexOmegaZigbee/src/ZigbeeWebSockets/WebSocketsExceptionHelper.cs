/*
 * Walks an exception and its inner exceptions, writing one descriptive line for each and adding
 * troubleshooting tips for recognised network failures. Known exception types are tested in a
 * fixed order, and an exception is handled by the first branch it matches. Recursion into an inner
 * exception fills the same two lists, so tips from deep causes still reach the output. Types that
 * no branch handles get a line that starts with a question mark.
 */
using JaldeMex.Omega.Zigbee.Resources;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Net.WebSockets;

namespace JaldeMex.Omega.Zigbee.ZigbeeWebSockets
{
    public class WebSocketsExceptionHelper : ExceptionHelperBase {

        protected override void ExceptionToString(Exception ex, List<string> lines, List<string> tips)
        {

            if (ex is WebSocketException wsex)
            {
                // X8 prints the HResult as eight uppercase hex digits, so a negative code appears
                // in its two's-complement form.
                lines.Add($"{wsex.GetType().Name}: {wsex.Message}({wsex.ErrorCode})({wsex.HelpLink})(0x{wsex.HResult:X8})");

                if (wsex.InnerException != null)
                {
                    ExceptionToString(wsex.InnerException, lines, tips);

                }
            }
            else if (ex is WebException wex)
            {
                lines.Add($"{wex.GetType().Name}: {wex.Message}({wex.HelpLink})(0x{wex.HResult:X8})");
                

                // The HTTP status is found only by searching the message text for the code in
                // parentheses, and at most one of the two tips is added per exception.
                if (wex.Message.Contains("(401)"))
                {
                    tips.Add(Resources_ExceptionHelper.txtTroubleshootingTip401);
                }
                else if (wex.Message.Contains("(404)")) {
                    tips.Add(Resources_ExceptionHelper.txtTroubleshootingTip404);
                }

                if (wex.InnerException != null)
                {
                    ExceptionToString(wex.InnerException, lines, tips);

                }
            }
            else if (ex is SocketException sex)
            {
                lines.Add($"{sex.GetType().Name}: {sex.Message}({sex.ErrorCode})({sex.HelpLink})(0x{sex.HResult:X8})");

                // Only these three error codes produce a tip; any other code adds just the
                // description line, and a socket exception's inner exception is not followed.
                if (sex.ErrorCode == 10013)
                {
                    tips.Add(Resources_ExceptionHelper.txtTroubleshootingTip10013);
                }
                else if (sex.ErrorCode == 10060)
                {
                    tips.Add(Resources_ExceptionHelper.txtTroubleshootingTip10060);
                }
                else if (sex.ErrorCode == 10061)
                {
                    tips.Add(Resources_ExceptionHelper.txtTroubleshootingTip10061);
                }
            }
            else if (ex is HttpRequestException hex) {

                lines.Add($"{hex.GetType().Name}: {hex.Message}({hex.HelpLink})(0x{hex.HResult:X8})");

                if (hex.InnerException != null)
                {

                    if (hex.InnerException != null)
                    {
                        ExceptionToString(hex.InnerException, lines, tips);

                    }
                }
            }
            else if (ex is IOException ioex)
            {
                lines.Add($"{ioex.GetType().Name}: {ioex.Message}({ioex.HelpLink})(0x{ioex.HResult:X8})");

                if (ioex.InnerException != null)
                {

                    if (ioex.InnerException != null)
                    {
                        ExceptionToString(ioex.InnerException, lines, tips);

                    }
                }
            }
            else if (ex is OperationCanceledException oce)
            {
                lines.Add($"{oce.GetType().Name}: {oce.Message}({oce.HelpLink})(0x{oce.HResult:X8})");
            }
            else if (ex is TimeoutException te) {
                // Only the bare message is recorded here, without the type name or codes.
                lines.Add(te.Message);
            }
            else if (ex != null)
            {
                // A null exception skips every branch, so both lists stay empty and the caller
                // gets an empty string.
                lines.Add($"? {ex.GetType().Name}: {ex.Message}");
            }
        }
    }
}
