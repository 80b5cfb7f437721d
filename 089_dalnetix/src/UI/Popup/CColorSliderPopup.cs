/*
 * Extends the color picker popup with red, green, blue and optional white channel sliders that
 * stay in step with the popup's RGB value. LoadDesignData must run before Run, because Run builds
 * the sliders only when that static data exists. Dragging a slider rebuilds RGB with one channel
 * replaced. Clicking a slider does the same and then calls ToCYTEZA. In the other direction,
 * SetRGB, UpdateRGB and the detailed Show push a value back into the sliders through setSlider. A
 * single shared instance is reached through Item.
 */
using dalnetix.Data;
using dalnetix.UI.Components;
using dalnetix.UI.Extension;
using System;
using System.Windows.Controls;
using System.Xml;

namespace dalnetix.UI.Popup
{
    public class CColorSliderPopup : CBaseColorPickerPopup
    {
        /// <summary>
        /// SliderWhiteData stays null when the XML has no slider_white element, and that null is
        /// what makes the white slider optional in Run.
        /// </summary>
        protected class Data : CBaseColorPickerPopup.Data
        {
            public CSliderData SliderRedData { get; private set; }
            public CSliderData SliderGreenData { get; private set; }
            public CSliderData SliderBlueData { get; private set; }
            public CSliderData SliderWhiteData { get; private set; }

            public Data(XmlReader xml) : base(xml) { }

            /// <summary>
            /// Receives an element subtree, so the first Read lands on that element itself and its
            /// name selects the slider. Elements that are not slider settings are passed on, again
            /// as a subtree, to the base class parser.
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
                                case "slider_red":
                                    SliderRedData = new CSliderData(xml);
                                    break;

                                case "slider_green":
                                    SliderGreenData = new CSliderData(xml);
                                    break;

                                case "slider_blue":
                                    SliderBlueData = new CSliderData(xml);
                                    break;

                                case "slider_white":
                                    SliderWhiteData = new CSliderData(xml);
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

        /// <summary>
        /// Hides the base class field of the same name; this one holds the slider data and is the
        /// one Run and Show read.
        /// </summary>
        protected static Data data;

        private static CColorSliderPopup item;
        /// <summary>
        /// Created lazily on first access and then reused, so every caller shares the same popup
        /// and its sliders.
        /// </summary>
        public static CColorSliderPopup Item
        {
            get
            {
                if (item == null)
                {
                    item = new CColorSliderPopup();
                }
                return item;
            }
        }

        private CSlider sliderRed;
        private CSlider sliderGreen;
        private CSlider sliderBlue;
        private CSlider sliderWhite;
        /// <summary>
        /// Holds the whiteSlider flag from the last detailed Show call.
        /// </summary>
        private bool hasWhiteSlider;

        public CColorSliderPopup()
            : base()
        {
        }

        /// <summary>
        /// Only the first call parses anything; later calls leave the loaded data untouched,
        /// whatever XML they pass.
        /// </summary>
        public static new void LoadDesignData(XmlReader xml)
        {
            if (data == null)
            {
                data = new Data(xml);
            }
        }

