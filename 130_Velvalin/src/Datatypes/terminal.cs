/*
 * Holds one terminal's settings, read from the attributes of a single XML element. They can be
 * written back as an XML element, added as JSON properties, or appended as an entry in a users
 * array. Create is the only place the private setters are called, so the write methods only read
 * state. Users.Write(JObject) calls WriteAsUser for each terminal in Terminals.Instances, after
 * all visible users have been added to the same array.
 */
using System;
using System.Xml;
using Newtonsoft.Json.Linq;

namespace Velvalin.Datatypes
{
  public class Terminal
  {
    /// <summary>
    /// Create overwrites Caption with the raw attribute value, so a terminal built from XML without
    /// a caption attribute still ends up with a null Caption.
    /// </summary>
    public Terminal()
    {
      Caption = string.Empty;
    }

    /// <summary>
    /// All properties have private setters, so after Create nothing outside this class changes
    /// them.
    /// </summary>
    internal long ID { get; private set; }
    internal string Caption { get; private set; }
    internal string MacAddress { get; private set; }
    internal TerminalType TerminalType { get; private set; }
    internal bool IsRoomControl { get; private set; }
    internal bool HasCustomHomeMenu { get; private set; }
    internal long HomeMenu { get; private set; }
    internal bool AllowSuperMenu { get; private set; }
    internal int ReturnToHomeTime { get; private set; }
    internal long CoLCID { get; private set; }
    internal long CoTemperature { get; private set; }
    internal long CoDesign { get; private set; }
    internal long CoUserChange { get; private set; }
    internal long Shortcut1 { get; private set; }
    internal long Shortcut2 { get; private set; }
    internal long Shortcut3 { get; private set; }
    internal long Shortcut4 { get; private set; }
    internal bool HoldTKS { get; private set; }
    public long UserGroup { get; private set; }
    public UserType UserType { get; private set; }
    public string Culture { get; private set; }

    /// <summary>
    /// Reads the attributes of the element the reader is on and does not move the reader. If a
    /// numeric or boolean attribute is missing or fails to parse, its property keeps its default of
    /// 0 or false. String attributes are copied exactly as GetAttribute returns them, so a missing
    /// one becomes null.
    /// </summary>
    internal static Terminal Create(XmlReader xml)
    {
      Terminal terminal = new Terminal();

      long intvalue;
      if (Int64.TryParse(xml.GetAttribute("id"), out intvalue))
      {
        terminal.ID = intvalue;
      }

      terminal.Caption = xml.GetAttribute("caption");
      terminal.MacAddress = xml.GetAttribute("mac");

      byte bytevalue = 0;
      // If type is missing, negative or above 255, parsing fails and leaves 0, which casts to
      // TerminalType.Unknown. An in-range number with no named member, such as 9, is cast through
      // unchanged.
      Byte.TryParse(xml.GetAttribute("type"), out bytevalue);
      terminal.TerminalType = (TerminalType)bytevalue;     

      bool boolvalue = false;
      if (Boolean.TryParse(xml.GetAttribute("roomcontrol"), out boolvalue))
      {
        terminal.IsRoomControl = boolvalue;
      }

      long longvalue;
      if (Int64.TryParse(xml.GetAttribute("usergrp"), out longvalue))
      {
        terminal.UserGroup = longvalue;
      }

      boolvalue = false;
      if (Boolean.TryParse(xml.GetAttribute("has_custom_homemenu"), out boolvalue))
      {
        terminal.HasCustomHomeMenu = boolvalue;
      }

      if (Int64.TryParse(xml.GetAttribute("homemenu"), out intvalue))
      {
        terminal.HomeMenu = intvalue;
      }

      boolvalue = false;
      if (Boolean.TryParse(xml.GetAttribute("allow_supermenu"), out boolvalue))
      {
        terminal.AllowSuperMenu = boolvalue;
      }

      int ivalue = 0;
      if (Int32.TryParse(xml.GetAttribute("return_home_time"), out ivalue))
      {
        terminal.ReturnToHomeTime = ivalue;
      }

      // Unlike every other attribute here, usertype is required. Enum.Parse throws if it is absent
      // or matches neither a member name nor a number, and that exception leaves Create; for
      // example "Admin" and "3" both give UserType.Admin.
      terminal.UserType = (UserType)Enum.Parse(typeof(UserType), xml.GetAttribute("usertype"));

      if (Int64.TryParse(xml.GetAttribute("co_lcid"), out intvalue))
      {
        terminal.CoLCID = intvalue;
      }

      if (Int64.TryParse(xml.GetAttribute("co_temperature"), out intvalue))
      {
        terminal.CoTemperature = intvalue;
      }

      if (Int64.TryParse(xml.GetAttribute("co_design"), out intvalue))
      {
        terminal.CoDesign = intvalue;
      }

      if (Int64.TryParse(xml.GetAttribute("co_userchange"), out intvalue))
      {
        terminal.CoUserChange = intvalue;
      }

      if (Int64.TryParse(xml.GetAttribute("shortcut1"), out intvalue))
      {
        terminal.Shortcut1 = intvalue;
      }

      if (Int64.TryParse(xml.GetAttribute("shortcut2"), out intvalue))
      {
        terminal.Shortcut2 = intvalue;
      }

      if (Int64.TryParse(xml.GetAttribute("shortcut3"), out intvalue))
      {
        terminal.Shortcut3 = intvalue;
      }

      if (Int64.TryParse(xml.GetAttribute("shortcut4"), out intvalue))
      {
        terminal.Shortcut4 = intvalue;
      }

      boolvalue = false;
      if (Boolean.TryParse(xml.GetAttribute("holdTKS"), out boolvalue))
      {
        terminal.HoldTKS = boolvalue;
      }

      terminal.Culture = xml.GetAttribute("culture");

      return terminal;
    }

