/*
 * Turns an exception into readable text plus optional troubleshooting tips. Subclasses fill two
 * lists through the abstract overload: one of description lines and one of tips. The public
 * methods then either merge both lists into one string or return them separately. In both cases
 * the tips are formatted by the same private helper.
 */
using JaldeMex.Omega.Zigbee.Resources;
using System;
using System.Collections.Generic;
using System.Text;

namespace JaldeMex.Omega.Zigbee
{
    public abstract class ExceptionHelperBase {

        /// <summary>
        /// Implementations append to the lists rather than return text, so they can recurse into
        /// inner exceptions and keep adding to the same output.
        /// </summary>
        protected abstract void ExceptionToString(Exception ex, List<string> lines, List<string> tips);

        public string ExceptionToString(Exception ex)
        {

            var strExceptions = new StringBuilder();
            var lines = new List<string>();
            var tips = new List<string>();

            ExceptionToString(ex, lines, tips);

            strExceptions.Append(string.Join("\n", lines));

            // The tip block is appended straight after the last line: lines A and B with tip x
            // give A, newline, B, then the heading text, then a newline and "- x".
            strExceptions.Append(FormatTips(tips));

            return strExceptions.ToString();
        }

        public (string, string) ExceptionToStringAndTips(Exception ex)
        {
            var lines = new List<string>();
            var tips = new List<string>();

            ExceptionToString(ex, lines, tips);

            var strExceptions = string.Join("\n", lines);

            var strTips = FormatTips(tips);

            return (strExceptions, strTips);
        }

        private string FormatTips(List<string> tips) {

            // With no tips the result is empty, so callers get no heading at all.
            if (tips.Count == 0) {
                return string.Empty;
            }
            StringBuilder strTips = new StringBuilder();

            strTips.Append(Resources_ExceptionHelper.txtTroubleshootingTips);
            for (int i = 0; i < tips.Count; i++)
            {
                strTips.Append("\n- " + tips[i]);
            }

            return strTips.ToString();
        }
    }
}
