/*
 * STAND-IN for MailBee.NET's HTML processor (see Common.cs): a rule set that drops unsafe elements
 * (script, style, object, embed, iframe, form and event attributes) and removes the tags named in
 * tag removal rules while keeping their content.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace MailBee.Html
{
    public sealed class RuleSet
    {
        private static readonly string[] UnsafeElements = { "script", "style", "object", "embed", "iframe", "form" };
        private readonly List<string> removedElements = new List<string>();
        private readonly List<string> removedTags = new List<string>();
        private bool dropEventAttributes;

        public static RuleSet GetSafeHtmlRules()
        {
            var rules = new RuleSet { dropEventAttributes = true };
            rules.removedElements.AddRange(UnsafeElements);
            return rules;
        }

        /// <summary>
        /// Removes the tag (not its content) wherever it stands.
        /// </summary>
        public void AddTagRemovalRule(string tagName, object attributes)
        {
            removedTags.Add(tagName);
        }

        internal string Apply(string html)
        {
            if (string.IsNullOrEmpty(html)) return html;
            foreach (string element in removedElements)
            {
                html = Regex.Replace(html, "<" + element + @"\b[^>]*>.*?</" + element + @"\s*>", string.Empty, RegexOptions.IgnoreCase | RegexOptions.Singleline);
                html = Regex.Replace(html, "<" + element + @"\b[^>]*/?>", string.Empty, RegexOptions.IgnoreCase);
            }
            foreach (string tag in removedTags)
            {
                html = Regex.Replace(html, "</?" + tag + @"\b[^>]*>", string.Empty, RegexOptions.IgnoreCase);
            }
            if (dropEventAttributes)
            {
                html = Regex.Replace(html, @"\son\w+\s*=\s*(""[^""]*""|'[^']*'|[^\s>]+)", string.Empty, RegexOptions.IgnoreCase);
            }
            return html;
        }
    }

    public sealed class HtmlDom
    {
        public string OuterHtml { get; set; }

        public void Process(RuleSet rules, object options)
        {
            OuterHtml = rules.Apply(OuterHtml);
        }
    }

    public sealed class Processor
    {
        public Processor()
        {
            Dom = new HtmlDom();
        }

        public HtmlDom Dom { get; private set; }
    }
}
