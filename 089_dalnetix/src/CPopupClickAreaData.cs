/*
 * Holds the settings of one clickable popup area read from an XML element: key, icon names,
 * position and size, and primary and secondary text with colors. Position and size come from a
 * design layout cell when one is found, else from a grid cell, else from the element's own
 * attributes. Subclasses can read extra attributes and child elements through the two virtual
 * hooks, and Clone copies every field.
 */
using System;
using System.Linq;
using System.Xml;
using dalnetix.UI;
using dalnetix.UI.Components;

namespace dalnetix { 
  public class CPopupClickAreaData {
    internal string myKey = null;
    internal string myLeft = null;
    internal string myTop = null;
    internal string myWidth = null;
    internal string myHeight = null;
    internal string myUpIconName = null;
    internal string myDownIconName = null;
    internal string mySecIconName = null;
    internal string mySecDownIconName = null;
    internal string myBackgroundIcon = null;
    internal string myOverlayIcon = null;
    
    internal string myIcon = null;
    internal string myPrimeText = null;
    internal string mySecText = null;
    internal string myColor = null;
    internal string mySecColor = null;
    internal string myColorDay = null;
    internal string mySecColorDay = null;
    internal CTextData myTextData = null;
    internal CTextData myExtTextData = null;

    //used at UI-Designer
    protected string layoutName = null;

    /// <summary>
    /// Used only by Clone.
    /// </summary>
    private CPopupClickAreaData() { }

    public CPopupClickAreaData(XmlReader reader) {
      loadXmlData(reader);
    }

    #region internals
    private void loadXmlData(XmlReader reader) {
      using(XmlReader subTree = reader.ReadSubtree()) {
        subTree.MoveToContent();
        if(subTree.HasAttributes) {
          myKey = subTree.GetAttribute("key");
          myUpIconName = subTree.GetAttribute("up_ico");
          myDownIconName = subTree.GetAttribute("down_ico");
          mySecIconName = subTree.GetAttribute("sec_ico");
          mySecDownIconName = subTree.GetAttribute("sec_down_ico");

          CDesignCell _iconLayout = null;

          //try to fill cell sizes from UI-Designer CELLS
          //NOTE we use the layout attribute to get the same size for all areaicons of same panel
          layoutName = subTree.GetAttribute("layout");
          if(!string.IsNullOrEmpty(layoutName)) {
            // A layout name with no '+' after its first character gets the grid attribute as a
            // prefix. Example: grid "g1" and layout "icons" become "g1+icons".
            if(layoutName.IndexOf('+') <= 0) layoutName = subTree.GetAttribute("grid") + "+" + layoutName;
            _iconLayout = CDesignLayouts._item.getLayoutCell(layoutName);
            if(_iconLayout != null) {
              // Optional cells with the .bg and .down suffixes supply the background and overlay
              // icons, and are looked up only when the main cell exists.
              CDesignCell dc = CDesignLayouts._item.getLayoutCell(layoutName + ".bg");
              if(dc != null) myBackgroundIcon = dc.Icon;

              dc = CDesignLayouts._item.getLayoutCell(layoutName + ".down");
              if(dc != null) myOverlayIcon = dc.Icon;
            }
          } else {
            //legecy use of grid
            layoutName = subTree.GetAttribute("grid");
            if (!string.IsNullOrEmpty(layoutName)) {
              // Here layoutName holds the grid name, which Clone also copies.
              _iconLayout = CDesignGrids._item.getGridCell(layoutName);
            }
          }
          if(_iconLayout != null) {
            // The cell's numbers become strings, so all sources fill the same string fields.
            myLeft = _iconLayout.Left.ToString();
            myTop = _iconLayout.Top.ToString();
            myWidth = _iconLayout.Width.ToString();
            myHeight = _iconLayout.Height.ToString();
          } else {
            //load left top width height from designxml
            myLeft = subTree.GetAttribute("left");
            myTop = subTree.GetAttribute("top");
            myWidth = subTree.GetAttribute("width");
            myHeight = subTree.GetAttribute("height");
          }
          // This hook runs only when the element has attributes.
          LoadAttributeAdditions(subTree);
        }
        if(!subTree.IsEmptyElement) {
          while(subTree.Read()) {
            switch(subTree.NodeType) {
            case XmlNodeType.Element:
              switch(subTree.Name) {
              // Sets both texts, their colors and the w.-prefixed day colors; CTextData reads its
              // own attributes from the same element.
              case "text":
                myPrimeText = subTree.GetAttribute("text");
                mySecText =   subTree.GetAttribute("sec_text");
                myColor =     subTree.GetAttribute("color");
                myColorDay =  subTree.GetAttribute("w.color");
                mySecColor =  subTree.GetAttribute("sec_color");
                mySecColorDay = subTree.GetAttribute("w.sec_color");
                myTextData =  new CTextData(subTree); //NOTE attribute font,font_size_modifier
                break;
              case "text_ext":
                myExtTextData = new CTextData(subTree); //NOTE attribute font,font_size_modifier
                break;
              default:
                // Unknown child elements go to LoadDataAdditions on their own subtree reader, so
                // an override cannot read past that element.
                using(XmlReader subReader = subTree.ReadSubtree()) LoadDataAdditions(subReader);
                break;
              }
              break;
            }
          }
        }
      }
    }
    /// <summary>
    /// Text data objects get their own copies through Clone; the other fields are strings and are
    /// assigned directly.
    /// </summary>
    public CPopupClickAreaData Clone() {
      CPopupClickAreaData ret = new CPopupClickAreaData();
      ret.myKey = myKey;
      ret.myLeft = myLeft;
      ret.myTop = myTop;
      ret.myWidth = myWidth;
      ret.myHeight = myHeight;
      ret.myUpIconName = myUpIconName;
      ret.myDownIconName = myDownIconName;
      ret.mySecIconName = mySecIconName;
      ret.mySecDownIconName = mySecDownIconName;

      ret.myBackgroundIcon = myBackgroundIcon;
      ret.myOverlayIcon = myOverlayIcon;

      ret.myIcon = myIcon;
      ret.myPrimeText = myPrimeText;
      ret.mySecText = mySecText;
      ret.myColor = myColor;
      ret.mySecColor = mySecColor;
      ret.myColorDay = myColorDay;
      ret.mySecColorDay = mySecColorDay;
      if(myTextData!=null) ret.myTextData = myTextData.Clone();
      if(myExtTextData != null) ret.myExtTextData = myExtTextData.Clone();

      ret.layoutName = layoutName;
      return ret;
    }
    /// <summary>
    /// Both hooks do nothing here; subclasses override them.
    /// </summary>
    protected virtual void LoadAttributeAdditions(XmlReader xml) { }
    protected virtual void LoadDataAdditions(XmlReader xml) { }
    #endregion

  }
}
