/*
 * Carries one browser entry read from XML attributes and writes it out as an XML "browser" element
 * or as properties on a JSON object, with the same keys in both. The user-group mask is looked up
 * through Usergroups.GetGroupsForBrowser at write time. UrlMode picks the URLs to write: mode 1
 * writes only url0, and any other mode writes url1 to url5.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using Newtonsoft.Json.Linq;
using Velvalin.OutputFiles;

namespace Velvalin.Datatypes
{
  public class Browser
  {
    private string caption;
    private bool sb;

    public Browser()
    {
      // Mode 1 is kept when the urlmode attribute is missing or not an integer.
      this.UrlMode = 1;
      this.caption = string.Empty;
    }

    internal long ID { get; private set; }
    internal int UrlMode { get; private set; }
    internal string Url0 { get; set; }
    internal string Url1 { get; set; }
    internal string Url2 { get; set; }
    internal string Url3 { get; set; }
    internal string Url4 { get; set; }
    internal string Url5 { get; set; }

    internal void Read(XmlReader xml)
    {
      long tmp;
      // ID stays 0 when the id attribute is missing or not a long.
      if (long.TryParse(xml.GetAttribute("id"), out tmp))
        this.ID = tmp;

      int tmpInt;
      if (int.TryParse(xml.GetAttribute("urlmode"), out tmpInt))
        this.UrlMode = tmpInt;

      // GetAttribute returns null for a missing attribute, so the caption and URLs may be null
      // after reading. A null caption replaces the constructor's empty string.
      this.caption = xml.GetAttribute("caption");
      this.Url0 = xml.GetAttribute("url0");
      this.Url1 = xml.GetAttribute("url1");
      this.Url2 = xml.GetAttribute("url2");
      this.Url3 = xml.GetAttribute("url3");
      this.Url4 = xml.GetAttribute("url4");
      this.Url5 = xml.GetAttribute("url5");

      // Only a case-insensitive "true" sets the flag; a missing attribute counts as false.
      this.sb = (xml.GetAttribute("sb") ?? string.Empty).ToLower() == "true";

    }
    internal void Write(XmlTextWriter xml)
    {
      xml.WriteStartElement("browser");

      // The caption is written under "text" and the ID under "key", not under the names they were
      // read from.
      xml.WriteAttributeString("text", this.caption);
      xml.WriteAttributeString("key", this.ID.ToString());
      xml.WriteAttributeString("urlmode", this.UrlMode.ToString());

      ulong usergroup = Usergroups.GetGroupsForBrowser(this.ID);
      xml.WriteAttributeString("group", usergroup.ToString());

      // Written as "1" or "0", although it is read as "true".
      xml.WriteAttributeString("sb", this.sb ? "1" : "0");

      if (this.UrlMode == 1)
      {
        xml.WriteAttributeString("url0", this.Url0);
      }
      else
      {
        xml.WriteAttributeString("url1", this.Url1);
        xml.WriteAttributeString("url2", this.Url2);
        xml.WriteAttributeString("url3", this.Url3);
        xml.WriteAttributeString("url4", this.Url4);
        xml.WriteAttributeString("url5", this.Url5);
      }

      xml.WriteEndElement();
    }

    /// <summary>
    /// Mirrors the XML writer. JObject.Add throws if the target object already holds one of these
    /// keys.
    /// </summary>
    internal void Write(JObject browser)
    {
      browser.Add("text", this.caption);
      browser.Add("key", this.ID.ToString());
      browser.Add("urlmode", this.UrlMode.ToString());

      ulong usergroup = Usergroups.GetGroupsForBrowser(this.ID);
      browser.Add("group", usergroup.ToString());

      browser.Add("sb", this.sb ? "1" : "0");

      if (this.UrlMode == 1)
      {
        browser.Add("url0", this.Url0);
      }
      else
      {
        browser.Add("url1", this.Url1);
        browser.Add("url2", this.Url2);
        browser.Add("url3", this.Url3);
        browser.Add("url4", this.Url4);
        browser.Add("url5", this.Url5);
      }

    }
  }
}
