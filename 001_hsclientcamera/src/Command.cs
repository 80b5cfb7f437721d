/*
 * Reads one button's text, tag number, operation and value from a cmd element; when invoked, it
 * writes or toggles that tag through the environment. Errors raised while invoking are logged, not
 * thrown.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Xml;
using dalnetix;

namespace hs_client_camera
{
  internal class Command
  {
    public Command(XmlReader xml)
    {
      LoadData(xml);
    }

    [SuppressMessage("ReSharper", "InconsistentNaming")]
    private int myTagId;
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    private int myType;
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    private double myValue;
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    private string myText;

    public string Text
    {
      get { return myText; }
      internal set { myText = value; }
    }

    public void callCmd()
    {
      try
      {
        // Only tag IDs above zero act. Type 1 writes myValue and type 2 toggles with it; 0 or any
        // other type does nothing.
        if (myTagId > 0)
        {
          switch (myType)
          {
            case 1:
              CQuadEnvironment._item.writeTagNum(myTagId, myValue);
              break;
            case 2:
              CQuadEnvironment._item.toggleTagNum(myTagId, myValue);
              break;
          }
        }
      }
      catch (Exception exc) { CLog.logError(GetType().FullName, exc); }
    }

    private void LoadData(XmlReader xml)
    {
      xml.MoveToContent();
      if (xml.HasAttributes)
      {
        myText = xml.GetAttribute("text");
        string tmp = xml.GetAttribute("tag");
        if (tmp != null)
        {
          // A non-numeric tag throws here and escapes the constructor.
          myTagId = int.Parse(tmp);
        }
        tmp = xml.GetAttribute("op");
        if (tmp != null)
        {
          // Matching is case-insensitive; an unknown op leaves myType at 0, so callCmd ignores the
          // button.
          switch (tmp.ToLower())
          {
            case "set":
              myType = 1;
              break;
            case "toggle":
              myType = 2;
              break;
          }
        }
        tmp = xml.GetAttribute("value");
        if (tmp != null)
        {
          // Invariant culture is tried first so "1.5" parses on any locale; the current-culture
          // fallback throws if that also fails.
          if (!double.TryParse(tmp, NumberStyles.Float, CultureInfo.InvariantCulture, out myValue))
          {
            myValue = double.Parse(tmp);
          }
        }
      }
    }
  }
}
