/*
 * A list entry frame that shows a two-line cell built from design data shared by all instances.
 * Start creates the cell from that data, and Stop clears it and drops it. The remaining methods
 * pass content changes straight to the cell, so they only work between a successful Start and
 * Stop.
 */
using dalnetix.UI.Cell;
using System;
using System.Xml;

namespace dalnetix.UI.Frame
{
  public class CListItemFrame : CFrame
  {
    protected class Data : CFrame.Data
    {
      public CTwinLineListCell.Data CellData { get; private set; }

      public Data(XmlReader xml)
        : base(xml)
      { }
      /// <summary>
      /// Reads to the end of the reader. Each cell element replaces the earlier cell data, so the
      /// last one wins, and all other elements are ignored.
      /// </summary>
      protected override void LoadDataAdditions(XmlReader xml)
      {
        while (xml.Read())
        {
          switch (xml.NodeType)
          {
            case XmlNodeType.Element:
              switch (xml.Name)
              {
                case @"cell":
                  this.CellData = new CTwinLineListCell.Data(xml);
                  break;
                default:
                  break;
              }
              break;
            default:
              break;
          }
        }
      }
    }

    /// <summary>
    /// Shared design data; LoadDesignData keeps the first load, and that call must happen before
    /// any Start.
    /// </summary>
    private static Data data;

    public CListItemFrame()
    {
      // nothing
    }
    public static void LoadDesignData(XmlReader xml)
    {
      if (data == null)
        data = new Data(xml);
    }
    public CTwinLineListCell Cell { get; private set; }
    /// <summary>
    /// Errors while creating the cell, including design data that was never loaded, are logged
    /// rather than thrown. Cell then stays null and the content methods below throw.
    /// </summary>
    public override void Start()
    {
      try
      {
        this.Cell = CTwinLineListCell.Create(CListItemFrame.data.CellData, this);
        Cell.Icon._visible = true;
      }
      catch (Exception e)
      {
        CLog.logError(this.GetType().FullName, e);
      }
    }
    /// <summary>
    /// Setting Cell to null makes a second Stop do nothing; if Clear throws, the error is logged
    /// and Cell stays set.
    /// </summary>
    public override void Stop()
    {
      try
      {
        if (this.Cell != null)
        {
          this.Cell.Clear();
          this.Cell = null;
        }
      }
      catch (Exception e)
      {
        CLog.logError(this.GetType().FullName, e);
      }
    }
    public void Load(CTwinLineListCell.Item item)
    {
      this.Cell.Load(item);
    }
    public void ClearContent()
    {
      this.Cell.ClearContent();
    }
    public void SetContent(string text1, string text2)
    {
      this.Cell.SetContent(text1, text2);
    }
    public void SetContent(string icon, string text1, string text2)
    {
      this.Cell.SetContent(icon, text1, text2);
    }
    public void HideContent()
    {
      this.Cell.HideContent();
    }
    public void ShowContent()
    {
      this.Cell.ShowContent();
    }
    public void ShowContent(string text1, string text2)
    {
      this.Cell.ShowContent(text1, text2);
    }
    public void ShowContent(string icon, string text1, string text2)
    {
      this.Cell.ShowContent(icon, text1, text2);
    }
  }
}
