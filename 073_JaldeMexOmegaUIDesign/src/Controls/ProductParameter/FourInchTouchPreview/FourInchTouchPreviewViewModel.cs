/*
 * Builds the view model behind the four-inch touch panel preview. It reads the product's device
 * parameters and visible channels, turns them into a list of screens, and exposes the selected
 * screen, the product name and a background bitmap chosen from the theme. InitScreens does all the
 * reading and calls GenerateScreen once per screen to fill that screen's icon items. The
 * constructor builds the screens once and selects the first one. UpdateScreens rebuilds them after
 * a product change and keeps the same screen selected when its Id still exists.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.UI.Design.OmegaProduct;
using Welsaria.Omega.Core.Model;
using System.Drawing;

namespace JaldeMex.Omega.UI.Design.Controls.ProductParameter.FourInchTouchPreview
{
    internal class FourInchTouchPreviewViewModel : NotifyPropertyChangedBase
    {
        #region Private attributes

        private FourInchTouch.UiTheme _uiTheme;

        private string _name;
        private ObservableCollection<FourInchTouchScreen> _screens;
        private FourInchTouchScreen _selectedScreen;

        private string _parametersDebug;

        /// <summary>
        /// Only InitScreens sets this. It also announces BackgroundImage, because that property is
        /// computed from the theme on every read. The equality check keeps a rebuild that reads the
        /// same theme from raising either notification.
        /// </summary>
        private FourInchTouch.UiTheme UiTheme
        {
            get { return _uiTheme; }
            set
            {
                if (_uiTheme != value)
                {
                    _uiTheme = value;
                    OnPropertyChanged("UiTheme");
                    OnPropertyChanged("BackgroundImage");
                }
            }
        }

        #endregion

        #region Public attributes

        /// <summary>
        /// Any theme value other than Silver, Blue and Black, such as an unrecognised integer cast
        /// from the parameter, falls back to the silver background.
        /// </summary>
        public Bitmap BackgroundImage
        {
            get
            {
                switch (_uiTheme)
                {
                    case FourInchTouch.UiTheme.Silver:
                        return Resources_Graphics.background_Silver;
                    case FourInchTouch.UiTheme.Blue:
                        return Resources_Graphics.background_Blue;
                    case FourInchTouch.UiTheme.Black:
                        return Resources_Graphics.background_Black;
                    default:
                        return Resources_Graphics.background_Silver;
                }
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        public ObservableCollection<FourInchTouchScreen> Screens
        {
            get { return _screens; }
            set
            {
                if (_screens != value)
                {
                    _screens = value;
                    OnPropertyChanged("Screens");
                }
            }
        }

        public FourInchTouchScreen SelectedScreen
        {
            get { return _selectedScreen; }
            set
            {
                if (_selectedScreen != value)
                {
                    _selectedScreen = value;
                    OnPropertyChanged("SelectedScreen");
                }
            }
        }

        public string ParametersDebug
        {
            get { return _parametersDebug; }
            set
            {
                if (_parametersDebug != value)
                {
                    _parametersDebug = value;
                    OnPropertyChanged("ParametersDebug");
                }
            }
        }

        #endregion

        #region Constructor/Init

        /// <summary>
        /// InitScreens parses the screen-count and icon-count parameters without checking for a
        /// match, so the product's device must carry them. Name is not announced here, because
        /// InitScreens writes its backing field directly.
        /// </summary>
        public FourInchTouchPreviewViewModel(ProductViewModel selectedProduct)
        {
            Screens = InitScreens(selectedProduct);
            SelectedScreen = Screens.FirstOrDefault();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Update the screens from the view model (triggered by a product's update event)
        /// </summary>
        /// <param name="productViewModel"></param>
        public void UpdateScreens(ProductViewModel productViewModel)
        {
            Name = productViewModel.Name;

            // The selected screen's Id is kept before the collection is replaced. InitScreens
            // creates new screen instances, so the old object reference would never match one of
            // them.
            var selectedScreenId = SelectedScreen?.Id;

            Screens = InitScreens(productViewModel);

            var currentScreen = Screens.FirstOrDefault(x => x.Id == selectedScreenId);

            // If the screen is gone, for example the screen count dropped from 3 to 2 while screen
            // 3 was shown, the first screen is selected, or null when there are none.
            if (currentScreen == null)
            {
                currentScreen = Screens.FirstOrDefault();
            }

            SelectedScreen = currentScreen;
        }

        private ObservableCollection<FourInchTouchScreen> InitScreens(ProductViewModel productViewModel)
        {
            // The field is written without a notification. UpdateScreens has already set Name
            // through the property, and during the constructor no handler can be attached yet.
            _name = productViewModel.Name;

            // Parameters without a Definition are dropped, so every lookup below can read
            // p.Definition.Id.
            var generalParameters = productViewModel.Device.GetParameters(true).Where(p => p.Definition != null).ToList();

            var uiThemeParameter = generalParameters.FirstOrDefault(p => p.Definition.Id == "UI_theme_style_is");

            // The stored value is the enum's integer. A missing theme parameter leaves the
            // previous theme in place.
            if (uiThemeParameter != null)
                UiTheme = (FourInchTouch.UiTheme)int.Parse(uiThemeParameter.Value);

            // Get visible functions (exclude the general channel)
            var visibleChannels = productViewModel.Channels.Where(c => c.IsVisible && c.Function.Channel.Id != "general").ToList();

            // Get number of screens
            var screensCount = int.Parse(generalParameters.FirstOrDefault(p => p.Definition.Id == "How_many_screens_do_you_use_[1..9]").Value) + 1; // Range [1, 9]

            var screens = new ObservableCollection<FourInchTouchScreen>();

            // The stored screen count is zero-based, hence the +1: a stored 0 gives one screen and
            // 8 gives nine. Screens are numbered from 1 because the parameter ids end in screen1,
            // screen2 and so on.
            for (var i = 1; i <= screensCount; i++)
            {
                var currentScreen = i;

                // Get screen ILMs (one, four or six)
                var screenIcons = int.Parse(generalParameters.FirstOrDefault(p => p.Definition.Id == $"Number_of_function_icons-screen{currentScreen}").Value) + 1;

                // Get name screen
                var screenName = generalParameters.FirstOrDefault(p => p.Definition.Id == $"Screen_name_{currentScreen}");

                // Get functions from current screen
                var channelsByScreen = visibleChannels.Where(c => c.Function.Channel.Id.Contains($"screen{currentScreen}")).ToList();
                // The icon count is also zero-based: stored 0, 1 and 2 become 1, 2 and 3, meaning
                // one, four or six icons, and GenerateScreen receives this as screenRows. A
                // channel belongs to this screen when its channel Id contains screen plus the
                // screen number.
                var screen = GenerateScreen(i, screenName?.Value, screenIcons, generalParameters, channelsByScreen);
                // The Id is the screen-name parameter's definition id, such as Screen_name_2,
                // which UpdateScreens matches to restore the selection. A screen without that
                // parameter gets an empty Id.
                screen.Id = screenName != null ? screenName.Definition.Id : string.Empty;

                screens.Add(screen);
            }

            return screens;
        }

        /// <summary>
        /// Icons come in pairs that share one position setting: 1 and 2, 3 and 4, and for six icons
        /// also 5 and 6. Each setting is parsed zero-based into [1, 10]. Each function is found by
        /// a channel whose name contains function N. A missing one is left out, so Items can hold
        /// fewer icons than the layout allows, always in the order 1 to 6.
        /// </summary>
        private static FourInchTouchScreen GenerateScreen(int screenId, string name, int screenRows, List<BusParameter> generalParameters, List<ChannelViewModel> channels)
        {
            FourInchTouchScreen screen = new FourInchTouchScreen { Name = name };

            // screenRows = 1 --> One function icon
            if (screenRows == 1)
            {
                // The single-icon layout takes the screen's first channel. A screen with no
                // visible channel gets no item.
                if (channels.Count > 0)
                    screen.Items.Add(new FourInchTouchChannelOneFunction(channels[0], 1, screenRows));
                return screen;
            }

            // Any other count, such as 4 from an unexpected stored value, yields a screen that has
            // a name but no items.
            if (screenRows != 2 && screenRows != 3)
                return screen;

            // Get the position of buttons 1 and 2
            var onButtons = int.Parse(generalParameters.FirstOrDefault(p => p.Definition.Id == $"Icon_1&2_set_as-screen{screenId}").Value) + 1; // Range [1, 10]

            // Get the function for button #1
            var onFunctionChannel = channels.FirstOrDefault(ch => ch.Name.Contains("function 1"));

            if (onFunctionChannel != null)
                screen.Items.Add(new FourInchTouchChannelFourOrSixFunctions(onFunctionChannel, onButtons, screenRows));

            // Get the function for button #2
            var offFunctionChannel = channels.FirstOrDefault(ch => ch.Name.Contains("function 2"));

            if (offFunctionChannel != null)
                screen.Items.Add(new FourInchTouchChannelFourOrSixFunctions(offFunctionChannel, onButtons, screenRows));

            // screenRows = 2 --> Four function icons
            // Get the position of buttons 3 and 4
            var priorityButtons = int.Parse(generalParameters.FirstOrDefault(p => p.Definition.Id == $"Icon_3&4_set_as-screen{screenId}").Value) + 1; // Range [1, 10]

            // Get the function for button #3
            var priorityFunctionChannel1 = channels.FirstOrDefault(ch => ch.Name.Contains("function 3"));

            if (priorityFunctionChannel1 != null)
                screen.Items.Add(new FourInchTouchChannelFourOrSixFunctions(priorityFunctionChannel1, priorityButtons, screenRows));

            // Get the function for button #4
            var priorityFunctionChannel2 = channels.FirstOrDefault(ch => ch.Name.Contains("function 4"));

            if (priorityFunctionChannel2 != null)
                screen.Items.Add(new FourInchTouchChannelFourOrSixFunctions(priorityFunctionChannel2, priorityButtons, screenRows));

            // screenRows = 3 --> Six function icons
            if (screenRows > 2)
            {
                // Get the position of buttons 5 and 6
                var extraButtons = int.Parse(generalParameters.FirstOrDefault(p => p.Definition.Id == $"Icon_5&6_set_as-screen{screenId}").Value) + 1; // Range [1, 10]

                // Get the function for button #5
                var extraFunctionChannel1 = channels.FirstOrDefault(ch => ch.Name.Contains("function 5"));

                if (extraFunctionChannel1 != null)
                    screen.Items.Add(new FourInchTouchChannelFourOrSixFunctions(extraFunctionChannel1, extraButtons, screenRows));

                // Get the function for button #6
                var extraFunctionChannel2 = channels.FirstOrDefault(ch => ch.Name.Contains("function 6"));

                if (extraFunctionChannel2 != null)
                    screen.Items.Add(new FourInchTouchChannelFourOrSixFunctions(extraFunctionChannel2, extraButtons, screenRows));
            }

            return screen;
        }

        #endregion
    }
}
