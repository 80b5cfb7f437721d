/*
 * Builds label/value rows on a canvas from one shared Data record parsed from XML. Data reads
 * geometry attributes, an optional orientation, and text and separator definitions from
 * "txt_label", "txt_value" and "ico_separator" elements. CreateLines makes slots rows, each offset
 * by Data.Height downward or upward from Data.Top, and marks the bottom-most row Last. Only then
 * does it add and run each row, so Run can leave out that row's separator. Load fills and shows a
 * row's texts, ClearContent hides them, and ClearLines tears the rows down and removes them from
 * the parent.
 */
using System;
using System.Xml;
using System.Windows.Controls;

using dalnetix.UI.Extension;
using dalnetix.UI.Util;

namespace dalnetix.UI.Cell
{
	public sealed class CLine : Canvas
  {
		public sealed class Data
		{
			private int left;
			private int top;
			private int width;
			private int height;
			private int slots;

			public Data(XmlReader xml) { this.LoadData(xml); }

      public CTextData LabelData { get; private set; }

      public CTextData ValueData { get; private set; }

      public CIconVectorData SeparatorData { get; private set; }

      public Orientation Orientation { get; private set; }

			public int Left { get { return this.left; } }
			public int Top { get { return this.top; } }
			public int Width { get { return this.width; } }
			public int Height { get { return this.height; } }
			public int Slots { get { return this.slots; } }

		  private void LoadData(XmlReader xml)
	    {
				xml.MoveToContent();

				if(xml.HasAttributes)
				{
					int.TryParse(xml.GetAttribute("left"), out this.left);
					int.TryParse(xml.GetAttribute("top"), out this.top);
					int.TryParse(xml.GetAttribute("width"), out this.width);
					int.TryParse(xml.GetAttribute("height"), out this.height);
					int.TryParse(xml.GetAttribute("slots"), out this.slots);

          // Enum.Parse accepts the member names and throws ArgumentException for any other text;
          // without the attribute, Orientation keeps its default value, Top.
          if(xml.GetAttribute("orientation") != null)
            this.Orientation = (Orientation) Enum.Parse(typeof(Orientation), xml.GetAttribute("orientation"));
				}

				// The loop visits every descendant, so these names match at any depth, and unknown
				// elements are stepped into rather than skipped as a whole.
				while(xml.Read())
				{
					switch(xml.NodeType)
					{
						case XmlNodeType.Element:
							switch(xml.Name)
							{
								case "txt_label": this.LabelData = new CTextData(xml); break;
								case "txt_value": this.ValueData = new CTextData(xml); break;
                case "ico_separator": this.SeparatorData = new CIconVectorData(xml); break;
							}
							break;
					}
				}
	    }
		}

		/// <summary>
		/// Direction in which CreateLines stacks rows away from Data.Top.
		/// </summary>
		public enum Orientation : byte
		{
			Top,
			Bottom
		}

    private Data data;

    /// <summary>
    /// The overloads without an orientation argument use Top, not the Orientation parsed into Data.
    /// </summary>
    public static CLine[] CreateLines(Canvas parent, Data data)
    { return CreateLines(parent, data, data.Slots, Orientation.Top); }

    public static CLine[] CreateLines(Canvas parent, Data data, int slots)
    { return CreateLines(parent, data, slots, Orientation.Top); }

    public static CLine[] CreateLines(Canvas parent, Data data, Orientation orientation)
    { return CreateLines(parent, data, data.Slots, orientation); }

