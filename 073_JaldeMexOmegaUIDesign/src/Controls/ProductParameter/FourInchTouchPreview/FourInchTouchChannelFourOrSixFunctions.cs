/*
 * View model for a channel tile that shows one of several functions. The constructor reads all of
 * the channel's parameters once, parsing the function, brightness range, icon and icon colours
 * into fields. The icon is drawn from an embedded resource table keyed by symbol and colour, in
 * one of two modes: a single fixed colour, or separate on and off colours that follow IsOn.
 * ToggleStateCommand flips IsOn, and its setter raises notices for IsOn and IconImageSource so the
 * bound image is read again with the other colour.
 */
namespace JaldeMex.Omega.UI.Design.Controls.ProductParameter.FourInchTouchPreview
{
    using System;
    using System.Linq;
    using System.Resources;
    using System.Text;
    using System.Windows.Input;
    using System.Windows.Media;
    using Common.Toolkit;
    using OmegaProduct;
    using Welsaria.Omega.Core.Model;

    public class FourInchTouchChannelFourOrSixFunctions : FourInchTouchChannel
    {
        /// <summary>
        /// Reads icon bitmaps from the Resources_Icons resource set of this assembly. It is created
        /// once and shared by all instances.
        /// </summary>
        private static readonly ResourceManager resourceManagerIcons =
            new ResourceManager(
                "JaldeMex.Omega.UI.Design.Controls.ProductParameter.FourInchTouchPreview.Resources_Icons", typeof(FourInchTouchChannelFourOrSixFunctions).Assembly);

        /// <summary>
        /// Set once in the constructor from the Function_icon parameter.
        /// </summary>
        private readonly FourInchTouch.FunctionSymbolEdge _icon;
        /// <summary>
        /// The on/off pair and the single colour come from separate parameters. IconImageSource
        /// accepts only two combinations: both of the pair with no single colour, or the single
        /// colour alone.
        /// </summary>
        private readonly FourInchTouch.FunctionSymbolEdgeColor? _iconColorStatusOn;
        private readonly FourInchTouch.FunctionSymbolEdgeColor? _iconColorStatusOff;
        private readonly FourInchTouch.FunctionSymbolEdgeColor? _iconColor;
        private bool _isOn;
        private ICommand _toggleStateCommand;

        /// <summary>
        /// Gets the command used to toggle the channel state.
        /// </summary>
        public ICommand ToggleStateCommand
        {
            get
            {
                // Created on first access and reused afterwards, so bindings always see the same
                // command instance.
                return _toggleStateCommand ?? (_toggleStateCommand = new DelegateCommand(ToggleStateCommandExecute));
            }
        }

