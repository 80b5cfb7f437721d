/*
 * Represents one configured device. Read takes its attributes, resolves its template from
 * Templates.Availables, adds that template to Templates.ProjectTemplates, and fills two maps keyed
 * by the template's slots and parameters. The two Write overloads emit the same data as an XML
 * "device" element or as a JSON object with "connects" and "sets" arrays. Templates with a "cp" or
 * "tw" logic get logic data whose slot IDs come from a counter shared by all devices, so those IDs
 * depend on the order in which devices are read.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using Newtonsoft.Json.Linq;
using Velvalin.OutputFiles;
using System.Linq;

namespace Velvalin.Datatypes
{
	public class Device
	{
		/// <summary>
		/// Stays null unless the template's logic id is "cp" or "tw"; generated output slots need
		/// it to get their tag.
		/// </summary>
		private HSLogicDeviceData hs_logic;
		/// <summary>
		/// Keys of this dictionary are the Slots of the device's template.
		/// Values are the IDs connected to these slots.
		/// </summary>
		private Dictionary<Slot, long> tplToSlotIDs;
		/// <summary>
		/// Keys of this dictionary are the Parameters of the device's template.
		/// Values are the parameter values of the device.
		/// </summary>
		private Dictionary<Parameter, string> tpl2Params;

		private long id;
		private long timerID;
		private long coActivate;
		/// <summary>
		/// A non-zero value is appended to the template ID on output as "_" plus the number.
		/// </summary>
		internal ulong subtplID;
		private bool hasTimer;
		private bool timerTracking;

		internal string symbol;

    public Device()
		{
			// Keys in this dictionay are Slots of our Template.
			this.tplToSlotIDs = new Dictionary<Slot, long>();
			// Keys in this dictionay are Parameters of our Template.
			this.tpl2Params = new Dictionary<Parameter, string>();
		}

		/// <summary>
		/// Next free ID for generated logic slots, shared by every Device. Each GenerateSlotIDs
		/// call returns the updated counter, which is stored back here.
		/// </summary>
		private static long logicID_cp = 1000001000;

		public long ID { get { return this.id; } private set { this.id = value; } }
		internal string Caption { get; private set; }
		internal Template Tpl { get; private set; }

		internal Dictionary<Slot, long> TplToSlotIDs { get { return this.tplToSlotIDs; } }
		internal Dictionary<Parameter, string> Tpl2Params { get { return this.tpl2Params; } }

		internal long TimerID { get { return this.timerID; } }
		internal long COActivate { get { return this.coActivate; } }
		internal bool HasTimer { get { return this.hasTimer; } }

		/// <summary>
		/// Reads true only if the device also has a timer, whatever value was stored.
		/// </summary>
		internal bool TimerTracking { get { return this.hasTimer && this.timerTracking; } set { this.timerTracking = value; } }

		public HSLogicDeviceData HSLogic { get { return this.hs_logic; } }

    public static Device GetDeviceByID(long id, ICollection<Device> devices)
    {
      if (devices == null)
        return null;

      // Returns the first match, or null if no device has that ID.
      return devices.FirstOrDefault(x => x.ID == id);
    }

    public override string ToString()
    {
			return this.Caption + " [" + this.ID + "]";
		}

    /// <summary>
    /// Read xml the config.xml conform for one device.
    /// </summary>
    internal void Read(XmlReader xml)
    {
      // Without attributes nothing is read, and the device keeps its defaults, including a null
      // template.
      if (xml.HasAttributes)
      {
        this.Caption = xml.GetAttribute("caption");

        this.hasTimer = (xml.GetAttribute("usetimer") ?? string.Empty).ToLower() == "true";
        if (!string.IsNullOrEmpty(xml.GetAttribute("timer_tracking")))
          this.TimerTracking = xml.GetAttribute("timer_tracking").ToLower() == "true";
        else
          this.TimerTracking = false;

				this.symbol = xml.GetAttribute("symbol");

        // A failed TryParse writes 0 into the field, so a missing or non-numeric attribute becomes
        // 0.
        long.TryParse(xml.GetAttribute("co_enable_timer"), out this.coActivate);
        long.TryParse(xml.GetAttribute("timerid"), out this.timerID);
        long.TryParse(xml.GetAttribute("id"), out this.id);

        ulong.TryParse(xml.GetAttribute("subtpl"), out this.subtplID);

        // If the template is unknown, a fatal error is logged and reading stops, so the slot and
        // parameter maps stay empty and no logic data is built.
        this.Tpl = Template.GetTemplateByID(xml.GetAttribute("tpl"), Templates.Availables);
        if (this.Tpl == null)
        {
          Logger.LogError("Template '" + xml.GetAttribute("tpl") + "' wurde nicht gefunden für das Gerät: " + this, Logger.ErrorType.Fatal, "kftempdevnf", Logger.ItemType.Device, this.ID);
          return;
        }
        else if (!Templates.ProjectTemplates.Contains(this.Tpl))
          Templates.ProjectTemplates.Add(this.Tpl);

        //Slots of our Template must present at 'connects' for our device to use this template.
        foreach (Slot slot in this.Tpl.Slots)
        {
          long id = 0;
          // A slot whose tpl_ attribute is "-" is left out of the map and is never written. A
          // missing or non-numeric attribute still adds the slot, mapped to 0.
          string conattr = xml.GetAttribute("tpl_" + slot.ID);
          if (conattr != "-")
          {
            long.TryParse(conattr, out id);
            this.tplToSlotIDs[slot] = id;
          }
        }

        //All parameters of our Template need values.
        foreach (Parameter param in this.Tpl.Parameters)
        {
          // Every parameter gets an entry; its value is null when the par_ attribute is missing.
          this.tpl2Params[param] = xml.GetAttribute("par_" + param.ID);
        }

        if (this.Tpl.HSLogic != null)
        {
          // Any other logic id leaves hs_logic null.
          switch (this.Tpl.HSLogic.id)
          {
            case "cp":
              HSLogicCPDeviceData cp_data = new HSLogicCPDeviceData(this.Tpl);
              logicID_cp = cp_data.GenerateSlotIDs(logicID_cp);
              this.hs_logic = cp_data;
              break;
            case "tw":
              HSLogicTWDeviceData tw_data = new HSLogicTWDeviceData(this.Tpl);
              logicID_cp = tw_data.GenerateSlotIDs(logicID_cp);
              this.hs_logic = tw_data;
              break;
          }
        }
      }
    }

    internal void Write(XmlTextWriter xml)
    {
      xml.WriteStartElement("device");

      xml.WriteAttributeString("id", this.ID.ToString());
      xml.WriteAttributeString("txt", this.Caption);
			xml.WriteAttributeString("symbol", this.symbol != null ? this.symbol : string.Empty);
      // For example, template "abc" with subtplID 2 gives "abc_2", and subtplID 0 gives just
      // "abc".
      xml.WriteAttributeString("template", (this.Tpl != null ? this.Tpl.ID : string.Empty) + (this.subtplID > 0 ? "_" + this.subtplID.ToString() : string.Empty));

      // The timer ID is written only for devices with a timer, and enable_uhr only when its value
      // is positive.
      if (this.hasTimer)
      {
        xml.WriteAttributeString("uhr", this.TimerID.ToString());
        if (this.COActivate > 0)
          xml.WriteAttributeString("enable_uhr", this.COActivate.ToString());
      }

      // Output slots, numeric or text, are written with a "tag" attribute, and every other slot
      // with "id". A generated output slot takes its tag from the logic data through the slot's
      // connector. Without logic data, its connect element carries only the slot attribute.
      foreach (Slot slot in this.tplToSlotIDs.Keys)
      {
        xml.WriteStartElement("connect");

        xml.WriteAttributeString("slot", slot.ID);
        if (slot.Type == Slot.SlotType.CONum || slot.Type == Slot.SlotType.COText)
        {
          if (slot.Generated)
          {
            if (this.hs_logic != null)
            {
              long slotid = this.hs_logic.GetSlotID(slot.Connector);
              xml.WriteAttributeString("tag", slotid.ToString());
            }
          }
          else
          {
            xml.WriteAttributeString("tag", this.tplToSlotIDs[slot].ToString());
          }
        }
        else
          xml.WriteAttributeString("id", this.tplToSlotIDs[slot].ToString());

        xml.WriteEndElement();
      }

      // Only text parameters carry a type, and useL10N is written only when it is false.
      foreach (Parameter param in this.tpl2Params.Keys)
      {
        xml.WriteStartElement("set");

        xml.WriteAttributeString("parameter", param.ID);
        xml.WriteAttributeString("value", this.tpl2Params[param]);

				if (param.Type == Parameter.ParameterType.Text)
        {
          xml.WriteAttributeString("type", param.Type.ToString());
          if (!param.UseL10N)
            xml.WriteAttributeString("useL10N", param.UseL10N.ToString());
        }

        xml.WriteEndElement();
      }

      xml.WriteEndElement();
    }

    /// <summary>
    /// Produces the same content as the XML writer, with connects and sets gathered into JSON
    /// arrays instead of child elements.
    /// </summary>
    internal void Write(JObject device)
    {
      device.Add("id", this.ID.ToString());
      device.Add("txt", this.Caption);
      device.Add("symbol", this.symbol != null ? this.symbol : string.Empty);
      device.Add("template", (this.Tpl != null ? this.Tpl.ID : string.Empty) + (this.subtplID > 0 ? "_" + this.subtplID.ToString() : string.Empty));

      if (this.hasTimer)
      {
        device.Add("uhr", this.TimerID.ToString());

        if (this.COActivate > 0)
          device.Add("enable_uhr", this.COActivate.ToString());
      }

      //------------ Connects
      JArray connects = new JArray();
      foreach (Slot slot in this.tplToSlotIDs.Keys)
      {
        var connect = new JObject();
        connect.Add("slot", slot.ID);

        if (slot.Type == Slot.SlotType.CONum || slot.Type == Slot.SlotType.COText)
        {
          if (slot.Generated)
          {
            if (this.hs_logic != null)
            {
              long slotid = this.hs_logic.GetSlotID(slot.Connector);
              connect.Add("tag", slotid.ToString());
            }
          }
          else
            connect.Add("tag", this.tplToSlotIDs[slot].ToString());
        }
        else
          connect.Add("id", this.tplToSlotIDs[slot].ToString());

        connects.Add(connect);
      }
      device.Add("connects", connects);

      //------------ Sets
      JArray parameters = new JArray();
      foreach (Parameter param in this.tpl2Params.Keys)
      {
        var parameter = new JObject();
        parameter.Add("parameter", param.ID);
        parameter.Add("value", this.tpl2Params[param]);

        if (param.Type == Parameter.ParameterType.Text)
        {
          parameter.Add("type", param.Type.ToString());
          if (!param.UseL10N)
            parameter.Add("useL10N", param.UseL10N.ToString());
        }

        parameters.Add(parameter);
      }
      device.Add("sets", parameters);
    }
  }
}