    public static CLine[] CreateLines(Canvas parent, Data data, int slots, Orientation orientation)
    {
	    // A slots value of 0 gives an empty array and adds nothing; a negative count throws
	    // OverflowException when the array is allocated.
	    CLine[] lines = new CLine[slots];

			if(lines.Length > 0)
			{
        CLine line = new CLine(data);

        switch(orientation)
        {
          // Rows grow downward: Top 10, Height 20 and 3 slots give tops 10, 30 and 50, and the row
          // at 50, the last one created, becomes Last.
          case Orientation.Top:
	          lines[0] = line;

						if(lines.Length > 1)
						{
							int top = data.Top;
							int height = data.Height;

						  for(int i = 1; i < slots; i++)
							{
								top += height;
								line = new CLine(data, top);
								lines[i] = line;
							}
						}

		        line.Last = true;
            break;

          // The row at Data.Top goes in the final slot and is Last, and earlier slots stack
          // upward, so Top 100, Height 20 and 3 slots give 60, 80 and 100.
          case Orientation.Bottom:
	          lines[slots - 1] = line;
            line.Last = true;

						if(lines.Length > 1)
						{
							int top = data.Top;
							int height = data.Height;

						  for(int i = slots - 2; i >=0; i--)
							{
								top -= height;
								line = new CLine(data, top);
								lines[i] = line;
							}
						}
	          break;
        }

				// Rows are added and run only after Last is set, because Run reads Last to decide
				// whether to create the separator.
				for(int i = 0; i < slots; i++)
				{
	        line = lines[i];
		      parent.Children.Add(line);
					line.Run();
				}
			}

			return lines;
    }

    /// <summary>
    /// Each row is cleared before it is removed and its slot is set to null; the array keeps its
    /// length.
    /// </summary>
    public static void ClearLines(Canvas parent, CLine[] lines)
    {
	    if(lines != null && lines.Length > 0)
			{
			  for(int i = 0; i < lines.Length; i++)
				{
					lines[i].Clear();
			    parent.Children.Remove(lines[i]);
					lines[i] = null;
				}
			}
    }

		public CLine(Data data) : this(data, data.Top) { }

		public CLine(Data data, int top)
		{
			this.data = data;

			this.SetValue(Canvas.LeftProperty, (double) data.Left);
			this.SetValue(Canvas.TopProperty, (double) top);
      this.Width = data.Width;
      this.Height = data.Height;
		}

    public CText Label { get; private set; }

    public CText Value { get; private set; }

    public CIconVector Separator { get; private set; }

    public bool Last { get; set; }

    /// <summary>
    /// Each part is created only when its data was parsed, and the Last row gets no separator.
    /// </summary>
    public void Run()
    {
      try
      {
        if(this.data.LabelData != null)
        {
          this.Label = new CText(this.data.LabelData);
          this.Label.run(this);
        }

        if(this.data.ValueData != null)
        {
          this.Value = new CText(this.data.ValueData);
          this.Value.run(this);
        }

        if(this.data.SeparatorData != null && !this.Last)
        {
          this.Separator = new CIconVector(this.data.SeparatorData);
          this.Separator.run(this);
        }
      }
      catch(Exception ex)
      { CLog.logError(this.GetType().FullName, ex); }
    }

    public void Clear()
    {
      try
      {
        if(this.Label != null)
        {
          this.Label.clear();
          this.Label = null;
        }

        if(this.Value != null)
        {
          this.Value.clear();
          this.Value = null;
        }

        if(this.Separator != null)
        {
          this.Separator.clear();
          this.Separator = null;
        }
      }
      catch(Exception ex)
      { CLog.logError(this.GetType().FullName, ex); }
    }

	  /// <summary>
	  /// The separator is only disabled, not removed, so Load can show it again.
	  /// </summary>
	  public void ClearContent()
	  {
			CCanvasUtils.ClearContent(this.Label, this.Value);

		  if(this.Separator != null)
			  this.Separator.Disable();
	  }

	  /// <summary>
	  /// Does nothing unless both strings are non-null. It relies on Run having created Label and
	  /// Value, and it enables the separator only on rows that are not Last.
	  /// </summary>
	  public void Load(string label, string value)
	  {
		  if(label != null && value != null)
      {
        this.Label._text = label;
        this.Value._text = value;
        this.Label.Enable();
        this.Value.Enable();

		    if(this.Separator != null && !this.Last)
					this.Separator.Enable();
      }
	  }
	}
}
