/*
 * Reads one function from XML: first the element's attributes, then every nested functiondevice
 * element. The devices are exposed through a read-only view that wraps the internal list, so
 * devices added during Read show through FunctionDevices.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using Newtonsoft.Json.Linq;
using System.Linq;
using Velvalin.OutputFiles;

namespace Velvalin.Datatypes
{
  public class Function
  {
    private List<FunctionDevice> functionDevices;
    private bool useRoomText;

    public Function()
    {
      this.functionDevices = new List<FunctionDevice>();
      this.FunctionDevices = new System.Collections.ObjectModel.ReadOnlyCollection<FunctionDevice>(this.functionDevices);
    }

    internal string ID { get; private set; }
    internal string Caption { get; private set; }

    internal string BackgroundImage { get; private set; }
    internal string Key { get; private set; }

    internal bool UseRoomText { get { return this.useRoomText; } }

    internal System.Collections.ObjectModel.ReadOnlyCollection<FunctionDevice> FunctionDevices { get; private set; }

    /// <summary>
    /// Returns null for a null collection or when no ID matches; the IDs are compared ordinally.
    /// </summary>
    public static Function GetFunctionByID(string id, ICollection<Function> functions)
    {
      if (functions == null)
        return null;

      return functions.FirstOrDefault(x => x.ID == id);
    }

    internal void Read(XmlReader xml)
    {
      // Moves the reader onto the element so that its attributes can be read.
      xml.MoveToContent();

      if (xml.HasAttributes)
      {
        this.Caption = xml.GetAttribute("caption");
        this.ID = xml.GetAttribute("id");
        // A missing or invalid useroomtext attribute leaves the flag false.
        bool.TryParse(xml.GetAttribute("useroomtext"), out this.useRoomText);

        this.BackgroundImage = xml.GetAttribute("bg");
        this.Key = xml.GetAttribute("key");
      }

      // Loops until the reader has no more nodes, not just until this element closes. Every
      // functiondevice element met on the way is added, and all other nodes are skipped.
      while (xml.Read())
      {
        switch (xml.NodeType)
        {
          case XmlNodeType.Element:
            switch (xml.Name)
            {
              case "functiondevice":
                FunctionDevice functiondevice = new FunctionDevice();
                functiondevice.Read(xml);
				this.functionDevices.Add(functiondevice);
                break;
            }
            break;
        }
      }
    }
  }
}
