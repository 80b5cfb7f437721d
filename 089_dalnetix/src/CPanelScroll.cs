/*
 * Builds a scroll indicator from XML. CPanelScrollData reads the panel geometry, the background
 * icon data and the mark icon data as raw strings, and CPanelScroll parses them into a Canvas.
 * After construction, run creates both icons on the canvas. calcSize then derives the mark's
 * height and travel from the visible and total item counts, and setting _pos moves the mark.
 * calcSize and calcMarkPos use icoMark directly, so run has to come first.
 */
using System;
using System.Xml;
using System.Windows.Controls;
using System.Windows;

namespace dalnetix {
  public class CPanelScrollData {
    internal string myLeft = null;
    internal string myTop = null;
    internal string myWidth = null;
    internal string myHeight = null;
    internal CIconVectorData icoBg = null;
    internal CIconVectorData icoMark = null;

    // Offset and range for mark
    internal string scrollTop = null;
    internal string scrollHeight = null;
    internal string scrollRange = null;

    public CPanelScrollData(XmlReader _xml) {
      LoadData(_xml);
    }


    private void LoadData(XmlReader _xml) {

      // Reads only the current element's subtree, so the caller's reader ends on this element; any
      // missing attribute leaves its field null.
      using (XmlReader _reader = _xml.ReadSubtree()) {
        _reader.MoveToContent();
        if (_reader.HasAttributes) {
          myLeft = _reader.GetAttribute("left");
          myTop = _reader.GetAttribute("top");
          myWidth = _reader.GetAttribute("width");
          myHeight = _reader.GetAttribute("height");
        }
        if (!_reader.IsEmptyElement) {
          while (_reader.Read()) {
            switch (_reader.NodeType) {
              case XmlNodeType.Element: {
                  switch (_reader.Name) {
                    case "ico_bg": {
                        icoBg = new CIconVectorData(_reader);
                        break;
                      }
                    // The mark element carries both the scroll geometry (top, height, range) and
                    // the mark icon, which is built from the same reader.
                    case "mark": {
                        scrollTop = _reader.GetAttribute("top");
                        scrollHeight = _reader.GetAttribute("height");
                        scrollRange = _reader.GetAttribute("range");
                        icoMark = new CIconVectorData(_reader);
                        break;
                      }
                  }
                  break;
                }
            }
          }
        }
      }
    }
  }

  public class CPanelScroll : Canvas {
    private int myLeft;
    private int myTop;
    private int myWidth;
    private int myHeight;

    private int scrollTop;
    private int scrollHeight;
    private int scrollRange = 0;

    // intern calculation helper
    private int markSize;
    /// <summary>
    /// markSize is the mark's height; markSlide is how far its top may move below scrollTop.
    /// </summary>
    private int markSlide;

    private int viewSize =0;
    private int dataSize =0;

    private CIconVector icoBg = null;
    private CIconVector icoMark = null;
    private CIconVectorData icoBgData = null;
    private CIconVectorData icoMarkData = null;

    public CPanelScroll(CPanelScrollData _data) {
      loadData(_data);
    }

    /// <summary>
    /// Fits the panel to the parent's height minus both offsets and rescales the range so the
    /// configured height outside the range stays fixed. Example: parent 400 with offsets 20 and 30
    /// gives height 350; a configured height of 200 with range 150 leaves 50, so the range becomes
    /// 300.
    /// </summary>
    public CPanelScroll(Canvas parent, double top_offset, double bottom_offset, CPanelScrollData _data) {
      loadData(_data);
      myHeight = (int)(parent.Height - (bottom_offset + top_offset));
      Height = myHeight;
      myTop = (int)top_offset;
      SetValue(Canvas.TopProperty, (double)myTop);
      if (_data.icoMark != null && _data.myHeight != null && _data.scrollRange != null) {
        scrollRange = myHeight - (int.Parse(_data.myHeight) - int.Parse(_data.scrollRange));
      }
    }

    public int ScrollRange {
      get { return scrollRange; }
      internal set { scrollRange = value; }
    }