        /// <summary>
        /// Gets the image used for the light icon.
        /// </summary>
        public ImageSource IconImageSource
        {
            get
            {
                // Two-colour mode: the colour follows the current state. For the Bulb icon with
                // off colour White, the key is Bulb_White while IsOn is false.
                if (_iconColor == null && _iconColorStatusOn != null && _iconColorStatusOff != null)
                {
                    return _isOn
                        ? GetIconFromEdgeEnum(_icon, _iconColorStatusOn.Value)
                        : GetIconFromEdgeEnum(_icon, _iconColorStatusOff.Value);
                }

                // Single-colour mode ignores IsOn.
                if (_iconColor != null && _iconColorStatusOn == null && _iconColorStatusOff == null)
                {
                    return GetIconFromEdgeEnum(_icon, _iconColor.Value);
                }

                // Any other mix, such as no colour parameter at all or only one of the pair,
                // throws on every read, including reads made by a binding.
                throw new InvalidOperationException("Invalid icon color value!");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the channel is on.
        /// </summary>
        public bool IsOn
        {
            get
            {
                return _isOn;
            }

            set
            {
                // Notices are raised only on a real change. IconImageSource is raised too because
                // its result depends on _isOn.
                if (_isOn != value)
                {
                    _isOn = value;
                    OnPropertyChanged("IsOn");
                    OnPropertyChanged("IconImageSource");
                    OnPropertyChanged("StateText");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value describing a hard coded on/off status for the function.
        /// </summary>
        public string StateText
        {
            get
            {
                // The On/Off text appears only in two-colour mode. Otherwise an empty string is
                // returned, whatever the single colour is.
                if (_iconColorStatusOn != null && _iconColorStatusOff != null)
                {
                    return _isOn ? "On" : "Off";
                }

                return _iconColor != null ? string.Empty : string.Empty;
            }
        }

        /// <summary>
        /// Gets or sets information about the channel parameters used for debugging.
        /// </summary>
        public string ParametersDebug { get; private set; }

        /// <summary>
        /// Gets or sets the channel function.
        /// </summary>
        public ChannelFunction Function { get; private set; }

        /// <summary>
        /// Gets the image used for the function icon.
        /// </summary>
        public ImageSource FunctionImageSource
        {
            // Recomputed on each read. It is null for every function except Shutter.
            get { return GetFunctionIcon(Function); }
        }

        /// <summary>
        /// Gets or sets the channel value
        /// </summary>
        public string Value { get; private set; }

        /// <summary>
        /// Gets or sets the min value
        /// </summary>
        public double MinBrightnessValue { get; private set; }

        /// <summary>
        /// Gets or sets the max value
        /// </summary>
        public double MaxBrightnessValue { get; private set; } = 100D;

        /// <summary>
        /// Initializes a new instance of the <see cref="FourInchTouchChannelFourOrSixFunctions"/> class.
        /// </summary>
        /// <param name="channel">The channel view model.</param>
        /// <param name="columnCount">The number of columns</param>
        /// <param name="rowCount">The number of rows</param>
        public FourInchTouchChannelFourOrSixFunctions(ChannelViewModel channel, int columnCount, int rowCount)
            : base(channel, columnCount, rowCount)
        {
            // GetParameters(true) is called again here, separately from the base constructor.
            // Parameters lacking a Definition are dropped, so the later Id tests never touch a
            // null Definition.
            var parameters = channel.Function.GetParameters(true).Where(p => p.Definition != null).ToList();
            StringBuilder debugValue = new StringBuilder();
            foreach (var parameter in parameters)
            {
                // Adds one "Id = Value" line per parameter, each ending with a newline, for
                // example "Function_icon = 1".
                debugValue.Append(parameter.Definition.Id + " = " + parameter.Value + "\n");
            }

            ParametersDebug = debugValue.ToString();

            // Function and Function_icon must both be present and hold integers. Otherwise
            // construction throws, either from the null lookup result or from int.Parse.
            var functionParameter = parameters.FirstOrDefault(p => p.Definition.Id == "Function");
            Function = (ChannelFunction)int.Parse(functionParameter.Value);

            // When a parameter is absent, the range keeps its defaults of 0 and 100. The Ids name
            // the bands 0 to 50 and 51 to 100, but the parsed values are used as they are.
            var minBrightnessParameter = parameters.FirstOrDefault(p => p.Definition.Id == "Min._brightness_value_[0..50]");
            if (minBrightnessParameter != null)
            {
                MinBrightnessValue = double.Parse(minBrightnessParameter.Value);
            }

            var maxBrightnessParameter = parameters.FirstOrDefault(p => p.Definition.Id == "Max._brightness_value_[51..100]");
            if (maxBrightnessParameter != null)
            {
                MaxBrightnessValue = double.Parse(maxBrightnessParameter.Value);
            }

            var iconParameter = parameters.FirstOrDefault(p => p.Definition.Id == "Function_icon");
            _icon = (FourInchTouch.FunctionSymbolEdge)int.Parse(iconParameter.Value);

            Value = GetValue(Function);

            // Status uncolored usecase
            var iconColorStatusOnParameter =
                parameters.FirstOrDefault(
                    p => p.Definition.Id == "Colour_of_function_icon_indication_when_status_On");

            // A missing parameter leaves the nullable field null. IconImageSource relies on this
            // to tell the two colour modes apart.
            if (iconColorStatusOnParameter != null)
            {
                _iconColorStatusOn = (FourInchTouch.FunctionSymbolEdgeColor)int.Parse(iconColorStatusOnParameter.Value);
            }

            var iconColorStatusOffParameter =
                parameters.FirstOrDefault(
                    p => p.Definition.Id == "Colour_of_function_icon_indication_when_status_Off");

            if (iconColorStatusOffParameter != null)
            {
                _iconColorStatusOff = (FourInchTouch.FunctionSymbolEdgeColor)int.Parse(iconColorStatusOffParameter.Value);
            }


            // If the single colour and the full on/off pair are all present, every read of
            // IconImageSource throws.
            var iconColorParameter = parameters.FirstOrDefault(p => p.Definition.Id == "Colour_of_function_icon_indication");
            if (iconColorParameter != null)
            {
                _iconColor = (FourInchTouch.FunctionSymbolEdgeColor)int.Parse(iconColorParameter.Value);
            }
        }

        /// <summary>
        /// Gets the function icon.
        /// </summary>
        /// <param name="function">The function id.</param>
        /// <returns>The image that illustrates the function.</returns>
        private static ImageSource GetFunctionIcon(ChannelFunction function)
        {
            // Only Shutter maps to a picture. Any other function yields null, so the bound image
            // shows nothing.
            System.Drawing.Bitmap bitmap;
            switch (function)
            {
                case ChannelFunction.Shutter:
                    bitmap = Resources_Graphics.shutter2;
                    break;
                default:
                    bitmap = null;
                    break;
            }

            // The null-conditional operator skips the conversion when no bitmap was chosen.
            using (bitmap)
            {
                return bitmap?.ToBitmapImage();
            }
        }

        /// <summary>
        /// Gets the value based on a function.
        /// </summary>
        /// <param name="function">the function.</param>
        /// <returns>the value.</returns>
        private static string GetValue(ChannelFunction function)
        {
            // Every case, listed or not, yields an empty string, so Value never carries text.
            switch (function)
            {
                case ChannelFunction.OnOff:
                    return string.Empty;
                case ChannelFunction.Dimming:
                    return string.Empty;
                case ChannelFunction.RgbDimming:
                    return string.Empty;
                case ChannelFunction.RgbwDimming:
                    return string.Empty;
                case ChannelFunction.Shutter:
                    return string.Empty;
                case ChannelFunction.MultipleOperation:
                    return string.Empty;
                case ChannelFunction.Switching:
                    return string.Empty;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Gets the icon for function icon link.
        /// </summary>
        /// <param name="symbol">Channel function enumeration</param>
        /// <param name="color">The color associated shared color between the icons.</param>
        /// <returns>The coloured icon image.</returns>
        private static ImageSource GetIconFromEdgeEnum(FourInchTouch.FunctionSymbolEdge symbol, FourInchTouch.FunctionSymbolEdgeColor color)
        {
            // The key is built from the enum names; for example, FloorLamp with White gives
            // FloorLamp_White. ResourceManager.GetObject returns null when no resource has that
            // name.
            System.Drawing.Bitmap bitmap = null;

            if (symbol != FourInchTouch.FunctionSymbolEdge.None)
            {
                string resourceSelector = string.Format("{0}_{1}", symbol, color);

                bitmap = (System.Drawing.Bitmap)resourceManagerIcons.GetObject(resourceSelector);
            }

            if (bitmap == null)
            {
                // A missing key, or the None symbol, falls back to a new blank 58 by 58 ARGB
                // bitmap, so a bitmap always exists to convert.
                bitmap = new System.Drawing.Bitmap(58, 58, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            }

            using (bitmap)
            {
                return bitmap.ToBitmapImage();
            }
        }

        /// <summary>
        /// Performs the command use ou toggle the channel state on or off.
        /// </summary>
        private void ToggleStateCommandExecute()
        {
            // Goes through the IsOn setter so its change notices are raised.
            IsOn = !IsOn;
        }
    }
}
