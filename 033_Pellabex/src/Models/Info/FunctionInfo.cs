/*
 * Holds function metadata read by XmlSerializer from a function XML element: string attributes for
 * ids, handle, tag, description, deprecation, fixed and accessLevel, plus boolean flags.
 */
using System;
using System.Xml.Serialization;

namespace Pellabex.Models.Info
{
    [Serializable]
    [XmlRoot("function")]
    public class FunctionInfo
    {
        [XmlAttribute("id")]
        public string Id { get; set; }

        [XmlAttribute("stringId")]
        public string StringId { get; set; }

        [XmlAttribute("descriptionStringId")]
        public string DescriptionStringId { get; set; }

        [XmlAttribute("handle")]
        public string Handle { get; set; }

        [XmlAttribute("tag")]
        public string Tag { get; set; }

        [XmlAttribute("description")]
        public string Description { get; set; }

        [XmlAttribute("deprecation")]
        public string Deprecation { get; set; }

        /// <summary>
        /// Fixed is kept as a string, unlike the flags below, so its text is passed on unparsed.
        /// </summary>
        [XmlAttribute("fixed")]
        public string Fixed { get; set; }

        /// <summary>
        /// XmlSerializer reads these booleans as xsd booleans (true, false, 1 or 0), and an absent
        /// attribute leaves false.
        /// </summary>
        [XmlAttribute("bestMatch")]
        public bool BestMatch { get; set; }

        [XmlAttribute("noAutomation")]
        public bool NoAutomation { get; set; }

        [XmlAttribute("noSimulation")]
        public bool NoSimulation { get; set; }

        [XmlAttribute("noAction")]
        public bool NoAction { get; set; }

        [XmlAttribute("prjalnetixd")]
        public bool Prjalnetixd { get; set; }

        [XmlAttribute("accessLevel")]
        public string AccessLevel { get; set; }
    }
}
