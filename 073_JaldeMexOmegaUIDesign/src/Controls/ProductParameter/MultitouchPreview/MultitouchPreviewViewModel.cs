/*
 * Builds a preview of every screen on a multi-function touch panel from a product's device
 * parameters and channels, and keeps a selection within it. InitScreens reads the screen count
 * and, for each screen number, the type, layout, design and name parameters. It passes the
 * matching channels to GenerateMultitouchScreen, which turns them into MultitouchChannel entries,
 * and then to UpdateRepresentation, which places icons, backgrounds, texts and sub-screens. The
 * three GetIconFrom methods map symbol enums to bitmap resources for those placements.
 * MultitouchScreens always holds the top-level screens, while DisplayedMultitouchScreens points
 * either at that collection or at one screen's SubScreens; DisplaySubScreenCommand switches
 * between the two. UpdateScreens rebuilds everything for a changed product and tries to restore
 * the previous selection and sub-screen mode.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using static JaldeMex.Omega.UI.Design.Controls.ProductParameter.MultitouchPreview.Multitouch;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.UI.Design.OmegaProduct;
using Welsaria.Omega.Core.Model;
using BitmapExtensions = JaldeMex.Omega.Common.Toolkit.BitmapExtensions;

namespace JaldeMex.Omega.UI.Design.Controls.ProductParameter.MultitouchPreview
{
    /// <summary>
    /// Change notification comes from NotifyPropertyChangedBase. Every public setter below stores
    /// and announces a value only when it differs from the current one, so bindings refresh once
    /// per real change and reassigning the same value costs nothing.
    /// </summary>
    public class MultitouchPreviewViewModel : NotifyPropertyChangedBase
    {
        #region private variables

        /// <summary>
        /// Backing field for Name. InitScreens writes it directly and raises no notification, while
        /// UpdateScreens goes through the property so that bound views see the new product name.
        /// </summary>
        private string name;
        /// <summary>
        /// Top-level screens, one for each configured screen number that has a screen-type
        /// parameter. It is replaced as a whole by InitScreens rather than edited in place, so
        /// holding on to the old instance keeps the old screens. It starts empty, so a product
        /// without the screen-count parameter shows no screen.
        /// </summary>
        private ObservableCollection<MultitouchScreen> multitouchScreens = new ObservableCollection<MultitouchScreen>();
        /// <summary>
        /// Either the very same instance as multitouchScreens, or the SubScreens collection of one
        /// top-level screen, depending on sub-screen mode. It is never a filtered copy.
        /// </summary>
        private ObservableCollection<MultitouchScreen>  displayedMultitouchScreens;
        /// <summary>
        /// Can be a top-level screen or a sub-screen. Sub-screens share Id and Name with their
        /// parent and are told apart by their ParentScreen reference, which the navigation code
        /// below depends on.
        /// </summary>
        private MultitouchScreen selectedScreen;
        /// <summary>
        /// True while DisplayedMultitouchScreens shows a screen's sub-screens.
        /// DisplaySubScreenExecute toggles it, and UpdateScreens restores it after a rebuild when
        /// the rebuilt screen still has sub-screens.
        /// </summary>
        private bool displaySubScreens;

        /// <summary>
        /// Created lazily on the first read of DisplaySubScreenCommand and reused afterwards, so
        /// every binding gets the same command instance.
        /// </summary>
        private ICommand displaySubScreenCommand;
        #endregion

        #region Properties

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                // Strings compare by value here, so assigning an equal name raises no
                // notification.
                if (name != value)
                {
                    name = value;
                    OnPropertyChanged(nameof(Name));
                }
            }
        }

        public ObservableCollection<MultitouchScreen> MultitouchScreens
        {
            get
            {
                return multitouchScreens;
            }
            set
            {
                // Reference comparison: handing back the same collection instance raises nothing,
                // even after its contents changed. InitScreens always supplies a newly built
                // collection, so every rebuild is announced.
                if (multitouchScreens != value)
                {
                    multitouchScreens = value;
                    OnPropertyChanged(nameof(MultitouchScreens));
                }
            }
        }

        public ObservableCollection<MultitouchScreen> DisplayedMultitouchScreens 
        {
            get
            {
                return displayedMultitouchScreens;
            }
            set
            {
                // Also a reference comparison. Setting it to MultitouchScreens while it already
                // points there, as the constructor and UpdateScreens can do, raises no event.
                if (displayedMultitouchScreens != value)
                {
                    displayedMultitouchScreens = value;
                    OnPropertyChanged(nameof(DisplayedMultitouchScreens));
                }
            }
        }

        public MultitouchScreen SelectedScreen
        {
            get 
            {
                return selectedScreen;
            }
            set 
            {
                // Only a differing value is stored and announced, so reselecting the current
                // screen is a no-op for bound views.
                if (selectedScreen != value)
                {
                    selectedScreen = value;
                    OnPropertyChanged(nameof(SelectedScreen));
                }
            }
        }

        public bool DisplaySubScreens
        {
            get 
            {
                return displaySubScreens;
            }
            set
            {
                if (displaySubScreens != value)
                {
                    displaySubScreens = value;
                    OnPropertyChanged(nameof(DisplaySubScreens));
                }
            }
        }

        /// <summary>
        /// Takes no command parameter. Execution works entirely from the current SelectedScreen and
        /// the displaySubScreens field.
        /// </summary>
        public ICommand DisplaySubScreenCommand
        {
            get
            {
                // The ?? assignment builds the DelegateCommand only once; later reads return the
                // cached instance.
                return displaySubScreenCommand ?? (displaySubScreenCommand = new DelegateCommand(DisplaySubScreenExecute));
            }
        }

        #endregion

        #region Constructor
        public MultitouchPreviewViewModel(ProductViewModel selectedProduct)
        {
            // Must run before the next lines because it fills MultitouchScreens, which they read.
            // It also stores the product name in the backing field without notification.
            InitScreens(selectedProduct);

            // Starts in top-level mode. DisplayedMultitouchScreens then shares the
            // MultitouchScreens instance, so both properties refer to the same collection object.
            DisplaySubScreens = false;
            DisplayedMultitouchScreens = MultitouchScreens;

            // FirstOrDefault yields null when InitScreens built no screen, which leaves nothing
            // selected.
            SelectedScreen = MultitouchScreens.FirstOrDefault();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Rebuilds all screens for a changed product while keeping the user's place. It records
        /// the selected screen's Id, the sub-screen mode and, in that mode, the selected
        /// sub-screen's position within its parent. After the rebuild it reselects the matching
        /// screen in the new collections, because none of the old screen objects survive.
        /// </summary>
        public void UpdateScreens(ProductViewModel productViewModel)
        {
            // Set through the property so that bound views see the change; InitScreens below
            // writes only the backing field.
            Name = productViewModel.Name;

            // Captured before InitScreens replaces every screen object. Sub-screens copy their
            // parent's Id, so when a sub-screen is selected this Id still identifies the parent
            // among the rebuilt top-level screens. With nothing selected it is null, which matches
            // no screen.
            var selectedScreenId = SelectedScreen?.Id;
            var displaySubScreensStatus = DisplaySubScreens;
            // -1 marks that no sub-screen position was recorded, which is the case whenever
            // sub-screen mode is off or nothing is selected.
            var currentIndex = -1;
            // In sub-screen mode the selection is a sub-screen, so ParentScreen leads to its
            // parent. Its index there, for example 1 for the second sub-screen, is used to pick
            // the same slot in the rebuilt parent.
            if (displaySubScreensStatus && SelectedScreen != null)
            {
                currentIndex = SelectedScreen.ParentScreen.SubScreens.IndexOf(SelectedScreen);
            }

            // Replaces MultitouchScreens with a new collection. If the screen-count parameter is
            // missing, InitScreens returns early and the previous collection is kept.
            InitScreens(productViewModel);
            // Drops back to top-level display first. The early return just below then leaves a
            // displayed collection that matches MultitouchScreens.
            DisplayedMultitouchScreens = MultitouchScreens;
            // Looks up the screen with the same Id among the new top-level screens and otherwise
            // takes the first one. Screens without a name parameter all have an empty Id, so any
            // of them maps to the first screen whose Id is empty.
            MultitouchScreen screenToSelect = MultitouchScreens.FirstOrDefault(x => x.Id == selectedScreenId) ?? MultitouchScreens.FirstOrDefault();
            // Only null when the new product produced no screens. In that case the old
            // SelectedScreen object and the old mode flag are left unchanged.
            if (screenToSelect == null)
            {
                return;
            }

            // A rebuilt screen without sub-screens cannot stay in sub-screen mode. For example, a
            // switch screen gets no sub-screen in UpdateRepresentation, so the mode is dropped.
            if (screenToSelect.SubScreens == null || screenToSelect.SubScreens.Count == 0)
            {
                displaySubScreensStatus = false;
            }

            // Sub-screen mode survives the rebuild, so the rebuilt screen's SubScreens become the
            // displayed list.
            if (displaySubScreensStatus)
            {
                DisplayedMultitouchScreens = displaySubScreensStatus ? screenToSelect.SubScreens : MultitouchScreens;

                // InitScreens assigns no ParentScreen to top-level screens, so for them the
                // fallback runs and picks the sub-screen at the remembered index. For example,
                // index 1 selects the second sub-screen of the new parent. When the new parent has
                // fewer sub-screens, such as index 2 with only two sub-screens, or no index was
                // recorded, its first sub-screen is selected.
                screenToSelect = screenToSelect.ParentScreen ?? DisplayedMultitouchScreens.ElementAtOrDefault(currentIndex) ?? DisplayedMultitouchScreens.FirstOrDefault();
            }

            // The selection is assigned before the mode flag, so by the time DisplaySubScreens
            // raises its notification the selected screen already belongs to the displayed list.
            SelectedScreen = screenToSelect;
            DisplaySubScreens = displaySubScreensStatus;
        }

        #endregion

        #region Command

        /// <summary>
        /// Switches between the top-level list and the selected screen's sub-screens. The flag
        /// flips first, so the reads of displaySubScreens below already see the new mode.
        /// </summary>
        private void DisplaySubScreenExecute()
        {
            // A top-level screen without sub-screens, such as a switch screen, has none to show,
            // so the mode stays as it is.
            if (!displaySubScreens && SelectedScreen != null && (SelectedScreen.SubScreens == null || SelectedScreen.SubScreens.Count == 0))
            {
                return;
            }

            DisplaySubScreens = !displaySubScreens;
            // With nothing selected only the flag flips; the displayed list stays as it was.
            if (SelectedScreen == null)
            {
                return;
            }

            // Read before SelectedScreen is replaced. When leaving sub-screen mode from a
            // sub-screen, this parent is the screen that gets reselected.
            var parentScreen = SelectedScreen.ParentScreen;
            // On entering, the list becomes the selected top-level screen's sub-screens; on
            // leaving, it becomes the top-level list again.
            DisplayedMultitouchScreens = displaySubScreens ? SelectedScreen.SubScreens : MultitouchScreens;
            // A sub-screen has a parent, so leaving returns to that parent. A top-level screen has
            // none, so entering selects its first sub-screen. For example, a Rotary room
            // temperature screen opens on its rotary sub-screen, because that one is added first.
            SelectedScreen = parentScreen ?? DisplayedMultitouchScreens.FirstOrDefault();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Builds every top-level screen for a product in a local collection and assigns it to
        /// MultitouchScreens once at the end, so listeners see a single replacement rather than one
        /// addition per screen.
        /// </summary>
        private void InitScreens(ProductViewModel productViewModel)
        {
            // Writes the backing field only, so no change notification is raised here.
            name = productViewModel.Name;

            var screens = new ObservableCollection<MultitouchScreen>();

            // Device parameters are filtered to those with a Definition, because every lookup
            // below compares Definition.Id and would otherwise hit a null Definition.
            var generalParameters = productViewModel.Device.GetParameters(true).Where(p => p.Definition != null).ToList();
            // Keeps only visible channels and excludes the channel whose function Id is 'general'.
            // The rest are divided among the screens in the loop below.
            var channels = productViewModel.Channels.Where(c => c.IsVisible && c.Function.Channel.Id != "general").ToList();

            // The screen-count parameter controls how many screen numbers are examined. Without
            // it, no screen is built at all.
            var howManyScreens = generalParameters.FirstOrDefault(p => p.Definition.Id == "How_many_screens_do_you_use_(1-9)?");
            if (howManyScreens == null)
            {
                // This early return skips the assignment at the end of the method, so
                // MultitouchScreens keeps whatever it held before.
                return;
            }

            // int.Parse throws on text that is not a number. A value of '3' makes the loop visit
            // screen numbers 1, 2 and 3.
            var screenCount = int.Parse(howManyScreens.Value);

            // Screen numbers start at 1 because they are appended to parameter ids, for example
            // 'Which_screen_type_do_you_use-2' for screen 2.
            for (var i = 1; i <= screenCount; i++)
            {
                // A copy of i that the lambdas below capture. They run immediately inside
                // FirstOrDefault and ToList, so each one sees the current screen number.
                var currentScreen = i;
                var currentParameter = generalParameters.FirstOrDefault(p => p.Definition.Id == "Which_screen_type_do_you_use-" + currentScreen);
                // A screen number without a type parameter is skipped. MultitouchScreens can
                // therefore hold fewer screens than the count, and a screen's position in it need
                // not match its screen number.
                if (currentParameter != null)
                {
                    // Enum.Parse accepts a member name or numeric text; any other value throws and
                    // stops the whole build.
                    var screenType = (ScreenType)Enum.Parse(typeof(ScreenType), currentParameter.Value);
                    // The extra setting passed to GenerateMultitouchScreen: the button layout for
                    // extended screens, the design for room temperature screens, and empty for
                    // every other type.
                    var script = string.Empty;
                    // Room temperature screens take all thermostat channels, whatever their screen
                    // number. Every other type takes the channels whose function channel Id
                    // contains 'screen' plus the number as a substring, for example 'screen2' for
                    // screen 2.
                    var channelViewModels = screenType.Equals(ScreenType.RoomTemperature) ? channels.Where(c => c.Function.Channel.Id == "thermostat").ToList() : channels.Where(c => c.Function.Channel.Id.Contains("screen" + currentScreen)).ToList();

                    // Extended screens read their button layout from an id such as
                    // 'screen2-extended-Position_of_buttons'. If that parameter is missing, script
                    // stays empty.
                    if (screenType == ScreenType.OneFourFunctionsExt)
                    {
                        var scriptParameter = generalParameters.FirstOrDefault(p => p.Definition.Id == string.Format("screen{0}{1}", currentScreen, "-extended-Position_of_buttons"));
                        script = scriptParameter != null ? scriptParameter.Value : script;
                    }

                    // Room temperature screens read their design from an id such as
                    // 'Which_screen_design_do_you_use-2', which GenerateMultitouchScreen parses as
                    // a FunctionDesign.
                    if (screenType == ScreenType.RoomTemperature)
                    {
                        var scriptParameter = generalParameters.FirstOrDefault(p => p.Definition.Id == "Which_screen_design_do_you_use-" + currentScreen);
                        script = scriptParameter != null ? scriptParameter.Value : script;
                    }


                    // A one-function screen with more than two channels, or a two-function screen
                    // that does not have exactly two channels, comes back flagged as having no
                    // preview.
                    var screen = GenerateMultitouchScreen(channelViewModels, screenType, script);

                    // The optional 'screen-name-N' parameter supplies both the display name and
                    // the screen Id.
                    var screenNameParameter = generalParameters.FirstOrDefault(p => p.Definition.Id == "screen-name-" + currentScreen);
                    // With channels, the name comes from the name parameter first, then from the
                    // text before the first '-' in the first channel's name, then from that whole
                    // name. For example, 'Kitchen - Light' without a name parameter splits into
                    // 'Kitchen ' and ' Light', giving 'Kitchen'.
                    if (channelViewModels.Count > 0)
                    {
                        var channelToTake = channelViewModels.First().Name.Split('-');
                        if (screenNameParameter != null)
                        {
                            screen.Name = screenNameParameter.Value;
                        }
                        else if (channelToTake.Length >= 2)
                        {
                            screen.Name = channelToTake[0].Trim();
                        }
                        else
                        {
                            screen.Name = channelViewModels.First().Name;
                        }
                    }
                    else
                    {
                        // Without channels, the name parameter is the only source for the name;
                        // a screen without it gets an empty name.
                        screen.Name = screenNameParameter != null ? screenNameParameter.Value : string.Empty;
                    }

                    // The Id is the parameter's definition Id, such as 'screen-name-2', or empty.
                    // UpdateScreens matches screens across rebuilds by this value, and sub-screens
                    // copy it.
                    screen.Id = screenNameParameter != null ? screenNameParameter.Definition.Id : string.Empty;

                    // Name and Id are assigned before this call because UpdateRepresentation
                    // copies them into any sub-screens it creates. Screens flagged as having no
                    // preview are added without icons.
                    if (!screen.NoPreviewAvailable)
                    {
                        UpdateRepresentation(screen);
                    }

                    screens.Add(screen);
                }
            }

            MultitouchScreens = screens;
        }

        /// <summary>
        /// Turns one screen's channels into MultitouchChannel entries that carry a preset id plus
        /// the symbol and design choices read from each channel's own parameters.
        /// UpdateRepresentation later reads only these entries and the screen's layout. It returns
        /// a screen flagged NoPreviewAvailable when a fixed-size screen gets the wrong number of
        /// channels or when a channel's preset cannot be determined.
        /// </summary>
        private static MultitouchScreen GenerateMultitouchScreen(List<ChannelViewModel> channels, ScreenType screenType, string extra = "")
        {
            var screen = new MultitouchScreen { ScreenType = screenType };

            switch (screenType)
            {
                case ScreenType.OneFunction:
                    // One-function screens accept at most two channels, but only the first one is
                    // read below.
                    if (channels.Count > 2)
                    {
                        screen.NoPreviewAvailable = true;
                        return screen;
                    }

                    // A screen whose channel is hidden has no visible channel and no preview.
                    if (channels.Count == 0)
                    {
                        screen.NoPreviewAvailable = true;
                        return screen;
                    }

                    var oneFunctionChannel = channels.First();
                    // This channel's own function parameters, as opposed to the device parameters
                    // InitScreens searched, again limited to those with a Definition.
                    var oneFunctionParameters = oneFunctionChannel.Function.GetParameters(true).Where(p => p.Definition != null).ToList();

                    // The preset id comes from the function's preset when it has one. Otherwise it
                    // comes from the raw 'Function' parameter, mapped by
                    // Multitouch.GetPresetFromValue1Function.
                    string presetId = null;
                    if (oneFunctionChannel.Function.Preset != null)
                    {
                        presetId = oneFunctionChannel.Function.Preset.Id;
                    }
                    else
                    {
                        // When the 'Function' parameter is missing as well, presetId stays null
                        // and the screen is treated as having no preview.
                        var functionParameter = oneFunctionParameters.FirstOrDefault(p => p.Definition.Id == "Function");
                        if(functionParameter != null)
                        {
                            presetId = Multitouch.GetPresetFromValue1Function(functionParameter.Value);
                        }
                    }

                    // Without a preset there is no preview. The screen is returned without
                    // channels, and InitScreens then skips UpdateRepresentation for it.
                    if (string.IsNullOrEmpty(presetId))
                    {
                        screen.NoPreviewAvailable = true;
                        return screen;
                    }

                    // The base channel, identified by the channel name. Symbol and design are
                    // filled in below according to the preset family.
                    var multitouchChannel = new MultitouchChannel { Id = oneFunctionChannel.Name, PresetId = presetId };

                    // Variables declared in a switch section are in scope for the whole switch
                    // block. The TwoFunctions section therefore reuses functionSymbol, and the
                    // OneFourFunctionsExt section reuses multitouchChannel, each after assigning
                    // them.
                    object functionSymbol = null;
                    object functionDesign = null;

                    // Each preset family reads its own parameters, and every missing parameter
                    // falls back to a fixed default value.
                    switch (presetId)
                    {
                        case "toggle-switch":
                        case "pb_lck_toggle":
                        case "switch-on":
                        case "switch-off":
                        case "switch-onoff":
                            // Switch-like presets get only a function symbol, defaulting to
                            // FunctionSymbolSw.Table. Their design stays null.
                            var functionSymbolSwParameter = oneFunctionParameters.FirstOrDefault(p => p.Definition.Id == "Which_function_symbol_do_you_use-sw");
                            // Enum.Parse throws if a stored value is neither a FunctionSymbolSw
                            // name nor a number, and that aborts the build of every screen.
                            functionSymbol = functionSymbolSwParameter == null ? FunctionSymbolSw.Table : (FunctionSymbolSw)Enum.Parse(typeof(FunctionSymbolSw), functionSymbolSwParameter.Value);
                            break;

                        case "pb_color_toggle":
                        case "pb_color_absolute":
                        case "pb_color_hue_toggle":
                        case "pb_color_saturation_toggle":
                        case "pb_color_white_toggle":
                        case "dimming":
                            // Colour and dimming presets share the '-dim' symbol and design
                            // parameters, which default to Table and Rotary. UpdateRepresentation
                            // later branches on the Vertical or Rotary design.
                            var functionSymbolDimColorParameter = oneFunctionParameters.FirstOrDefault(p => p.Definition.Id == "Which_function_symbol_do_you_use-dim");
                            var functionDesignDimColorParameter = oneFunctionParameters.FirstOrDefault(p => p.Definition.Id == "Which_screen_design_do_you_use-dim");
                            // The dimming symbol is parsed as FunctionSymbolSw, the same type the
                            // switch presets use, so GetIconFromSwEnum can render both.
                            functionSymbol = functionSymbolDimColorParameter == null ? FunctionSymbolSw.Table : (FunctionSymbolSw)Enum.Parse(typeof(FunctionSymbolSw), functionSymbolDimColorParameter.Value);
                            functionDesign = functionDesignDimColorParameter == null ? FunctionDesign.Rotary : (FunctionDesign)Enum.Parse(typeof(FunctionDesign), functionDesignDimColorParameter.Value);
                            break;


                        // Shutters and blinds have no symbol, only a design that defaults to
                        // Rotary.
                        case "shutter":
                        case "blind":
                            var functionDesignShutterParameter = oneFunctionParameters.FirstOrDefault(p => p.Definition.Id == "Which_screen_design_do_you_use-shutter");
                            functionDesign = functionDesignShutterParameter == null ? FunctionDesign.Rotary : (FunctionDesign)Enum.Parse(typeof(FunctionDesign), functionDesignShutterParameter.Value);
                            break;

                        // Scenes store a SceneRepresentation in functionDesign rather than a
                        // FunctionDesign. Both the symbol variant and the text variant add their
                        // own channels, which is why the generic add after this switch excludes
                        // 'scene'.
                        case "scene":
                            var sceneDesignParameter = oneFunctionParameters.FirstOrDefault(p => p.Definition.Id == "Which_design_do_you_use-sc");
                            var buttonsPostitionParameter = oneFunctionParameters.FirstOrDefault(p => p.Definition.Id == "Position_of_buttons");

                            // functionDesign is typed object, so it can hold a SceneRepresentation
                            // here and a FunctionDesign for the other presets.
                            functionDesign = sceneDesignParameter == null ? SceneRepresentation.ButtonWithSymbol : (SceneRepresentation)Enum.Parse(typeof(SceneRepresentation), sceneDesignParameter.Value);


                            // Symbol variant: up to four buttons, all named after the same channel
                            // and differing only in their symbol.
                            if ((SceneRepresentation)functionDesign == SceneRepresentation.ButtonWithSymbol)
                            {
                                
                                // The layout defaults to one centred button. It is stored on the
                                // screen because UpdateRepresentation places the button icons
                                // according to it.
                                var position = buttonsPostitionParameter == null ? ScreenButtonPositionExt.OntButtonCentered : (ScreenButtonPositionExt)Enum.Parse(typeof(ScreenButtonPositionExt), buttonsPostitionParameter.Value);
                                screen.ButtonPositionExt = position;
                                // UpdateRepresentation reads the design from the first button.
                                multitouchChannel.ScreenDesign = functionDesign;

                                // The extra buttons are separate objects with ScreenDesign set
                                // directly, even though they share Id and preset with the first
                                // button.
                                var multitouchChannelBis = new MultitouchChannel { Id = oneFunctionChannel.Name, PresetId = presetId, ScreenDesign = functionDesign };
                                var multitouchChannelThree = new MultitouchChannel { Id = oneFunctionChannel.Name, PresetId = presetId, ScreenDesign = functionDesign };
                                var multitouchChannelFour = new MultitouchChannel { Id = oneFunctionChannel.Name, PresetId = presetId, ScreenDesign = functionDesign };

                                // Each button reads its own symbol parameter, with suffix -1 to -4
                                // in button order.
                                var presetFunctionOneParameter = oneFunctionParameters.FirstOrDefault(p => p.Definition.Id == "Which_function_symbol_do_you_use-1");
                                var presetFunctionTwoParameter = oneFunctionParameters.FirstOrDefault(p => p.Definition.Id == "Which_function_symbol_do_you_use-2");
                                var presetFunctionThreeParameter = oneFunctionParameters.FirstOrDefault(p => p.Definition.Id == "Which_function_symbol_do_you_use-3");
                                var presetFunctionFourParameter = oneFunctionParameters.FirstOrDefault(p => p.Definition.Id == "Which_function_symbol_do_you_use-4");

                                // The defaults are One to Four, so buttons without a parameter
                                // still get different symbols, in order.
                                multitouchChannel.SymbolFunction = presetFunctionOneParameter == null ? FunctionSymbolScene.One : (FunctionSymbolScene)Enum.Parse(typeof(FunctionSymbolScene), presetFunctionOneParameter.Value);
                                multitouchChannelBis.SymbolFunction = presetFunctionTwoParameter == null ? FunctionSymbolScene.Two : (FunctionSymbolScene)Enum.Parse(typeof(FunctionSymbolScene), presetFunctionTwoParameter.Value);
                                multitouchChannelThree.SymbolFunction = presetFunctionThreeParameter == null ? FunctionSymbolScene.Three : (FunctionSymbolScene)Enum.Parse(typeof(FunctionSymbolScene), presetFunctionThreeParameter.Value);
                                multitouchChannelFour.SymbolFunction = presetFunctionFourParameter == null ? FunctionSymbolScene.Four : (FunctionSymbolScene)Enum.Parse(typeof(FunctionSymbolScene), presetFunctionFourParameter.Value);

                                // The first button is always added, and the layout decides how
                                // many of the other three follow. For example, any three-button
                                // layout adds the second and third buttons, three in total.
                                screen.Channels.Add(multitouchChannel);
                                // Layouts not listed add nothing more, so only the first button
                                // remains.
                                switch (position)
                                {
                                    case ScreenButtonPositionExt.OntButtonCentered:
                                    case ScreenButtonPositionExt.OneButtonCenteredLarge:
                                        break;
                                    case ScreenButtonPositionExt.TwoButtonsVertical:
                                    case ScreenButtonPositionExt.TwoButtonsHorizontal:
                                        screen.Channels.Add(multitouchChannelBis);
                                        break;
                                    case ScreenButtonPositionExt.ThreeButtonsTwoUpperHorizontalOneBottomCentered:
                                    case ScreenButtonPositionExt.ThreeButtonsOneUpperCentered2BottomHorizontal:
                                    case ScreenButtonPositionExt.ThreeButtonsTwoLeftVerticalOneRightCentered:
                                    case ScreenButtonPositionExt.ThreeButtonsOneLeftCenteredTwoRightVertical:
                                        screen.Channels.Add(multitouchChannelBis);
                                        screen.Channels.Add(multitouchChannelThree);
                                        break;
                                    case ScreenButtonPositionExt.FourButtons:
                                        screen.Channels.Add(multitouchChannelBis);
                                        screen.Channels.Add(multitouchChannelThree);
                                        screen.Channels.Add(multitouchChannelFour);
                                        break;
                                }
                            }

                            // Text variant: three channels whose Id holds scene name text instead
                            // of a channel name. UpdateRepresentation shows these Ids as the top,
                            // middle and bottom scene texts.
                            if ((int)functionDesign == (int)SceneRepresentation.ButtonWithText)
                            {
                                var textLine1Parameter = oneFunctionParameters.FirstOrDefault(p => p.Definition.Id == "Scene_name_(1-8_characters)-1");
                                var textLine2Parameter = oneFunctionParameters.FirstOrDefault(p => p.Definition.Id == "Scene_name_(1-8_characters)-2");
                                var textLine3Parameter = oneFunctionParameters.FirstOrDefault(p => p.Definition.Id == "Scene_name_(1-8_characters)-3");

                                var textLine1 = textLine1Parameter == null ? string.Empty : textLine1Parameter.Value;
                                var textLine2 = textLine2Parameter == null ? string.Empty : textLine2Parameter.Value;
                                var textLine3 = textLine3Parameter == null ? string.Empty : textLine3Parameter.Value;

                                var multitouchChannel1 = new MultitouchChannel{ Id = textLine1, PresetId = presetId, ScreenDesign = functionDesign };
                                var multitouchChannel2 = new MultitouchChannel { Id = textLine2, PresetId = presetId, ScreenDesign = functionDesign };
                                var multitouchChannel3 = new MultitouchChannel { Id = textLine3, PresetId = presetId, ScreenDesign = functionDesign };


                                screen.Channels.Add(multitouchChannel1);
                                screen.Channels.Add(multitouchChannel2);
                                screen.Channels.Add(multitouchChannel3);
                            }

                            break;

                        // Secure shutters read no parameters. The base channel is still added
                        // below, with a null symbol and design.
                        case "shutter-secure":
                            break;
                    }

                    // Every preset except scene gets the collected design and symbol here, null
                    // where its family set none, and its single channel is added.
                    if (presetId != "scene")
                    {
                        multitouchChannel.ScreenDesign = functionDesign;
                        multitouchChannel.SymbolType = functionSymbol;
                        screen.Channels.Add(multitouchChannel);
                    }

                    break;

                case ScreenType.TwoFunctions:

                    // Two-function screens require exactly two channels. UpdateRepresentation
                    // places them on the left and right in the order they are added here.
                    if (channels.Count != 2)
                    {
                        screen.NoPreviewAvailable = true;
                        return screen;
                    }

                    // Each channel is resolved on its own, with its own preset and its own symbol.
                    foreach (var channel in channels)
                    {
                        var twoFunctionChannel = channel;
                        // Parameters are read per channel because each function carries its own
                        // settings.
                        var twoFunctionParameters = twoFunctionChannel.Function.GetParameters(true).Where(p => p.Definition != null).ToList();

                        string presetFunctionId = null;
                        if (twoFunctionChannel.Function.Preset != null)
                        {
                            presetFunctionId = twoFunctionChannel.Function.Preset.Id;
                        }
                        else
                        {
                            var functionParameter = twoFunctionParameters.FirstOrDefault(p => p.Definition.Id == "Function");
                            if (functionParameter != null)
                            {
                                // Two-function screens map the raw 'Function' value with their own
                                // method, GetPresetFromValue2Functions.
                                presetFunctionId = Multitouch.GetPresetFromValue2Functions(functionParameter.Value);
                            }
                        }

                        // The first channel without a preset ends the method. A channel already
                        // handled in this loop stays in screen.Channels, but the screen is flagged
                        // as having no preview.
                        if (string.IsNullOrEmpty(presetFunctionId))
                        {
                            screen.NoPreviewAvailable = true;
                            return screen;
                        }

                        // Only the preset and the symbol are set, never a design, because
                        // UpdateRepresentation reads no design for two-function screens.
                        var presetFunctionChannel = new MultitouchChannel
                        {
                            Id = twoFunctionChannel.Name,
                            PresetId = presetFunctionId
                        };

                        // Reset for each channel so the first channel's symbol cannot carry over
                        // to the second. 'blind-position', 'shutter-secure' and any unlisted
                        // preset keep null.
                        functionSymbol = null;
                        switch (presetFunctionId)
                        {
                            case "toggle-switch":
                            case "switch-on":
                            case "switch-off":
                            case "switch-onoff":
                                var functionSymbolSwParameter = twoFunctionParameters.FirstOrDefault(p => p.Definition.Id == "Which_function_symbol_do_you_use-sw");
                                functionSymbol = functionSymbolSwParameter == null ? FunctionSymbolSw.Table : (FunctionSymbolSw)Enum.Parse(typeof(FunctionSymbolSw), functionSymbolSwParameter.Value);

                                break;

                            case "dimming":
                                // Dimming reads the '-dim' symbol but, unlike one-function
                                // screens, no design.
                                var functionSymbolDimSwParameter = twoFunctionParameters.FirstOrDefault(p => p.Definition.Id == "Which_function_symbol_do_you_use-dim");
                                functionSymbol = functionSymbolDimSwParameter == null ? FunctionSymbolSw.Table : (FunctionSymbolSw)Enum.Parse(typeof(FunctionSymbolSw), functionSymbolDimSwParameter.Value);
                                break;

                            // pb_lck_toggle reads the same '-sw' parameter as the switch presets.
                            case "pb_lck_toggle":
                                var functionSymbolLockParameter = twoFunctionParameters.FirstOrDefault(p => p.Definition.Id == "Which_function_symbol_do_you_use-sw");
                                functionSymbol = functionSymbolLockParameter == null ? FunctionSymbolSw.Table : (FunctionSymbolSw)Enum.Parse(typeof(FunctionSymbolSw), functionSymbolLockParameter.Value);

                                break;

                            case "blind-position":
                            case "shutter-secure":
                                break;
                        }

                        // Stored even when null. UpdateRepresentation casts it to FunctionSymbolSw
                        // for the switch and dimming presets.
                        presetFunctionChannel.SymbolType = functionSymbol;

                        screen.Channels.Add(presetFunctionChannel);
                    }

                    break;

                // Extended screens lay out one to four buttons according to the layout in extra.
                // Enum.Parse throws if extra is not a ScreenButtonPositionExt member name or
                // number.
                case ScreenType.OneFourFunctionsExt:
                    // Stored on the screen because UpdateRepresentation reads the layout from the
                    // screen, not from the channels.
                    var buttonPosition = (ScreenButtonPositionExt)Enum.Parse(typeof(ScreenButtonPositionExt), extra);
                    screen.ButtonPositionExt = buttonPosition;
                    // Every channel becomes one button. UpdateRepresentation maps buttons to slots
                    // in the order they are added here.
                    foreach (var channel in channels)
                    {
                        var oneFourFunctionChannel = channel;
                        var parameters = oneFourFunctionChannel.Function.GetParameters(true).Where(p => p.Definition != null).ToList();
                        Welsaria.Omega.Core.Model.BusParameter symbolFunctionParameter;
                        Welsaria.Omega.Core.Model.BusParameter symbolTypeParameter;

                        // Both stay null for presets not listed in the switch below.
                        Object symbolType = null;
                        var symbolFunction = (Object)null;
                        string presetFunctionId = null;
                        if (oneFourFunctionChannel.Function.Preset != null)
                        {
                            presetFunctionId = oneFourFunctionChannel.Function.Preset.Id;
                        }
                        else
                        {
                            var functionParameter = parameters.FirstOrDefault(p => p.Definition.Id == "Function");
                            if (functionParameter != null)
                            {
                                // Extended screens map the raw 'Function' value with
                                // GetPresetFromValue14Functions.
                                presetFunctionId = Multitouch.GetPresetFromValue14Functions(functionParameter.Value);
                            }
                        }

                        if (string.IsNullOrEmpty(presetFunctionId))
                        {
                            screen.NoPreviewAvailable = true;
                            return screen;
                        }

                        // Reuses the multitouchChannel variable from the OneFunction section,
                        // assigning a new channel on each pass of the loop.
                        multitouchChannel = new MultitouchChannel { Id = oneFourFunctionChannel.Name, PresetId = presetFunctionId };
                        // Each preset family reads a symbol parameter and a symbol type parameter
                        // with its own suffix. Missing values default to NightLight and
                        // SymbolWithBackground.
                        switch (presetFunctionId)
                        {
                            // These three presets read the '-sw' suffix, while the on/off pair
                            // below reads '-edges'.
                            case "pb_oo_on":
                            case "pb_oo_off":
                            case "pb_hm":
                                symbolFunctionParameter = parameters.FirstOrDefault(p => p.Definition.Id == "Which_function_symbol_do_you_use-sw");
                                symbolTypeParameter = parameters.FirstOrDefault(p => p.Definition.Id == "Which_symbol_type_do_you_use-sw");

                                // Every family parses into the same FunctionSymbolEdge and
                                // FunctionSymbolTypeEdge types, so the families differ only in
                                // which parameter ids they read.
                                symbolFunction = symbolFunctionParameter == null ? FunctionSymbolEdge.NightLight : (FunctionSymbolEdge)Enum.Parse(typeof(FunctionSymbolEdge), symbolFunctionParameter.Value);
                                symbolType = symbolTypeParameter == null ? FunctionSymbolTypeEdge.SymbolWithBackground : (FunctionSymbolTypeEdge)Enum.Parse(typeof(FunctionSymbolTypeEdge), symbolTypeParameter.Value);

                                break;

                            case "pb_oo_onoff":
                            case "pb_oo_offon":
                                symbolFunctionParameter = parameters.FirstOrDefault(p => p.Definition.Id == "Which_function_symbol_do_you_use-edges");
                                symbolTypeParameter = parameters.FirstOrDefault(p => p.Definition.Id == "Which_symbol_type_do_you_use-edges");

                                symbolFunction = symbolFunctionParameter == null ? FunctionSymbolEdge.NightLight : (FunctionSymbolEdge)Enum.Parse(typeof(FunctionSymbolEdge), symbolFunctionParameter.Value);
                                symbolType = symbolTypeParameter == null ? FunctionSymbolTypeEdge.SymbolWithBackground : (FunctionSymbolTypeEdge)Enum.Parse(typeof(FunctionSymbolTypeEdge), symbolTypeParameter.Value);

                                break;

                            case "pb_dim_toggle":
                            case "pb_dim_inc":
                            case "pb_dim_dec":
                                symbolFunctionParameter = parameters.FirstOrDefault(p => p.Definition.Id == "Which_function_symbol_do_you_use-dim");
                                symbolTypeParameter = parameters.FirstOrDefault(p => p.Definition.Id == "Which_symbol_type_do_you_use-dim");

                                symbolFunction = symbolFunctionParameter == null ? FunctionSymbolEdge.NightLight : (FunctionSymbolEdge)Enum.Parse(typeof(FunctionSymbolEdge), symbolFunctionParameter.Value);
                                symbolType = symbolTypeParameter == null ? FunctionSymbolTypeEdge.SymbolWithBackground : (FunctionSymbolTypeEdge)Enum.Parse(typeof(FunctionSymbolTypeEdge), symbolTypeParameter.Value);

                                break;

                            case "pb_blind_up":
                            case "pb_blind_down":
                            case "pb_blind_toggle":
                                symbolFunctionParameter = parameters.FirstOrDefault(p => p.Definition.Id == "Which_function_symbol_do_you_use-blind");
                                symbolTypeParameter = parameters.FirstOrDefault(p => p.Definition.Id == "Which_symbol_type_do_you_use-blind");

                                symbolFunction = symbolFunctionParameter == null ? FunctionSymbolEdge.NightLight : (FunctionSymbolEdge)Enum.Parse(typeof(FunctionSymbolEdge), symbolFunctionParameter.Value);
                                symbolType = symbolTypeParameter == null ? FunctionSymbolTypeEdge.SymbolWithBackground : (FunctionSymbolTypeEdge)Enum.Parse(typeof(FunctionSymbolTypeEdge), symbolTypeParameter.Value);

                                break;

                            case "pb_scene":
                                symbolFunctionParameter = parameters.FirstOrDefault(p => p.Definition.Id == "Which_function_symbol_do_you_use-scene");
                                symbolTypeParameter = parameters.FirstOrDefault(p => p.Definition.Id == "Which_symbol_type_do_you_use-scene");

                                symbolFunction = symbolFunctionParameter == null ? FunctionSymbolEdge.NightLight : (FunctionSymbolEdge)Enum.Parse(typeof(FunctionSymbolEdge), symbolFunctionParameter.Value);
                                symbolType = symbolTypeParameter == null ? FunctionSymbolTypeEdge.SymbolWithBackground : (FunctionSymbolTypeEdge)Enum.Parse(typeof(FunctionSymbolTypeEdge), symbolTypeParameter.Value);

                                break;

                            case "pb_lck_toggle":
                            case "pb_oo_toggle":
                            case "pb_lv_toggle":
                            case "pb_auto_toggle":
                                symbolFunctionParameter = parameters.FirstOrDefault(p => p.Definition.Id == "Which_function_symbol_do_you_use-toggle");
                                symbolTypeParameter = parameters.FirstOrDefault(p => p.Definition.Id == "Which_symbol_type_do_you_use-toggle");

                                symbolFunction = symbolFunctionParameter == null ? FunctionSymbolEdge.NightLight : (FunctionSymbolEdge)Enum.Parse(typeof(FunctionSymbolEdge), symbolFunctionParameter.Value);
                                symbolType = symbolTypeParameter == null ? FunctionSymbolTypeEdge.SymbolWithBackground : (FunctionSymbolTypeEdge)Enum.Parse(typeof(FunctionSymbolTypeEdge), symbolTypeParameter.Value);
                                break;
                        }

                        // The symbol type goes into SymbolType and the symbol into SymbolFunction.
                        // UpdateRepresentation casts them back to FunctionSymbolTypeEdge and
                        // FunctionSymbolEdge.
                        multitouchChannel.SymbolType = symbolType;
                        multitouchChannel.SymbolFunction = symbolFunction;
                        screen.Channels.Add(multitouchChannel);
                    }

                    break;

                // Room temperature screens use only the first thermostat channel, together with
                // the design passed in extra.
                case ScreenType.RoomTemperature:

                    // extra here is the 'Which_screen_design_do_you_use-N' value from InitScreens,
                    // parsed as FunctionDesign.
                    var screenDesign = (FunctionDesign)Enum.Parse(typeof(FunctionDesign), extra);
                    // A screen whose thermostat channel is hidden has no visible channel and no
                    // preview.
                    if (channels.Count == 0)
                    {
                        screen.NoPreviewAvailable = true;
                        return screen;
                    }

                    // First() takes the first thermostat channel; any further thermostat channels
                    // do not affect the preview.
                    var roomTemperatureChannel = channels.First();
                    // Any 'Use_fan' value other than '0' counts as having a fan; for example, '1'
                    // gives true.
                    var fanOption = roomTemperatureChannel.Function.GetParameter("Use_fan", true).Value != "0";

                    // The fan flag is stored boxed in SymbolFunction, and UpdateRepresentation
                    // casts it back to bool.
                    var roomTemperatureMultitouchChannel = new MultitouchChannel { Id = roomTemperatureChannel.Name, ScreenDesign = screenDesign, SymbolFunction = fanOption };
                    screen.Channels.Add(roomTemperatureMultitouchChannel);

                    break;
                // Settings screens carry no channels; UpdateRepresentation gives them a fixed
                // icon.
                case ScreenType.Settings:
                     break;
                // Any other screen type is rejected with an exception that names the value.
                default:
                    throw new ArgumentOutOfRangeException(nameof(screenType), screenType, null);
            }

            return screen;
        }

        /// <summary>
        /// Fills a generated screen's visual slots and may create SubScreens. The slots are icon
        /// positions named by row and column plus the centre, vertical and circular backgrounds,
        /// and scene texts. It reads only the MultitouchChannel entries and the layout set by
        /// GenerateMultitouchScreen. Sub-screens copy the parent's Id and Name and point back to it
        /// through ParentScreen, which UpdateScreens and DisplaySubScreenExecute rely on.
        /// </summary>
        private static  void UpdateRepresentation(MultitouchScreen screen)
        {
            var product = screen.ScreenType;
            switch (product)
            {
                case ScreenType.OneFunction:
                    // One-function screens are drawn from their first channel; the scene variants
                    // then walk through all channels.
                    var multitouchChannel = screen.Channels.First();
                    switch (multitouchChannel.PresetId)
                    {
                        // Switch presets show one large off-state icon in the centre, with ellipse
                        // size 100, icon size 50 and a grey icon brush.
                        case "toggle-switch":
                        case "pb_lck_toggle":
                        case "switch-on":
                        case "switch-onoff":
                            screen.CenterIcon = new MultitouchChannelRender {Icon = GetIconFromSwEnum((FunctionSymbolSw)multitouchChannel.SymbolType, FunctionState.Off, FunctionSize.Large), Stroke = Multitouch.BlackBrush, IconBrush = Multitouch.GreyBrush, EllipseSize = 100, IconSize = 50 };                     
                            break;

                        // switch-off shows the on-state image with a white brush instead.
                        case "switch-off":
                            screen.CenterIcon = new MultitouchChannelRender {Icon = GetIconFromSwEnum((FunctionSymbolSw)multitouchChannel.SymbolType, FunctionState.On, FunctionSize.Large), Stroke = Multitouch.BlackBrush, IconBrush = Multitouch.WhiteBrush, EllipseSize = 100, IconSize = 50 };
                            break;

                        // Colour and dimming presets follow the design read in
                        // GenerateMultitouchScreen. Vertical gives a small bottom icon over a
                        // vertical middle background, and Rotary gives a large centre icon over a
                        // circular background.
                        case "pb_color_toggle":
                        case "pb_color_hue_toggle":
                        case "pb_color_saturation_toggle":
                        case "pb_color_white_toggle":
                        case "dimming":
                            // The cast expects ScreenDesign to hold a FunctionDesign, as set for
                            // these presets. A design other than Vertical or Rotary leaves the
                            // screen without icons.
                            var buttonDesign = (FunctionDesign)multitouchChannel.ScreenDesign;

                            switch (buttonDesign)
                            {
                                case FunctionDesign.Vertical:
                                    screen.BottomMiddleIcon = new MultitouchChannelRender { Icon = GetIconFromSwEnum((FunctionSymbolSw)multitouchChannel.SymbolType, FunctionState.Off, FunctionSize.Small), Stroke = Multitouch.GreyBrush, IconBrush = Multitouch.GreyBrush, EllipseSize = 50, IconSize = 25 };
                                    screen.VerticalMiddleBackground = BitmapExtensions.ToBitmapImage(Resources_MultitouchImages.VVERTGRE);
                                    break;

                                case FunctionDesign.Rotary:
                                    screen.CenterIcon = new MultitouchChannelRender { Icon = GetIconFromSwEnum((FunctionSymbolSw)multitouchChannel.SymbolType, FunctionState.Off, FunctionSize.Large), Stroke = Multitouch.GreyBrush, IconBrush = Multitouch.GreyBrush, EllipseSize = 100, IconSize = 50 };
                                    screen.CircleMiddleBackground = BitmapExtensions.ToBitmapImage(Resources_MultitouchImages.VCIRGREYLG);
                                    break;
                            }

                            break;

                        // Absolute colour gets a preview only in the Rotary design, which also
                        // adds one sub-screen with its own centre icon. Any other design leaves
                        // the screen empty.
                        case "pb_color_absolute":
                            var abosluteDesign = (FunctionDesign)multitouchChannel.ScreenDesign;
                            if (abosluteDesign == FunctionDesign.Rotary)
                            {
                                screen.CenterIcon = new MultitouchChannelRender { Icon = GetIconFromSwEnum((FunctionSymbolSw)multitouchChannel.SymbolType, FunctionState.Off, FunctionSize.Large), Stroke = Multitouch.GreyBrush, IconBrush = Multitouch.GreyBrush, EllipseSize = 100, IconSize = 50 };
                                screen.CircleMiddleBackground = BitmapExtensions.ToBitmapImage(Resources_MultitouchImages.VCIRGREYLG);

                                screen.SubScreens = new ObservableCollection<MultitouchScreen>();
                                // The sub-screen shares Id and Name with its parent, so
                                // UpdateScreens can find the parent again by Id after a rebuild.
                                var screenTemprerature = new MultitouchScreen
                                {
                                    Id = screen.Id,
                                    Name = screen.Name,
                                    ParentScreen = screen,
                                    CircleMiddleBackground = BitmapExtensions.ToBitmapImage(Resources_MultitouchImages.VCIRGREYLG),
                                    CenterIcon = new MultitouchChannelRender { Icon = BitmapExtensions.ToBitmapImage(Resources_MultitouchImages.LARGE_BEDOFF), Stroke = Multitouch.GreyBrush, IconBrush = Multitouch.GreyBrush, EllipseSize = 100, IconSize = 50 },
                                };
                                screen.SubScreens.Add(screenTemprerature);
                            }

                            break;

                        // Blinds: Vertical shows a height icon and a slat icon over the left and
                        // right vertical backgrounds. Rotary shows a large centre icon and adds
                        // one slat sub-screen with its own background and smaller centre icon.
                        case "blind":
                            var blindDesign = (FunctionDesign)multitouchChannel.ScreenDesign;

                            switch (blindDesign)
                            {
                                case FunctionDesign.Vertical:
                                    // Both blind columns use small icons with a green icon brush
                                    // and a black stroke.
                                    screen.TopLeftIcon = new MultitouchChannelRender { Icon = BitmapExtensions.ToBitmapImage(Resources_MultitouchImages.SMALL_HEIGHT4), Stroke = Multitouch.BlackBrush, IconBrush = Multitouch.GreenBrush, EllipseSize = 50, IconSize = 25 };
                                    screen.VerticalLeftBackground = BitmapExtensions.ToBitmapImage(Resources_MultitouchImages.VVERTGRE);

                                    screen.TopRightIcon = new MultitouchChannelRender { Icon = BitmapExtensions.ToBitmapImage(Resources_MultitouchImages.SMALL_SLATS0), Stroke = Multitouch.BlackBrush, IconBrush = Multitouch.GreenBrush, EllipseSize = 50, IconSize = 25 };
                                    screen.VerticalRightBackground = BitmapExtensions.ToBitmapImage(Resources_MultitouchImages.VVERTGRE);
                                    break;

                                case FunctionDesign.Rotary:
                                    // The Rotary blind uses the large height image with a white
                                    // icon brush.
                                    screen.CenterIcon = new MultitouchChannelRender { Icon = BitmapExtensions.ToBitmapImage(Resources_MultitouchImages.LARGE_HEIGHT0), Stroke = Multitouch.BlackBrush, IconBrush = Multitouch.WhiteBrush, EllipseSize = 100, IconSize = 50 };
                                    screen.CircleMiddleBackground = BitmapExtensions.ToBitmapImage(Resources_MultitouchImages.VCIRGREYLG);

                                    screen.SubScreens = new ObservableCollection<MultitouchScreen>();
                                    var screenBlindSlatTilting = new MultitouchScreen
                                    {
                                        Id = screen.Id,
                                        Name = screen.Name,
                                        ParentScreen = screen,
                                        CircleMiddleBackground = BitmapExtensions.ToBitmapImage(Resources_MultitouchImages.VCIRGREYHALF),
                                        CenterIcon = new MultitouchChannelRender {Icon = BitmapExtensions.ToBitmapImage(Resources_MultitouchImages.LARGE_SLATS0), Stroke = Multitouch.BlackBrush, IconBrush = Multitouch.BlackBrush, EllipseSize = 50, IconSize = 25 },
                                    };
                                    screen.SubScreens.Add(screenBlindSlatTilting);
                                    break;
                            }

                            break;

                        // Shutters follow the same pattern as blinds, but with a single middle
                        // column and no sub-screen.
                        case "shutter":
                            var shutterDesign = (FunctionDesign)multitouchChannel.ScreenDesign;
                            switch (shutterDesign)
                            {
                                case FunctionDesign.Vertical:
                                    screen.TopMiddleIcon = new MultitouchChannelRender { Icon = BitmapExtensions.ToBitmapImage(Resources_MultitouchImages.SMALL_HEIGHT4), Stroke = Multitouch.BlackBrush, IconBrush = Multitouch.GreenBrush, EllipseSize = 50, IconSize = 25 };
                                    screen.VerticalMiddleBackground = BitmapExtensions.ToBitmapImage(Resources_MultitouchImages.VVERTGRE);
                                    break;

                                case FunctionDesign.Rotary:
                                    screen.CenterIcon = new MultitouchChannelRender {Icon = BitmapExtensions.ToBitmapImage(Resources_MultitouchImages.LARGE_HEIGHT4), Stroke = Multitouch.BlackBrush, IconBrush = Multitouch.WhiteBrush, EllipseSize = 100, IconSize = 50 };
                                    screen.CircleMiddleBackground = BitmapExtensions.ToBitmapImage(Resources_MultitouchImages.VCIRGREYLG);
                                    break;
                            }

                            break;
                        // Secure shutters always show two fixed icons in the middle column, top
                        // and bottom, whatever the design.
                        case "shutter-secure":
                            screen.TopMiddleIcon = new MultitouchChannelRender { Icon = BitmapExtensions.ToBitmapImage(Resources_MultitouchImages.SMALL_HEIGHT4B), Stroke = Multitouch.WhiteBrush, IconBrush = Multitouch.BlackBrush, EllipseSize = 50, IconSize = 25 };
                            screen.BottomMiddleIcon = new MultitouchChannelRender { Icon = BitmapExtensions.ToBitmapImage(Resources_MultitouchImages.SMALL_HEIGHT0B), Stroke = Multitouch.WhiteBrush, IconBrush = Multitouch.BlackBrush, EllipseSize = 50, IconSize = 25 };
                            break;

                        // Scenes branch on the SceneRepresentation stored in the first channel's
                        // ScreenDesign.
                        case "scene":
                            var functionMode = (SceneRepresentation)multitouchChannel.ScreenDesign;
                            switch (functionMode)
                            {
                                // Text variant: the Ids of the first three channels become the
                                // top, middle and bottom scene texts, in that order.
                                case SceneRepresentation.ButtonWithText:
                                    var index = 0;
                                    // index counts the channels, so only positions 0, 1 and 2 are
                                    // written; any further channels are ignored.
                                    foreach (var channel in screen.Channels)
                                    {
                                        if (index == 0)
                                        {
                                            screen.TopScene = channel.Id;
                                        }

                                        if (index == 1)
                                        {
                                            screen.MiddleScene = channel.Id;
                                        }

                                        if (index == 2)
                                        {
                                            screen.BottomScene = channel.Id;
                                        }

                                        index++;
                                    }

                                    break;

                                // Symbol variant: each button's icon goes into the slot its index
                                // selects under the stored layout.
                                case SceneRepresentation.ButtonWithSymbol:
                                    var scenePosition = screen.ButtonPositionExt;

                                    // sceneButtonIndex follows channel order, which is the order in which
                                    // GenerateMultitouchScreen added the buttons, first to fourth.
                                    var sceneButtonIndex = 0;
                                    foreach (var channel in screen.Channels)
                                    {
                                        // Fixed to the ring type, so every scene button gets a
                                        // white stroke and a black icon brush. The
                                        // SymbolWithBackground arms of the conditionals below are
                                        // never taken here.
                                        var symbolType = FunctionSymbolTypeEdge.SymbolWithIndicationRing;
                                        // Icons come from GetIconFromSceneEnum, which returns
                                        // small images only. The large layout below enlarges just
                                        // the ellipse and icon sizes.
                                        var icon = new MultitouchChannelRender { Icon = GetIconFromSceneEnum((FunctionSymbolScene)channel.SymbolFunction), Stroke = symbolType == FunctionSymbolTypeEdge.SymbolWithBackground ? Multitouch.BlackBrush : Multitouch.WhiteBrush, IconBrush = symbolType == FunctionSymbolTypeEdge.SymbolWithBackground ? Multitouch.GreyBrush : Multitouch.BlackBrush, EllipseSize = 50, IconSize = 25 };
                                        switch (scenePosition)
                                        {
                                            // The single-button layouts write only the centre
                                            // slot, and only one channel exists for them.
                                            case ScreenButtonPositionExt.OntButtonCentered:
                                                screen.CenterIcon = icon;
                                                break;

                                            // The large centred button doubles the sizes to
                                            // ellipse 100 and icon 50 but keeps the small image.
                                            case ScreenButtonPositionExt.OneButtonCenteredLarge:
                                                icon.EllipseSize = 100;
                                                icon.IconSize = 50;
                                                screen.CenterIcon = icon;
                                                break;

                                            // Vertical pair: index 0 goes to top middle and any
                                            // later index to bottom middle.
                                            case ScreenButtonPositionExt.TwoButtonsVertical:
                                                if (sceneButtonIndex == 0)
                                                {
                                                    screen.TopMiddleIcon = icon;
                                                }
                                                else
                                                {
                                                    screen.BottomMiddleIcon = icon;
                                                }

                                                break;

                                            // Horizontal pair: index 0 goes to middle left and any
                                            // later index to middle right.
                                            case ScreenButtonPositionExt.TwoButtonsHorizontal:
                                                if (sceneButtonIndex == 0)
                                                {
                                                    screen.MiddleLeftIcon = icon;
                                                }
                                                else
                                                {
                                                    screen.MiddleRightIcon = icon;
                                                }

                                                break;

                                            // Two on top and one below: 0 top left, 1 top right, 2
                                            // bottom middle.
                                            case ScreenButtonPositionExt.ThreeButtonsTwoUpperHorizontalOneBottomCentered:
                                                if (sceneButtonIndex == 0)
                                                {
                                                    screen.TopLeftIcon = icon;
                                                }
                                                else if (sceneButtonIndex == 1)
                                                {
                                                    screen.TopRightIcon = icon;
                                                }
                                                else
                                                {
                                                    screen.BottomMiddleIcon = icon;
                                                }

                                                break;

                                            // One on top and two below: 0 top middle, 1 bottom
                                            // left, 2 bottom right.
                                            case ScreenButtonPositionExt.ThreeButtonsOneUpperCentered2BottomHorizontal:
                                                if (sceneButtonIndex == 0)
                                                {
                                                    screen.TopMiddleIcon = icon;
                                                }
                                                else if (sceneButtonIndex == 1)
                                                {
                                                    screen.BottomLeftIcon = icon;
                                                }
                                                else
                                                {
                                                    screen.BottomRightIcon = icon;
                                                }

                                                break;

                                            // Two on the left and one on the right: 0 top left, 1
                                            // bottom left, 2 middle right.
                                            case ScreenButtonPositionExt.ThreeButtonsTwoLeftVerticalOneRightCentered:
                                                if (sceneButtonIndex == 0)
                                                {
                                                    screen.TopLeftIcon = icon;
                                                }
                                                else if (sceneButtonIndex == 1)
                                                {
                                                    screen.BottomLeftIcon = icon;
                                                }
                                                else
                                                {
                                                    screen.MiddleRightIcon = icon;
                                                }

                                                break;

                                            // One on the left and two on the right: 0 middle left,
                                            // 1 top right, 2 bottom right.
                                            case ScreenButtonPositionExt.ThreeButtonsOneLeftCenteredTwoRightVertical:
                                                if (sceneButtonIndex == 0)
                                                {
                                                    screen.MiddleLeftIcon = icon;
                                                }
                                                else if (sceneButtonIndex == 1)
                                                {
                                                    screen.TopRightIcon = icon;
                                                }
                                                else
                                                {
                                                    screen.BottomRightIcon = icon;
                                                }

                                                break;

                                            // Four buttons fill the left column first, top then
                                            // bottom, then the right column: 0 top left, 1 bottom
                                            // left, 2 top right, 3 bottom right.
                                            case ScreenButtonPositionExt.FourButtons:
                                                if (sceneButtonIndex == 0)
                                                {
                                                    screen.TopLeftIcon = icon;
                                                }
                                                else if (sceneButtonIndex == 1)
                                                {
                                                    screen.BottomLeftIcon = icon;
                                                }
                                                else if (sceneButtonIndex == 2)
                                                {
                                                    screen.TopRightIcon = icon;
                                                }
                                                else
                                                {
                                                    screen.BottomRightIcon = icon;
                                                }

                                                break;
                                            // Any other layout value throws, which aborts the
                                            // build.
                                            default:
                                                throw new ArgumentOutOfRangeException();
                                        }

                                        sceneButtonIndex++;
                                    }

                                    break;

                            }

                            break;
                    }
                    break;

                // Two-function screens: channel 0 draws on the left side and channel 1 on the
                // right, each in the rows its preset uses.
                case ScreenType.TwoFunctions:
                    // Counts channels in list order to choose the side: 0 is left, and any other
                    // value is right.
                    var channelIndex = 0;

                    foreach (var channel in screen.Channels)
                    {
                        switch (channel.PresetId)
                        {
                            // Switch presets put a small off-state icon in the middle row, with a
                            // grey brush.
                            case "toggle-switch":
                            case "pb_lck_toggle":
                            case "switch-on":
                            case "switch-onoff":
                                var iconOn = new MultitouchChannelRender { Icon = GetIconFromSwEnum((FunctionSymbolSw)channel.SymbolType, FunctionState.Off, FunctionSize.Small), Stroke = Multitouch.BlackBrush, IconBrush = Multitouch.GreyBrush, EllipseSize = 50, IconSize = 25 };
                                if (channelIndex == 0)
                                {
                                    screen.MiddleLeftIcon = iconOn;
                                }
                                else
                                {
                                    screen.MiddleRightIcon = iconOn;
                                }

                                break;

                            case "switch-off":
                                // switch-off uses the on-state image and a white brush, as on
                                // one-function screens.
                                var iconOff = new MultitouchChannelRender { Icon = GetIconFromSwEnum((FunctionSymbolSw)channel.SymbolType, FunctionState.On, FunctionSize.Small), Stroke = Multitouch.BlackBrush, IconBrush = Multitouch.WhiteBrush, EllipseSize = 50, IconSize = 25 };
                                if (channelIndex == 0)
                                {
                                    screen.MiddleLeftIcon = iconOff;
                                }
                                else
                                {
                                    screen.MiddleRightIcon = iconOff;
                                }

                                break;

                            // Dimming uses the bottom row plus a vertical background on its own
                            // side.
                            case "dimming":
                                var dim = new MultitouchChannelRender { Icon = GetIconFromSwEnum((FunctionSymbolSw)channel.SymbolType, FunctionState.Off, FunctionSize.Small), Stroke = Multitouch.BlackBrush, IconBrush = Multitouch.GreyBrush, EllipseSize = 50, IconSize = 25 };
                                var backgroundDim = BitmapExtensions.ToBitmapImage(Resources_MultitouchImages.VVERTGRE);

                                if (channelIndex == 0)
                                {
                                    screen.BottomLeftIcon = dim;
                                    screen.VerticalLeftBackground = backgroundDim;
                                }
                                else
                                {
                                    screen.BottomRightIcon = dim;
                                    screen.VerticalRightBackground = backgroundDim;
                                }

                                break;

                            // Blind position uses the top row plus a vertical background on its
                            // own side.
                            case "blind-position":
                                var blind = new MultitouchChannelRender { Icon = BitmapExtensions.ToBitmapImage(Resources_MultitouchImages.SMALL_HEIGHT4), Stroke = Multitouch.BlackBrush, IconBrush = Multitouch.GreenBrush, EllipseSize = 50, IconSize = 25 };
                                var blindBackground = BitmapExtensions.ToBitmapImage(Resources_MultitouchImages.VVERTGRE);
                                if (channelIndex == 0)
                                {
                                    screen.TopLeftIcon = blind;
                                    screen.VerticalLeftBackground = blindBackground;
                                }
                                else
                                {
                                    screen.TopRightIcon = blind;
                                    screen.VerticalRightBackground = blindBackground;
                                }
                                break;

                            // Secure shutters fill both the top and bottom rows on their side,
                            // with white strokes.
                            case "shutter-secure":
                                var top = new MultitouchChannelRender { Icon = BitmapExtensions.ToBitmapImage(Resources_MultitouchImages.SMALL_HEIGHT4B), Stroke = Multitouch.WhiteBrush, IconBrush = Multitouch.BlackBrush, EllipseSize = 50, IconSize = 25 };
                                var bot = new MultitouchChannelRender { Icon = BitmapExtensions.ToBitmapImage(Resources_MultitouchImages.SMALL_HEIGHT0B), Stroke = Multitouch.WhiteBrush, IconBrush = Multitouch.BlackBrush, EllipseSize = 50, IconSize = 25 };

                                if (channelIndex == 0)
                                {
                                    screen.TopLeftIcon = top;
                                    screen.BottomLeftIcon = bot;
                                }
                                else
                                {
                                    screen.TopRightIcon = top;
                                    screen.BottomRightIcon = bot;
                                }
                                break;

                            case "slat-position":
                                // Slat position uses the same top-row slot and background as blind
                                // position.
                                var slat = new MultitouchChannelRender { Icon = BitmapExtensions.ToBitmapImage(Resources_MultitouchImages.SMALL_SLATS0), Stroke = Multitouch.BlackBrush, IconBrush = Multitouch.GreenBrush, EllipseSize = 50, IconSize = 25 };
                                var slatBackground = BitmapExtensions.ToBitmapImage(Resources_MultitouchImages.VVERTGRE);
                                if (channelIndex == 0)
                                {
                                    screen.TopLeftIcon = slat;
                                    screen.VerticalLeftBackground = slatBackground;
                                }
                                else
                                {
                                    screen.TopRightIcon = slat;
                                    screen.VerticalRightBackground = slatBackground;
                                }

                                break;

                            // The set-point preset ignores channelIndex. It fills all four corners
                            // with plus and minus icons and shows the fixed text '21.0°C' on both
                            // sides, overwriting any corner icons the other channel set.
                            case "pb_trsetp":

                                var presetTemperatureParameterPlus = new MultitouchChannelRender { Icon = BitmapExtensions.ToBitmapImage(Resources_MultitouchImages.LARGE_PLUSON2), Stroke = Multitouch.GreyBrush, IconBrush = Multitouch.BlackBrush, EllipseSize = 50, IconSize = 50 };
                                var presetTemperatureParameterMinus = new MultitouchChannelRender { Icon = BitmapExtensions.ToBitmapImage(Resources_MultitouchImages.LARGE_MINUSON2), Stroke = Multitouch.GreyBrush, IconBrush = Multitouch.BlackBrush, EllipseSize = 50, IconSize = 50 };

                                screen.TopLeftIcon = presetTemperatureParameterPlus;
                                screen.TopRightIcon = presetTemperatureParameterPlus;
                                screen.BottomLeftIcon = presetTemperatureParameterMinus;
                                screen.BottomRightIcon = presetTemperatureParameterMinus;

                                screen.MiddleLeftText = "21.0°C";
                                screen.MiddleRightText = "21.0°C";
                                break;
                        }

                        channelIndex++;
                    }
                    break;

                // Extended screens use the same index-to-slot mapping as the scene symbol buttons
                // above. Here, though, icons come from GetIconFromEdgeEnum with each channel's own
                // symbol type.
                case ScreenType.OneFourFunctionsExt:
                    var position = screen.ButtonPositionExt;

                    var functionButtonIndex = 0;
                    foreach (var channel in screen.Channels)
                    {
                        // Casts back to the enum types stored by GenerateMultitouchScreen.
                        var symbolType = (FunctionSymbolTypeEdge)channel.SymbolType;
                        // Background-type symbols get a black stroke and grey icon brush; any
                        // other type gets a white stroke and black brush. The default is the small
                        // image at ellipse 50 and icon 25.
                        var icon = new MultitouchChannelRender { Icon = GetIconFromEdgeEnum((FunctionSymbolEdge)channel.SymbolFunction, symbolType, FunctionSize.Small), Stroke = symbolType == FunctionSymbolTypeEdge.SymbolWithBackground ? Multitouch.BlackBrush : Multitouch.WhiteBrush, IconBrush = symbolType == FunctionSymbolTypeEdge.SymbolWithBackground ? Multitouch.GreyBrush : Multitouch.BlackBrush, EllipseSize = 50, IconSize = 25  };
                        switch (position)
                        {
                            // The small centred layout keeps the small image and sizes.
                            case ScreenButtonPositionExt.OntButtonCentered:
                                screen.CenterIcon = icon;
                                break;
                            // The large centred layout fetches the large image variant and doubles
                            // both sizes.
                            case ScreenButtonPositionExt.OneButtonCenteredLarge:
                                icon.Icon = GetIconFromEdgeEnum((FunctionSymbolEdge)channel.SymbolFunction, symbolType, FunctionSize.Large);
                                icon.EllipseSize = 100;
                                icon.IconSize = 50;
                                screen.CenterIcon = icon;
                                break;
                            // The slot assignments from here to the four-button case match the
                            // scene symbol mapping index by index, for example 0 top left, 1
                            // bottom left, 2 top right, 3 bottom right for four buttons.
                            case ScreenButtonPositionExt.TwoButtonsVertical:
                                if (functionButtonIndex == 0)
                                {
                                    screen.TopMiddleIcon = icon;
                                }
                                else
                                {
                                    screen.BottomMiddleIcon = icon;
                                }
                                break;
                            case ScreenButtonPositionExt.TwoButtonsHorizontal:
                                if (functionButtonIndex == 0)
                                {
                                    screen.MiddleLeftIcon = icon;
                                }
                                else
                                {
                                    screen.MiddleRightIcon = icon;
                                }
                                break;
                            case ScreenButtonPositionExt.ThreeButtonsTwoUpperHorizontalOneBottomCentered:
                                if (functionButtonIndex == 0)
                                {
                                    screen.TopLeftIcon = icon;
                                }
                                else if (functionButtonIndex == 1)
                                {
                                    screen.TopRightIcon = icon;
                                }
                                else
                                {
                                    screen.BottomMiddleIcon = icon;
                                }
                                break;
                            case ScreenButtonPositionExt.ThreeButtonsOneUpperCentered2BottomHorizontal:
                                if (functionButtonIndex == 0)
                                {
                                    screen.TopMiddleIcon = icon;
                                }
                                else if (functionButtonIndex == 1)
                                {
                                    screen.BottomLeftIcon = icon;
                                }
                                else
                                {
                                    screen.BottomRightIcon = icon;
                                }
                                break;
                            case ScreenButtonPositionExt.ThreeButtonsTwoLeftVerticalOneRightCentered:
                                if (functionButtonIndex == 0)
                                {
                                    screen.TopLeftIcon = icon;
                                }
                                else if (functionButtonIndex == 1)
                                {
                                    screen.BottomLeftIcon = icon;
                                }
                                else
                                {
                                    screen.MiddleRightIcon = icon;
                                }
                                break;
                            case ScreenButtonPositionExt.ThreeButtonsOneLeftCenteredTwoRightVertical:
                                if (functionButtonIndex == 0)
                                {
                                    screen.MiddleLeftIcon = icon;
                                }
                                else if (functionButtonIndex == 1)
                                {
                                    screen.TopRightIcon = icon;
                                }
                                else
                                {
                                    screen.BottomRightIcon = icon;
                                }
                                break;
                            case ScreenButtonPositionExt.FourButtons:
                                if (functionButtonIndex == 0)
                                {
                                    screen.TopLeftIcon = icon;
                                }
                                else if (functionButtonIndex == 1)
                                {
                                    screen.BottomLeftIcon = icon;
                                }
                                else if (functionButtonIndex == 2)
                                {
                                    screen.TopRightIcon = icon;
                                }
                                else
                                {
                                    screen.BottomRightIcon = icon;
                                }
                                break;
                            default:
                                // Any other layout value throws.
                                throw new ArgumentOutOfRangeException();
                        }

                        functionButtonIndex++;
                    }

                    break;
                // Room temperature screens always get fresh SubScreens: one for their design, a
                // fan sub-screen for Rotary with fan, and finally a settings sub-screen. Vertical
                // therefore yields two sub-screens, and Rotary yields two or three.
                case ScreenType.RoomTemperature:
                    // Created before the design switch because both branches and the settings
                    // sub-screen below add to it.
                    screen.SubScreens = new ObservableCollection<MultitouchScreen>();
                    // First() takes the single channel GenerateMultitouchScreen added for this
                    // screen type.
                    var roomTemperatureChannel = screen.Channels.First();
                    // Reads back the fan flag and the design stored by GenerateMultitouchScreen.
                    var fanOption = (bool)roomTemperatureChannel.SymbolFunction;
                    var designMode = (FunctionDesign)roomTemperatureChannel.ScreenDesign;
                    switch (designMode)
                    {
                        case FunctionDesign.Vertical:
                            // These render objects are shared: the same instances go into several
                            // slots of the main screen and into the vertical sub-screen, so
                            // changing one changes every slot that holds it.
                            var deltaTempPlus = new MultitouchChannelRender { Icon = BitmapExtensions.ToBitmapImage(Resources_MultitouchImages.SMALL_PLUSON2), Stroke = Multitouch.WhiteBrush, IconBrush = Multitouch.BlackBrush, IconSize = 34, EllipseSize = 50 };
                            var deltaTempMinus = new MultitouchChannelRender { Icon = BitmapExtensions.ToBitmapImage(Resources_MultitouchImages.SMALL_MINUSON2), Stroke = Multitouch.WhiteBrush, IconBrush = Multitouch.BlackBrush, IconSize = 34, EllipseSize = 50 };
                            var currentTemp = new MultitouchChannelRender { Icon = BitmapExtensions.ToBitmapImage(Resources_MultitouchImages.MIDDLETEMP), Stroke = Multitouch.BlackBrush, IconBrush = Multitouch.BlackBrush, IconSize = 50, EllipseSize = 50 };
                            // With a fan, the main screen uses two columns, temperature on the
                            // left and fan on the right. Without one, everything sits in the
                            // middle column.
                            if (fanOption)
                            {
                                screen.TopLeftIcon = deltaTempPlus;
                                screen.BottomLeftIcon = deltaTempMinus;
                                screen.MiddleLeftIcon = currentTemp;

                                screen.TopRightIcon = deltaTempPlus;
                                screen.BottomRightIcon = deltaTempMinus;
                                // The fan icon on the right is a separate render object, not one
                                // of the shared ones.
                                screen.MiddleRightIcon = new MultitouchChannelRender { Icon = BitmapExtensions.ToBitmapImage(Resources_MultitouchImages.SMALL_FANOFF), Stroke = Multitouch.BlackBrush, IconBrush = Multitouch.BlackBrush, IconSize = 25, EllipseSize = 50 };
                            }
                            else
                            {
                                screen.TopMiddleIcon = deltaTempPlus;
                                screen.BottomMiddleIcon = deltaTempMinus;
                                screen.CenterIcon = currentTemp;
                            }

                            // The vertical sub-screen reuses the plus and minus renders and adds
                            // its own centre icon.
                            var verticalScreen = new MultitouchScreen
                            {
                                Id = screen.Id,
                                Name = screen.Name,
                                ParentScreen = screen,
                                TopMiddleIcon = deltaTempPlus,
                                BottomMiddleIcon = deltaTempMinus,
                                CenterIcon = new MultitouchChannelRender{ Icon = BitmapExtensions.ToBitmapImage(Resources_MultitouchImages.SMALL_TMROFF), Stroke = Multitouch.BlackBrush, IconBrush = Multitouch.BlackBrush, EllipseSize = 50, IconSize = 25}
                            };
                                screen.SubScreens.Add(verticalScreen);
                                break;

                            case FunctionDesign.Rotary:
                                // The Rotary main screen has an icon in the bottom-right corner
                                // over its circular background, plus a rotary sub-screen.
                                var fan = new MultitouchChannelRender { Icon = BitmapExtensions.ToBitmapImage(Resources_MultitouchImages.SMALL_ENEFFON), Stroke = Multitouch.BlackBrush, IconBrush = Multitouch.BlackBrush, IconSize = 25, EllipseSize = 50 };
                                screen.BottomRightIcon = fan;
                                // The main screen's circular background differs from the one given
                                // to the rotary sub-screen below.
                                screen.CircleMiddleBackground = BitmapExtensions.ToBitmapImage(Resources_MultitouchImages.VCIRHVACGT);

                                var rotaryScreen = new MultitouchScreen
                                {
                                    Id = screen.Id,
                                    Name = screen.Name,
                                    ParentScreen = screen,
                                    CircleMiddleBackground = BitmapExtensions.ToBitmapImage(Resources_MultitouchImages.VCIRGREYLG),
                                    CenterIcon = new MultitouchChannelRender { Icon = BitmapExtensions.ToBitmapImage(Resources_MultitouchImages.LARGE_TMROFF), Stroke = Multitouch.BlackBrush, IconBrush = Multitouch.GreyBrush, IconSize = 50, EllipseSize = 100 }
                                };
                                screen.SubScreens.Add(rotaryScreen);

                                // The fan option adds a bottom-left icon on the main screen and a
                                // separate fan sub-screen after the rotary one.
                                if (fanOption)
                                {
                                    screen.BottomLeftIcon = new MultitouchChannelRender { Icon = BitmapExtensions.ToBitmapImage(Resources_MultitouchImages.SMALL_FANOFF), Stroke = Multitouch.BlackBrush, IconBrush = Multitouch.BlackBrush, IconSize = 25, EllipseSize = 50 };
                                    var fanScreen = new MultitouchScreen
                                    {
                                        Id = screen.Id,
                                        Name = screen.Name,
                                        ParentScreen = screen,
                                        CircleMiddleBackground = BitmapExtensions.ToBitmapImage(Resources_MultitouchImages.VCIRFAN),
                                        CenterIcon = new MultitouchChannelRender { Icon = BitmapExtensions.ToBitmapImage(Resources_MultitouchImages.LARGE_FANOFF), Stroke = Multitouch.BlackBrush, IconBrush = Multitouch.GreyBrush, EllipseSize = 100, IconSize = 50 }
                                    };
                                    screen.SubScreens.Add(fanScreen);
                                }

                                break;
                        }

                    // Every room temperature screen ends with this four-corner sub-screen, added
                    // after the design-specific ones, so it is always the last sub-screen.
                    var settingsScreen = new MultitouchScreen
                    {
                        Id = screen.Id,
                        Name = screen.Name,
                        ParentScreen = screen,
                        TopLeftIcon = new MultitouchChannelRender { Icon = BitmapExtensions.ToBitmapImage(Resources_MultitouchImages.SMALL_DAYOFF), Stroke = Multitouch.BlackBrush, IconBrush = Multitouch.GreyBrush, IconSize = 25, EllipseSize = 50 },
                        TopRightIcon = new MultitouchChannelRender { Icon = BitmapExtensions.ToBitmapImage(Resources_MultitouchImages.SMALL_ECOON), Stroke = Multitouch.BlackBrush, IconBrush = Multitouch.WhiteBrush, IconSize = 25, EllipseSize = 50 },
                        BottomLeftIcon = new MultitouchChannelRender { Icon = BitmapExtensions.ToBitmapImage(Resources_MultitouchImages.SMALL_NIGHTOFF), Stroke = Multitouch.BlackBrush, IconBrush = Multitouch.GreyBrush, IconSize = 25, EllipseSize = 50 },
                        BottomRightIcon = new MultitouchChannelRender { Icon = BitmapExtensions.ToBitmapImage(Resources_MultitouchImages.SMALL_HVACOFF), Stroke = Multitouch.BlackBrush, IconBrush = Multitouch.GreyBrush, IconSize = 25, EllipseSize = 50 }
                    };

                    screen.SubScreens.Add(settingsScreen);
                    break;
                // Settings screens show one fixed small icon in the centre.
                case ScreenType.Settings:
                    screen.CenterIcon = new MultitouchChannelRender { Icon = BitmapExtensions.ToBitmapImage(Resources_MultitouchImages.SMALL_DAYN0), Stroke = Multitouch.WhiteBrush, IconBrush = Multitouch.WhiteBrush, EllipseSize = 50, IconSize = 25 };
                    break;
                // Any other screen type throws.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Maps a switch symbol, a state and a size to one bitmap resource and converts it to an
        /// ImageSource. Off and On pick the first two variants and any other state picks the third.
        /// Each size test is separate, so a size that is neither Small nor Large leaves icon null.
        /// </summary>
        private static ImageSource GetIconFromSwEnum(FunctionSymbolSw symbol, FunctionState state, FunctionSize size)
        {
            object icon = null;
            switch (symbol)
            {
                // Every symbol follows the same pattern: a small block and a large block, each
                // switching on the state.
                case FunctionSymbolSw.Table:
                    if (size == FunctionSize.Small)
                    {
                        switch (state)
                        {
                            case FunctionState.Off:
                                icon = Resources_MultitouchImages.SMALL_BEDOFF;
                                break;
                            case FunctionState.On:
                                icon = Resources_MultitouchImages.SMALL_BEDON;
                                break;
                            default:
                                icon = Resources_MultitouchImages.SMALL_BEDOFF2;
                                break;
                        }
                    }

                    // Tested separately from Small, so exactly one block runs for either valid
                    // size.
                    if (size == FunctionSize.Large)
                    {
                        switch (state)
                        {
                            case FunctionState.Off:
                                icon = Resources_MultitouchImages.LARGE_BEDOFF;
                                break;
                            case FunctionState.On:
                                icon = Resources_MultitouchImages.LARGE_BEDON;
                                break;
                            default:
                                icon = Resources_MultitouchImages.LARGE_BEDOFF2;
                                break;
                        }
                    }

                    break;

                case FunctionSymbolSw.Ceiling:
                    if (size == FunctionSize.Small)
                    {
                        switch (state)
                        {
                            case FunctionState.Off:
                                icon = Resources_MultitouchImages.SMALL_CEILINGOFF;
                                break;
                            case FunctionState.On:
                                icon = Resources_MultitouchImages.SMALL_CEILINGON;
                                break;
                            default:
                                icon = Resources_MultitouchImages.SMALL_CEILINGOFF2;
                                break;
                        }
                    }

                    if (size == FunctionSize.Large)
                    {
                        switch (state)
                        {
                            case FunctionState.Off:
                                icon = Resources_MultitouchImages.LARGE_CEILINGOFF;
                                break;
                            case FunctionState.On:
                                icon = Resources_MultitouchImages.LARGE_CEILINGON;
                                break;
                            default:
                                icon = Resources_MultitouchImages.LARGE_CEILINGOFF2;
                                break;
                        }
                    }

                    break;
                case FunctionSymbolSw.Spot:
                    if (size == FunctionSize.Small)
                    {
                        switch (state)
                        {
                            case FunctionState.Off:
                                icon = Resources_MultitouchImages.SMALL_SPOTOFF;
                                break;
                            case FunctionState.On:
                                icon = Resources_MultitouchImages.SMALL_SPOTON;
                                break;
                            default:
                                icon = Resources_MultitouchImages.SMALL_SPOTOFF2;
                                break;
                        }
                    }

                    if (size == FunctionSize.Large)
                    {
                        switch (state)
                        {
                            case FunctionState.Off:
                                icon = Resources_MultitouchImages.LARGE_SPOTOFF;
                                break;
                            case FunctionState.On:
                                icon = Resources_MultitouchImages.LARGE_SPOTON;
                                break;
                            default:
                                icon = Resources_MultitouchImages.LARGE_SPOTOFF2;
                                break;
                        }
                    }

                    break;
                case FunctionSymbolSw.Bulb:
                    if (size == FunctionSize.Small)
                    {
                        switch (state)
                        {
                            case FunctionState.Off:
                                icon = Resources_MultitouchImages.SMALL_BULBOFF;
                                break;
                            case FunctionState.On:
                                icon = Resources_MultitouchImages.SMALL_BULBON;
                                break;
                            default:
                                icon = Resources_MultitouchImages.SMALL_BULBOFF2;
                                break;
                        }
                    }

                    if (size == FunctionSize.Large)
                    {
                        switch (state)
                        {
                            case FunctionState.Off:
                                icon = Resources_MultitouchImages.LARGE_BULBOFF;
                                break;
                            case FunctionState.On:
                                icon = Resources_MultitouchImages.LARGE_BULBON;
                                break;
                            default:
                                icon = Resources_MultitouchImages.LARGE_BULBOFF2;
                                break;
                        }
                    }

                    break;
                case FunctionSymbolSw.BulbRadiance:
                    if (size == FunctionSize.Small)
                    {
                        switch (state)
                        {
                            case FunctionState.Off:
                                icon = Resources_MultitouchImages.SMALL_BULB2OFF;
                                break;
                            case FunctionState.On:
                                icon = Resources_MultitouchImages.SMALL_BULB2ON;
                                break;
                            default:
                                icon = Resources_MultitouchImages.SMALL_BULB2OFF2;
                                break;
                        }
                    }

                    if (size == FunctionSize.Large)
                    {
                        switch (state)
                        {
                            case FunctionState.Off:
                                icon = Resources_MultitouchImages.LARGE_BULB2OFF;
                                break;
                            case FunctionState.On:
                                icon = Resources_MultitouchImages.LARGE_BULB2ON;
                                break;
                            default:
                                icon = Resources_MultitouchImages.LARGE_BULB2OFF2;
                                break;
                        }
                    }

                    break;
                case FunctionSymbolSw.Start:
                    if (size == FunctionSize.Small)
                    {
                        switch (state)
                        {
                            case FunctionState.Off:
                                icon = Resources_MultitouchImages.SMALL_STARTOFG;
                                break;
                            case FunctionState.On:
                                icon = Resources_MultitouchImages.SMALL_STARTON;
                                break;
                            default:
                                icon = Resources_MultitouchImages.SMALL_STARTOFF;
                                break;
                        }
                    }

                    if (size == FunctionSize.Large)
                    {
                        switch (state)
                        {
                            case FunctionState.Off:
                                icon = Resources_MultitouchImages.LARGE_STARTOFF;
                                break;
                            case FunctionState.On:
                                icon = Resources_MultitouchImages.LARGE_STARTON;
                                break;
                            default:
                                icon = Resources_MultitouchImages.LARGE_STARTOFF2;
                                break;
                        }
                    }

                    break;
                case FunctionSymbolSw.Brightness:
                    if (size == FunctionSize.Small)
                    {
                        switch (state)
                        {
                            case FunctionState.Off:
                                icon = Resources_MultitouchImages.SMALL_BRIGTOFF;
                                break;
                            case FunctionState.On:
                                icon = Resources_MultitouchImages.SMALL_BRIGTON;
                                break;
                            default:
                                icon = Resources_MultitouchImages.SMALL_BRIGTON2;
                                break;
                        }
                    }

                    if (size == FunctionSize.Large)
                    {
                        switch (state)
                        {
                            case FunctionState.Off:
                                icon = Resources_MultitouchImages.LARGE_BRIGTOFF;
                                break;
                            case FunctionState.On:
                                icon = Resources_MultitouchImages.LARGE_BRIGTON;
                                break;
                            default:
                                icon = Resources_MultitouchImages.LARGE_BRIGTHN;
                                break;
                        }
                    }

                    break;
                // UserDefined1 uses the UDG, UDW and UDB images for Off, On and any other state.
                case FunctionSymbolSw.UserDefined1:
                    if (size == FunctionSize.Small)
                    {
                        switch (state)
                        {
                            case FunctionState.Off:
                                icon = Resources_MultitouchImages.SMALL_UDG;
                                break;
                            case FunctionState.On:
                                icon = Resources_MultitouchImages.SMALL_UDW;
                                break;
                            default:
                                icon = Resources_MultitouchImages.SMALL_UDB;
                                break;
                        }
                    }

                    if (size == FunctionSize.Large)
                    {
                        switch (state)
                        {
                            case FunctionState.Off:
                                icon = Resources_MultitouchImages.LARGE_UDG;
                                break;
                            case FunctionState.On:
                                icon = Resources_MultitouchImages.LARGE_UDW;
                                break;
                            default:
                                icon = Resources_MultitouchImages.LARGE_UDB;
                                break;
                        }
                    }

                    break;

                // Symbols without their own images fall back to the NOPREV set, with the same size
                // and state layout.
                default:
                    if (size == FunctionSize.Small)
                    {
                        switch (state)
                        {
                            case FunctionState.Off:
                                icon = Resources_MultitouchImages.SMALL_NOPREVG;
                                break;
                            case FunctionState.On:
                                icon = Resources_MultitouchImages.SMALL_NOPREVW;
                                break;
                            default:
                                icon = Resources_MultitouchImages.SMALL_NOPREVB;
                                break;
                        }
                    }

                    if (size == FunctionSize.Large)
                    {
                        switch (state)
                        {
                            case FunctionState.Off:
                                icon = Resources_MultitouchImages.LARGE_NOPREVG;
                                break;
                            case FunctionState.On:
                                icon = Resources_MultitouchImages.LARGE_NOPREVW;
                                break;
                            default:
                                icon = Resources_MultitouchImages.LARGE_NOPREVB;
                                break;
                        }
                    }

                    break;
            }
            // Resources are held as object and cast to System.Drawing.Bitmap before conversion; a
            // resource of another type would throw InvalidCastException.
            return BitmapExtensions.ToBitmapImage((System.Drawing.Bitmap)icon);
        }

        /// <summary>
        /// Maps an extended-screen symbol to a resource. SymbolWithBackground picks the first image
        /// pair and every other type the second; within a pair, FunctionSize.Small picks the small
        /// image and any other size the large one. For example, NightLight with
        /// SymbolWithIndicationRing and Large gives LARGE_NLAMPON2.
        /// </summary>
        private static ImageSource GetIconFromEdgeEnum(FunctionSymbolEdge symbol, FunctionSymbolTypeEdge type, FunctionSize size)
        {
            // Every case, including the default, assigns icon, so it needs no initial value.
            object icon;
            switch (symbol)
            {
                case FunctionSymbolEdge.NightLight:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_NLAMPOFF : Resources_MultitouchImages.LARGE_NLAMPOFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_NLAMP : Resources_MultitouchImages.LARGE_NLAMPON2);
                    break;

                case FunctionSymbolEdge.PresenceSimulation:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_PSIMOFF : Resources_MultitouchImages.LARGE_PSIMOFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_PSIMON : Resources_MultitouchImages.LARGE_PSIMON2);
                    break;

                case FunctionSymbolEdge.Sleeping:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_SLEEPOFF : Resources_MultitouchImages.LARGE_SLEEPOFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_SLEEPON : Resources_MultitouchImages.LARGE_SLEEPON2);
                    break;

                case FunctionSymbolEdge.WatchingTv:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_TVOFF : Resources_MultitouchImages.LARGE_TVOFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_TVON : Resources_MultitouchImages.LARGE_TVON2);
                    break;

                case FunctionSymbolEdge.Reading:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_WORKOFF : Resources_MultitouchImages.LARGE_WORKOFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_WORKON : Resources_MultitouchImages.LARGE_WORKON2);
                    break;

                case FunctionSymbolEdge.Sitting:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_COMFOFF : Resources_MultitouchImages.LARGE_COMFOFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_COMFON : Resources_MultitouchImages.LARGE_COMFON2);
                    break;

                case FunctionSymbolEdge.Day:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_DAYOFF : Resources_MultitouchImages.LARGE_DAYOFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_DAYON : Resources_MultitouchImages.LARGE_DAYON2);
                    break;

                case FunctionSymbolEdge.Dining:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_DINEROFF : Resources_MultitouchImages.LARGE_DINEROFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_DINERON : Resources_MultitouchImages.LARGE_DINERON2);
                    break;

                case FunctionSymbolEdge.SavingEnergy:
                    // SavingEnergy and TemperatureModeEco map to the same four images.
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_ECOOFF : Resources_MultitouchImages.LARGE_ECOOFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_ENEFFON : Resources_MultitouchImages.LARGE_ENEFFON);
                    break;

                case FunctionSymbolEdge.Quadrat:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_FORM1OFF : Resources_MultitouchImages.LARGE_FORM1OFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_FORM1 : Resources_MultitouchImages.LARGE_FORM1);
                    break;

                case FunctionSymbolEdge.Triange:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_FORM2OFF : Resources_MultitouchImages.LARGE_FORM2OFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_FORM2 : Resources_MultitouchImages.LARGE_FORM2);
                    break;

                case FunctionSymbolEdge.Circle:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_FORM3OFF : Resources_MultitouchImages.LARGE_FORM3OFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_FORM3 : Resources_MultitouchImages.LARGE_FORM3);
                    break;

                case FunctionSymbolEdge.Hexagon:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_FORM4OFF : Resources_MultitouchImages.LARGE_FORM4OFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_FORM4 : Resources_MultitouchImages.LARGE_FORM4);
                    break;

                case FunctionSymbolEdge.Star:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_FORM5OFF : Resources_MultitouchImages.LARGE_FORM5OFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_FORM5 : Resources_MultitouchImages.LARGE_FORM5);
                    break;

                case FunctionSymbolEdge.Cross:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_FORM6OFF : Resources_MultitouchImages.LARGE_FORM6OFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_FORM6 : Resources_MultitouchImages.LARGE_FORM6);
                    break;

                case FunctionSymbolEdge.Locking:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_KEYOFF : Resources_MultitouchImages.LARGE_KEYOFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_KEYON : Resources_MultitouchImages.LARGE_KEYON2);
                    break;

                case FunctionSymbolEdge.Meeting:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_MEETOFF : Resources_MultitouchImages.LARGE_MEETOFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_MEETON : Resources_MultitouchImages.LARGE_MEETON2);
                    break;

                case FunctionSymbolEdge.One:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_NBR1OFF : Resources_MultitouchImages.LARGE_NBR1OFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_NBR1ON : Resources_MultitouchImages.LARGE_NBR1ON2);
                    break;

                case FunctionSymbolEdge.Two:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_NBR2OFF : Resources_MultitouchImages.LARGE_NBR2OFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_NBR2ON : Resources_MultitouchImages.LARGE_NBR2ON2);
                    break;

                case FunctionSymbolEdge.Three:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_NBR3OFF : Resources_MultitouchImages.LARGE_NBR3OFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_NBR3ON : Resources_MultitouchImages.LARGE_NBR3ON2);
                    break;

                case FunctionSymbolEdge.Four:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_NBR4OFF : Resources_MultitouchImages.LARGE_NBR4OFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_NBR4ON : Resources_MultitouchImages.LARGE_NBR4ON2);
                    break;

                case FunctionSymbolEdge.Five:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_NBR5OFF : Resources_MultitouchImages.LARGE_NBR5OFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_NBR5ON : Resources_MultitouchImages.LARGE_NBR5ON2);
                    break;

                case FunctionSymbolEdge.Six:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_NBR6OFF : Resources_MultitouchImages.LARGE_NBR6OFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_NBR6ON : Resources_MultitouchImages.LARGE_NBR6ON2);
                    break;

                case FunctionSymbolEdge.Minus:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_MINUSOFF : Resources_MultitouchImages.LARGE_MINUSOFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_MINUSON2 : Resources_MultitouchImages.LARGE_MINUSON2);
                    break;

                case FunctionSymbolEdge.On:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_ONOFF : Resources_MultitouchImages.LARGE_ONOFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_ONON2 : Resources_MultitouchImages.LARGE_ONON2);
                    break;

                case FunctionSymbolEdge.Off:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_OFFOFF : Resources_MultitouchImages.LARGE_OFFOFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_OFFON2 : Resources_MultitouchImages.LARGE_OFFON2);
                    break;

                case FunctionSymbolEdge.Plus:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_PLUSOFF : Resources_MultitouchImages.LARGE_PLUSOFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_PLUSON2 : Resources_MultitouchImages.LARGE_PLUSON2);
                    break;

                // For the background type, Start ignores the size and always returns
                // SMALL_STARTOFG.
                case FunctionSymbolEdge.Start:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? Resources_MultitouchImages.SMALL_STARTOFG : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_STARTOFF : Resources_MultitouchImages.LARGE_STARTOFF);
                    break;

                case FunctionSymbolEdge.Up:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_UPOFF : Resources_MultitouchImages.LARGE_UPOFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_UPON2 : Resources_MultitouchImages.LARGE_UPON2);
                    break;

                case FunctionSymbolEdge.Down:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_DOWNOFF : Resources_MultitouchImages.LARGE_DOWNOFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_DOWNON2 : Resources_MultitouchImages.LARGE_DOWNON2);
                    break;

                case FunctionSymbolEdge.TableStandartLamp:
                    // The lamp symbols from TableStandartLamp to Spot reuse the switch-screen
                    // images. The background type takes the OFF images and other types the OFF2
                    // ones, so none of them uses an ON image.
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_BEDOFF : Resources_MultitouchImages.LARGE_BEDOFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_BEDOFF2 : Resources_MultitouchImages.LARGE_BEDOFF2);
                    break;

                case FunctionSymbolEdge.Bulb:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_BULBOFF : Resources_MultitouchImages.LARGE_BULBOFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_BULBOFF2 : Resources_MultitouchImages.LARGE_BULBOFF2);
                    break;

                case FunctionSymbolEdge.BulbRadiance:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_BULB2OFF : Resources_MultitouchImages.LARGE_BULB2OFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_BULB2OFF2 : Resources_MultitouchImages.LARGE_BULB2OFF2);
                    break;

                case FunctionSymbolEdge.CeilingLamp:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_CEILINGOFF : Resources_MultitouchImages.LARGE_CEILINGOFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_CEILINGOFF2 : Resources_MultitouchImages.LARGE_CEILINGOFF2);
                    break;

                case FunctionSymbolEdge.Spot:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_SPOTOFF : Resources_MultitouchImages.LARGE_SPOTOFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_SPOTOFF2 : Resources_MultitouchImages.LARGE_SPOTOFF2);
                    break;

                // Blind height symbols map to the HEIGHT0 to HEIGHT4 images, using the G variants
                // for the background type and the B variants otherwise.
                case FunctionSymbolEdge.BlindAtBotton:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_HEIGHT0G : Resources_MultitouchImages.LARGE_HEIGHT0G) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_HEIGHT0B : Resources_MultitouchImages.LARGE_HEIGHT0B);
                    break;

                case FunctionSymbolEdge.Blind75:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_HEIGHT1G : Resources_MultitouchImages.LARGE_HEIGHT1G) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_HEIGHT1B : Resources_MultitouchImages.LARGE_HEIGHT1B);
                    break;

                case FunctionSymbolEdge.BlindInMiddle:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_HEIGHT2G : Resources_MultitouchImages.LARGE_HEIGHT2G) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_HEIGHT2B : Resources_MultitouchImages.LARGE_HEIGHT2B);
                    break;

                case FunctionSymbolEdge.Blind25:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_HEIGHT3G : Resources_MultitouchImages.LARGE_HEIGHT3G) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_HEIGHT3B : Resources_MultitouchImages.LARGE_HEIGHT3B);
                    break;

                case FunctionSymbolEdge.BlindAtTop:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_HEIGHT4G : Resources_MultitouchImages.LARGE_HEIGHT4G) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_HEIGHT4B : Resources_MultitouchImages.LARGE_HEIGHT4B);
                    break;

                case FunctionSymbolEdge.FirstAid:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_FAIDOFF : Resources_MultitouchImages.LARGE_FAIDOFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_FAIDON1 : Resources_MultitouchImages.LARGE_FAIDON1);
                    break;

                case FunctionSymbolEdge.Cleaning:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_CLEANOFF : Resources_MultitouchImages.LARGE_CLEANOFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_CLEANON1 : Resources_MultitouchImages.LARGE_CLEANON1);
                    break;

                case FunctionSymbolEdge.ServiceCall:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_CSRVOFF : Resources_MultitouchImages.LARGE_CSRVOFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_CSRVON1 : Resources_MultitouchImages.LARGE_CSRVON1);
                    break;

                case FunctionSymbolEdge.DoNotDisturb:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_DDISTOFF : Resources_MultitouchImages.LARGE_DDISTOFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_DDISTON1 : Resources_MultitouchImages.LARGE_DDISTON1);
                    break;

                case FunctionSymbolEdge.Bell:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_BELLOFF : Resources_MultitouchImages.LARGE_BELLOFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_BELLON2 : Resources_MultitouchImages.LARGE_BELLON2);
                    break;

                case FunctionSymbolEdge.SocketOutput:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_SOCKOFF : Resources_MultitouchImages.LARGE_SOCKOFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_SOCKON2 : Resources_MultitouchImages.LARGE_SOCKON2);
                    break;

                case FunctionSymbolEdge.LightStrip:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_LEDSOFF : Resources_MultitouchImages.LARGE_LEDSOFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_LEDSON2 : Resources_MultitouchImages.LARGE_LEDSON2);
                    break;

                case FunctionSymbolEdge.GroupOfBulbs:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_GBULOFF : Resources_MultitouchImages.LARGE_GBULOFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_GBULON2 : Resources_MultitouchImages.LARGE_GBULON2);
                    break;

                // OnOff ignores the size entirely and always returns a small image.
                case FunctionSymbolEdge.OnOff:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? Resources_MultitouchImages.SMALL_STARTOFG : Resources_MultitouchImages.SMALL_STARTOFF;
                    break;

                case FunctionSymbolEdge.CeilingLamps:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_CEILOFF : Resources_MultitouchImages.LARGE_CEILOFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_CEILON2 : Resources_MultitouchImages.LARGE_CEILON2);
                    break;

                case FunctionSymbolEdge.VolumeMinus:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_VOLDOFF : Resources_MultitouchImages.LARGE_VOLDOFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_VOLDON2 : Resources_MultitouchImages.LARGE_VOLDON2);
                    break;

                case FunctionSymbolEdge.VolumePlus:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_VOLIOFF : Resources_MultitouchImages.LARGE_VOLIOFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_VOLION2 : Resources_MultitouchImages.LARGE_VOLION2);
                    break;

                case FunctionSymbolEdge.Mute:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_MUTEOFF : Resources_MultitouchImages.LARGE_MUTEOFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_MUTEON2 : Resources_MultitouchImages.LARGE_MUTEON2);
                    break;

                case FunctionSymbolEdge.Play:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_PLAYOFF : Resources_MultitouchImages.LARGE_PLAYOFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_PLAYON2 : Resources_MultitouchImages.LARGE_PLAYON2);
                    break;

                case FunctionSymbolEdge.Stop:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_STOPOFF : Resources_MultitouchImages.LARGE_STOPOFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_STOPON2 : Resources_MultitouchImages.LARGE_STOPON2);
                    break;

                case FunctionSymbolEdge.NextTrack:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_NEXTOFF : Resources_MultitouchImages.LARGE_NEXTOFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_NEXTON2 : Resources_MultitouchImages.LARGE_NEXTON2);
                    break;

                case FunctionSymbolEdge.PreviousTrack:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_PREVOFF : Resources_MultitouchImages.LARGE_PREVOFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_PREVON2 : Resources_MultitouchImages.LARGE_PREVON2);
                    break;

                case FunctionSymbolEdge.TemperatureModeComfort:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_COMFOFF1 : Resources_MultitouchImages.LARGE_COMFOFF1) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_COMFON2 : Resources_MultitouchImages.LARGE_COMFON21);
                    break;

                case FunctionSymbolEdge.TemperatureModeNight:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_NIGHTOFF : Resources_MultitouchImages.LARGE_NIGHTOFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_NIGHTON2 : Resources_MultitouchImages.LARGE_NIGHTON2);
                    break;

                case FunctionSymbolEdge.TemperatureModeEco:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_ECOOFF : Resources_MultitouchImages.LARGE_ECOOFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_ENEFFON : Resources_MultitouchImages.LARGE_ENEFFON);
                    break;

                case FunctionSymbolEdge.TemperatureModeHeating:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_HEATOFF : Resources_MultitouchImages.LARGE_HEATOFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_HEATON2 : Resources_MultitouchImages.LARGE_HEATON2);
                    break;

                case FunctionSymbolEdge.TemperatureModeCooling:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_COOLOFF : Resources_MultitouchImages.LARGE_COOLOFF) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_COOLON2 : Resources_MultitouchImages.LARGE_COOLON2);
                    break;

                // All ten user-defined symbols share one image set.
                case FunctionSymbolEdge.UserDefined1:
                case FunctionSymbolEdge.UserDefined2:
                case FunctionSymbolEdge.UserDefined3:
                case FunctionSymbolEdge.UserDefined4:
                case FunctionSymbolEdge.UserDefined5:
                case FunctionSymbolEdge.UserDefined6:
                case FunctionSymbolEdge.UserDefined7:
                case FunctionSymbolEdge.UserDefined8:
                case FunctionSymbolEdge.UserDefined9:
                case FunctionSymbolEdge.UserDefined10:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_UDG : Resources_MultitouchImages.LARGE_UDG) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_UDB : Resources_MultitouchImages.LARGE_UDB);
                    break;

                // Unlisted symbols use the NOPREV images under the same type and size rules.
                default:
                    icon = type == FunctionSymbolTypeEdge.SymbolWithBackground ? (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_NOPREVG : Resources_MultitouchImages.LARGE_NOPREVG) : (size == FunctionSize.Small ? Resources_MultitouchImages.SMALL_NOPREVB : Resources_MultitouchImages.LARGE_NOPREVB);
                    break;
            }
            // Same object-to-Bitmap cast as in the switch-symbol lookup.
            return BitmapExtensions.ToBitmapImage((System.Drawing.Bitmap)icon);
        }

        /// <summary>
        /// Maps a scene button symbol to a single small image. There is no state, type or size
        /// choice, so UpdateRepresentation can enlarge only the ellipse and icon sizes for the
        /// large layout.
        /// </summary>
        private static ImageSource GetIconFromSceneEnum(FunctionSymbolScene symbol)
        {
            object icon;
            switch (symbol)
            {
                case FunctionSymbolScene.Day:
                    icon = Resources_MultitouchImages.SMALL_DAYON;
                    break;

                case FunctionSymbolScene.Dining:
                    icon = Resources_MultitouchImages.SMALL_DINERON;
                    break;

                case FunctionSymbolScene.Dressing:
                    icon = Resources_MultitouchImages.SMALL_DRESSON;
                    break;

                case FunctionSymbolScene.SavingEnergy:
                    icon = Resources_MultitouchImages.SMALL_ENEFFON;
                    break;

                case FunctionSymbolScene.Quadrat:
                    icon = Resources_MultitouchImages.SMALL_FORM1;
                    break;

                case FunctionSymbolScene.Triangle:
                    icon = Resources_MultitouchImages.SMALL_FORM2;
                    break;

                case FunctionSymbolScene.Circle:
                    icon = Resources_MultitouchImages.SMALL_FORM3;
                    break;

                case FunctionSymbolScene.Hexagon:
                    icon = Resources_MultitouchImages.SMALL_FORM4;
                    break;

                case FunctionSymbolScene.Star:
                    icon = Resources_MultitouchImages.SMALL_FORM5;
                    break;

                case FunctionSymbolScene.Cross:
                    icon = Resources_MultitouchImages.SMALL_FORM6;
                    break;

                case FunctionSymbolScene.Locking:
                    icon = Resources_MultitouchImages.SMALL_KEYON;
                    break;

                case FunctionSymbolScene.Meeting:
                    icon = Resources_MultitouchImages.SMALL_MEETON;
                    break;

                case FunctionSymbolScene.Night:
                    icon = Resources_MultitouchImages.SMALL_NIGHTON2;
                    break;

                case FunctionSymbolScene.NightLight:
                    icon = Resources_MultitouchImages.SMALL_NLAMP;
                    break;

                // Number symbols use the SMALL_NR images, not the SMALL_NBR ones that extended
                // screens use.
                case FunctionSymbolScene.One:
                    icon = Resources_MultitouchImages.SMALL_NR1;
                    break;

                case FunctionSymbolScene.Two:
                    icon = Resources_MultitouchImages.SMALL_NR2;
                    break;

                case FunctionSymbolScene.Three:
                    icon = Resources_MultitouchImages.SMALL_NR3;
                    break;

                case FunctionSymbolScene.Four:
                    icon = Resources_MultitouchImages.SMALL_NR4;
                    break;

                case FunctionSymbolScene.Five:
                    icon = Resources_MultitouchImages.SMALL_NR5;
                    break;

                case FunctionSymbolScene.Six:
                    icon = Resources_MultitouchImages.SMALL_NR6;
                    break;

                case FunctionSymbolScene.PresenceSimulation:
                    icon = Resources_MultitouchImages.SMALL_PSIMON;
                    break;

                case FunctionSymbolScene.Sleeping:
                    icon = Resources_MultitouchImages.SMALL_SLEEPON;
                    break;

                case FunctionSymbolScene.WatchingTv:
                    icon = Resources_MultitouchImages.SMALL_TVON;
                    break;

                case FunctionSymbolScene.Reading:
                    icon = Resources_MultitouchImages.SMALL_WORKON;
                    break;

                case FunctionSymbolScene.Sitting:
                    icon = Resources_MultitouchImages.SMALL_COMFON;
                    break;

                case FunctionSymbolScene.Cleaning:
                    icon = Resources_MultitouchImages.SMALL_CLEANON1;
                    break;

                case FunctionSymbolScene.ServiceCall:
                    icon = Resources_MultitouchImages.SMALL_CSRVON1;
                    break;

                case FunctionSymbolScene.DoNotDisturb:
                    icon = Resources_MultitouchImages.SMALL_DDISTON1;
                    break;

                case FunctionSymbolScene.FirstAid:
                    icon = Resources_MultitouchImages.SMALL_FAIDON1;
                    break;

                // The three user-defined scene symbols share one image.
                case FunctionSymbolScene.UserDefined1:
                case FunctionSymbolScene.UserDefined2:
                case FunctionSymbolScene.UserDefined3:
                    icon = Resources_MultitouchImages.SMALL_UDG;
                    break;

                // Any other scene symbol gets the NOPREVB image.
                default:
                    icon = Resources_MultitouchImages.SMALL_NOPREVB;
                    break;
            }
            // The resource is cast to Bitmap and converted just as in the other two lookups.
            return BitmapExtensions.ToBitmapImage((System.Drawing.Bitmap)icon);
        }
        #endregion
    }
}
