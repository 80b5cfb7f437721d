/*
 * Keeps the project's localization settings as process-wide static state, filled from an l10n XML
 * element and written back either as an XML element or as a JSON object. Both writers emit nothing
 * unless localization is enabled. They write the flag as text such as "True", which bool.TryParse
 * reads back.
 */
using Newtonsoft.Json.Linq;
using System.Xml;

namespace Velvalin
{
    public static class Localization
    {
        //
        // Properties
        //
        public static int ID { get; private set; }

        public static bool UseL10N { get; private set; }

        public static string DefaultLanguage { get; private set; }

        public static string ProjectLanguages { get; private set; }

        public static string ProjectCultures { get; private set; }

        //
        // Internal Methods
        //
        internal static void Read(XmlReader xml)
        {
            // A missing or unparseable useL10N attribute leaves UseL10N at its previous value, but
            // the local stays false, so none of the other attributes are read.
            bool useL10N = false;
            if (bool.TryParse(xml.GetAttribute("useL10N"), out useL10N))
            {
                UseL10N = useL10N;
            }

            if (useL10N)
            {
                int id;
                // An unparseable id keeps the previous ID, and a missing language attribute comes
                // back from GetAttribute as null.
                if (int.TryParse(xml.GetAttribute("id"), out id))
                {
                    ID = id;
                }

                DefaultLanguage = xml.GetAttribute("defaultLanguage");
                ProjectLanguages = xml.GetAttribute("projectLanguages");
                ProjectCultures = xml.GetAttribute("projectCultures");
            }
        }

        internal static void Write(XmlTextWriter xml)
        {
            if (UseL10N)
            {
                xml.WriteStartElement("l10n");
                xml.WriteAttributeString("useL10N", UseL10N.ToString());
                xml.WriteAttributeString("defaultLanguage", DefaultLanguage);
                xml.WriteAttributeString("projectLanguages", ProjectLanguages);
                xml.WriteAttributeString("projectCultures", ProjectCultures);
                xml.WriteEndElement(); // /l10n
            }
        }

        internal static void Write(JObject project)
        {
            if (UseL10N)
            {
                JObject l10n = new JObject();
                l10n.Add("useL10N", new JValue(UseL10N.ToString()));
                l10n.Add("defaultLanguage", new JValue(DefaultLanguage));
                l10n.Add("projectLanguages", new JValue(ProjectLanguages));
                l10n.Add("projectCultures", new JValue(ProjectCultures));
                // JObject.Add throws if the project object already has an l10n key, so this runs
                // at most once per object.
                project.Add("l10n", l10n);
            }
        }
    }
}
