/*
 * Models a user group. The Create factory reads its ID, caption, four function-key types and the
 * MyTouch and Browser numbers from XML. It is written as an XML "usergroup" element or as a JSON
 * object appended to an array. Both writers emit only the ID, caption and function keys, so
 * MyTouch and Browser are read but never written here.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using Newtonsoft.Json.Linq;
using Velvalin.OutputFiles;

namespace Velvalin.Datatypes
{
	public class Usergroup
	{
    public Usergroup() {
      this.Caption = string.Empty;
    }

		public long ID { get; private set; }
		public string Caption { get; private set; }

    public FunctionKeyType Function1 { get; private set; }
    public FunctionKeyType Function2 { get; private set; }
    public FunctionKeyType Function3 { get; private set; }
    public FunctionKeyType Function4 { get; private set; }
    public long MyTouch { get; private set; }
    public long Browser { get; private set; }

    internal static Usergroup Create(XmlReader xml)
    {
      Usergroup instance = new Usergroup();
      long tmp;
      // ID, MyTouch and Browser stay 0 if their attributes are missing or not numbers.
      if (long.TryParse(xml.GetAttribute("id"), out tmp))
        instance.ID = tmp;
      // Caption becomes null when the attribute is missing, replacing the constructor's empty
      // string.
      instance.Caption = xml.GetAttribute("caption");

      // Enum.Parse accepts a member name or a numeric string. It throws on a missing attribute or
      // an unknown name, which aborts Create.
      instance.Function1 = (FunctionKeyType)Enum.Parse(typeof(FunctionKeyType), xml.GetAttribute("functionkey1"));
      instance.Function2 = (FunctionKeyType)Enum.Parse(typeof(FunctionKeyType), xml.GetAttribute("functionkey2"));
      instance.Function3 = (FunctionKeyType)Enum.Parse(typeof(FunctionKeyType), xml.GetAttribute("functionkey3"));
      instance.Function4 = (FunctionKeyType)Enum.Parse(typeof(FunctionKeyType), xml.GetAttribute("functionkey4"));

      long tmpi64;
      if(long.TryParse(xml.GetAttribute("mytouch"), out tmpi64))
        instance.MyTouch = tmpi64;
      if (long.TryParse(xml.GetAttribute("browser"), out tmpi64))
        instance.Browser = tmpi64;


      // Logged through ToString, in the form "caption [id]".
      Logger.LogInfo("READ usergroup: " + instance.ToString());
      return instance;
    }

    internal void Write(XmlTextWriter xml)
    {
      xml.WriteStartElement("usergroup");

      xml.WriteAttributeString("id", this.ID.ToString());
      // The caption is written under "name", although it is read from "caption".
      xml.WriteAttributeString("name", this.Caption);

      // Enum values are written by name through ToString, or as a number if the value has no named
      // member.
      xml.WriteAttributeString("functionkey1", this.Function1.ToString());
      xml.WriteAttributeString("functionkey2", this.Function2.ToString());
      xml.WriteAttributeString("functionkey3", this.Function3.ToString());
      xml.WriteAttributeString("functionkey4", this.Function4.ToString());

      xml.WriteEndElement();
    }

    /// <summary>
    /// Builds a new object and appends it to the given array, unlike the other JSON writers, which
    /// fill an object passed in.
    /// </summary>
    internal void Write(JArray userGroups)
    {
      JObject userGroup = new JObject();
      userGroup.Add("id", this.ID.ToString());
      userGroup.Add("name", this.Caption);

      userGroup.Add("functionkey1", this.Function1.ToString());
      userGroup.Add("functionkey2", this.Function2.ToString());
      userGroup.Add("functionkey3", this.Function3.ToString());
      userGroup.Add("functionkey4", this.Function4.ToString());

      userGroups.Add(userGroup);
    }

    public override string ToString()
    {
      return Caption + " [" + ID + "]";
    }

  }
}
