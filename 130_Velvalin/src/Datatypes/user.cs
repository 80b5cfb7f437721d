/*
 * Loads users from XML into a list shared across the process and writes them out as XML or JSON.
 * Users.Read walks the reader and calls User.Create for each user element, appending the result to
 * Users.Instances. Both Write methods iterate that list, and each User.Write skips users whose
 * VisibleInList is false. The JSON writer also appends room-control terminals from
 * Terminals.Instances to the same array.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Newtonsoft.Json.Linq;

namespace Velvalin.Datatypes
{
  public static class Users
  {
    /// <summary>
    /// The list is created once and shared. Nothing in this class clears it, so each call to Read
    /// appends to whatever earlier calls loaded.
    /// </summary>
    static Users()
    {
      Instances = new List<User>();
    }

    public static ICollection<User> Instances { get; private set; }

    /// <summary>
    /// After MoveToContent, the loop reads to the end of the reader and turns every element named
    /// user, at any depth, into a User. Other elements are skipped, and duplicate user elements
    /// become duplicate entries.
    /// </summary>
    internal static void Read(XmlReader xml)
    {
      xml.MoveToContent();

      while (xml.Read())
      {
        if (xml.NodeType == XmlNodeType.Element)
        {
          switch ((xml.Name))
          {
            case "user": //Read Users
              // The reader is still on the start element here, so Create can read its attributes.
              User user = User.Create(xml);
              Instances.Add(user);
              break;
          }
        }
      }
    }

    /// <summary>
    /// Hidden users are skipped inside User.Write, so the users element can be written empty.
    /// </summary>
    internal static void Write(XmlTextWriter xml)
    {
      xml.WriteStartElement("users");
      foreach (User user in Instances)
      {
        user.Write(xml);
      }
      xml.WriteEndElement();
    }

    /// <summary>
    /// The array holds all visible users in list order, followed by room-control terminals.
    /// project.Add throws if project already has a users key.
    /// </summary>
    internal static void Write(JObject project)
    {
      JArray users = new JArray();
      foreach (User user in Instances)
      {
        user.Write(users);
      }
      foreach (Terminal terminal in Terminals.Instances)
      {
        terminal.WriteAsUser(users);
      }
      project.Add("users", users);
    }
  }

  public class User
  {
    /// <summary>
    /// Create replaces these empty defaults with raw attribute values, which are null when an
    /// attribute is missing.
    /// </summary>
    public User()
    {
      Caption  = string.Empty;
      Name     = string.Empty;
      Password = string.Empty;
    }

    public long ID { get; private set; }
    public string Caption { get; private set; }
    public string Name { get; private set; }
    public string Password { get; private set; }
    public long UserGroup { get; private set; }
    public bool PasswordSavingPermission { get; private set; }
    public UserType UserType { get; private set;}
    public int UserNo { get; private set; }
    public bool su { get; private set; }
    public bool rsy { get; private set; }
    public bool rsu { get; private set; }
    public bool rno { get; private set; }
    public string Culture { get; private set; }
    public bool VisibleInList { get; private set; }
    public bool ExportIOT { get; private set; }

    /// <summary>
    /// Numbers and booleans that fail to parse keep their defaults, and the r* flags accept only
    /// "true". usertype is mandatory, so one bad user element makes Users.Read throw.
    /// </summary>
    internal static User Create(XmlReader xml)
    {
      User user = new User();
      long intvalue;
      if (Int64.TryParse(xml.GetAttribute("id"), out intvalue))
      {
        user.ID = intvalue;
      }

      user.Caption = xml.GetAttribute("caption");
      user.Name = xml.GetAttribute("name");
      user.Password = xml.GetAttribute("pw");

      int iValue;
      if (Int32.TryParse(xml.GetAttribute("userid"), out iValue))
      {
        user.UserNo = iValue;
      }

      user.UserType = (UserType)Enum.Parse(typeof(UserType), xml.GetAttribute("usertype"));

      // su is derived, not read: it is true only for System and Admin, so usertype "Normal" gives
      // false.
      if (user.UserType == UserType.System || user.UserType == UserType.Admin)
      {
        user.su = true;
      }
      else
      {
        user.su = false;
      }

      // Compared case-insensitively to "true"; a missing value or any other text, such as "1" or
      // "yes", gives false.
      user.rsy = (xml.GetAttribute("rsy") ?? string.Empty).ToLower() == "true" ? true : false;
      user.rsu = (xml.GetAttribute("rsu") ?? string.Empty).ToLower() == "true" ? true : false;
      user.rno = (xml.GetAttribute("rno") ?? string.Empty).ToLower() == "true" ? true : false;

      long longvalue;
      if (Int64.TryParse(xml.GetAttribute("usergrp"), out longvalue))
      {
        user.UserGroup = longvalue;
      }

      user.PasswordSavingPermission = false;
      Boolean boolvalue;
      if (Boolean.TryParse(xml.GetAttribute("saving_permission"), out boolvalue))
      {
        user.PasswordSavingPermission = boolvalue;
      }

      user.Culture = xml.GetAttribute("culture");

      // A user is visible unless visible_in_list parses as false; a missing or unparsable value
      // keeps true. export_iot works the opposite way and defaults to false.
      user.VisibleInList = true;
      boolvalue = false;
      if (Boolean.TryParse(xml.GetAttribute("visible_in_list"), out boolvalue))
      {
        user.VisibleInList = boolvalue;
      }
      user.ExportIOT = false;
      boolvalue = false;
      if (Boolean.TryParse(xml.GetAttribute("export_iot"), out boolvalue))
      {
        user.ExportIOT = boolvalue;
      }

      // The log line carries only caption and ID, through ToString.
      Logger.LogInfo("READ user: " + user.ToString());

      return user;
    }

    /// <summary>
    /// Writes only id, group, culture and Caption (as name). The login name, password, type and
    /// flags are not written.
    /// </summary>
    internal void Write(XmlTextWriter xml)
    {
      if (VisibleInList)
      {
        xml.WriteStartElement("user");
        xml.WriteAttributeString("id", ID.ToString());
        xml.WriteAttributeString("group", UserGroup.ToString());
        xml.WriteAttributeString("name", Caption);
        xml.WriteAttributeString("culture", Culture);
        xml.WriteEndElement();
      }
    }

    /// <summary>
    /// login holds Name while name holds Caption. saving_permission comes from bool.ToString, so it
    /// is "True" or "False".
    /// </summary>
    internal void Write(JArray users)
    {
      if (VisibleInList)
      {
        JObject user = new JObject();
        user.Add("roomcontrol", "false");
        user.Add("id", ID.ToString());
        user.Add("userid", UserNo.ToString());
        user.Add("group", UserGroup.ToString());
        user.Add("name", Caption);
        user.Add("login", Name);
        user.Add("type", UserType.ToString());
        user.Add("saving_permission", PasswordSavingPermission.ToString());
        user.Add("culture", Culture);

        users.Add(user);
      }
    }

    /// <summary>
    /// Linear search of Usergroups.Instances that returns the first group whose ID equals
    /// UserGroup. It returns null when none matches, for example UserGroup 0 with no group of ID 0.
    /// </summary>
    internal Usergroup GetUsergroup()
    {
      foreach (Usergroup group in Usergroups.Instances)
      {
        if (group.ID == UserGroup)
        {
          return group;
        }
      }
      return null;
    }

    /// <summary>
    /// Formats as caption then id, for example "Admin [7]"; a null Caption formats as empty.
    /// </summary>
    override public string ToString()
    {
      return string.Format("{0} [{1}]", Caption, ID);
    }
  }
}
