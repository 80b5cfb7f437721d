/*
 * Drives a color-picker popup that holds one current color in two forms: hue, saturation and
 * brightness fields, and an RGB value with a separate white channel. The nested Data class reads
 * the popup's layout from XML. Run builds sliders, buttons and the preview from that layout, and
 * Show loads a starting color and opens the popup. Writing any of the Hue, Saturation, Brightness
 * or RGB properties recomputes the other form, repaints the slider backgrounds and pushes the
 * color into the preview through UpdateRGB and UpdatePreview. Button presses reach onKeyUp as the
 * ids given when the buttons were created, and they open the color pad or color slider popups.
 */
using dalnetix.Data;
using dalnetix.UI;
using dalnetix.UI.Components;
using dalnetix.UI.Extension;
using System;
using System.Drawing;
using System.Windows.Controls;
using System.Xml;

namespace dalnetix.UI.Popup
{
    using Panel = System.Windows.Controls.Panel;
    public class CBaseColorPickerPopup : CDesignPopup
    {
        /// <summary>
        /// Layout data shared by all instances; Show reads BackgroundIconName from it whenever a
        /// background icon exists.
        /// </summary>
        protected static Data data;
        /// <summary>
        /// Backing field for Item, created on the first read.
        /// </summary>
        private static CBaseColorPickerPopup item;

        #region Properties
        /// <summary>
        /// Current color components. Saturation and brightness use the 0..1 scale of the sliders,
        /// which get Range 1.0 in Run. Hue is in degrees when SetRGB derives it through
        /// System.Drawing.Color.GetHue.
        /// </summary>
        private double brightness;
        private double saturation;
        private double hue;
        /// <summary>
        /// preview_rgb mirrors the color last sent to the preview shape, and rgb is the selected
        /// color including white. Both are changed in place by CopyColorFromRGB rather than
        /// replaced, except when Show finds rgb null.
        /// </summary>
        private RGBValue preview_rgb;
        private RGBValue rgb;

        /// <summary>
        /// Picks the conversion in every color setter: HSV uses the HSV routines, and any other
        /// value falls into the HSB branch.
        /// </summary>
        private ColorSpace colorSpace;
        #region Prop
        /// <summary>
        /// The instance is created on first access, and the same one is returned afterward.
        /// </summary>
        public static CBaseColorPickerPopup Item
        {
            get
            {
                if (item == null)
                {
                    item = new CBaseColorPickerPopup();
                }
                return item;
            }
        }

        /// <summary>
        /// Assigning goes through SetBrightness, so even writing the current value recomputes rgb
        /// and repaints the sliders.
        /// </summary>
        public Double Brightness
        {
            get
            {
                return this.brightness;
            }
            set
            {
                this.SetBrightness(value);
            }
        }

        public Double Saturation
        {
            get
            {
                return this.saturation;
            }
            set
            {
                this.SetSaturation(value);
            }
        }

        public Double Hue
        {
            get
            {
                return this.hue;
            }
            set
            {
                this.SetHue(value);
            }
        }

        /// <summary>
        /// Assigning goes through SetRGB, which keeps rgb's current white channel instead of the
        /// white carried by the assigned value.
        /// </summary>
        public RGBValue RGB
        {
            get
            {
                return this.rgb;
            }
            set
            {
                this.SetRGB(value);
            }
        }
        /// <summary>
        /// Read-only from outside; only UpdatePreview changes it.
        /// </summary>
        public RGBValue Preview_RGB
        {
            get
            {
                return this.preview_rgb;
            }
        }
        /// <summary>
        /// Setting this recomputes nothing; it only changes which conversion the next color setter
        /// uses.
        /// </summary>
        public ColorSpace ColorSpace
        {
            get
            {
                return this.colorSpace;
            }
            set
            {
                this.colorSpace = value;
            }
        }

        public Boolean AllowModify
        {
            get
            {
                return this.allowModify;
            }
            set
            {
                this.SetAllowModify(value);
            }
        }

