/*
 * Shows a hue ring popup: a knob rides a circular ring, and pressing or dragging on the ring, its
 * knob or the second preview turns the pointer position into a hue. Design data is loaded once
 * into a static Data instance from XML and must exist before Run builds the ring, preview and
 * knob, which all share the same three mouse handlers. Show sets owner, color space, slider choice
 * and starting color, then places the knob; every later hue change goes through SetHue, which
 * moves the knob to match. Key codes 100 and 101 open the slider popup or the color pad popup, and
 * the slider's result is copied back into this picker's color.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml;
using dalnetix.Data;
using dalnetix.UI.Components;
using dalnetix.UI.Extension;

namespace dalnetix.UI.Popup
{
    using Panel = System.Windows.Controls.Panel;
    public class CColorPickerPopup : CBaseColorPickerPopup
    {
        /// <summary>
        /// Design data shared by every instance; it stays null until LoadDesignData is called, and
        /// Run does nothing while it is null.
        /// </summary>
        protected static Data data;

        private static CColorPickerPopup item;
        /// <summary>
        /// Lazily created single instance; the first read of Item constructs it.
        /// </summary>
        public static CColorPickerPopup Item
        {
            get 
            {
                if (item == null)
                {
                    item = new CColorPickerPopup();
                }

                return item;
            }
        }

        CIconVector colorRing;
        CIconVector colorRingKnob;
        CIconVector colorPreview2;

        /// <summary>
        /// True between a left button press and release on the ring, knob or preview; mouse
        /// movement changes the hue only while it is true.
        /// </summary>
        bool pickerActive;

        CIconVector colorRing_White;
        CIconVector colorRing_Black;

        public CColorPickerPopup()
            : base()
        {
        }

        /// <summary>
        /// Only the first call parses XML; later calls keep the existing data and leave the reader
        /// untouched.
        /// </summary>
        public static void LoadDesignData(XmlReader xml)
        {
            if (data == null)
                data = new Data(xml);
        }

        Point pointerPosition;

        /// <summary>
        /// Each call builds fresh ring, preview and knob elements and hooks the same handlers to
        /// all three, so pressing on the knob or preview drives the hue just as pressing on the
        /// ring does.
        /// </summary>
        public override void Run(Panel display)
        {
            if (data != null)
            {
                base.Run(display, data);

                colorRing = new CIconVector(data.ColorRingData);

                // The white overlay is created only once and takes the size and position of the
                // ring built in that first run; later runs leave it as it was.
                if (colorRing_White == null)
                {
                    colorRing_White = CIconVector.create(data.ColorRing_White, colorRing._width, colorRing._height, this);
                    colorRing_White._top = colorRing._top;
                    colorRing_White._left = colorRing._left;
                    colorRing_White.Opacity = 1;
                }

                colorRing.run(this);

                colorRing.MouseMove += new MouseEventHandler(onColorRing_MouseMove);
                colorRing.MouseLeftButtonDown += new MouseButtonEventHandler(onColorRing_MouseLeftButtonDown);
                colorRing.MouseLeftButtonUp += new MouseButtonEventHandler(onColorRing__MouseLeftButtonUp);

                colorPreview2 = new CIconVector(data.ColorPreview2Data);
                colorPreview2.runShape(this, data.ColorPreview2Data);

                colorPreview2.MouseMove += new MouseEventHandler(onColorRing_MouseMove);
                colorPreview2.MouseLeftButtonDown += new MouseButtonEventHandler(onColorRing_MouseLeftButtonDown);
                colorPreview2.MouseLeftButtonUp += new MouseButtonEventHandler(onColorRing__MouseLeftButtonUp);

                colorRingKnob = new CIconVector(data.ColorRingKnobData);
                colorRingKnob.run(this);

                colorRingKnob.MouseMove += new MouseEventHandler(onColorRing_MouseMove);
                colorRingKnob.MouseLeftButtonDown += new MouseButtonEventHandler(onColorRing_MouseLeftButtonDown);
                colorRingKnob.MouseLeftButtonUp += new MouseButtonEventHandler(onColorRing__MouseLeftButtonUp);
            }
        }

        public override void Show(string title, Action<PopupResult> onFinish)
        {
            base.Show(title, onFinish);
        }

        /// <summary>
        /// Order matters: the slider choice needs ColorSpace for its brush, and
        /// CalculatePointer(90) puts the knob at the top of the ring (hue 0) before RGB is assigned
        /// and the base Show runs.
        /// </summary>
        public void Show(string title, Action<PopupResult> onFinishColorPicker, Action<PopupResult> onFinishColorSlider, IMarkableCanvas owner, RGBValue rgbVal, bool useSaturation, ColorSpace colorspace, bool whiteSlider, bool locking)
        {
            Owner = owner;
            IsLocking = locking;
            
            // BackgroundIcon may be null, but data is dereferenced without a check, so
            // LoadDesignData must have run first.
            if (BackgroundIcon != null)
                BackgroundIcon._icon = data.BackgroundIconName;

            ColorSpace = colorspace;

            showWhiteSlider = whiteSlider;

            this.useSaturation = useSaturation;
            selectSaturationSlider(useSaturation);

            CalculatePointer(90);

            RGB = rgbVal;

            Show(title, onFinishColorPicker);
        }

        /// <summary>
        /// Keys 1 and 2 go to the base class just like unknown keys; 100 opens the slider popup,
        /// 101 opens the color pad in save mode and 102 calls onClickColorPad.
        /// </summary>
        public override void onKeyUp(int key, bool isPrimary)
        {
            switch (key)
            {
                default:
                    base.onKeyUp(key, isPrimary);
                    break;

                case 1:
                case 2:
                    base.onKeyUp(key, isPrimary);
                    break;

                case 100: /// OnClickSlider
                    onClickColorSlider();
                    break;

                case 101: /// OnClickSave
                    onClickColorPadSave();
                    break;
                    
                case 102: /// OnClickPicture
                    onClickColorPad();
                    break;
            }
        }

        /// <summary>
        /// Opens the shared pad popup in save mode with no owner, no auto close and no locking; its
        /// results come back through onFinishColorPad.
        /// </summary>
        protected virtual void onClickColorPadSave()
        {
            CColorPadPopup.Item.Show("Test", onFinishColorPad, null, true, false, false);
        }

        /// <summary>
        /// Update results leave the pad open; any other result hides it.
        /// </summary>
        private void onFinishColorPad(PopupResult _result)
        {
            if (_result != PopupResult.Update)
            {
                CColorPadPopup.Item.Hide();
            }
        }

        /// <summary>
        /// The slider receives a new RGBValue built from the current channels, so its edits reach
        /// this picker only through onFinishColorSlider.
        /// </summary>
        protected virtual void onClickColorSlider()
        {
            CColorSliderPopup.Item.Show("SLIDER", onFinishColorSlider, null, new RGBValue(RGB.ColorRed, RGB.ColorGreen, RGB.ColorBlue), ColorSpace, showWhiteSlider, useSaturation, false);
        }

        /// <summary>
        /// The slider's color is copied in and the preview refreshed for every result; Update also
        /// raises OnUpdate and keeps the slider open, while any other result hides it.
        /// </summary>
        protected virtual void onFinishColorSlider(PopupResult _result)
        {
            RGB.CopyColorFromRGB(CColorSliderPopup.Item.RGB);
            UpdatePreview(RGB);

            if (_result == PopupResult.Update)
            {
                OnUpdate();
            }
            
            if (_result != PopupResult.Update)
            {
                CColorSliderPopup.Item.Hide();
            }
        }

        /// <summary>
        /// Exactly one of the two sliders is visible; the visible one gets its background brush
        /// from the preview color, as an HSB saturation ramp or a brightness ramp for the current
        /// color space.
        /// </summary>
        private void selectSaturationSlider(bool useSaturation)
        {
            if (useSaturation)
            {
                saturationSlider.Visibility = Visibility.Visible;
                brightnessSlider.Visibility = Visibility.Hidden;

                saturationSlider.BrushBG = Preview_RGB.SliderBrushSaturation_HSB();
            }
            else
            {
                saturationSlider.Visibility = Visibility.Hidden;
                brightnessSlider.Visibility = Visibility.Visible;

                brightnessSlider.BrushBG = Preview_RGB.SliderBrushBrightness(ColorSpace);
            }
        }

        void onColorRing_MouseLeftButtonDown(object sender, MouseEventArgs e)
        {
            pickerActive = true;
        }

        /// <summary>
        /// Release applies the hue at the pointer once more, so a plain click without a drag also
        /// selects a hue.
        /// </summary>
        void onColorRing__MouseLeftButtonUp(object sender, MouseEventArgs e)
        {
            pickerActive = false;

            Point pnt = e.GetPosition(colorRing);
            // CalculateAngle returns 90 for a point straight above the center, so subtracting 90
            // makes hue 0 the top of the ring; a point right of center gives 180 - 90 = 90 and one
            // left of center gives 360 - 90 = 270.
            double angle = CalculateAngle(pnt) - 90;

            // post-correction
            if (angle < 0)
                angle += 360;

            Hue = angle;

            // Special cases
            if (Math.Round(RGB.ColorRed) == Math.Round(RGB.ColorGreen) && Math.Round(RGB.ColorRed) == Math.Round(RGB.ColorBlue))
            {
                // Reached only for a gray color (red, green and blue equal after rounding):
                // saturation is forced to 1, brightness to 0.5 in RGB space or 1 otherwise, and
                // isOff is cleared before ToCYTEZA runs.
                Saturation = 1;
                if (ColorSpace == ColorSpace.RGB)
                    Brightness = 0.5;
                else
                    Brightness = 1;
                
                isOff = false;
            }

            ToCYTEZA();
        }

        /// <summary>
        /// Updates only the hue during a drag; ToCYTEZA is called only on release.
        /// </summary>
        void onColorRing_MouseMove(object sender, MouseEventArgs e)
        {
            if (pickerActive)
            {
                Point pnt = e.GetPosition(colorRing);
                double angle = CalculateAngle(pnt) - 90;

                // post-correction
                if (angle < 0)
                    angle += 360;

                Hue = angle;
            }
        }

        /// <summary>
        /// Every hue change moves the knob; the +90 undoes the offset taken off in the mouse
        /// handlers, so hue 0 maps back to angle 90 at the top.
        /// </summary>
        protected override void SetHue(double value)
        {
            base.SetHue(value);
            CalculatePointer(Hue + 90);
        }

        /// <summary>
        /// The second preview shows the normalized RGBW form of the passed color.
        /// </summary>
        protected override void UpdatePreview(RGBValue rgb)
        {
            base.UpdatePreview(rgb);

            colorPreview2.myShape.SetColor(RGB.NormalizeRGBW(rgb));
        }

        double DegreeToRadian(double angle)
        {
            return Math.PI * angle / 180.0;
        }

        /// <summary>
        /// Vector.AngleBetween gives the signed angle in degrees (-180 to 180) from the positive x
        /// axis to the pointer offset, with y growing downward; adding 180 shifts it to 0..360, so
        /// right of center gives 180, below 270, above 90 and left 360.
        /// </summary>
        double CalculateAngle(Point pnt)
        {
            Point dCenter = new Point(colorRing.Width / 2, colorRing.Height / 2);

            Vector a = new Vector(100, 0);
            Vector b = new Vector(pnt.X - dCenter.X, pnt.Y - dCenter.Y);

            return Vector.AngleBetween(a, b) + 180;
        }

        /// <summary>
        /// Places the knob on a circle whose radius is half the ring size minus half the knob size,
        /// keeping it inside the ring's edge; angle 90 gives sin 1 and cos(90) = 0, so the full
        /// radius goes to the vertical offset and the knob sits at the top, while 180 puts it at
        /// the right.
        /// </summary>
        void CalculatePointer(double angle)
        {
            Point dCenter = new Point(colorRing.Width / 2, colorRing.Height / 2);

            double deltaY = (colorRing.Width / 2 - colorRingKnob.Width / 2) * Math.Sin(DegreeToRadian(angle));
            double deltaX = (colorRing.Height / 2 - colorRingKnob.Height / 2) * Math.Cos(DegreeToRadian(180 - angle));

            // Canvas top and left are the ring's offset plus its center plus the delta, less half
            // the knob size so the knob's center lands on the circle.
            colorRingKnob.SetValue(Canvas.TopProperty, dCenter.X + colorRing.Top() - deltaY - colorRingKnob.Width / 2);
            colorRingKnob.SetValue(Canvas.LeftProperty, dCenter.Y + colorRing.Left() + deltaX - colorRingKnob.Height / 2);
        }
        
        /// <summary>
        /// Maps a ring angle to a fully saturated color in six 60 degree sectors, each ramping one
        /// channel with CalcColor; e.g. 120 falls in 90..150, giving red 255, green CalcColor(30) =
        /// 127, blue 0. From 330 through 30 red rises, so 0 yields 127 just as 359.9 does, and any
        /// angle outside 0 to below 360 matches no branch and returns black.
        /// </summary>
        RGBValue ColorFromAngle(double angle)
        {
            RGBValue currentColor = new RGBValue(0, 0, 0);

            if (angle >= 30 && angle < 90)
            {
                currentColor.ColorRed = 255;
                currentColor.ColorGreen = 0;
                currentColor.ColorBlue = (byte)(255 - CalcColor(angle - 30));
            }
            else if (angle >= 90 && angle < 150)
            {
                currentColor.ColorRed = 255;
                currentColor.ColorGreen = CalcColor(angle - 90);
                currentColor.ColorBlue = 0;
            }
            else if (angle >= 150 && angle < 210)
            {
                currentColor.ColorGreen = 255;
                currentColor.ColorRed = (byte)(255 - CalcColor(angle - 150));
                currentColor.ColorBlue = 0;
            }
            else if (angle >= 210 && angle < 270)
            {
                currentColor.ColorRed = 0;
                currentColor.ColorGreen = 255;
                currentColor.ColorBlue = CalcColor(angle - 210);
            }
            else if (angle >= 270 && angle < 330)
            {
                currentColor.ColorRed = 0;
                currentColor.ColorBlue = 255;
                currentColor.ColorGreen = (byte)(255 - CalcColor(angle - 270));
            }
            else if (angle >= 330 && angle < 360)
            {
                currentColor.ColorRed = CalcColor(angle - 330);
                currentColor.ColorGreen = 0;
                currentColor.ColorBlue = 255;
            }
            else if (angle >= 0 && angle < 30)
            {
                currentColor.ColorRed = CalcColor(angle + 30);
                currentColor.ColorGreen = 0;
                currentColor.ColorBlue = 255;
            }

            return currentColor;
        }

        /// <summary>
        /// Unlike the mouse handlers, the angle here has no 90 degree offset; it is shown in the
        /// title with one decimal, the color comes straight from ColorFromAngle and both slider
        /// brushes are rebuilt from it.
        /// </summary>
        void CalculateColor(Point pnt)
        {
            pointerPosition = pnt;

            Point dCenter = new Point(colorRing.Width / 2, colorRing.Height / 2);

            Vector a = new Vector(100, 0);
            Vector b = new Vector(pnt.X - dCenter.X, pnt.Y - dCenter.Y);

            double angle = Vector.AngleBetween(a, b) + 180;

            Title._text = angle.ToString("0.0");

            RGB = ColorFromAngle(angle);

            saturationSlider.BrushBG = RGB.SliderBrushSaturation(ColorSpace);
            brightnessSlider.BrushBG = RGB.SliderBrushBrightness(ColorSpace);
        }

        /// <summary>
        /// Scales 0..60 to 0..255 and truncates; e.g. 30 gives 127.5, stored as 127.
        /// </summary>
        byte CalcColor(double val)
        {
            return (byte)(255 * val / 60);
        }

        /// <summary>
        /// Design data for the picker, adding the ring, its knob and the second preview to the base
        /// popup data.
        /// </summary>
        protected class Data : CBaseColorPickerPopup.Data
        {
            public CIconVectorData ColorRingData { get; private set; }
            public CIconVectorData ColorRingKnobData { get; private set; }
            public CIconVectorShapeData ColorPreview2Data { get; private set; }
            public string ColorRing_White { get; private set; }
            public string ColorRing_Black { get; private set; }

            public Data(XmlReader xml)
                : base(xml)
            {

            }

            /// <summary>
            /// Reads until the XML ends: ring, knob and preview2 fill the properties here, preview3
            /// is skipped, and any other element is handed to the base reader as its own subtree so
            /// the base parsing stops at that element's end.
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
                                case "preview3":
                                    break;

                                case "ring":
                                    // Both attributes are kept as read; Run passes the white one
                                    // to CIconVector.create for an overlay the same size as the
                                    // ring.
                                    ColorRing_White = xml.GetAttribute("white");
                                    ColorRing_Black = xml.GetAttribute("black");

                                    ColorRingData = new CIconVectorData(xml);
                                    break;

                                case "preview2":
                                    ColorPreview2Data = new CIconVectorShapeData(xml);
                                    break;

                                case "knob":
                                    ColorRingKnobData = new CIconVectorData(xml);
                                    break;

                                default:
                                    using (XmlReader subxml = xml.ReadSubtree())
                                    {
                                        base.LoadDataAdditions(subxml);
                                    }
                                    break;
                            }
                            break;
                    }
                }
            }
        }
    }
}
