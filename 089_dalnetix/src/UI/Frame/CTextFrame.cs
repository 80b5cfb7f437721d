/*
 * A scrollable text view made of an optional title, an action bar with navigation buttons, an
 * optional scroll bar indicator and a flow document. Its layout comes from design data shared by
 * all subclasses and loaded once through LoadDesignData. run builds the parts from that data and
 * wires the action bar's previous and next callbacks to line-wise scrolling. The document's
 * ScrollViewer only exists once the document has loaded, so scrolling, the scroll bar size and the
 * scroll buttons' state are set up in the Loaded handler and then updated on every scroll change.
 * The frame tracks its own vertical position in pixels and moves it by one document line height
 * per button press.
 */
using dalnetix.UI.Extension;
using dalnetix.UI.Panel;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Xml;

namespace dalnetix.UI.Frame
{
  public abstract class CTextFrame : CArea
  {
    public class Data : CArea.Data
    {
      public CTextData TitleData { get; protected set; }
      public CFlowDocumentView.Data DocumentData { get; protected set; }
      public CActionBar<CCustomClickArea, CCustomClickArea.Data>.Data ActionBarData { get; protected set; }
      public CPanelScrollData ScrollBarData { get; protected set; }

      public Data(XmlReader xml)
        : base(xml)
      { }
      /// <summary>
      /// Reads to the end of the reader. The document and bar elements are handed over as subtrees,
      /// so their parsers cannot read past the element. Unknown elements go to the base parser,
      /// also as subtrees, and a repeated element replaces the earlier data.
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
                case @"title":
                  this.TitleData = new CTextData(xml);
                  break;
                case @"document":
                  using (XmlReader subXml = xml.ReadSubtree())
                    this.DocumentData = new CFlowDocumentView.Data(subXml);
                  break;
                case @"bar":
                  using (XmlReader subXml = xml.ReadSubtree())
                    this.ActionBarData = new CActionBar<CCustomClickArea, CCustomClickArea.Data>.Data(subXml);
                  break;
                case @"scroll":
                  this.ScrollBarData = new CPanelScrollData(xml);
                  break;
                default:
                  using (XmlReader subXml = xml.ReadSubtree())
                    base.LoadDataAdditions(subXml);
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
    /// Shared by every text frame. The public constructor passes it to the base, so LoadDesignData
    /// must run before any instance is created.
    /// </summary>
    protected static Data data;

    private CText title;
    private CPanelScroll scrollBar;
    private CCustomActionBar actionBar;
    private CFlowDocumentView document;
    private ScrollViewer scroller;
    /// <summary>
    /// Scroll position in pixels kept by this frame. It is set from the document's top page padding
    /// on load, moved by OnNext and OnPrevious, and reset to 0 by AdjustNavigation.
    /// </summary>
    private double verticalPosition;

