/*
 * Extends the color picker into a dimmer popup. It adds minus and plus buttons that step
 * brightness by 0.05, and an optional white-channel slider with its own buttons. Layout data is
 * loaded once into a static Data object by LoadDesignData, which must run before Run builds
 * anything. The seven-argument Show chooses between a default layout and a second one used when a
 * white slider is requested. It moves buttons, preview and brightness slider to that layout's
 * coordinates, then opens the popup. White changes are written straight into the inherited RGB
 * value, while the brightness buttons go through the base Brightness setter.
 */
using dalnetix.Data;
using dalnetix.UI;
using dalnetix.UI.Components;
using dalnetix.UI.Extension;
using System;
using System.Windows.Controls;
using System.Xml;

namespace dalnetix.UI.Popup
{
    using Panel = System.Windows.Controls.Panel;
    public class CColorDimmerPopup : CBaseColorPickerPopup
    {
        private static CColorDimmerPopup item;
        /// <summary>
        /// Hides the picker's static data; Run and Show here read only this one.
        /// </summary>
        protected static Data data;

        #region Properties
        #region Prop
        /// <summary>
        /// The instance is created on first access, and the same one is returned afterward.
        /// </summary>
        public static CColorDimmerPopup Item
        {
            get
            {
                if (item == null)
                {
                    item = new CColorDimmerPopup();
                }
                return item;
            }
        }
        #endregion
        #endregion
        #region Components
        #region CButton
        /// <summary>
        /// Key ids 100 and 101, assigned in Run.
        /// </summary>
        private CPopupDesignButton btnMinus;
        private CPopupDesignButton btnPlus;

        /// <summary>
        /// Key ids 110 and 111; shown only in the white-slider layout.
        /// </summary>
        private CPopupDesignButton btnMinusWhite;
        private CPopupDesignButton btnPlusWhite;
        #endregion

        /// <summary>
        /// Collapsed after Run and made visible only by a Show that asks for the white slider.
        /// </summary>
        private CSlider sliderWhite;
        #endregion
        #region Constructor
        public CColorDimmerPopup()
            : base()
        {
        }