        protected Boolean allowModify = true;
        #endregion
        #region ValModif
        /// <summary>
        /// Also enables or disables the save button, so btnColorPadSave must exist; Run creates it
        /// only when the layout has a btn_save element.
        /// </summary>
        private void SetAllowModify(Boolean value)
        {
            this.allowModify = value;
            this.btnColorPadSave.Enabled = value;
        }
        #endregion
        #endregion
        #region Components
        #region CButton
        protected CPopupDesignButton btnColorPad;
        #endregion
        #region CButtonSlider
        protected CPopupDesignButton btnColorSlider;
        #endregion
        #region CButtonSave
        protected CPopupDesignButton btnColorPadSave;
        #endregion
        #region CSlider
        /// <summary>
        /// Both sliders report dragging through onSlide and clicks through onClick. Only clicks
        /// also stamp userLockTicks through ToCYTEZA.
        /// </summary>
        protected CSlider saturationSlider;
        protected CSlider brightnessSlider;
        #endregion
        #region CIconVector
        protected CIconVector symbol;
        #endregion
        #region CTimmerDisplay
        #endregion
        #endregion
        #region Constructor
        /// <summary>
        /// Starts with saturation 1, hue and brightness 0, black for both RGB values, and the HSB
        /// space.
        /// </summary>
        public CBaseColorPickerPopup()
        {
            this.saturation = 1.0;
            this.rgb = new RGBValue(0, 0, 0);
            this.preview_rgb = new RGBValue(0, 0, 0);
            this.colorSpace = ColorSpace.HSB;
        }
        #endregion
        #region Data
        /// <summary>
        /// Adds this popup's elements to the common popup data. Each recognised element name fills
        /// one property, and a missing element leaves its property null, which Run checks for the
        /// symbol, sliders and buttons.
        /// </summary>
        protected class Data : CDesignPopup.Data
        {
            public String BackgroundIconName { get; private set; }

            public CIconVectorData SymbolData { get; private set; }
            public CSliderData SaturationSliderData { get; private set; }
            public CSliderData BrightnessSliderData { get; private set; }

            public CPopupDesignButtonData ButtonColorPadData { get; private set; }
            public CPopupDesignButtonData ButtonColorPadSaveData { get; private set; }
            public CPopupDesignButtonData ButtonColorSliderData { get; private set; }

            public CPopupDesignButtonData ButtonOkayData { get; private set; }
            public CPopupDesignButtonData ButtonCancelData { get; private set; }

            public string PreviewOverlay { get; private set; }
            public CIconVectorShapeData ColorPreviewData { get; private set; }

            public Data(XmlReader xml)
                : base(xml)
            {

            }

            /// <summary>
            /// Reads forward through every node. Elements named here are parsed from the reader's
            /// current element by the matching data class. Any other element is handed as its own
            /// subtree to the base parser, so the base sees that element and nothing past its end.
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
                                case "popup":
                                    // The popup element supplies only the background icon name,
                                    // through its bg attribute.
                                    this.BackgroundIconName = xml.GetAttribute("bg");
                                    break;
                                case "symbol":
                                    this.SymbolData = new CIconVectorData(xml);
                                    break;
                                case "slider_saturation":
                                    this.SaturationSliderData = new CSliderData(xml);
                                    break;
                                case "slider_brightness":
                                    this.BrightnessSliderData = new CSliderData(xml);
                                    break;
                                case "btn_slider":
                                    this.ButtonColorSliderData = new CPopupDesignButtonData(xml);
                                    break;
                                case "btn_save":
                                    this.ButtonColorPadSaveData = new CPopupDesignButtonData(xml);
                                    break;
                                case "btn_pad":
                                    this.ButtonColorPadData = new CPopupDesignButtonData(xml);
                                    break;
                                case "btn_okay_overload":
                                    this.ButtonOkayData = new CPopupDesignButtonData(xml);
                                    break;
                                case "btn_cancel_overload":
                                    this.ButtonCancelData = new CPopupDesignButtonData(xml);
                                    break;
                                case "preview":
                                    // One preview element feeds both the overlay icon name, from
                                    // the ol attribute, and the shape data of the preview.
                                    this.PreviewOverlay = xml.GetAttribute("ol");
                                    this.ColorPreviewData = new CIconVectorShapeData(xml);
                                    break;
                                default:
                                    using (XmlReader subtree = xml.ReadSubtree())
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
        #endregion

