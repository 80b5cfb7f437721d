/*
 * Parses a slider XML element into the settings CSlider reads: the type, which parts are drawn,
 * icon names and knob size from the layout cells, and position and size. Geometry comes first from
 * the parent layout cell and is then overridden by explicit left, top, width and height
 * attributes. The reader is advanced over the whole element. Any exception is logged, and the
 * properties keep whatever was filled so far.
 */
using System;
using System.Xml;

namespace dalnetix.UI.Components
{
    public class CSliderData
    {
        /// <summary>
        /// Stays 0 when the element has no usable type attribute, since it is assigned only after a
        /// successful parse.
        /// </summary>
        internal int Type { get; set; }
        internal int Left { get; set; }
        internal int Top { get; set; }
        internal int Width { get; set; }
        internal int Height { get; set; }
        internal int KnobDimension { get; set; }
        internal string iconBG { get; set; }
        internal string iconBar { get; set; }
        internal string iconKnob { get; set; }
        /// <summary>
        /// When true, CSlider gets no icon name for that part.
        /// </summary>
        internal bool drawingBG { get; set; }
        internal bool drawingBar { get; set; }
        internal bool drawingKnob { get; set; }

        public CSliderData(XmlReader reader)
        {
            this.loadXmlData(reader);
        }

        private void loadXmlData(XmlReader reader)
        {
            // _type drives the choice of layout cells. It stays 1 when the attribute is missing
            // but becomes 0 when parsing fails; both choose the vertical cells.
            int _type = 1;
            string attribute = null;
            CDesignCell _cell = null;
            try
            {
                // Working on a subtree reader keeps every read inside this element.
                using (XmlReader _reader = reader.ReadSubtree())
                {
                    _reader.MoveToContent();
                    if (_reader.HasAttributes)
                    {
                        attribute = _reader.GetAttribute("type");
                        if (!String.IsNullOrEmpty(attribute))
                        {
                            if (int.TryParse(attribute, out _type))
                            {
                                this.Type = _type;
                            }
                        }
                        bool _drawingBG = false;
                        attribute = _reader.GetAttribute("drawing_bg");
                        if (!String.IsNullOrEmpty(attribute))
                        {
                            // An unparsable value leaves false, since TryParse writes false on
                            // failure.
                            bool.TryParse(attribute, out _drawingBG);
                        }
                        this.drawingBG = _drawingBG;
                        bool _drawingBar = false;
                        attribute = _reader.GetAttribute("drawing_bar");
                        if (!String.IsNullOrEmpty(attribute))
                        {
                            bool.TryParse(attribute, out _drawingBar);
                        }
                        this.drawingBar = _drawingBar;
                        bool _drawingKnob = false;
                        attribute = _reader.GetAttribute("drawing_knob");
                        if (!String.IsNullOrEmpty(attribute))
                        {
                            bool.TryParse(attribute, out _drawingKnob);
                        }
                        this.drawingKnob = _drawingKnob;
                        var layoutXmlParentCell = default(CDesignCell);
                        string layoutName = _reader.GetAttribute("layout");
                        if (!String.IsNullOrEmpty(layoutName))
                        {
                            // A layout name without a '+' after its first character gets the grid
                            // attribute as a prefix. Grid "main" and layout "vol" give "main+vol";
                            // with no grid attribute the result is "+vol".
                            if (layoutName.IndexOf('+') <= 0)
                            {
                                layoutName = _reader.GetAttribute("grid") + '+' + layoutName;
                            }
                            layoutXmlParentCell = CDesignLayouts._item.getLayoutCell(layoutName);
                            if (layoutXmlParentCell != null)
                            {
                                // Vertical types read the "_v" cells and take the knob height.
                                // Other types read the "_h" cells and take the knob width, for
                                // example "main+vol.knob_h".
                                if (_type <= 2)
                                {
                                    this.iconBG = CDesignLayouts._item.getLayoutCell(layoutName + ".bg_v").Icon;
                                    this.iconBar = CDesignLayouts._item.getLayoutCell(layoutName + ".bar_v").Icon;
                                    _cell = CDesignLayouts._item.getLayoutCell(layoutName + ".knob_v");
                                    this.iconKnob = _cell.Icon;
                                    this.KnobDimension = _cell.Height;
                                }
                                else
                                {
                                    this.iconBG = CDesignLayouts._item.getLayoutCell(layoutName + ".bg_h").Icon;
                                    this.iconBar = CDesignLayouts._item.getLayoutCell(layoutName + ".bar_h").Icon;
                                    _cell = CDesignLayouts._item.getLayoutCell(layoutName + ".knob_h");
                                    this.iconKnob = _cell.Icon;
                                    this.KnobDimension = _cell.Width;
                                }
                            }
                        }
                        // Parent cell geometry is applied first so that the explicit attributes
                        // below can override any of the four values.
                        if (layoutXmlParentCell != null)
                        {
                            this.Left = layoutXmlParentCell.Left;
                            this.Top = layoutXmlParentCell.Top;
                            this.Width = layoutXmlParentCell.Width;
                            this.Height = layoutXmlParentCell.Height;
                        }
                        int _result = 0;
                        // Attributes that are missing or not numbers leave the current value in
                        // place.
                        if (int.TryParse(_reader.GetAttribute("left"), out _result))
                        {
                            this.Left = _result;
                        }
                        if (int.TryParse(_reader.GetAttribute("top"), out _result))
                        {
                            this.Top = _result;
                        }
                        if (int.TryParse(_reader.GetAttribute("width"), out _result))
                        {
                            this.Width = _result;
                        }
                        if (int.TryParse(_reader.GetAttribute("height"), out _result))
                        {
                            this.Height = _result;
                        }
                    }
                    if (_reader.IsEmptyElement)
                    {
                        return;
                    }
                    // Reads through the rest of the element, so any child content is skipped.
                    while (_reader.Read())
                    {
                    }
                }
            }
            catch (Exception e)
            {
                CLog.logError(0, "QUAD", "layout for <slider>: invalid data", e);
            }
        }
    }
}
