/*
 * Lays out a canvas cell whose size and position come from a Data record parsed from XML, with an
 * optional vector border. Data.LoadData reads the numeric attributes and builds the border from a
 * "border" child. It hands every other child element, as its own subtree, to the virtual
 * LoadDataAdditions hook, so subclasses can extend parsing without repeating the loop. Initialize
 * stores the Data and applies it as width, height and canvas offsets; Run reads that stored Data
 * to create the border, and Clear tears it down. HideContent and ShowContent act on whatever
 * children the cell holds at that moment.
 */
using System;
using System.Xml;
using System.Windows;
using System.Windows.Controls;

using dalnetix.UI.Extension;

namespace dalnetix.UI.Cell
{
  public class CCell : Canvas
  {
    public class Item
    {
      public Item()
      { }

      public Item(int id)
      {
        this.ID = id;
      }

      public int ID { get; set; }
    }

    public class Data
    {
      private int left;
      private int top;
      private int width;
      private int height;
      private int slots;

      public Data()
      { }

      public Data(XmlReader xml) { this.LoadData(xml); }

      public CIconVectorData BorderData { get; private set; }

      public int Left { get { return this.left; } }
      public int Top { get { return this.top; } }
      public int Width { get { return this.width; } }
      public int Height { get { return this.height; } }
      public int Slots { get { return this.slots; } }

      protected internal void LoadData(XmlReader xml)
	    {
        xml.MoveToContent();

        if(xml.HasAttributes)
        {
          // TryParse writes 0 into the field when an attribute is missing or is not an integer, so
          // each geometry value defaults to 0 instead of throwing.
          int.TryParse(xml.GetAttribute("left"), out left);
          int.TryParse(xml.GetAttribute("top"), out top);
          int.TryParse(xml.GetAttribute("width"), out width);
          int.TryParse(xml.GetAttribute("height"), out height);
          int.TryParse(xml.GetAttribute("slots"), out slots);
        }

        // Walks every remaining node of the reader; only element nodes are handled, and all other
        // node types fall through the outer switch.
        while(xml.Read())
        {
          switch(xml.NodeType)
          {
            case XmlNodeType.Element:
              switch(xml.Name)
              {
                case "border":
                  this.BorderData = new CIconVectorData(xml);
                  break;

                default:
                  // Disposing the subtree reader leaves the outer reader on that element's end
                  // tag, so this loop does not visit its descendants a second time.
                  using (XmlReader subtree = xml.ReadSubtree())
                  {
                    this.LoadDataAdditions(subtree);
                  }
                break;
              }
              break;
          }
        }
	    }

      /// <summary>
      /// Called once per unrecognised child element with a reader limited to that element; the base
      /// implementation ignores it.
      /// </summary>
      protected virtual void LoadDataAdditions(XmlReader xml)
      { }
    }

    private Data data;

		private CIconVector border;

		public CCell()
		{ }

		/// <summary>
		/// Places the cell at the Top stored in its data; the two-argument constructor lets callers
		/// stack the same data at other offsets.
		/// </summary>
		public CCell(Data data) : this(data, data.Top) { }

		public CCell(Data data, int top)
		{
			this.Initialize(data, top);
		}

    /// <summary>
    /// The top argument positions the border inside the cell; any exception is logged rather than
    /// rethrown.
    /// </summary>
    public virtual void Run(int top)
    {
		  try
			{
			  if(this.data.BorderData != null)
				{
					this.border = new CIconVector(this.data.BorderData);
          this.border.SetValue(Canvas.TopProperty, (double) top);
					this.border.run(this);
				}
			}
      catch(Exception ex)
      { CLog.logError(this.GetType().FullName, ex); }
    }

    public virtual void Clear()
    {
		  try
			{
			  if(this.border != null)
          {
            this.border.clear();
            this.border = null;
          }
			}
      catch(Exception ex)
      { CLog.logError(this.GetType().FullName, ex); }
    }

    /// <summary>
    /// Applies the Collapse extension to every child, including the border created by Run.
    /// </summary>
    public virtual void HideContent()
    {
      foreach(var child in this.Children)
      {
        ((UIElement) child).Collapse();
      }
    }

    public virtual void ShowContent()
    {
      foreach(var child in this.Children)
      {
        ((UIElement) child).Enable();
      }
    }

    /// <summary>
    /// Run reads the stored data, so this must have run before Run is called.
    /// </summary>
    protected internal void Initialize(Data data, int top)
    {
		  this.data = data;

      this.Width = data.Width;
      this.Height = data.Height;
      this.SetValue(Canvas.LeftProperty, (double) data.Left);
      this.SetValue(Canvas.TopProperty, (double) top);
    }
  }
}