        /// <summary>
        /// Does nothing when LoadDesignData has not run. The base layout is built first with this
        /// class's data. Then each channel slider is created, wired to its slide and click
        /// handlers, given a Range of 255 and attached to this popup.
        /// </summary>
        public override void Run(System.Windows.Controls.Panel display)
        {
            if (data != null)
            {
                Run(display, data);

                #region Slider Red
                sliderRed = new CSlider(data.SliderRedData);
                sliderRed.onSlide += onSlideRed;
                sliderRed.onClick += onClickRed;
                sliderRed.Range = 255;
                sliderRed.run(this);
                #endregion

                #region Slider Green
                sliderGreen = new CSlider(data.SliderGreenData);
                sliderGreen.onSlide += onSlideGreen;
                sliderGreen.onClick += onClickGreen;
                sliderGreen.Range = 255;
                sliderGreen.run(this);
                #endregion

                #region Slider Blue
                sliderBlue = new CSlider(data.SliderBlueData);
                sliderBlue.onSlide += onSlideBlue;
                sliderBlue.onClick += onClickBlue;
                sliderBlue.Range = 255;
                sliderBlue.run(this);
                #endregion

                #region Slider White
                // The white slider is built only when the design defines slider_white, so
                // sliderWhite may be null elsewhere and is checked before every use.
                if (data.SliderWhiteData != null)
                {
                    sliderWhite = new CSlider(data.SliderWhiteData);
                    if (sliderWhite != null)
                    {
                        sliderWhite.onSlide += onSlideWhite;
                        sliderWhite.onClick += onClickWhite;
                        sliderWhite.Range = 255;
                        sliderWhite.run(this);
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// After the base shows the popup, the background icon name from the design data is
        /// applied. Failures there, including data not being loaded, are logged rather than thrown.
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
        /// Sets owner, locking and color space, then arranges the saturation and brightness sliders
        /// before showing. Both start visible at their designed positions. With a white slider and
        /// useSaturation false, the saturation slider moves into the brightness slot and brightness
        /// is hidden. With useSaturation true, saturation is hidden instead. Without a white
        /// slider, both stay visible and any white slider is hidden.
        /// </summary>
        public void Show(string title, Action<CDesignPopup.PopupResult> onFinish, IMarkableCanvas owner, RGBValue rgb, ColorSpace colorspace, bool whiteSlider, bool useSaturation, bool locking)
        {
            Owner = owner;
            IsLocking = locking;
            ColorSpace = colorspace;
            hasWhiteSlider = whiteSlider;

            #region Adjust ColorImage
            saturationSlider.Visibility = System.Windows.Visibility.Visible;
            saturationSlider.SetValue(Canvas.LeftProperty, (double)data.SaturationSliderData.Left);
            saturationSlider.SetValue(Canvas.TopProperty, (double)data.SaturationSliderData.Top);

            brightnessSlider.Visibility = System.Windows.Visibility.Visible;
            brightnessSlider.SetValue(Canvas.LeftProperty, (double)data.BrightnessSliderData.Left);
            brightnessSlider.SetValue(Canvas.TopProperty, (double)data.BrightnessSliderData.Top);

            if (hasWhiteSlider)
            {
                if (sliderWhite != null)
                {
                    sliderWhite.Visibility = System.Windows.Visibility.Visible;
                }
                if (!useSaturation)
                {
                    saturationSlider.SetValue(Canvas.LeftProperty, (double)data.BrightnessSliderData.Left);
                    saturationSlider.SetValue(Canvas.TopProperty, (double)data.BrightnessSliderData.Top);
                    brightnessSlider.Visibility = System.Windows.Visibility.Hidden;
                }
                else
                {
                    saturationSlider.Visibility = System.Windows.Visibility.Hidden;
                }
            }
            else if (sliderWhite != null)
            {
                sliderWhite.Visibility = System.Windows.Visibility.Hidden;
            }
            #endregion

            // RGB is assigned only after the popup is shown, and the sliders are then moved to
            // that same value.
            Show(title, onFinish);

            RGB = rgb;

            setSlider(rgb);
        }

        /// <summary>
        /// Keeps the sliders in step with any RGB passed through this method; they are updated
        /// before the base handles the value.
        /// </summary>
        protected override void SetRGB(RGBValue value)
        {
            setSlider(value);

            base.SetRGB(value);
        }

        /// <summary>
        /// Keys 3 and 4 are swallowed here and never reach the base handler; every other key, 1 and
        /// 2 included, is forwarded.
        /// </summary>
        public override void onKeyUp(int key, bool isPrimary)
        {
            switch (key)
            {
                case 1:
                case 2:
                    base.onKeyUp(key, isPrimary);
                    break;

                case 3:
                case 4:
                    break;

                default:
                    base.onKeyUp(key, isPrimary);
                    break;
            }
        }

        /// <summary>
        /// Both color pad entries open the shared CColorPadPopup with onFinishColorPad as callback;
        /// they differ only in the fourth argument, which is true for the save variant.
        /// </summary>
        protected override void onClickColorPad()
        {
            CColorPadPopup.Item.Show("Test", onFinishColorPad, null, false, false, false);
        }

        protected override void onClickColorPadSave()
        {
            CColorPadPopup.Item.Show("Test", onFinishColorPad, null, true, false, false);
        }

        /// <summary>
        /// An Update result leaves the color pad open; any other result hides it.
        /// </summary>
        private void onFinishColorPad(CDesignPopup.PopupResult _result)
        {
            if (_result != CDesignPopup.PopupResult.Update)
            {
                CColorPadPopup.Item.Hide();
            }
        }

        /// <summary>
        /// Copies each channel of val into its slider; the white channel is skipped when no white
        /// slider was built.
        /// </summary>
        private void setSlider(RGBValue val)
        {
            sliderRed.SliderValue = val.ColorRed;
            sliderGreen.SliderValue = val.ColorGreen;
            sliderBlue.SliderValue = val.ColorBlue;
            if (sliderWhite != null)
            {
                sliderWhite.SliderValue = val.ColorWhite;
            }
        }

        /// <summary>
        /// Slide handlers rebuild RGB with only the moved channel replaced and the other three
        /// copied from the current value.
        /// </summary>
        private void onSlideRed(double value)
        {
            RGB = new RGBValue(value, RGB.ColorGreen, RGB.ColorBlue, RGB.ColorWhite);
        }

        /// <summary>
        /// Click handlers replace the same channel as the matching slide handler and then also call
        /// ToCYTEZA.
        /// </summary>
        private void onClickRed(double value)
        {
            RGB = new RGBValue(value, RGB.ColorGreen, RGB.ColorBlue, RGB.ColorWhite);
            ToCYTEZA();
        }

        private void onSlideGreen(double value)
        {
            RGB = new RGBValue(RGB.ColorRed, value, RGB.ColorBlue, RGB.ColorWhite);
        }

        private void onClickGreen(double value)
        {
            RGB = new RGBValue(RGB.ColorRed, value, RGB.ColorBlue, RGB.ColorWhite);
            ToCYTEZA();
        }

        private void onSlideBlue(double value)
        {
            RGB = new RGBValue(RGB.ColorRed, RGB.ColorGreen, value, RGB.ColorWhite);
        }

        private void onClickBlue(double value)
        {
            RGB = new RGBValue(RGB.ColorRed, RGB.ColorGreen, value, RGB.ColorWhite);
            ToCYTEZA();
        }

        /// <summary>
        /// Unlike the other slide handlers, the white one also calls UpdatePreview with the new
        /// value.
        /// </summary>
        private void onSlideWhite(double value)
        {
            RGB = new RGBValue(RGB.ColorRed, RGB.ColorGreen, RGB.ColorBlue, value);
            RGB.ColorWhite = value;
            UpdatePreview(RGB);
        }

        private void onClickWhite(double value)
        {
            RGB = new RGBValue(RGB.ColorRed, RGB.ColorGreen, RGB.ColorBlue, value);
            RGB.ColorWhite = value;
            ToCYTEZA();
        }

        /// <summary>
        /// The given colorWhite overwrites the white channel of rgb before the base sees it. The
        /// sliders are synced afterwards, so they show the value the base received.
        /// </summary>
        protected override void UpdateRGB(RGBValue rgb, double colorWhite)
        {
            rgb.ColorWhite = colorWhite;
            base.UpdateRGB(rgb, colorWhite);
            setSlider(rgb);
        }

        protected override void ToCYTEZA()
        {
            base.ToCYTEZA();
        }
    }
}
