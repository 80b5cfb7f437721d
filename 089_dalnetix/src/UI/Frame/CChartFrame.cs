/*
 * Builds and controls a frame whose child is a bar chart. The CreateChartFrame factories create
 * the frame and a CBarChartFrame from the same XML. Initialize then links the two and copies in
 * the frame icon, the bar color and the two series icons. Design data shared by all instances is
 * loaded once through LoadDesignData and supplies the fallback icon. The icon is set from IconName
 * when design data is applied, replaced by the configured icon when one exists, and filled from
 * the shared design icon at Start only if it is still empty.
 */
using dalnetix.UI.Cell;
using dalnetix.UI.Extension;
using dalnetix.UI.Module;
using dalnetix.UI.Module.Chart;
using dalnetix.UI.Panel;
using System.Windows;
using System.Xml;

namespace dalnetix.UI.Frame
{
  public class CChartFrame : CChildControllerFrame
  {
    /// <summary>
    /// Design data carrying the icon attribute of the frame's XML element.
    /// </summary>
    protected class Data : CBasicFrame.Data
    {
      public string Icon { get; protected set; }

      public Data(XmlReader xml)
        : base(xml)
      { }
      protected override void LoadAttributeAdditions(XmlReader xml)
      {
        this.Icon = xml.GetAttribute(@"icon");
      }
    }

    /// <summary>
    /// Shared by every CChartFrame; the first LoadDesignData call wins and later calls are ignored.
    /// SetDefaultIcon reads its Icon, so it must be loaded before Start reaches a frame whose icon
    /// is still empty.
    /// </summary>
    private static Data data;
    private BarChartFrame child;
    /// <summary>
    /// Prefix for the caption's localisation key; it stays null when the constructor without it is
    /// used, and SetLabelL10NKey then leaves the label alone.
    /// </summary>
    private string l10nPrefix;

    public CChartFrame(XmlReader xml, Tiler<CFrame>.Design design, DISPLAY_TYPE type) : base(xml)
    {
      this.Design = design;
      this.DisplayType = type;
    }
    public CChartFrame(XmlReader xml, Tiler<CFrame>.Design design, DISPLAY_TYPE type, string l10nPrefix)
      : this(xml, design, type)
    {
      this.l10nPrefix = l10nPrefix;
    }
    /// <summary>
    /// The assigned frame must be a BarChartFrame, because otherwise the field becomes null and
    /// setting Controller throws. Assigning also makes this frame the chart's controller.
    /// </summary>
    public override CFrame Child
    {
      get { return this.child; }
      set { this.child = value as BarChartFrame; this.child.Controller = this; }
    }
    public string IconName { get; set; }
    public static CChartFrame CreateChartFrame(XmlReader xml, Tiler<CFrame>.Design design, DISPLAY_TYPE type,
      LAYOUT_TYPE layout, string frameIcon, BAR_COLOR color, string chartIcon1, string chartIcon2)
    {
      CChartFrame frame = new CChartFrame(xml, design, type);
      CBarChartFrame barChart = new CBarChartFrame(xml, layout, false);
      CChartFrame.Initialize(frame, barChart, frameIcon, color, chartIcon1, chartIcon2);
      return frame;
    }
    public static CChartFrame CreateChartFrame(XmlReader xml, Tiler<CFrame>.Design design, DISPLAY_TYPE type,
      LAYOUT_TYPE layout, string frameIcon, BAR_COLOR color, string chartIcon1, string chartIcon2, string l10nPrefix)
    {
      CChartFrame frame = new CChartFrame(xml, design, type, l10nPrefix);
      CBarChartFrame barChart = new CBarChartFrame(xml, layout, false);
      CChartFrame.Initialize(frame, barChart, frameIcon, color, chartIcon1, chartIcon2);
      return frame;
    }
    /// <summary>
    /// Links child and controller first, then copies the frame icon name and the chart's bar color
    /// and series icon names.
    /// </summary>
    private static void Initialize(CChartFrame frame, CBarChartFrame barChart,
      string frameIcon, BAR_COLOR color, string chartIcon1, string chartIcon2)
    {
      frame.Child = barChart;
      frame.IconName = frameIcon;
      barChart.BarColor = color;
      barChart.IconNameSerial1 = chartIcon1;
      barChart.IconNameSerial2 = chartIcon2;
    }
    public static void LoadDesignData(XmlReader xml)
    {
      if (data == null)
        data = new Data(xml);
    }
    protected override void ApplyCustomDesignData()
    {
      base.ApplyCustomDesignData();
      this.SetDesignIcon();
    }
    protected override void ApplyConfigurationData()
    {
      base.ApplyConfigurationData();
      this.SetLabelL10NKey();
      this.SetConfigurationIcon();
    }
    /// <summary>
    /// After the base start, closing the chart is routed into this frame's OnFinish, and the
    /// fallback icon is applied if none is set yet.
    /// </summary>
    public override void Start()
    {
      base.Start();
      if (this.child != null)
      {
        this.child.OnClose = OnFinish;
        this.SetDefaultIcon();
      }
    }
    /// <summary>
    /// The chart is shown after the frame itself; OnFinish likewise clears the chart after the base
    /// finish.
    /// </summary>
    protected override void Show(Point point)
    {
      base.Show(point);
      this.child.show();
    }
    protected override void OnFinish(int value)
    {
      base.OnFinish(value);
      this.child.clear();
    }
    /// <summary>
    /// The label text becomes the key prefix + ID + ".name" only when localisation is on, a prefix
    /// and a caption exist and there is a label. Example: prefix "chart." and ID 7 give
    /// "chart.7.name".
    /// </summary>
    private void SetLabelL10NKey()
    {
      if (CQuadEnvironment._item.UseL10N
        && this.configuration != null
        && !string.IsNullOrEmpty(this.l10nPrefix)
        && !string.IsNullOrEmpty(this.configuration.Caption)
        && this.LabelCaption != null)
        this.LabelCaption._text = l10nPrefix + this.ID + ".name";
    }
    private void SetDesignIcon()
    {
      if (this.Icon != null)
        this.Icon._icon = this.IconName;
    }
    private void SetConfigurationIcon()
    {
      if (this.configuration != null
        && !string.IsNullOrEmpty(this.configuration.Icon)
        && this.Icon != null)
        this.Icon._icon = this.configuration.Icon;
    }
    /// <summary>
    /// Uses the shared design icon only if neither design nor configuration has set an icon before.
    /// </summary>
    private void SetDefaultIcon()
    {
      if (this.Icon != null
        && string.IsNullOrEmpty(this.Icon._icon))
        this.Icon._icon = data.Icon;
    }
  }
}
