/*
 * Shows one styled run of text in a read-only flow document with no scroll bars, placed at fixed
 * coordinates on a Canvas. Data reads position, size, colors for the dark and light themes, font,
 * line height, padding and alignment from an element's attributes. It then hands each child
 * element's subtree to LoadDataAdditions for subclasses. The constructor applies these values in a
 * fixed order, builds one Paragraph holding one Run, and adds the view to the parent panel.
 * Callers fill in the text through Body, and the static Theme, shared by every view, picks which
 * color set Restyle applies.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Documents;

#region Extensions

using System.Xml;
using System.Globalization;
using System.Windows.Controls;
using dalnetix.Core.Extension;
using dalnetix.Data;
using dalnetix.UI.Util;

#endregion

namespace dalnetix.UI.Panel
{
    public class CFlowDocumentView : FlowDocumentScrollViewer
    {
        #region Models

        public class Data
        {
            #region Attributes

            /// <summary>
            /// Font table id; 0 or less means no font, and in that case fontSize falls back to 10
            /// when it is not given.
            /// </summary>
            int fontID;

            double fontSize;

            double lineHeight;

            #endregion

            #region Constructors

            public Data(XmlReader xml)
            {
                // Nothing else in Data assigns these scroll modes, so every view hides both scroll
                // bars.
                HorizontalScrollBarMode = ScrollBarVisibility.Hidden;
                VerticalScrollBarMode = ScrollBarVisibility.Hidden;

                LoadData(xml);
            }

            #endregion

            #region Properties

            public Coordinate Coordinate
            {
                get;
                private set;
            }

            public string BackgroundColor
            {
                get;
                private set;
            }

            public string BackgroundColorDay
            {
                get;
                private set;
            }

            public int FontID
            {
                get
                {
                    return fontID;
                }
                private set
                {
                    fontID = value;
                }
            }

            public double FontSize
            {
                get
                {
                    return fontSize;
                }
                private set
                {
                    fontSize = value;
                }
            }

            public string FontColor
            {
                get;
                private set;
            }

            public string FontColorDay
            {
                get;
                private set;
            }

            public double LineHeight
            {
                get
                {
                    return lineHeight;
                }
                private set
                {
                    lineHeight = value;
                }
            }

            public Thickness PagePadding
            {
                get;
                private set;
            }

            public TextAlignment TextAlignment
            {
                get;
                private set;
            }

            public ScrollBarVisibility HorizontalScrollBarMode
            {
                get;
                private set;
            }

            public ScrollBarVisibility VerticalScrollBarMode
            {
                get;
                private set;
            }

            #endregion

            #region Methods

            protected void LoadData(XmlReader xml)
            {
                xml.MoveToContent();

                // Without attributes, Coordinate stays null and every other value keeps its
                // default.
                if (xml.HasAttributes)
                {
                    int left;
                    int.TryParse(xml.GetAttribute("left"), out left);

                    int top;
                    int.TryParse(xml.GetAttribute("top"), out top);

                    int width;
                    int.TryParse(xml.GetAttribute("width"), out width);

                    int height;
                    int.TryParse(xml.GetAttribute("height"), out height);

                    // Missing or non-numeric coordinates become 0, because TryParse writes 0 when
                    // it fails.
                    this.Coordinate = new Coordinate(left, top, width, height);

                    this.BackgroundColor = xml.GetAttribute("color");
                    // The "w." attributes hold the light-theme colors, which Restyle uses in place
                    // of the dark ones.
                    this.BackgroundColorDay = xml.GetAttribute("w.color");

                    this.FontColor = xml.GetAttribute("fontColor");
                    this.FontColorDay = xml.GetAttribute("w.fontColor");

                    int.TryParse(xml.GetAttribute("font"), out fontID);

                    // InvariantCulture makes "10.5" parse the same way on every system locale. The
                    // 10.0 fallback applies only when there is no usable font id: font="3" with no
                    // fontSize leaves fontSize at 0 so the font's own size is kept, while no font
                    // and no fontSize give 10.
                    if (!double.TryParse(xml.GetAttribute("fontSize"), NumberStyles.Number, CultureInfo.InvariantCulture, out fontSize) && fontID <= 0)
                    {
                        this.fontSize = 10.0;
                    }

                    // A missing or unreadable lineHeight becomes 12.
                    if (!double.TryParse(xml.GetAttribute("lineHeight"), NumberStyles.Number, CultureInfo.InvariantCulture, out lineHeight))
                    {
                        this.lineHeight = 12.0;
                    }

                    this.PagePadding = XmlWpfConversionUtils.CreateThickness(xml.GetAttribute("padding"));

                    this.TextAlignment = this.TextAlignment.Parse<TextAlignment>(xml.GetAttribute("alignment"));
                }

                while (xml.Read())
                {
                    switch (xml.NodeType)
                    {
                        case XmlNodeType.Element:

                            // Each child element gets its own subtree, so an override reads only
                            // that element.
                            using (XmlReader subtreeReader = xml.ReadSubtree())
                            {
                                LoadDataAdditions(subtreeReader);
                            }

                            break;
                    }
                }
            }

            protected virtual void LoadDataAdditions(XmlReader xml)
            {
            }

            #endregion
        }

        #endregion

        #region Attributes
        /// <summary>
        /// Kept for Restyle, which reads the color pairs after construction.
        /// </summary>
        private Data data;

        private Paragraph paragraph;

        private Run body;
        #endregion

        #region Constructors

        public CFlowDocumentView()
        {
            // Each view owns a new FlowDocument, so the data constructor can set document
            // properties straight away.
            Document = new FlowDocument();
        }

        public CFlowDocumentView(Data data, System.Windows.Controls.Panel parent)
            : this()
        {
            // Hold data (just in case it will need to be passed along)
            this.data = data;

            // Uses the Canvas attached properties, so the placement only takes effect when parent
            // is a Canvas.
            this.SetValue(Canvas.LeftProperty, data.Coordinate.Left);
            this.SetValue(Canvas.TopProperty, data.Coordinate.Top);

            this.Width = data.Coordinate.Width;
            this.Height = data.Coordinate.Height;

            Document.LineHeight = data.LineHeight;
            Document.PagePadding = data.PagePadding;
            Document.TextAlignment = data.TextAlignment;

            // Size sources apply in order and the later one wins: first the font table entry, then
            // an explicit fontSize; a font of size 14 with fontSize="12" gives 12.
            if (data.FontID > 0)
            {
                CFontItem font = CFonts.getFont(data.FontID);
                if (font != null)
                {
                    this.FontSize = font.Size;
                    this.Foreground = new SolidColorBrush(font.Color);
                }
            }

            if (data.FontSize > 0)
            {
                this.FontSize = data.FontSize;
            }

            // Theme colors are applied after the font, so a given fontColor overrides the font
            // entry's color.
            this.Restyle(Theme);

            Document.FontFamily = CText.getFontFamily();
            // Copied after all the size steps, so the document uses the final size.
            Document.FontSize = FontSize;

            this.paragraph = new Paragraph();
            this.body = new Run();

            InitializeSetttings();

            this.paragraph.Inlines.Add(this.body);

            Document.Blocks.Add(this.paragraph);

            // The view is in parent.Children once this constructor returns.
            parent.Children.Add(this);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Static, so one setting covers every view; it is read only in the constructor, so
        /// changing it later needs Restyle on each existing view.
        /// </summary>
        public static ThemeMode Theme
        {
            get;
            set;
        }

        public Paragraph Paragraph
        {
            get
            {
                return this.paragraph;
            }
        }

        public Run Body
        {
            get
            {
                return this.body;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Any value other than light uses the dark colors. A null background leaves the current
        /// brush, and the font color also skips empty strings. It reads the stored data, so it
        /// needs a view built from Data.
        /// </summary>
        public void Restyle(ThemeMode theme)
        {
            BrushConverter brushConverter = new BrushConverter();

            switch (theme)
            {
                default:
                case ThemeMode.dark:
                    if (this.data.BackgroundColor != null)
                    {
                        // ConvertFromString accepts WPF color strings such as "#FF202020" or
                        // "Black".
                        Document.Background = brushConverter.ConvertFromString(this.data.BackgroundColor) as Brush;
                    }
                    if (!string.IsNullOrEmpty(data.FontColor))
                    {
                        this.Foreground = brushConverter.ConvertFromString(this.data.FontColor) as Brush;
                    }
                    break;

                case ThemeMode.light:
                    if (this.data.BackgroundColorDay != null)
                    {
                        Document.Background = brushConverter.ConvertFromString(this.data.BackgroundColorDay) as Brush;
                    }
                    if (!string.IsNullOrEmpty(data.FontColorDay))
                    {
                        this.Foreground = brushConverter.ConvertFromString(this.data.FontColorDay) as Brush;
                    }
                    break;
            }
        }
        private void InitializeSetttings()
        {
            // With selection off and the scroll bars set from the data, the view is display-only.
            this.IsSelectionEnabled = false;

            this.HorizontalScrollBarVisibility = this.data.HorizontalScrollBarMode;
            this.VerticalScrollBarVisibility = this.data.VerticalScrollBarMode;
        }

        #endregion
    }
}