    public CTextFrame()
      : base(data)
    { }
    protected CTextFrame(Data data)
      : base(data)
    { }
    protected CText Title
    {
      get { return this.title; }
      private set { this.title = value; }
    }
    protected CPanelScroll ScrollBar
    {
      get { return this.scrollBar; }
      private set { this.scrollBar = value; }
    }
    protected CCustomActionBar ActionBar
    {
      get { return this.actionBar; }
      private set { this.actionBar = value; }
    }
    protected virtual CFlowDocumentView Document
    {
      get { return this.document; }
      set { this.document = value; }
    }
    protected ScrollViewer Scroller
    {
      get { return this.scroller; }
      set { this.scroller = value; }
    }
    protected double VerticalPosition
    {
      get { return this.verticalPosition; }
      set { this.verticalPosition = value; }
    }
    public abstract string Header { get; }
    public abstract string Content { get; }
    public static void LoadDesignData(XmlReader xml)
    {
      if (data == null)
        data = new Data(xml);
    }
    /// <summary>
    /// Builds the parts in order: the title if configured, the action bar with five callbacks, the
    /// scroll bar if configured, then the document. A failure is logged and leaves the parts built
    /// so far in place, where clear can still remove them.
    /// </summary>
    public virtual void run(Action<Point> onFinish, Action<Point> onAction1, Action<Point> onAction2)
    {
      base.run();
      try
      {
        if (data.TitleData != null)
          title = CText.create(data.TitleData, this);
        // action bar
        this.actionBar = new CCustomActionBar(data.ActionBarData);
        this.Children.Add(this.ActionBar);
        this.ActionBar.run(onFinish, onAction1, onAction2, this.OnPrevious, this.OnNext);
        // scroll bar
        if (data.ScrollBarData != null)
        {
          this.scrollBar = new CPanelScroll(data.ScrollBarData);
          this.Children.Add(this.ScrollBar);
          this.ScrollBar.run();
        }
        // flow document
        this.CreateDocument();
        // The Loaded subscription lets OnDocumentLoaded find the document's ScrollViewer, which
        // only appears once the document's template is applied.
        this.Document.Loaded += this.OnDocumentLoaded;
      }
      catch (Exception e) { CLog.logError(this.GetType().FullName, e); }
    }
    /// <summary>
    /// Each part is cleared, removed from Children and dropped. base.clear runs in finally, so the
    /// base is cleared even when a part's clear throws.
    /// </summary>
    public override void clear()
    {
      try
      {
        if (this.title != null)
        {
          this.title.clear();
          this.Children.Remove(this.title);
          this.title = null;
        }
        if (this.actionBar != null)
        {
          this.actionBar.clear();
          this.Children.Remove(this.ActionBar);
          this.actionBar = null;
        }
        if (this.scrollBar != null)
        {
          this.scrollBar.clear();
          this.Children.Remove(this.ScrollBar);
          this.scrollBar = null;
        }
        this.Children.Remove(this.Document);
        this.Document = null;
      }
      catch (Exception e) { CLog.logError(this.GetType().FullName, e); }
      finally
      {
        base.clear();
      }
    }
    /// <summary>
    /// Replaces the title text when a title exists, loads the content and scrolls back to the top.
    /// </summary>
    public virtual void Show(string title, string content)
    {
      if (this.title != null)
        this.title._text = title;
      this.PrepareText(content);
      this.AdjustNavigation();
    }
    public virtual void Hide()
    {
      // nothing yet
    }
    protected virtual void CreateDocument()
    {
      this.Document = new CFlowDocumentView(CTextFrame.data.DocumentData, this);
    }
    protected void PrepareText(string text)
    {
      this.Document.Body.Text = text;
    }
    protected virtual void View()
    {
      this.AdjustNavigation();
    }
    /// <summary>
    /// Acts only when the tracked position is above 0: it is reset and the view scrolled to the
    /// top. Example: after two next presses with a line height of 20, position 40 becomes 0.
    /// </summary>
    protected virtual void AdjustNavigation()
    {
      if (this.VerticalPosition > 0)
      {
        this.VerticalPosition = 0;
        if (this.scroller != null)
          this.scroller.ScrollToVerticalOffset(this.VerticalPosition);
      }
    }
    /// <summary>
    /// Moves one document line down by updating the tracked position in the same expression that
    /// passes it on; e.g. 20 becomes 40 with a line height of 20. The position is not bounded here,
    /// but AdjustScrollButtons turns the buttons off at either end.
    /// </summary>
    private void OnNext(Point point)
    {
      if (this.scroller != null)
        this.scroller.ScrollToVerticalOffset(this.verticalPosition += this.Document.Document.LineHeight);
    }
    private void OnPrevious(Point point)
    {
      if (this.scroller != null)
        this.scroller.ScrollToVerticalOffset(this.verticalPosition -= this.Document.Document.LineHeight);
    }
    /// <summary>
    /// If the document's visual tree holds no ScrollViewer, scrolling stays unwired, and OnNext and
    /// OnPrevious do nothing.
    /// </summary>
    private void OnDocumentLoaded(object sender, RoutedEventArgs args)
    {
      this.Scroller = this.Document.GetVisualChild<ScrollViewer>();
      if (this.Scroller != null)
      {
        this.VerticalPosition = this.Document.Document.PagePadding.Top;
        this.Scroller.ScrollChanged += this.OnScrollChanged;
        this.AdjustScrollBar();
        this.AdjustScrollButtons();
      }
    }
    private void OnScrollChanged(object sender, ScrollChangedEventArgs args)
    {
      if (this.VerticalPosition == 0)
      {
        // workaround das bei 0 der wert 1 zuuns gezogen wird
        this.AdjustScrollBar();
      }
      if (this.scrollBar != null)
        this.scrollBar._pos = (int)(this.VerticalPosition / this.Document.Document.LineHeight);
      this.AdjustScrollButtons();
    }
    /// <summary>
    /// Sizes the scroll bar in lines, passing the visible lines and the total lines, both rounded.
    /// Example: viewport 200, scrollable height 300 and line height 20 give calcSize(10, 25).
    /// </summary>
    private void AdjustScrollBar()
    {
      if (this.scroller != null
        && this.scrollBar != null)
      {
        this.scrollBar.calcSize(
          (int)Math.Round(this.scroller.ViewportHeight / this.Document.Document.LineHeight),
          (int)Math.Round((this.scroller.ViewportHeight + this.scroller.ScrollableHeight) / this.Document.Document.LineHeight));
      }
    }
    /// <summary>
    /// Action bar entry 4 is active only while the offset is above 0, so the view can move up.
    /// Entry 5 is active only while the offset is below the scrollable height, so the view can move
    /// down.
    /// </summary>
    private void AdjustScrollButtons()
    {
      if (this.scroller != null
        && this.actionBar != null)
      {
        this.actionBar[4].Active
          = this.scroller.VerticalOffset > 0;
        this.actionBar[5].Active
          = this.scroller.VerticalOffset < this.scroller.ScrollableHeight;
      }
    }
  }
}