        #region Run
        /// <summary>
        /// Calls the base Run first, then adds each part whose layout data exists. The ids 100, 101
        /// and 102 given to the buttons are the keys onKeyUp later receives for them.
        /// </summary>
        protected void Run(Panel display, Data data)
        {
            base.Run(display);
            if (data != null)
            {
                if (data.SymbolData != null)
                {
                    this.symbol = new CIconVector(data.SymbolData);
                    this.Children.Add(this.symbol);
                }
                if (data.SaturationSliderData != null)
                {
                    this.saturationSlider = new CSlider(data.SaturationSliderData);
                    if (this.saturationSlider != null)
                    {
                        this.saturationSlider.onSlide += this.onSlideSaturation;
                        this.saturationSlider.onClick += this.onClickSaturation;
                        // Range 1.0 lets slider values be used directly as the 0..1 saturation of
                        // the conversions.
                        this.saturationSlider.Range = 1.0;
                        this.saturationSlider.run(this);
                    }
                }
                if (data.BrightnessSliderData != null)
                {
                    this.brightnessSlider = new CSlider(data.BrightnessSliderData);
                    if (this.brightnessSlider != null)
                    {
                        this.brightnessSlider.onSlide += new Action<double>(this.onSlideBrightness);
                        this.brightnessSlider.onClick += new Action<double>(this.onClickBrightness);
                        this.brightnessSlider.Range = 1.0;
                        this.brightnessSlider.run(this);
                    }
                }
                if (data.ButtonColorSliderData != null)
                {
                    btnColorSlider = CPopupDesignButton.create(this, data.ButtonColorSliderData, this, 100);
                }
                if (data.ButtonColorPadSaveData != null)
                {
                    btnColorPadSave = CPopupDesignButton.create(this, data.ButtonColorPadSaveData, this, 101);
                }
                if (data.ButtonColorPadData != null)
                {
                    btnColorPad = CPopupDesignButton.create(this, data.ButtonColorPadData, this, 102);
                }

                // The preview and its border are both built from the preview element's shape data.
                // colorPreview draws the filled shape, and previewBorder shows the overlay icon
                // named by the ol attribute.
                this.colorPreview = new CIconVector(data.ColorPreviewData);
                if (this.colorPreview != null)
                {
                    this.colorPreview.runShape(this, data.ColorPreviewData);
                }
                this.previewBorder = new CIconVector(data.ColorPreviewData);
                if (this.previewBorder != null)
                {
                    this.previewBorder.run(this);
                    this.previewBorder._icon = data.PreviewOverlay;
                }

                // btn_okay_overload only moves the existing Okay button. A coordinate that does
                // not parse as an integer leaves that axis unchanged.
                if (data.ButtonOkayData != null)
                {
                    int i;
                    if (Int32.TryParse(data.ButtonOkayData.myLeft, out i))
                    {
                        this.OkayButton.Left = i;
                    }
                    if (Int32.TryParse(data.ButtonOkayData.myTop, out i))
                    {
                        this.OkayButton.Top = i;
                    }
                }
            }
        }
        #endregion
        #region Show
        /// <summary>
        /// Order matters here. The color space is set before RGB so that SetRGB derives saturation
        /// and brightness with the right conversion. The incoming white is copied into rgb first
        /// because SetRGB keeps rgb's white rather than the assigned one.
        /// </summary>
        public void Show(String title, String text, Action<PopupResult> onFinishColorPicker, Action<PopupResult> onFinishColorSlider, IMarkableCanvas owner, RGBValue rgbVal, ColorSpace colorspace)
        {
            this.Owner = owner;
            this.onFinishSlider = onFinishColorSlider;
            this.ColorSpace = colorspace;
            if (this.RGB == null)
            {
                this.rgb = new RGBValue(0, 0, 0);
            }

            this.rgb.ColorWhite = rgbVal.ColorWhite;

            this.RGB = new RGBValue(rgbVal.ColorRed, rgbVal.ColorGreen, rgbVal.ColorBlue, rgbVal.ColorWhite);

            // Both are zero when, for example, a black color with some white was derived through
            // System.Drawing. Saturation is then reset to 1, and brightness to 0.5 in HSB or 1
            // otherwise. These setters recompute rgb and replace the color just assigned.
            if (this.Saturation == 0 && this.Brightness == 0)
            {
                this.Saturation = 1;

                if (this.ColorSpace == ColorSpace.HSB)
                {
                    this.Brightness = 0.5;
                }
                else
                {
                    this.Brightness = 1;
                }
            }
            if (this.BackgroundIcon != null)
            {
                this.BackgroundIcon._icon = data.BackgroundIconName;
            }

            base.Show(title, onFinishColorPicker);
        }
        #endregion