    /// <summary>
    /// Several attribute names differ from those Create reads: caption is written as name, usergrp
    /// as user_group, usertype as user_type, co_* as tag_*, shortcutN as userN and holdTKS as
    /// holdtks. This element therefore cannot be passed back into Create unchanged.
    /// </summary>
    internal void Write(XmlTextWriter xml)
    {
      xml.WriteStartElement("terminal");
      xml.WriteAttributeString("id",                  ID.ToString());
      xml.WriteAttributeString("name",                Caption);
      xml.WriteAttributeString("mac",                 MacAddress);
      // Enums and booleans are written with ToString, which gives names and capitalised words. For
      // example, type comes out as "C19" where Create expects the byte "2", and roomcontrol comes
      // out as "True" or "False".
      xml.WriteAttributeString("type",                TerminalType.ToString());
      xml.WriteAttributeString("roomcontrol",         IsRoomControl.ToString());
      xml.WriteAttributeString("user_group",           UserGroup.ToString());
      xml.WriteAttributeString("user_type",           UserType.ToString());
      xml.WriteAttributeString("has_custom_homemenu", HasCustomHomeMenu.ToString());
      xml.WriteAttributeString("homemenu",            HomeMenu.ToString());
      xml.WriteAttributeString("allow_supermenu",     AllowSuperMenu.ToString());
      xml.WriteAttributeString("return_home_time",    ReturnToHomeTime.ToString());
      xml.WriteAttributeString("tag_lcid",            CoLCID.ToString());
      xml.WriteAttributeString("tag_temperature",     CoTemperature.ToString());
      xml.WriteAttributeString("tag_design",          CoDesign.ToString());
      xml.WriteAttributeString("tag_userchange",      CoUserChange.ToString());
      xml.WriteAttributeString("user1",               Shortcut1.ToString());
      xml.WriteAttributeString("user2",               Shortcut2.ToString());
      xml.WriteAttributeString("user3",               Shortcut3.ToString());
      xml.WriteAttributeString("user4",               Shortcut4.ToString());
      xml.WriteAttributeString("holdtks",             HoldTKS.ToString());
      xml.WriteAttributeString("culture",             Culture);
      xml.WriteEndElement();
    }

    /// <summary>
    /// Uses the same keys and string forms as the XML writer, so every value, numbers and booleans
    /// included, is a JSON string. The passed object must not already hold any of these keys,
    /// because JObject.Add throws on a duplicate property name.
    /// </summary>
    internal void Write(JObject terminal)
    {
      terminal.Add("id", ID.ToString());
      terminal.Add("name", Caption);
      terminal.Add("mac", MacAddress);
      terminal.Add("type", TerminalType.ToString());
      terminal.Add("roomcontrol", IsRoomControl.ToString());
      terminal.Add("user_group", UserGroup.ToString());
      terminal.Add("user_type", UserType.ToString());
      terminal.Add("has_custom_homemenu", HasCustomHomeMenu.ToString());
      terminal.Add("homemenu", HomeMenu.ToString());
      terminal.Add("allow_supermenu", AllowSuperMenu.ToString());
      terminal.Add("return_home_time", ReturnToHomeTime.ToString());
      terminal.Add("tag_lcid", CoLCID.ToString());
      terminal.Add("tag_temperature", CoTemperature.ToString());
      terminal.Add("tag_design", CoDesign.ToString());
      terminal.Add("tag_userchange", CoUserChange.ToString());
      terminal.Add("user1", Shortcut1.ToString());
      terminal.Add("user2", Shortcut2.ToString());
      terminal.Add("user3", Shortcut3.ToString());
      terminal.Add("user4", Shortcut4.ToString());
      terminal.Add("holdtks", HoldTKS.ToString());
      terminal.Add("culture", Culture);
    }

    /// <summary>
    /// Appends an entry with the same keys that User.Write(JArray) uses, so real users and
    /// terminals share one array. Here roomcontrol is "true" and userid is fixed at "0", whereas
    /// real users get "false" and their own number.
    /// </summary>
    internal void WriteAsUser(JArray users)
    {
      if (IsRoomControl)  // Only exports terminals that are also marked as room control
      {
        JObject user = new JObject();
        user.Add("roomcontrol", "true");
        user.Add("id", ID.ToString());
        user.Add("userid", "0");
        user.Add("group", UserGroup.ToString());
        user.Add("type", UserType.ToString());
        user.Add("name", Caption);
        // The login is built from the MAC address, for example "00:1a:2b:3c:4d:5e" becomes
        // "ROOM-CONTROL-00-1A-2B-3C-4D-5E". A null MacAddress throws at this point, but only for
        // room-control terminals.
        user.Add("login", "ROOM-CONTROL-" + MacAddress.Replace(':', '-').ToUpper());
        // These lowercase literals differ from User.Write, which emits saving_permission as "True"
        // or "False" through bool.ToString.
        user.Add("saving_permission", "false");
        user.Add("culture", Culture);

        users.Add(user);
      }
    }

    /// <summary>
    /// Formats as caption then id, for example "Lobby [42]"; a null Caption formats as empty, which
    /// gives " [42]".
    /// </summary>
    override public string ToString()
    {
      return string.Format("{0} [{1}]", Caption, ID);
    }
  }
}
