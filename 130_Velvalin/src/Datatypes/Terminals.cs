/*
 * Keeps a process-wide list of terminals and moves it between project formats. Read appends one
 * Terminal per terminal element found in an XML reader. The two Write overloads emit the list as a
 * terminals XML element or as a terminals array in a JSON project object. Read never clears the
 * list, so reading twice keeps the terminals from both reads.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Xml;

namespace Velvalin.Datatypes
{
    public static class Terminals
    {
        #region Konstruktor

        static Terminals()
        {
            Instances = new List<Terminal>();
        }

        #endregion Konstruktor

        #region Properties

        public static ICollection<Terminal> Instances { get; private set; }

        #endregion Properties

        #region Read

        internal static void Read(XmlReader xml)
        {
            xml.MoveToContent();
            // Every terminal element until the reader ends is added, at any depth.
            while (xml.Read())
            {
                switch (xml.NodeType)
                {
                    case XmlNodeType.Element:
                        {
                            switch (xml.Name)
                            {
                                case "terminal":
                                    Terminal terminal = Terminal.Create(xml);
                                    Instances.Add(terminal);
                                    break;
                            }
                            break;
                        }
                }
            }
        }

        #endregion Read


        #region Write

        /// <summary>
        /// Writes terminals in list order inside one terminals element, which is empty when the
        /// list is empty.
        /// </summary>
        internal static void Write(System.Xml.XmlTextWriter xml)
        {
            xml.WriteStartElement("terminals");
            foreach (var terminal in Instances)
            {
                terminal.Write(xml);
            }
            xml.WriteEndElement();
        }

        internal static void Write(JObject project)
        {
            JArray terminalArray = new JArray();

            foreach (var terminal in Instances)
            {
                JObject terminalItem = new JObject();

                terminal.Write(terminalItem);

                terminalArray.Add(terminalItem);
            }

            // JObject.Add throws if project already has a terminals property.
            project.Add("terminals", terminalArray);
        }

        #endregion Write

    }
}