        /// <summary>
        /// Only the first call parses; later calls leave the loaded data untouched and do not read
        /// from the reader.
        /// </summary>
        public static void LoadDesignData(XmlReader xml)
        {
            if (data == null)
            {
                data = new Data(xml);
            }
        }
        #endregion
        #region Data
        /// <summary>
        /// Layers dimmer elements on top of the picker's parser. Names handled here are read
        /// directly. Everything else falls through to the picker's LoadDataAdditions, which passes
        /// its own unknown elements on to the common popup data.
        /// </summary>
        protected new class Data : CBaseColorPickerPopup.Data
        {
            /// <summary>
            /// Preview coordinates for the default layout and the white-slider layout. Each stays 0
            /// when its attribute does not parse.
            /// </summary>
            public Double preview_left = 0;
            public Double preview_top = 0;

            public Double preview_left_2 = 0;
            public Double preview_top_2 = 0;

            public CPopupDesignButtonData ButtonMinusData { get; private set; }
            public CPopupDesignButtonData ButtonPlusData { get; private set; }
            public CPopupDesignButtonData ButtonMinusData_2 { get; private set; }
            public CPopupDesignButtonData ButtonPlusData_2 { get; private set; }

            public CPopupDesignButtonData ButtonMinusWhiteData { get; private set; }
            public CPopupDesignButtonData ButtonPlusWhiteData { get; private set; }

            public CPopupDesignButtonData PreviewData { get; private set; }

            public CPopupDesignButtonData ButtonPadData_2 { get; private set; }
            public CPopupDesignButtonData ButtonOkayData_2 { get; private set; }
            public CPopupDesignButtonData BPreviewData { get; private set; }
            public CSliderData SliderWhiteData { get; private set; }
            public CSliderData SliderBrightnessData_2 { get; private set; }
            public CIconVectorData PreviewBorderData { get; private set; }

            public Data(XmlReader xml)
                : base(xml)
            {

            }

            protected override void LoadDataAdditions(XmlReader xml)
            {
                Double value = 0;

                while (xml.Read())
                {
                    switch (xml.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (xml.Name)
                            {
                                case "slider_white":
                                    this.SliderWhiteData = new CSliderData(xml);
                                    break;
                                case "slider_brightness_2":
                                    this.SliderBrightnessData_2 = new CSliderData(xml);
                                    break;
                                case "btn_minus":
                                    this.ButtonMinusData = new CPopupDesignButtonData(xml);
                                    break;
                                case "btn_plus":
                                    this.ButtonPlusData = new CPopupDesignButtonData(xml);
                                    break;
                                case "btn_minus_2":
                                    this.ButtonMinusData_2 = new CPopupDesignButtonData(xml);
                                    break;
                                case "btn_plus_2":
                                    this.ButtonPlusData_2 = new CPopupDesignButtonData(xml);
                                    break;
                                case "btn_minus_white":
                                    this.ButtonMinusWhiteData = new CPopupDesignButtonData(xml);
                                    break;
                                case "btn_plus_white":
                                    this.ButtonPlusWhiteData = new CPopupDesignButtonData(xml);
                                    break;
                                case "btn_pad_2":
                                    this.ButtonPadData_2 = new CPopupDesignButtonData(xml);
                                    break;
                                case "btn_okay_overload_2":
                                    this.ButtonOkayData_2 = new CPopupDesignButtonData(xml);
                                    break;
                                case "preview":
                                    // The preview element is used twice. Here only its left and
                                    // top are read. Then it is passed as a subtree to the picker's
                                    // parser, whose first read lands on this same preview element
                                    // and fills the overlay name and shape data.
                                    CPopupDesignButtonData previewData = new CPopupDesignButtonData(xml);
                                    if (Double.TryParse(previewData.myLeft, out value))
                                    {
                                        this.preview_left = value;
                                    }
                                    if (Double.TryParse(previewData.myTop, out value))
                                    {
                                        this.preview_top = value;
                                    }
                                    using (XmlReader subtree = xml.ReadSubtree())
                                    {
                                        base.LoadDataAdditions(subtree);
                                    }
                                    break;
                                // preview_2 supplies only coordinates; the preview's shape still
                                // comes from the first preview element.
                                case "preview_2":
                                    CPopupDesignButtonData previewData_2 = new CPopupDesignButtonData(xml);
                                    if (Double.TryParse(previewData_2.myLeft, out value))
                                    {
                                        this.preview_left_2 = value;
                                    }
                                    if (Double.TryParse(previewData_2.myTop, out value))
                                    {
                                        this.preview_top_2 = value;
                                    }
                                    break;
                                case "previewBorder":
                                    new CIconVectorData(xml);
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
        /// Does nothing until LoadDesignData has filled data. The picker parts are built first
        /// through the base Run, then the dimmer buttons. Ids 100 and 101 are the same ones the
        /// picker gives its slider and save buttons, and onKeyUp here routes them to minus and
        /// plus.
        /// </summary>
        public override void Run(Panel display)
        {
            if (data != null)
            {
                this.Run(display, data);
                this.btnMinus = CPopupDesignButton.create(this, data.ButtonMinusData, this, 100);
                this.btnPlus = CPopupDesignButton.create(this, data.ButtonPlusData, this, 101);

                this.btnMinusWhite = CPopupDesignButton.create(this, data.ButtonMinusWhiteData, this, 110);
                this.btnPlusWhite = CPopupDesignButton.create(this, data.ButtonPlusWhiteData, this, 111);

                if (data.SliderWhiteData != null)
                {
                    this.sliderWhite = new CSlider(data.SliderWhiteData);
                    if (this.sliderWhite != null)
                    {
                        this.sliderWhite.onSlide += new Action<double>(this.onSlideWhite);
                        this.sliderWhite.onClick += new Action<double>(this.onClickWhite);
                        // Range 255, unlike the 1.0 of the color sliders; slide values are written
                        // unchanged into ColorWhite.
                        this.sliderWhite.Range = 255;
                        this.sliderWhite.run(this);
                        this.sliderWhite.Visibility = System.Windows.Visibility.Collapsed;
                    }
                }
            }
        }
        #endregion
        #region Show
        /// <summary>
        /// Opens through the picker's two-argument Show, then sets the background icon. Any
        /// exception there is logged under this type's full name and not rethrown.
        /// </summary>
        public override void Show(String title, Action<PopupResult> onFinish)
        {
            base.Show(title, onFinish);
            try
            {
                this.BackgroundIcon._icon = data.BackgroundIconName;
            }
            catch (Exception _e)
            {
                CLog.logError(this.GetType().FullName, _e);
            }

        }

        /// <summary>
        /// Sets the color space before RGB so that SetRGB derives saturation and brightness in the
        /// requested space. It does not go through the picker's seven-argument Show, so the reset
        /// for zero saturation and brightness does not happen here. It ends by calling the
        /// two-argument override, which opens the popup.
        /// </summary>
        public void Show(String title, Action<PopupResult> onFinishColorDimmer, IMarkableCanvas owner, RGBValue rgbVal, ColorSpace colorSpace, Boolean hasWhiteSlider, Boolean locking)
        {
            this.Owner = owner;
            this.IsLocking = locking;

            this.onFinishColorDimmer = onFinishColorDimmer;
            if (this.BackgroundIcon != null)
            {
                this.BackgroundIcon._icon = data.BackgroundIconName;
            }

            this.ColorSpace = colorSpace;
            // The SetRGB override first moves the white slider to rgbVal's white; the picker then
            // keeps the stored white in rgb.
            this.RGB = rgbVal;

            this.BackgroundIcon._icon = data.BackgroundIconName;

            // White-slider layout: shows the white controls and moves minus, plus, pad, Okay,
            // preview and brightness slider to the second set of positions. A coordinate that does
            // not parse as an integer leaves that axis where it was.
            if ((this.sliderWhite != null) && hasWhiteSlider)
            {
                this.sliderWhite.Visibility = System.Windows.Visibility.Visible;
                this.btnMinusWhite.Visibility = System.Windows.Visibility.Visible;
                this.btnPlusWhite.Visibility = System.Windows.Visibility.Visible;

                Int32 i;
                if (Int32.TryParse(data.ButtonMinusData_2.myLeft, out i))
                {
                    this.btnMinus.Left = i;
                }
                if (Int32.TryParse(data.ButtonMinusData_2.myTop, out i))
                {
                    this.btnMinus.Top = i;
                }

                if (Int32.TryParse(data.ButtonPlusData_2.myLeft, out i))
                {
                    this.btnPlus.Left = i;
                }
                if (Int32.TryParse(data.ButtonPlusData_2.myTop, out i))
                {
                    this.btnPlus.Top = i;
                }

                if (Int32.TryParse(data.ButtonPadData_2.myLeft, out i))
                {
                    this.btnColorPad.Left = i;
                }
                if (Int32.TryParse(data.ButtonPadData_2.myTop, out i))
                {
                    this.btnColorPad.Top = i;
                }

                if (Int32.TryParse(data.ButtonOkayData_2.myLeft, out i))
                {
                    this.OkayButton.Left = i;
                }
                if (Int32.TryParse(data.ButtonOkayData_2.myTop, out i))
                {
                    this.OkayButton.Top = i;
                }

                this.colorPreview.Left(data.preview_left_2);
                this.colorPreview.Top(data.preview_top_2);

                this.previewBorder.Left(data.preview_left_2);
                this.previewBorder.Top(data.preview_top_2);

                this.brightnessSlider.Left(data.SliderBrightnessData_2.Left);
            }
            else
            {
                // Default layout: hides the white controls and puts every moved part back at the
                // first set of positions. This undoes an earlier white-slider layout, because the
                // same instance is reused.
                if (this.sliderWhite != null)
                {
                    this.sliderWhite.Visibility = System.Windows.Visibility.Collapsed;
                }
                this.btnMinusWhite.Visibility = System.Windows.Visibility.Collapsed;
                this.btnPlusWhite.Visibility = System.Windows.Visibility.Collapsed;

                Int32 i;
                if (Int32.TryParse(data.ButtonMinusData.myLeft, out i))
                {
                    this.btnMinus.Left = i;
                }
                if (Int32.TryParse(data.ButtonMinusData.myTop, out i))
                {
                    this.btnMinus.Top = i;
                }

                if (Int32.TryParse(data.ButtonPlusData.myLeft, out i))
                {
                    this.btnPlus.Left = i;
                }
                if (Int32.TryParse(data.ButtonPlusData.myTop, out i))
                {
                    this.btnPlus.Top = i;
                }

                if (Int32.TryParse(data.ButtonColorPadData.myLeft, out i))
                {
                    this.btnColorPad.Left = i;
                }
                if (Int32.TryParse(data.ButtonColorPadData.myTop, out i))
                {
                    this.btnColorPad.Top = i;
                }

                if (Int32.TryParse(data.ButtonOkayData.myLeft, out i))
                {
                    this.OkayButton.Left = i;
                }
                if (Int32.TryParse(data.ButtonOkayData.myTop, out i))
                {
                    this.OkayButton.Top = i;
                }

                this.colorPreview.Left(data.preview_left);
                this.colorPreview.Top(data.preview_top);

                this.previewBorder.Left(data.preview_left);
                this.previewBorder.Top(data.preview_top);

                this.brightnessSlider.Left(data.BrightnessSliderData.Left);
            }
            // Resolves to the two-argument override, which also sets the background icon again.
            this.Show(title, onFinishColorDimmer);
        }
        #endregion

        /// <summary>
        /// Keys 100, 101, 110 and 111 are this popup's buttons. Keys 1, 2 and all others go to the
        /// picker, which still turns 102 into the overridden onClickColorPad.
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
                    this.onClickMinus();
                    break;
                case 101:
                    this.onClickPlus();
                    break;
                case 110:
                    this.onClickMinusWhite();
                    break;
                case 111:
                    this.onClickPlusWhite();
                    break;
                default:
                    base.onKeyUp(key, isPrimary);
                    break;
            }
        }

        protected Action<PopupResult> onFinishColorDimmer;

        /// <summary>
        /// Opens the pad popup with its own title and true as the fifth argument; closing is
        /// handled the same way as in the picker.
        /// </summary>
        protected override void onClickColorPad()
        {
            CColorPadPopup.Item.Show("Test", onFinishColorPad, null, false, true, false);
        }

        /// <summary>
        /// Closes the pad popup for any result other than Update.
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
        /// Moves the white slider to the incoming white before the picker's SetRGB, which then
        /// keeps rgb's stored white instead.
        /// </summary>
        protected override void SetRGB(RGBValue value)
        {
            if (this.sliderWhite != null)
            {
                this.sliderWhite.SliderValue = value.ColorWhite;
            }
            base.SetRGB(value);
        }

        /// <summary>
        /// Steps brightness down by 0.05, clamped at 0: 0.5 gives 0.45, and 0.03 gives 0. Each
        /// press also stamps the lock time.
        /// </summary>
        private void onClickMinus()
        {
            if (this.Brightness >= 0.05)
            {
                this.Brightness = this.Brightness - 0.05;
            }
            else
            {
                this.Brightness = 0;
            }
            this.ToCYTEZA();
        }

        /// <summary>
        /// At 0.95 or below, 0.05 is added, so 0.5 gives 0.55. Above 0.95 the value jumps to 1, so
        /// 0.97 gives 1. Each press also stamps the lock time.
        /// </summary>
        private void onClickPlus()
        {
            if (this.Brightness <= 0.95)
            {
                this.Brightness = this.Brightness + 0.05;
            }
            else
            {
                this.Brightness = 1;
            }
            this.ToCYTEZA();
        }

        /// <summary>
        /// Moves the white slider by 5 in either direction on its 0 to 255 range.
        /// </summary>
        private void onClickMinusWhite()
        {
            this.sliderWhite.Step(-5);
        }

        private void onClickPlusWhite()
        {
            this.sliderWhite.Step(5);
        }

        /// <summary>
        /// Builds a new RGBValue with the slid white, but SetRGB swaps in the stored white. The
        /// white is therefore written again afterward, and the preview is refreshed to show it.
        /// </summary>
        private void onSlideWhite(Double value)
        {
            this.RGB = new RGBValue(this.RGB.ColorRed, this.RGB.ColorGreen, this.RGB.ColorBlue, value);
            this.RGB.ColorWhite = value;
            this.UpdatePreview(RGB);
        }

        /// <summary>
        /// Same as a slide, plus the lock time stamp from ToCYTEZA.
        /// </summary>
        private void onClickWhite(Double value)
        {
            this.RGB = new RGBValue(this.RGB.ColorRed, this.RGB.ColorGreen, this.RGB.ColorBlue, value);
            this.RGB.ColorWhite = value;
            this.UpdatePreview(this.RGB);
            this.ToCYTEZA();
        }
    }
}
