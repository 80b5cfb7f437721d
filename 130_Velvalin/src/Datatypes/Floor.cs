/*
 * Holds one floor read from XML attributes: its ID, parent floor ID, user-group value, caption and
 * visibility flags for several clients. Read does not touch ChildFloors or ChildRooms, which start
 * empty. A floor marked invisible is invisible in every client, while a visible floor reads each
 * client flag separately.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using Newtonsoft.Json.Linq;
using System.Linq;

namespace Velvalin.Datatypes
{
  public class Floor
  {
    private long id, parentID, userGroups;
    private bool isChild, isVisible, visibleInAndroid, visibleInNCP, visibleInIPhone, visibleInQC;

    public Floor()
    {
      this.ChildFloors = new List<Floor>();
      this.ChildRooms = new List<Room>();
      // All visibility flags default to true until Read runs.
      this.isVisible = true;
      this.visibleInAndroid = true;
      this.visibleInIPhone = true;
      this.visibleInQC = true;
      this.visibleInNCP = true;
    }

    public ICollection<Floor> ChildFloors { get; private set; }
    public ICollection<Room> ChildRooms { get; private set; }

    public long ID
    {
      get { return this.id; }
      set { this.id = value; }
    }
    public long ParentID
    {
      get { return this.parentID; }
      set { this.parentID = value; }
    }
    internal long UserGroups
    {
      get { return this.userGroups; }
      set { this.userGroups = value; }
    }
    public string Text { get; set; }

    public bool IsChild
    {
      get { return this.isChild; }
      set { this.isChild = value; }
    }

    internal bool IsVisible { get { return this.isVisible; } }
    internal bool VisibleInAndroid { get { return this.visibleInAndroid; } }
    internal bool VisibleInIPhone { get { return this.visibleInIPhone; } }
    internal bool VisibleInQC { get { return this.visibleInQC; } }
    internal bool VisibleInNCP { get { return this.visibleInNCP; } }

    /// <summary>
    /// Returns the first floor with that ID, or null when the collection is null or nothing
    /// matches.
    /// </summary>
    public static Floor GetFloorByID(long id, ICollection<Floor> floors)
    {
      if (floors == null)
        return null;

      return floors.FirstOrDefault(x => x.ID == id);
    }

    public override string ToString()
    {
      return this.Text + " [" + ID + "]";
    }

    internal void Read(XmlReader xml)
    {
      if (xml.HasAttributes)
      {
        this.Text = xml.GetAttribute("caption");
        // A failed numeric parse leaves 0 in the field. For example, a floor without a floorid
        // attribute has ParentID 0.
        long.TryParse(xml.GetAttribute("id"), out this.id);
        long.TryParse(xml.GetAttribute("usergrps"), out this.userGroups);
        long.TryParse(xml.GetAttribute("floorid"), out this.parentID);
        // bool.TryParse accepts only true or false, in any letter case. Anything else, including a
        // missing attribute, keeps the floor visible.
        if (!bool.TryParse(xml.GetAttribute("visible"), out this.isVisible)) this.isVisible = true;
        // Hiding the floor forces every client flag to false, whatever the per-client attributes
        // say.
        if (this.isVisible == true)
        {
          // Each client flag defaults to true when its attribute is missing or not a boolean.
          if (!bool.TryParse(xml.GetAttribute("qc"), out this.visibleInQC)) this.visibleInQC = true;
          if (!bool.TryParse(xml.GetAttribute("gipc"), out this.visibleInIPhone)) this.visibleInIPhone = true;
          if (!bool.TryParse(xml.GetAttribute("gac"), out this.visibleInAndroid)) this.visibleInAndroid = true;
          if (!bool.TryParse(xml.GetAttribute("ncp"), out this.visibleInNCP)) this.visibleInNCP = true;
        }
        else
        {
          this.visibleInQC = false;
          this.visibleInIPhone = false;
          this.visibleInAndroid = false;
          this.visibleInNCP = false;
        }
      }
    }
  }
}