    /// <summary>
    /// A parse error is logged and skips every assignment after it, leaving those fields at their
    /// defaults.
    /// </summary>
    private void loadData(CPanelScrollData _data) {
      try {
        if (_data.myLeft != null) {
          this.myLeft = int.Parse(_data.myLeft);
        }
        if (_data.myTop != null) {
          this.myTop = int.Parse(_data.myTop);
        }
        if (_data.myWidth != null) {
          this.myWidth = int.Parse(_data.myWidth);
        }
        if (_data.myHeight != null) {
          this.myHeight = int.Parse(_data.myHeight);
        }
        // --- set up panel geometry ---
        Width = myWidth;
        Height = myHeight;
        SetValue(Canvas.LeftProperty, (double)myLeft);
        SetValue(Canvas.TopProperty, (double)myTop);

        icoBgData = _data.icoBg;
        icoMarkData = _data.icoMark;
        // Scroll geometry is only read when a mark icon is configured.
        if (_data.icoMark != null) {
          if (_data.scrollTop != null) {
            scrollTop = int.Parse(_data.scrollTop);
          }
          if (_data.scrollHeight != null) {
            scrollHeight = int.Parse(_data.scrollHeight);
          }
          if (_data.scrollRange != null) {
            scrollRange = int.Parse(_data.scrollRange);
          }
        }
      } catch (Exception _ex) {
        CLog.logError(this.GetType().FullName, _ex);
      }
    }

    /// <summary>
    /// Creates the icons from the data kept by loadData.
    /// </summary>
    public void run() {
      try {
        icoBg = CIconVector.create(icoBgData, this);
        icoMark = CIconVector.create(icoMarkData, this);
      } catch (Exception _ex) {
        CLog.logError(this.GetType().FullName, _ex);
      }
    }

    /// <summary>
    /// Calls clear on each icon and drops the references, so run can build them again.
    /// </summary>
    public void clear() {
      try {
        if (icoBg != null) {
          icoBg.clear();
          icoBg = null;
        }
        if (icoMark != null) {
          icoMark.clear();
          icoMark = null;
        }
      } catch (Exception _ex) {
        CLog.logError(this.GetType().FullName, _ex);
      }

    }

    /// <summary>Calculate _mark size and slider position.</summary>
    /// <param name="_viewSize">size of visible items</param>
    /// <param name="_dataSize">number of all data items, which are clamped</param>
    // Calculate:
    // - marker height
    // - marker position
    public void calcSize(int _viewSize, int _dataSize) {
      try {
        viewSize = _viewSize;
        dataSize = _dataSize;
        if (dataSize > viewSize) {
          // Integer math. Example: scrollHeight 10, range 100, view 20, data 80 gives markSize 10
          // + 2000/80 = 35 and markSlide 10 + 100 - 35 = 75.
          markSize = scrollHeight + ((scrollRange * viewSize) / dataSize);
          markSlide = scrollHeight + scrollRange - markSize;
        } else {
          markSize = scrollHeight + scrollRange;
          markSlide = 0;
        }
        calcMarkPos();
      } catch (Exception _ex) {
        CLog.logError(this.GetType().FullName, _ex);
      }
    }

    private void calcMarkPos() {
      icoMark._height = markSize;
      if (markSlide > 0) {
        // Maps the item position onto the travel. Example: data 80, view 20, slide 75, position 30
        // gives round(30/60 * 75) = round(37.5) = 38. Positions beyond dataSize - viewSize are
        // clamped to the bottom.
        int _markTop = (int)Math.Round((posItems / (double)(dataSize - viewSize)) * markSlide);
        if (_markTop > markSlide) {
          _markTop = markSlide;
        }
        icoMark.SetValue(Canvas.TopProperty, (double)(scrollTop + _markTop));
      } else {
        icoMark.SetValue(Canvas.TopProperty, (double)scrollTop);
      }
    }

    /// <summary>
    /// Before run creates the mark, only the value is stored; calcSize uses it later.
    /// </summary>
    public int _pos {
      get { return posItems; }
      set {
        posItems = value;
        if (icoMark != null) {
          calcMarkPos();
        }
      }
    }
    private int posItems;
  }
}
