/*
 * Builds a borderless text box on a panel from an XML-described layout. Data reads position, size,
 * colour, font and alignment attributes. The constructor applies them, resolves the font ID
 * through the font table and adds the box to the given parent.
 */
using dalnetix.Core.Extension;
using dalnetix.UI.Util;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml;

namespace dalnetix.UI.Panel
{
    public sealed class CTextBox : TextBox
    {
        #region Public Structs
        public sealed class Data
        {
            public Coordinate Coordinate { get; private set; }
            public string BackgroundColor { get; private set; }
            public int FontID { get; private set; }
            public double FontSize { get; private set; }
            public bool Editable { get; private set; }
            public TextWrapping WrapMode { get; private set; }
            public TextAlignment TextAlignment { get; private set; }
            public ScrollBarVisibility HorizontalScrollBarMode { get; private set; }
            public ScrollBarVisibility VerticalScrollBarMode { get; private set; }
            public Data(XmlReader xml)
            {
                // Defaults for wrapping and scroll bars; LoadData never changes them, so every box
                // gets these values.
                WrapMode = TextWrapping.Wrap;
                HorizontalScrollBarMode = ScrollBarVisibility.Hidden;
                VerticalScrollBarMode = ScrollBarVisibility.Auto;
                LoadData(xml);
            }
            private void LoadData(XmlReader xml)
            {
                xml.MoveToContent();
                if (xml.HasAttributes)
                {
                    double size = 0;
                    int left = 0, top = 0, width = 0, height = 0, font = 0;
                    // TryParse leaves 0 for a missing or unparsable attribute, so absent
                    // coordinates and font become 0.
                    int.TryParse(xml.GetAttribute("left"), out left);
                    int.TryParse(xml.GetAttribute("top"), out top);
                    int.TryParse(xml.GetAttribute("width"), out width);
                    int.TryParse(xml.GetAttribute("height"), out height);
                    Coordinate = new Coordinate(left, top, width, height);
                    BackgroundColor = xml.GetAttribute("color");
                    int.TryParse(xml.GetAttribute("font"), out font);
                    FontID = font;
                    // The size is parsed with invariant culture, so a dot is the decimal
                    // separator. When it is absent or unparsable it becomes 0 if a font ID is
                    // given, which leaves the font's own size in force, and 10 otherwise.
                    if (!double.TryParse(xml.GetAttribute("size"), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out size)) { size = font > 0 ? 0d : 10d; }
                    FontSize = size;
                    TextAlignment = this.TextAlignment.Parse<TextAlignment>(xml.GetAttribute("alignment"));
                }
            }
        }
        #endregion
        #region Private Variables
        private Data data;
        #endregion
        #region Constructor
        public CTextBox() : base() { }
        public CTextBox(Data data, System.Windows.Controls.Panel parent)
        {
            this.data = data;
            // Canvas attached properties only affect layout when the parent is a Canvas.
            Canvas.SetLeft(this, data.Coordinate.Left);
            Canvas.SetTop(this, data.Coordinate.Top);
            Width = data.Coordinate.Width;
            Height = data.Coordinate.Height;
            BrushConverter bc = new BrushConverter();
            // The colour string goes through BrushConverter, the same conversion XAML uses for
            // brush values, such as named colours or hex codes.
            if (data.BackgroundColor != null) { Background = bc.ConvertFromString(data.BackgroundColor) as Brush;}
            // Size and colour come from the font table first; the explicit size applied right
            // after overrides the font's size when it is positive.
            if(data.FontID > 0)
            {
                CFontItem font = CFonts.getFont(data.FontID);
                if (font != null)
                {
                    FontSize = font.Size;
                    Foreground = new SolidColorBrush(font.Color);
                }
            }
            if (data.FontSize > 0) { FontSize = data.FontSize; }
            IsReadOnly = !data.Editable;
            TextWrapping = data.WrapMode;
            TextAlignment = data.TextAlignment;
            HorizontalScrollBarVisibility = data.HorizontalScrollBarMode;
            VerticalScrollBarVisibility = data.VerticalScrollBarMode;
            Initialize();
            // The box is added to the parent last, after all of its properties are set.
            parent.Children.Add(this);
        }
        #endregion
        private void Initialize()
        {
            BorderThickness = new Thickness(0);
        }
    }
}
