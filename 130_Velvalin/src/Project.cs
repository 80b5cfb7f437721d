using Velvalin.OutputFiles;
using System.IO;
using System.Text;
using System.Xml;

namespace Velvalin.OutputFiles {
    /// <summary>
    /// Summary info about a logging project.
    /// </summary>
    public class Project {
        /// <summary>State of project.</summary>
        public enum Status : byte { Succeeded = 0, Warnings = 1, Errors = 2 };
        /// <summary>
        /// Gets or sets the status of the global project.
        /// </summary>
        /// <value>The state of the global project.</value>
        public static Status GlobalStatus { get; internal set; }
        /// <summary>Relative path to the status log file.</summary>
        public const string StatusLogBasePath = @"\quadconfig\transfer\";
        /// <summary>Name of the log file.</summary>
        private const string LogFile = StatusLogBasePath + @"transfer.log";
        /// <summary>Name of the temporary log file.</summary>
        private const string LogFileTemporary = StatusLogBasePath + @"transfer_.log";

        /// <summary>
        /// Writes the status log file.
        /// </summary>
        /// <param name="path">Path of the project to write into.</param>
        public static void WriteStatus(string path) {
            string presentLog = path + LogFile;
            string temporaryLog = path + LogFileTemporary;
            if (File.Exists(presentLog)) {
                FileIO.Delete(temporaryLog);
            }
            var settings = new XmlWriterSettings();
            settings.Encoding = Encoding.GetEncoding(28591); // ISO-8859-1
            using (var xml = XmlWriter.Create(temporaryLog, settings)) {
                xml.WriteStartElement("transfer");
                xml.WriteStartElement("state");
                xml.WriteString(((byte)Project.GlobalStatus).ToString());
                xml.WriteEndElement();
                xml.WriteStartElement("msgs");
                foreach (string[] msg in Logger.Failures) {
                    xml.WriteStartElement("msg");
                    xml.WriteAttributeString("type", msg[0]);
                    xml.WriteAttributeString("key", msg[1]);
                    xml.WriteAttributeString("itemtype", msg[2]);
                    xml.WriteAttributeString("id", msg[3]);
                    if (msg[4] != "") {
                        xml.WriteAttributeString("opt", msg[4]);
                    }
                    xml.WriteEndElement();
                }
                xml.WriteEndElement();
                xml.WriteEndElement();
                xml.Flush();
            }
            FileIO.Delete(presentLog);
            FileIO.MoveFile(temporaryLog, presentLog);
        }
    }
}
