/*
 * Extends the list cell with a clickable line area tied to a popup and parsed from a "click_line"
 * element. The nested Data overrides the parsing hook, claims "click_line" and forwards everything
 * else to the base hook. The cell keeps its own typed reference to this Data next to the base one.
 * Run(key, top) builds the border through the base and then the click line, and Load copies an
 * item's text, active state and icon into the line and icon.
 */
using System;
using System.Xml;
using System.Windows.Controls;

using dalnetix.UI.Extension;

namespace dalnetix.UI.Cell
{
    using Panel = System.Windows.Controls.Panel;
  public class CClickableListCell : CListCell
  {
    public new class Data : CListCell.Data
    {
      public Data() { }

      public Data(XmlReader xml) : base(xml) { }

      public CPopupClickAreaData LineData { get; set; }

      protected override void LoadDataAdditions(XmlReader xml)
      {
        while(xml.Read())
        {
          switch(xml.NodeType)
          {
            case XmlNodeType.Element:
              switch(xml.Name)
              {
                // The subtree reader's first Read lands on the child element itself, so this
                // matches a direct child of the cell element.
                case "click_line":
                  this.LineData = new CPopupClickAreaData(xml);
                  break;

                default:
                  // Any other element, including ones nested inside this subtree, is passed down
                  // to the base class's handler.
                  using(XmlReader subtree = xml.ReadSubtree())
                  {
                    base.LoadDataAdditions(subtree);
                  }
                  break;
              }
              break;
          }
        }
      }
    }

    private Data data;
    private IPopupBase popup;

    private CPopupClickArea line;

    public CClickableListCell()
    { }

    public CClickableListCell(IPopupBase popup, Data data) : this(popup, data, data.Top) { }

    public CClickableListCell(IPopupBase popup, Data data, int top) : base(data, top)
		{
			this.Initialize(popup, data, top);
		}

    /// <summary>
    /// Data-less cells use the parameterless constructor. The cell joins the parent before it runs,
    /// and the one-argument Run called here resolves to the inherited overload, not Run(key, top).
    /// </summary>
    public static CClickableListCell Create(IPopupBase popup, Data data, Panel parent)
	  {
	    CClickableListCell cell = data != null ? new CClickableListCell(popup, data) : new CClickableListCell();
	    parent.Children.Add(cell);
			cell.Run(0);

		  return cell;
	  }

    public CPopupClickArea Line
		{
			get { return this.line; }
			protected set { this.line = value; }
		}

    /// <summary>
    /// A new two-argument overload, not an override; the key is written into the click area's _key
    /// field before the area is run.
    /// </summary>
    public virtual void Run(int key, int top)
    {
	    base.Run(top);

		  try
			{
			  if(this.data.LineData != null)
				{
				  this.line = new CPopupClickArea(popup, this.data.LineData);
          this.line._key = key;
          this.line.SetValue(Canvas.TopProperty, (double) top);
					this.line.run(this);
				}
			}
      catch(Exception ex)
      { CLog.logError(this.GetType().FullName, ex); }
    }

    public override void Clear()
    {
	    base.Clear();

		  try
			{
			  if(this.line != null)
          {
            this.line.clear();
            this.line = null;
          }
			}
      catch(Exception ex)
      { CLog.logError(this.GetType().FullName, ex); }
    }

    /// <summary>
    /// The line is disabled first, so a null item leaves it hidden; a non-null item sets its text,
    /// sets the secondary state when the item is inactive, and enables it again.
    /// </summary>
    public override void Load(CListCell.Item item)
    {
	    base.Load(item);
	    if(this.line != null)
	      this.line.Disable();

	    if(item != null)
      {
        if(this.line != null)
        {
          this.line._text = item.Text;
          this.line._secState = !item.Active;
	        this.line.Enable();
        }

		    if(this.Icon != null)
			  {
          this.Icon._icon = item.Icon;
          this.Icon._enabled = item.Active;
			  }
      }
    }

    /// <summary>
    /// Uses the inherited two-argument Initialize for geometry, then records the popup and this
    /// class's own Data reference, which Run reads for LineData.
    /// </summary>
    protected internal void Initialize(IPopupBase popup, Data data, int top)
    {
	    this.Initialize(data, top);
	    this.popup = popup;
      this.data = data;
    }
  }
}
