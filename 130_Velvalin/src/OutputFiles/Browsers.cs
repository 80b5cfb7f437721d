using System.Collections.Generic;
using System.Xml;
using Newtonsoft.Json.Linq;
using Velvalin.Datatypes;

namespace Velvalin.OutputFiles
{
    /// <summary>
    /// Static access to the user-created browser instances.
    /// </summary>
    public static class Browsers
    {
        /// <summary>
        /// Lists all browser instances that were defined by the end user.
        /// </summary>
        public static ICollection<Browser> Instances { get; private set; }

        /// <summary>
        /// Browser timeout of the client (qcbrowser element of the system settings), 0 when not set.
        /// </summary>
        public static long Timeout { get; set; }

        static Browsers()
        {
            Instances = new List<Browser>();
        }

        /// <summary>
        /// Completes single browser URLs without a scheme, like the myTouch URLs.
        /// </summary>
        internal static void Prepare()
        {
            foreach (Browser browser in Instances)
            {
                if (browser.UrlMode == (int)TYPE_UrlMode.INTERNETBROWSER && !string.IsNullOrEmpty(browser.Url0)
                    && !browser.Url0.StartsWith("http://") && !browser.Url0.StartsWith("https://"))
                {
                    browser.Url0 = "http://" + browser.Url0;
                }
            }
        }

        /// <summary>
        /// Input the "browsers" data of the project.
        /// </summary>
        internal static void Read(XmlReader xml)
        {
            xml.MoveToContent();
            while (xml.Read())
            {
                if (xml.NodeType == XmlNodeType.Element && xml.Name == "browser")
                {
                    Browser browser = new Browser();
                    browser.Read(xml);
                    Instances.Add(browser);
                }
            }
        }

        internal static void Write(XmlTextWriter xml)
        {
            xml.WriteStartElement("browsers");
            xml.WriteAttributeString("timeout", Timeout.ToString());
            foreach (Browser browser in Instances)
            {
                browser.Write(xml);
            }
            xml.WriteEndElement();
        }

        internal static void Write(JObject project)
        {
            JObject jBrowsers = new JObject();
            jBrowsers.Add("timeout", Timeout.ToString());
            JArray jItems = new JArray();
            foreach (Browser browser in Instances)
            {
                JObject jBrowser = new JObject();
                browser.Write(jBrowser);
                jItems.Add(jBrowser);
            }
            jBrowsers.Add("items", jItems);
            project.Add("browsers", jBrowsers);
        }
    }
}