        /// <summary>
        /// After the base hides the popup, IsLocking is switched back on, and it stays on for the
        /// next Show unless that Show sets it.
        /// </summary>
        protected override void Hidden()
        {
            base.Hidden();
            this.IsLocking = true;
        }

        /// <summary>
        /// Result callback handed to the color slider popup; Show stores it.
        /// </summary>
        protected Action<PopupResult> onFinishSlider;

        /// <summary>
        /// Keys 1 and 2 go to the base popup, and 100 to 102 are the ids of the three buttons built
        /// in Run. Any other key is ignored.
        /// </summary>
        public override void onKeyUp(int key, Boolean isPrimary)
        {
            switch (key)
            {
                case 1:
                case 2:
                    base.onKeyUp(key, isPrimary);
                    break;
                case 100:
                    this.onClickColorSlider();
                    break;
                case 101:
                    this.onClickColorPadSave();
                    break;
                case 102:
                    this.onClickColorPad();
                    break;
            }
        }

        /// <summary>
        /// Stores the current local time in whole milliseconds, DateTime.Now ticks divided by
        /// 10,000 ticks per millisecond, for UserLockTicks. The slider click handlers call it, but
        /// drags do not.
        /// </summary>
        protected virtual void ToCYTEZA()
        {
            this.userLockTicks = System.DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
        }

        private long userLockTicks;
        public long UserLockTicks
        {
            get
            {
                return this.userLockTicks;
            }
        }

        /// <summary>
        /// Set by SetRGB; true only when red, green, blue and white are all zero.
        /// </summary>
        protected Boolean isOff;

        /// <summary>
        /// Passed unchanged to the color slider popup by onClickColorSlider; this class never sets
        /// them.
        /// </summary>
        protected Boolean showWhiteSlider;
        protected Boolean useSaturation;
        /// <summary>
        /// Save and plain pad open the same pad popup with the same title. They differ only in the
        /// fourth argument, which is true here and false in onClickColorPad.
        /// </summary>
        protected virtual void onClickColorPadSave()
        {
            CColorPadPopup.Item.Show(CTranslate.translate("#ColorPadSave"), onFinishColorPad, null, true, false, false);
        }
        protected virtual void onClickColorPad()
        {
            CColorPadPopup.Item.Show(CTranslate.translate("#ColorPadSave"), onFinishColorPad, null, false, false, false);
        }
        /// <summary>
        /// Closes the pad popup for any result other than Update; an Update leaves it open.
        /// </summary>
        private void onFinishColorPad(PopupResult _result)
        {
            if (_result != PopupResult.Update)
            {
                CColorPadPopup.Item.Hide();
                return;
            }
        }
        /// <summary>
        /// Opens the slider popup with a new RGBValue copied from the current red, green and blue,
        /// without the white channel, and reports its result to onFinishSlider.
        /// </summary>
        protected virtual void onClickColorSlider()
        {
            CColorSliderPopup.Item.Show("SLIDER", this.onFinishSlider, null, new RGBValue(this.rgb.ColorRed, this.rgb.ColorGreen, this.rgb.ColorBlue), this.colorSpace, this.showWhiteSlider, this.useSaturation, false);
        }
        private void onSlideSaturation(Double value)
        {
            this.Saturation = value;
        }
        private void onClickSaturation(Double value)
        {
            this.Saturation = value;
            this.ToCYTEZA();
        }
        private void onSlideBrightness(Double value)
        {
            this.Brightness = value;
        }
        private void onClickBrightness(Double value)
        {
            this.Brightness = value;
            this.ToCYTEZA();
        }

