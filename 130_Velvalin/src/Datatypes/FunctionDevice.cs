/*
 * Describes one device entry inside a function: the device it shows, its caption, user groups, an
 * optional visibility slot and per-client visibility flags. Read fills it from XML attributes, and
 * the two Write overloads emit it as an XML "device" element or as JSON properties. The visibility
 * slot is written only if Converter.InternalToExternalCOs knows it; otherwise a mapping error is
 * logged and the attribute is left out.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using Newtonsoft.Json.Linq;
using Velvalin.OutputFiles;

namespace Velvalin.Datatypes
{
  public class FunctionDevice
  {
    private long id, deviceID, visible_slot, userGroups;
    private bool visibleInAndroid, visibleInIPhone, visibleInQC, visibleInNCP;

    /// <summary>
    /// These defaults hold only until Read, which overwrites all four flags whenever the element
    /// has attributes.
    /// </summary>
    public FunctionDevice()
    {
      this.visibleInAndroid = false;
      this.visibleInIPhone = false;
      this.visibleInQC = true;
      this.visibleInNCP = true;
    }

    /// <summary>
    /// Read does not set this; only DeviceID comes from XML.
    /// </summary>
    internal Device Device { get; set; }
    internal long ID { get { return this.id; } }
    internal long DeviceID { get { return this.deviceID; } }
    internal long UserGroups { get { return this.userGroups; } }
    internal string Caption { get; private set; }

    internal long VisibleSlot { get { return this.visible_slot; } }

    internal void Read(XmlReader xml)
    {
      if (xml.HasAttributes)
      {
        this.Caption = xml.GetAttribute("caption");
        long.TryParse(xml.GetAttribute("id"), out this.id);
        long.TryParse(xml.GetAttribute("deviceid"), out this.deviceID);
        long.TryParse(xml.GetAttribute("usergrps"), out this.userGroups);

        // A missing or non-numeric coVisible becomes 0, which means no visibility slot.
        long tmp = 0;
        long.TryParse(xml.GetAttribute("coVisible"), out tmp);
        this.visible_slot = tmp;

        string visqc = xml.GetAttribute("qc");
        // qc and gipc default to visible when missing. gac falls back to the gipc result and ncp
        // to the gac result. For example, gipc="false" with no gac or ncp hides the device on
        // iPhone, Android and NCP.
        this.visibleInQC = visqc == null || visqc.ToLower() == "true";
        string visa = xml.GetAttribute("gipc");
        this.visibleInIPhone = visa == null || visa.ToLower() == "true";
        string visand = xml.GetAttribute("gac");
        this.visibleInAndroid = visand == null ? this.visibleInIPhone : visand.ToLower() == "true";
        string visncp = xml.GetAttribute("ncp");
        this.visibleInNCP = visncp == null ? this.visibleInAndroid : visncp.ToLower() == "true";

      }
    }

    internal void Write(XmlWriter xml)
    {
      xml.WriteStartElement("device");

      // The referenced device's ID goes under "id", and this entry's own ID under "pid".
      xml.WriteAttributeString("id", this.deviceID.ToString());
      xml.WriteAttributeString("pid", this.ID.ToString());
      xml.WriteAttributeString("text", this.Caption);
      xml.WriteAttributeString("group", this.userGroups.ToString());
      // The XML form carries no NCP flag; only the JSON form writes visibleinncp.
      xml.WriteAttributeString("visibleiniphone", this.visibleInIPhone ? "1" : "0");
      xml.WriteAttributeString("visibleinqc", this.visibleInQC ? "1" : "0");
      xml.WriteAttributeString("visibleinandroid", this.visibleInAndroid ? "1" : "0");

      // Zero means no visibility slot, and nothing is written or logged.
      if (this.visible_slot > 0)
      {
        if (Converter.InternalToExternalCOs.ContainsKey(this.visible_slot))
          xml.WriteAttributeString("visible_slot", this.visible_slot.ToString());
        else
          Converter.LogCOMappingError(3, Logger.ItemType.Device, this.deviceID, this.visible_slot);
      }

      xml.WriteEndElement();
    }

    internal void Write(JObject device)
    {
      device.Add("id", this.deviceID.ToString());
      device.Add("pid", this.ID.ToString());
      device.Add("text", this.Caption);
      device.Add("group", this.userGroups.ToString());
      device.Add("visibleiniphone", this.visibleInIPhone ? "1" : "0");
      device.Add("visibleinqc", this.visibleInQC ? "1" : "0");
      device.Add("visibleinandroid", this.visibleInAndroid ? "1" : "0");
      device.Add("visibleinncp", this.visibleInNCP ? "1" : "0");

      if (this.visible_slot > 0)
      {
        if (Converter.InternalToExternalCOs.ContainsKey(this.visible_slot))
          device.Add("visible_slot", this.visible_slot.ToString());
        else
          Converter.LogCOMappingError(3, Logger.ItemType.Device, this.deviceID, this.visible_slot);
      }

    }
  }
}
