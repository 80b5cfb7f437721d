using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Newtonsoft.Json;
using Selsatia.Common.GDS_RestApi;
using Velvalin.Datatypes;
using Velvalin.OutputFiles;

namespace Velvalin.Utils
{
    /// <summary>
    /// Writes the home server's lists of timers, logic devices and the GDS REST API data.
    /// </summary>
    internal static class CTemp
    {
        internal const string TimerFile = Systems.SystemDir + "timer.txt";
        internal const string LogicFile = Systems.SystemDir + "logic.xml";
        internal const string GdsApiDir = Systems.PublicDir + "gds\\";

        /// <summary>
        /// One line per device with a timer: timer id|device id|tracking (1/0).
        /// </summary>
        internal static void write_timer_txt()
        {
            var lines = Devices.Instances.Where(d => d.HasTimer)
                .Select(d => string.Join("|", d.TimerID, d.ID, d.TimerTracking ? "1" : "0")).ToList();
            FileIO.WriteToFile(lines, TimerFile);
            Systems.Files.Add(TimerFile);
        }

        /// <summary>
        /// The devices with home server logic and the ids of their generated slots.
        /// </summary>
        internal static void write_logic_xml()
        {
            FileIO.CheckDirectory(Program.OutputPath + Systems.SystemDir);
            using (XmlTextWriter xml = new XmlTextWriter(Program.OutputPath + LogicFile, Encoding.UTF8))
            {
                xml.Formatting = System.Xml.Formatting.Indented;
                xml.WriteStartDocument();
                xml.WriteStartElement("logic");
                foreach (Device device in Devices.Instances.Where(d => d.HSLogic != null))
                {
                    xml.WriteStartElement("device");
                    xml.WriteAttributeString("id", device.ID.ToString());
                    foreach (GeneratedSlot slot in device.HSLogic.slotList)
                    {
                        xml.WriteStartElement("slot");
                        xml.WriteAttributeString("name", slot.name);
                        xml.WriteAttributeString("id", slot.id.ToString());
                        xml.WriteEndElement();
                    }
                    xml.WriteEndElement();
                }
                xml.WriteEndElement();
                xml.WriteEndDocument();
            }
            Systems.Files.Add(LogicFile);
        }

        /// <summary>
        /// The REST API view of the project for each user group (api_&lt;group id&gt;.json) and the
        /// data points they use (datapoints.json).
        /// </summary>
        internal static void write_gds_api()
        {
            var dataPoints = new Dictionary<string, GdsToHSDataPoint>();
            FileIO.CheckDirectory(Program.OutputPath + GdsApiDir);
            foreach (Usergroup group in Usergroups.Instances)
            {
                var api = new RestApi();
                api.ReadProject(group, dataPoints);
                string file = GdsApiDir + "api_" + group.ID + ".json";
                File.WriteAllText(Program.OutputPath + file, JsonConvert.SerializeObject(api, Newtonsoft.Json.Formatting.Indented), Encoding.UTF8);
                Systems.PublicFiles.Add(file);
            }
            string dataPointFile = GdsApiDir + "datapoints.json";
            File.WriteAllText(Program.OutputPath + dataPointFile, JsonConvert.SerializeObject(dataPoints, Newtonsoft.Json.Formatting.Indented), Encoding.UTF8);
            Systems.PublicFiles.Add(dataPointFile);
        }
    }
}
