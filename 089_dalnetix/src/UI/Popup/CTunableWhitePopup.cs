/*
 * Runs a tunable-white colour popup, built on the colour-picker popup, with sliders for colour
 * temperature, brightness and dim-to-warm, each with a minus and a plus button. Design data is
 * read once from XML into a static Data. Run builds the buttons with fixed key ids and builds the
 * three sliders hidden. The full Show then uses the dimm2warm flag to choose which set is visible
 * and places the preview. Button key ids come back through onKeyUp and step a slider by 5 on its
 * range of 100. Slider events store the value in a field and recolour the preview, and a slider
 * click also calls ToCYTEZA.
 */
using dalnetix.Data;
using dalnetix.UI.Components;
using dalnetix.UI.Extension;
using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml;

namespace dalnetix.UI.Popup
{
    using Panel = System.Windows.Controls.Panel;
    public class CTunableWhitePopup : CBaseColorPickerPopup
    {
        /// <summary>
        /// Hides the colour-picker Data and adds the layout of the buttons, sliders and preview
        /// read from XML; each property stays null if its element is absent.
        /// </summary>
        protected new class Data : CBaseColorPickerPopup.Data
        {
            public CPopupDesignButtonData ButtonMinusData { get; private set; }

            public CPopupDesignButtonData ButtonPlusData { get; private set; }

            public CPopupDesignButtonData ButtonMinusBrightnessData { get; private set; }

            public CPopupDesignButtonData ButtonPlusBrightnessData { get; private set; }

            public CPopupDesignButtonData ButtonMinusTuneData { get; private set; }

            public CPopupDesignButtonData ButtonPlusTuneData { get; private set; }

            public CPopupDesignButtonData PreviewData { get; private set; }

            /// <summary>
            /// preview_left and preview_top come from the preview element's myLeft and myTop; each
            /// stays 0 when the element is missing or its value doesn't parse as a double.
            /// </summary>
            public double preview_left;

            public double preview_top;

            /// <summary>
            /// Read from the preview_2 element in the same way.
            /// </summary>
            public double preview_left_2;

            public double preview_top_2;

            public CPopupDesignButtonData ButtonPadData_2 { get; private set; }

            public CPopupDesignButtonData ButtonOkayData_2 { get; private set; }
            public CPopupDesignButtonData BPreviewData { get; private set; }

            public CSliderData SliderTwTuneData { get; private set; }

            public CSliderData SliderTwBrightnessData { get; private set; }

            public CSliderData SliderTwBrightnessOnlyData { get; private set; }

            public CIconVectorData PreviewBorderData { get; private set; }

            public Data(XmlReader xml) :
            base(xml)
            {
            }

            /// <summary>
            /// Dispatches each element by name to its design object. The preview element is parsed
            /// for its position, and then its subtree also goes to the base reader; preview_2 keeps
            /// only its position. Unknown elements go to the base reader. value is shared scratch
            /// for TryParse, and a field is set only when the parse succeeds, so a bad number keeps
            /// the earlier value.
            /// </summary>
            protected override void LoadDataAdditions(XmlReader xml)
            {
                double value = 0;

                while (xml.Read())
                {
                    if (xml.NodeType == XmlNodeType.Element)
                    {
                        switch (xml.Name)
                        {
                            case "slider_tw_brightness_only":
                                this.SliderTwBrightnessOnlyData = new CSliderData(xml);
                                break;
                            case "btn_minus":
                                this.ButtonMinusData = new CPopupDesignButtonData(xml);
                                break;
                            case "btn_plus":
                                this.ButtonPlusData = new CPopupDesignButtonData(xml);
                                break;
                            case "slider_tunablewhite":
                                this.SliderTwTuneData = new CSliderData(xml);
                                break;
                            case "slider_tw_brightness":
                                this.SliderTwBrightnessData = new CSliderData(xml);
                                break;
                            case "btn_minus_brightness":
                                this.ButtonMinusBrightnessData = new CPopupDesignButtonData(xml);
                                break;
                            case "btn_plus_brightness":
                                this.ButtonPlusBrightnessData = new CPopupDesignButtonData(xml);
                                break;
                            case "btn_minus_tune":
                                this.ButtonMinusTuneData = new CPopupDesignButtonData(xml);
                                break;
                            case "btn_plus_tune":
                                this.ButtonPlusTuneData = new CPopupDesignButtonData(xml);
                                break;
                            case "btn_pad_2":
                                this.ButtonPadData_2 = new CPopupDesignButtonData(xml);
                                break;
                            case "btn_okay_overload_2":
                                this.ButtonOkayData_2 = new CPopupDesignButtonData(xml);
                                break;
                            case "preview":
                                CPopupDesignButtonData data = new CPopupDesignButtonData(xml);
                                if (double.TryParse(data.myLeft, out value))
                                    preview_left = value;

                                if (double.TryParse(data.myTop, out value))
                                    preview_top = value;

                                using (XmlReader subRead = xml.ReadSubtree()) { base.LoadDataAdditions(subRead); }

                                break;
                            case "preview_2":
                                CPopupDesignButtonData data2 = new CPopupDesignButtonData(xml);
                                if (double.TryParse(data2.myLeft, out value))
                                    preview_left_2 = value;

                                if (double.TryParse(data2.myTop, out value))
                                    preview_top_2 = value;

                                break;
                            case "previewBorder":
                                this.PreviewBorderData = new CIconVectorData(xml);
                                break;
                            default:
                                using (XmlReader subRead = xml.ReadSubtree()) { base.LoadDataAdditions(subRead); }
                                break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Static design data shared by all instances and set by the first LoadDesignData call; Run
        /// creates nothing until it is set.
        /// </summary>
        protected static CTunableWhitePopup.Data data;

        /// <summary>
        /// Backing field for Item; it is created on first access and then reused.
        /// </summary>
        private static CTunableWhitePopup item;

        private CPopupDesignButton btnMinusBrightness;

        private CPopupDesignButton btnPlusBrightness;

        private CPopupDesignButton btnMinusTune;

        private CPopupDesignButton btnPlusTune;

        /// <summary>
        /// Built from the btn_minus and btn_plus design data, and shown only in the dim-to-warm
        /// layout.
        /// </summary>
        private CPopupDesignButton btnMinusDim2Warm;

        private CPopupDesignButton btnPlusDim2Warm;

        /// <summary>
        /// Callback received by the full Show and passed on to the base Show.
        /// </summary>
        protected Action<CDesignPopup.PopupResult> onFinishColorDimmer;

        private CSlider sliderTwBrightness;

        private CSlider sliderTunableWhite;

        private CSlider sliderDimm2Warm;

        /// <summary>
        /// The three tw_ fields hold the last values set through the properties or reported by the
        /// sliders, and they feed UpdateTwPreview.
        /// </summary>
        private double tw_colortemperature;

        private double tw_brightness;

        private double tw_dim2warm;

        public static CTunableWhitePopup Item
        {
            get
            {
                if (item == null)
                {
                    item = new CTunableWhitePopup();
                }
                return item;
            }
        }

        /// <summary>
        /// Setting stores the value and moves the colour-temperature slider if Run has already
        /// created it; before that, only the field changes. TwBrightness and TwDimm2Warm work the
        /// same way with their own sliders.
        /// </summary>
        public double TwColorTemperature
        {
            get
            {
                return this.tw_colortemperature;
            }
            set
            {
                this.SetTwColorTemperature(value);
            }
        }

        public double TwBrightness
        {
            get
            {
                return this.tw_brightness;
            }
            set
            {
                this.SetTwBrightness(value);
            }
        }

        public double TwDimm2Warm
        {
            get
            {
                return this.tw_dim2warm;
            }
            set
            {
                this.SetTwDimm2Warm(value);
            }
        }

        public CTunableWhitePopup()
        {
        }

        /// <summary>
        /// Only the first call parses, so the popup keeps its first design for its whole lifetime.
        /// </summary>
        public static void LoadDesignData(XmlReader xml)
        {
            if (data == null)
            {
                data = new CTunableWhitePopup.Data(xml: xml);
            }
        }

        public override void Run(Panel display)
        {
            // All creation is skipped when LoadDesignData has not run, which leaves every button
            // and slider null.
            if (data != null)
            {
                Run(display, data);
                // The key ids 110/111 for tune, 120/121 for brightness and 130/131 for dim-to-warm
                // are the ones onKeyUp switches on.
                btnMinusBrightness = CPopupDesignButton.create(this, data.ButtonMinusBrightnessData, this, 120);
                btnPlusBrightness = CPopupDesignButton.create(this, data.ButtonPlusBrightnessData, this, 121);
                btnMinusTune = CPopupDesignButton.create(this, data.ButtonMinusTuneData, this, 110);
                btnPlusTune = CPopupDesignButton.create(this, data.ButtonPlusTuneData, this, 111);
                btnMinusDim2Warm = CPopupDesignButton.create(this, data.ButtonMinusData, this, 130);
                btnPlusDim2Warm = CPopupDesignButton.create(this, data.ButtonPlusData, this, 131);
                // Each slider is built only if its design element was present. It is then wired to
                // its slide and click handlers, given a range of 100, attached to the popup, and
                // hidden until the full Show chooses a layout.
                if (data.SliderTwBrightnessData != null)
                {
                    sliderTwBrightness = new CSlider(data.SliderTwBrightnessData);
                    if (sliderTwBrightness != null)
                    {
                        sliderTwBrightness.onSlide += new Action<double>(onSlideTwBrightness);
                        sliderTwBrightness.onClick += new Action<double>(onClickTwBrightness);
                        sliderTwBrightness.Range = 100.0;
                        sliderTwBrightness.run(this);
                        sliderTwBrightness.Visibility = System.Windows.Visibility.Hidden;
                    }
                }
                if (data.SliderTwBrightnessOnlyData != null)
                {
                    sliderDimm2Warm = new CSlider(data.SliderTwBrightnessOnlyData);
                    if (sliderDimm2Warm != null)
                    {
                        sliderDimm2Warm.onSlide += new Action<double>(onSlideTwDim2Warm);
                        sliderDimm2Warm.onClick += new Action<double>(onClickTwDim2Warm);
                        sliderDimm2Warm.Range = 100.0;
                        sliderDimm2Warm.run(this);
                        sliderDimm2Warm.Visibility = System.Windows.Visibility.Hidden;
                    }
                }
                if (data.SliderTwTuneData != null)
                {
                    sliderTunableWhite = new CSlider(data.SliderTwTuneData);
                    if (sliderTunableWhite != null)
                    {
                        sliderTunableWhite.onSlide += new Action<double>(onSlideTunableWhite);
                        sliderTunableWhite.onClick += new Action<double>(onClickTunableWhite);
                        sliderTunableWhite.Range = 100.0;
                        sliderTunableWhite.run(this);
                        // The tune slider's background is the fixed gradient from
                        // BrushTunableWhite.
                        sliderTunableWhite.BrushBG = BrushTunableWhite();
                        sliderTunableWhite.Visibility = System.Windows.Visibility.Hidden;
                    }
                }
            }
        }

        /// <summary>
        /// The background icon is set after base.Show, and any exception while setting it is logged
        /// instead of thrown.
        /// </summary>
        public override void Show(string title, Action<CDesignPopup.PopupResult> onFinish)
        {
            base.Show(title, onFinish);
            try
            {
                BackgroundIcon._icon = data.BackgroundIconName;
            }
            catch (Exception e)
            {
                CLog.logError(GetType().FullName, e);
            }
        }

        /// <summary>
        /// Needs Run to have created every button and slider first, because each layout branch sets
        /// their visibility directly.
        /// </summary>
        public void Show(string title, Action<CDesignPopup.PopupResult> onFinishColorDimmer, IMarkableCanvas owner, RGBValue rgbVal, bool locking, bool dimm2warm)
        {

            // Owner, locking state and callback are stored before the layout is chosen and before
            // the final Show.
            this.Owner = owner;
            this.IsLocking = locking;
            this.onFinishColorDimmer = onFinishColorDimmer;
            if (BackgroundIcon != null)
            {
                BackgroundIcon._icon = data.BackgroundIconName;
            }
            // Layout 2 is chosen when dimm2warm is true, and layout 0 otherwise.
            int sliderLayout = 0;
            if (dimm2warm)
            {
                sliderLayout = 2;
            }
            switch (sliderLayout)
            {
                // Layout 0 shows the brightness and tune controls and hides dim-to-warm. The
                // brightness buttons and slider are placed at their own design positions, and each
                // coordinate changes only if its string parses as an int.
                case 0:
                    btnMinusDim2Warm.Visibility = System.Windows.Visibility.Hidden;
                    btnPlusDim2Warm.Visibility = System.Windows.Visibility.Hidden;
                    sliderDimm2Warm.Visibility = System.Windows.Visibility.Hidden;
                    btnMinusBrightness.Visibility = System.Windows.Visibility.Visible;
                    btnPlusBrightness.Visibility = System.Windows.Visibility.Visible;
                    sliderTwBrightness.Visibility = System.Windows.Visibility.Visible;
                    btnMinusTune.Visibility = System.Windows.Visibility.Visible;
                    btnPlusTune.Visibility = System.Windows.Visibility.Visible;
                    sliderTunableWhite.Visibility = System.Windows.Visibility.Visible;

                    int value;
                    if (int.TryParse(data.ButtonMinusBrightnessData.myLeft, out value))
                        this.btnMinusBrightness.Left = value;

                    if (int.TryParse(data.ButtonMinusBrightnessData.myTop, out value))
                        this.btnMinusBrightness.Top = value;

                    if (int.TryParse(data.ButtonPlusBrightnessData.myLeft, out value))
                        this.btnPlusBrightness.Left = value;

                    if (int.TryParse(data.ButtonPlusBrightnessData.myTop, out value))
                        this.btnPlusBrightness.Top = value;

                    sliderTwBrightness.Left(data.SliderTwBrightnessData.Left);
                    // In every layout, the preview and its border are placed at the same
                    // preview_left and preview_top position.
                    this.colorPreview.Left(data.preview_left);
                    this.colorPreview.Top(data.preview_top);

                    this.previewBorder.Left(data.preview_left);
                    this.previewBorder.Top(data.preview_top);
                    break;
                // Layout 1 shows only the brightness slider, moved to the brightness-only slider's
                // left edge, and the brightness buttons, moved to the btn_minus and btn_plus
                // positions; the colour pad goes to its design position.
                case 1:
                    sliderDimm2Warm.Visibility = System.Windows.Visibility.Hidden;
                    btnMinusDim2Warm.Visibility = System.Windows.Visibility.Hidden;
                    btnPlusDim2Warm.Visibility = System.Windows.Visibility.Hidden;
                    sliderTunableWhite.Visibility = System.Windows.Visibility.Hidden;

                    sliderTwBrightness.Visibility = System.Windows.Visibility.Visible;
                    btnMinusTune.Visibility = System.Windows.Visibility.Hidden;
                    btnPlusTune.Visibility = System.Windows.Visibility.Hidden;

                    int value2;

                    if (int.TryParse(data.ButtonMinusData.myLeft, out value2))
                        this.btnMinusBrightness.Left = value2;

                    if (int.TryParse(data.ButtonMinusData.myTop, out value2))
                        this.btnMinusBrightness.Top = value2;

                    if (int.TryParse(data.ButtonPlusData.myLeft, out value2))
                        this.btnPlusBrightness.Left = value2;

                    if (int.TryParse(data.ButtonPlusData.myTop, out value2))
                        this.btnPlusBrightness.Top = value2;

                    this.sliderTwBrightness.Left(data.SliderTwBrightnessOnlyData.Left);

                    if (int.TryParse(data.ButtonColorPadData.myLeft, out value2))
                        btnColorPad.Left = value2;

                    if (int.TryParse(data.ButtonColorPadData.myTop, out value2))
                        btnColorPad.Top = value2;

                    this.colorPreview.Left(data.preview_left);
                    this.colorPreview.Top(data.preview_top);

                    this.previewBorder.Left(data.preview_left);
                    this.previewBorder.Top(data.preview_top);

                    break;
                // Layout 2 shows only the dim-to-warm controls, and that slider gets its gradient
                // from BrushTwDim2Warm.
                case 2:
                    btnMinusBrightness.Visibility = System.Windows.Visibility.Hidden;
                    btnPlusBrightness.Visibility = System.Windows.Visibility.Hidden;
                    btnMinusTune.Visibility = System.Windows.Visibility.Hidden;
                    btnPlusTune.Visibility = System.Windows.Visibility.Hidden;
                    sliderTunableWhite.Visibility = System.Windows.Visibility.Hidden;
                    sliderTwBrightness.Visibility = System.Windows.Visibility.Hidden;

                    btnMinusDim2Warm.Visibility = System.Windows.Visibility.Visible;
                    btnPlusDim2Warm.Visibility = System.Windows.Visibility.Visible;
                    sliderDimm2Warm.Visibility = System.Windows.Visibility.Visible;
                    sliderDimm2Warm.BrushBG = this.BrushTwDim2Warm();

                    this.colorPreview.Left(data.preview_left);
                    this.colorPreview.Top(data.preview_top);

                    this.previewBorder.Left(data.preview_left);
                    this.previewBorder.Top(data.preview_top);
                    break;
            }
            // Calls the override above, which runs base.Show and sets the background icon again.
            Show(title, onFinishColorDimmer);
        }

        public override void onKeyUp(int key, bool isPrimary)
        {
            switch (key)
            {
                // Id 100 changes Brightness directly instead of stepping a slider; all ids not
                // listed go to the base popup.
                case 100:
                    onClickMinus();
                    break;
                case 110:
                    onClickMinusTune();
                    break;
                case 111:
                    onClickPlusTune();
                    break;
                case 120:
                    onClickMinusBrightness();
                    break;
                case 121:
                    onClickPlusBrightness();
                    break;
                case 130:
                    onClickMinusDim2Warm();
                    break;
                case 131:
                    onClickPlusDim2Warm();
                    break;                
                default:
                    base.onKeyUp(key, isPrimary);
                    break;

            }
        }

        protected override void onClickColorPad()
        {
            // Opens the shared colour pad popup with onFinishTunableWhite as its callback.
            CColorPadPopup.Item.Show("Test", new Action<CDesignPopup.PopupResult>(onFinishTunableWhite), null, false, true, false);
        }

        protected override void onClickColorPadSave()
        {
            base.onClickColorPadSave();
        }

        private void onFinishTunableWhite(CDesignPopup.PopupResult _result)
        {
            // Any result other than Update closes the colour pad; Update leaves it open.
            if (_result != CDesignPopup.PopupResult.Update)
            {
                CColorPadPopup.Item.Hide();
            }
        }

        private void SetTwColorTemperature(double value)
        {
            this.tw_colortemperature = value;
            if (this.sliderTunableWhite != null)
            {
                this.sliderTunableWhite.SliderValue = value;
            }
        }

        private void SetTwBrightness(double value)
        {
            this.tw_brightness = value;
            if (this.sliderTwBrightness != null)
            {
                this.sliderTwBrightness.SliderValue = value;
            }
        }

        private void SetTwDimm2Warm(double value)
        {
            this.tw_dim2warm = value;
            if (this.sliderDimm2Warm != null)
            {
                this.sliderDimm2Warm.SliderValue = value;
            }
        }

        /// <summary>
        /// Lowers Brightness by 0.05 but not below 0, so 0.5 becomes 0.45 and 0.03 becomes 0.0
        /// rather than going negative; ToCYTEZA is called afterwards.
        /// </summary>
        private void onClickMinus()
        {
            if (Brightness >= 0.05)
            {
                Brightness -= 0.05;
            }
            else
            {
                Brightness = 0.0;
            }
            ToCYTEZA();
        }

        /// <summary>
        /// Raises Brightness by 0.05 but not above 1, so 0.5 becomes 0.55 and 0.97 becomes 1.0.
        /// </summary>
        private void onClickPlus()
        {
            if (Brightness <= 0.95)
            {
                Brightness += 0.05;
            }
            else
            {
                Brightness = 1.0;
            }
            ToCYTEZA();
        }

        /// <summary>
        /// Each button step moves its slider by 5 out of the slider's range of 100.
        /// </summary>
        private void onClickMinusTune()
        {
            sliderTunableWhite.Step(-5.0);
        }

        private void onClickPlusTune()
        {
            sliderTunableWhite.Step(5.0);
        }

        private void onClickMinusBrightness()
        {
            sliderTwBrightness.Step(-5.0);
        }

        private void onClickPlusBrightness()
        {
            sliderTwBrightness.Step(5.0);
        }

        private void onClickMinusDim2Warm()
        {
            sliderDimm2Warm.Step(-5.0);
        }

        private void onClickPlusDim2Warm()
        {
            sliderDimm2Warm.Step(5.0);
        }

        /// <summary>
        /// Sliding only updates the stored value and the preview; the matching click handler does
        /// the same and also calls ToCYTEZA.
        /// </summary>
        private void onSlideTunableWhite(double value)
        {
            this.tw_colortemperature = value;
            UpdateTwPreview(this.tw_colortemperature, this.tw_brightness);
        }

        private void onClickTunableWhite(double value)
        {
            this.tw_colortemperature = value;
            UpdateTwPreview(this.tw_colortemperature, this.tw_brightness);
            this.ToCYTEZA();
        }

        private void onSlideTwBrightness(double value)
        {
            this.tw_brightness = value;
            UpdateTwPreview(this.tw_colortemperature, this.tw_brightness);
        }

        private void onClickTwBrightness(double value)
        {
            this.tw_brightness = value;
            UpdateTwPreview(this.tw_colortemperature, this.tw_brightness);
            this.ToCYTEZA();
        }

        /// <summary>
        /// The dim-to-warm value is passed to UpdateTwPreview as both the temperature argument and
        /// the brightness argument.
        /// </summary>
        private void onSlideTwDim2Warm(double value)
        {
            this.tw_dim2warm = value;
            UpdateTwPreview(this.tw_dim2warm, this.tw_dim2warm);
        }

        private void onClickTwDim2Warm(double value)
        {
            this.tw_dim2warm = value;
            UpdateTwPreview(this.tw_dim2warm, this.tw_dim2warm);
            this.ToCYTEZA();
        }

        /// <summary>
        /// Colours the preview from RGBValue.TwPreview and rebuilds the brightness slider's
        /// gradient for the temperature ct, so that slider shows the current tint.
        /// </summary>
        protected void UpdateTwPreview(double ct, double br)
        {
            this.colorPreview.myShape.SetColor(RGBValue.TwPreview(ct, br));
            this.sliderTwBrightness.BrushBG = this.BrushTWBrightness(ct);
        }

        /// <summary>
        /// Builds a three-stop gradient: RGBValue(100) at the start, RGBValue(50) in the middle and
        /// RGBValue(0) at the end.
        /// </summary>
        private Brush BrushTunableWhite()
        {
            RGBValue RGBWhite = new RGBValue(0.0);
            RGBValue RGBYellow = new RGBValue(100.0);
            RGBValue RGBHalfWhite = new RGBValue(50.0);
            LinearGradientBrush myLinearGradientBrush = new LinearGradientBrush();
            myLinearGradientBrush.GradientStops.Add(new GradientStop(RGBYellow.Color, 0.0));
            myLinearGradientBrush.GradientStops.Add(new GradientStop(RGBHalfWhite.Color, 0.5));
            myLinearGradientBrush.GradientStops.Add(new GradientStop(RGBWhite.Color, 1.0));
            return myLinearGradientBrush;
        }

        /// <summary>
        /// Fades from the colour for value to the same colour with each channel divided by 3 and
        /// truncated by the byte cast, so a channel of 200 becomes 66.
        /// </summary>
        private Brush BrushTWBrightness(double value)
        {
            RGBValue v = new RGBValue(value);
            Byte r = (byte)(v.ColorRed / 3.0);
            Byte g = (byte)(v.ColorGreen / 3.0);
            Byte b = (byte)(v.ColorBlue / 3.0);
            RGBValue dim = new RGBValue(r, g, b);
            LinearGradientBrush myLinearGradientBrush = new LinearGradientBrush();
            myLinearGradientBrush.GradientStops.Add(new GradientStop(v.Color, 0.0));
            myLinearGradientBrush.GradientStops.Add(new GradientStop(dim.Color, 1.0));
            return myLinearGradientBrush;
        }

        /// <summary>
        /// Fades from RGBValue(100) to RGBValue(0) with its channels divided by 3, the same
        /// darkening the brightness gradient uses.
        /// </summary>
        private Brush BrushTwDim2Warm()
        {
            LinearGradientBrush myLinearGradientBrush = new LinearGradientBrush();
            RGBValue warm = new RGBValue(100.0);
            RGBValue dim = new RGBValue(0.0);
            Byte r = (byte)((double)dim.ColorRed / 3.0);
            Byte g = (byte)((double)dim.ColorGreen / 3.0);
            Byte b = (byte)((double)dim.ColorBlue / 3.0);
            RGBValue cold = new RGBValue(r, g, b);
            myLinearGradientBrush.GradientStops.Add(new GradientStop(warm.Color, 0.0));
            myLinearGradientBrush.GradientStops.Add(new GradientStop(cold.Color, 1.0));
            return myLinearGradientBrush;
        }
    }
}