        /// <summary>
        /// Stores the value, then rebuilds rgb from hue, saturation and brightness in the current
        /// space while keeping the white channel. The saturation slider gets the value as its
        /// position and a new background. The brightness slider only gets a new background. Both
        /// backgrounds come from preview_rgb, which UpdateRGB has just refreshed.
        /// </summary>
        private void SetSaturation(Double value)
        {
            this.saturation = value;

            var colWhite = this.RGB.ColorWhite;

            switch (this.colorSpace)
            {
                case ColorSpace.HSV:
                    this.UpdateRGB(RGBValue.FromHSV(this.hue, this.saturation, this.brightness), colWhite);
                    break;
                default:
                    this.UpdateRGB(RGBValue.FromHSB(this.hue, this.saturation, this.brightness), colWhite);
                    break;
            }

            if (this.saturationSlider != null)
            {
                this.saturationSlider.SliderValue = value;

                this.saturationSlider.BrushBG = this.preview_rgb.SliderBrushSaturation(this.colorSpace);
            }
            if (this.brightnessSlider != null)
            {
                this.brightnessSlider.BrushBG = this.preview_rgb.SliderBrushBrightness(this.colorSpace);
            }
            this.RGB.ColorWhite = colWhite;
        }
        /// <summary>
        /// Mirrors SetSaturation with the slider roles swapped: only the brightness slider's
        /// position moves, and both backgrounds are redrawn.
        /// </summary>
        private void SetBrightness(Double value)
        {
            this.brightness = value;

            var colWhite = this.RGB.ColorWhite;

            switch (this.colorSpace)
            {
                case ColorSpace.HSV:
                    this.UpdateRGB(RGBValue.FromHSV(this.hue, this.saturation, this.brightness), colWhite);
                    break;
                default:
                    this.UpdateRGB(RGBValue.FromHSB(this.hue, this.saturation, this.brightness), colWhite);
                    break;
            }

            if (this.brightnessSlider != null)
            {
                this.brightnessSlider.SliderValue = value;

                this.brightnessSlider.BrushBG = this.preview_rgb.SliderBrushBrightness(this.colorSpace);
            }
            if (this.saturationSlider != null)
            {
                this.saturationSlider.BrushBG = this.preview_rgb.SliderBrushSaturation(this.colorSpace);
            }
            this.RGB.ColorWhite = colWhite;
        }
        /// <summary>
        /// Stores the hue first, so the clamp of saturation above 1 already rebuilds rgb with the
        /// new hue through SetSaturation. Only visible sliders get new backgrounds. rgb is then
        /// rebuilt once more from newRGB with the current white.
        /// </summary>
        protected virtual void SetHue(Double value)
        {
            this.hue = value;

            if (this.Saturation > 1)
            {
                this.Saturation = 1;
            }

            RGBValue newRGB;
            switch (this.colorSpace)
            {
                case ColorSpace.HSV:
                    newRGB = RGBValue.FromHSV(value, this.Saturation, this.Brightness);
                    break;
                default:
                    newRGB = RGBValue.FromHSB(value, this.Saturation, this.Brightness);
                    break;
            }

            if ((this.saturationSlider != null) && this.saturationSlider.Visibility == System.Windows.Visibility.Visible)
            {
                this.saturationSlider.BrushBG = newRGB.SliderBrushSaturation(this.colorSpace);
            }
            if ((this.brightnessSlider != null) && this.brightnessSlider.Visibility == System.Windows.Visibility.Visible)
            {
                this.brightnessSlider.BrushBG = newRGB.SliderBrushBrightness(this.colorSpace);
            }

            this.UpdateRGB(newRGB, this.RGB.ColorWhite);
        }
        /// <summary>
        /// Two paths. If red, green and blue equal the stored ones, only the slider backgrounds are
        /// repainted and rgb is reapplied. Otherwise hue, saturation and brightness are derived
        /// from the new color and pushed through the setters.
        /// </summary>
        protected virtual void SetRGB(RGBValue value)
        {
            // The stored white replaces whatever white the assigned value carries.
            var colWhite = rgb.ColorWhite;
            value.ColorWhite = colWhite;

            if (value.ColorRed == this.rgb.ColorRed && value.ColorGreen == this.rgb.ColorGreen && value.ColorBlue == this.rgb.ColorBlue)
            {
                if (this.saturationSlider != null)
                {
                    this.saturationSlider.BrushBG = this.rgb.SliderBrushSaturation(this.colorSpace);
                }
                if (this.brightnessSlider != null)
                {
                    this.brightnessSlider.BrushBG = this.rgb.SliderBrushBrightness(this.colorSpace);
                }
                this.rgb.CopyColorFromRGB(value);
                this.UpdateRGB(value, colWhite);
            }
            else
            {
                this.rgb.CopyColorFromRGB(value);
                // Color.FromArgb throws for components outside 0 to 255, so the channels must
                // already lie in that range. The int casts drop any fractional part.
                Color color = Color.FromArgb((int)value.ColorRed, (int)value.ColorGreen, (int)value.ColorBlue);
                // Grays, where red equals green equals blue, keep the previous hue, since
                // System.Drawing reports hue 0 for them. For example, (255,0,0) sets hue 0,
                // (0,0,255) sets 240, and (128,128,128) leaves the hue unchanged.
                if (value.ColorRed != value.ColorGreen || value.ColorRed != value.ColorBlue)
                {
                    this.Hue = color.GetHue();
                }

                // All four channels at zero mark the color as off and leave the old saturation and
                // brightness in place.
                if (value.ColorRed == 0 && value.ColorGreen == 0 && value.ColorBlue == 0 && value.ColorWhite == 0)
                {
                    this.isOff = true;
                }
                else
                {
                    this.isOff = false;
                    switch (this.colorSpace)
                    {
                        case ColorSpace.HSV:
                            this.saturation = value.GetSaturation_HSV();
                            this.brightness = value.GetBrightness_HSV();
                            break;
                        default:
                            // HSB takes System.Drawing's HSL-style values: (255,0,0) gives
                            // saturation 1 and brightness 0.5, and (255,128,128) gives brightness
                            // about 0.75.
                            this.saturation = color.GetSaturation();
                            this.brightness = color.GetBrightness();
                            break;
                    }

                    this.SetSaturation(this.saturation);
                    this.SetBrightness(this.brightness);
                }

                // Runs after the setters, so rgb ends up holding exactly the assigned components
                // instead of the values recomputed from hue, saturation and brightness.
                this.UpdateRGB(value, this.RGB.ColorWhite);
            }            
        }


        /// <summary>
        /// Copies the color into preview_rgb, then paints the preview shape with that color
        /// normalized by NormalizeRGBW on rgb; the shape is skipped when Run built no preview.
        /// </summary>
        protected virtual void UpdatePreview(RGBValue rgb)
        {
            this.preview_rgb.CopyColorFromRGB(rgb);
            if (this.colorPreview != null)
            {
                this.colorPreview.myShape.SetColor(this.RGB.NormalizeRGBW(rgb));
            }            
        }

        /// <summary>
        /// Copies the components into rgb in place, sets the white channel from colWhite and
        /// refreshes the preview. Each color setter reaches this method.
        /// </summary>
        protected virtual void UpdateRGB(RGBValue val, Double colWhite)
        {
            this.rgb.CopyColorFromRGB(val);
            this.rgb.ColorWhite = colWhite;
            this.UpdatePreview(this.rgb);
        }

        /// <summary>
        /// Both are built in Run from the preview element, and the dimmer popup moves them together
        /// between its layouts.
        /// </summary>
        protected CIconVector colorPreview;
        protected CIconVector previewBorder;
    }
}
