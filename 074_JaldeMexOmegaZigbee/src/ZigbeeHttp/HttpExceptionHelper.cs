/*
 * Turns an exception into readable lines and troubleshooting tips for HTTP calls, through the
 * override that ExceptionHelperBase calls with shared line and tip lists. Request, cancellation
 * and timeout exceptions each add one line, and any other type adds nothing.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using JaldeMex.Omega.Zigbee.Resources;

namespace JaldeMex.Omega.Zigbee.ZigbeeHttp
{
    public class HttpExceptionHelper : ExceptionHelperBase
    {
        protected override void ExceptionToString(Exception ex, List<string> lines, List<string> tips)
        {
            if ((ex as HttpRequestException) is HttpRequestException httpEx)
            {
                // X8 prints the HResult as eight upper-case hex digits, so -2146233088 shows as
                // 0x80131500.
                lines.Add($"{httpEx.GetType().Name}: {httpEx.Message}({httpEx.HelpLink})(0x{httpEx.HResult:X8})");
            
                // add troubleshooting tips based on request exception
                if (ex.Message.Contains("Unauthorized"))
                {
                    tips.Add(Resources_ExceptionHelper.txtTroubleshootingTip401);
                }

                else if (ex.Message.Contains("NotFound"))
                {
                    tips.Add(Resources_ExceptionHelper.txtTroubleshootingTip404);
                }
            }
            else if ((ex as OperationCanceledException) is OperationCanceledException cancelEx)
            {
                lines.Add($"{cancelEx.GetType().Name}: {cancelEx.Message}({cancelEx.HelpLink})(0x{cancelEx.HResult:X8})");
            }
            else if ((ex as TimeoutException) is TimeoutException timeoutEx)
            {
                // Timeouts add only the bare message, with no type name or code.
                lines.Add(timeoutEx.Message);
            }
        }
    }
}
