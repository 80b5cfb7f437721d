/*
 * Wraps one function of a device or link for display. The constructor reads the function once to
 * set name, id, direction, channel type text, visibility, scene readiness and business category.
 * It then fills the data points from the parent device's load or from the function. Grid cells
 * come from the channel's 1-based Row and Col, made 0-based, while X and Y are refused. The
 * instance listens to its own PropertyChanged so that a visibility change on a bus function is
 * saved, until Dispose detaches it. Instances sort by channel order, and a lazily cached command
 * opens the connection codes dialog.
 */
namespace JaldeMex.Omega.UI.Design.OmegaProduct
{
    using NLog;
    using JaldeMex.Omega.Common.Controls;
    using JaldeMex.Omega.Common.Controls.Products;
    using JaldeMex.Omega.Common.Controls.Resources;
    using JaldeMex.Omega.Common.Toolkit;
    using JaldeMex.Omega.Configuration;
    using JaldeMex.Omega.UI.Design.Resources;
    using Welsaria.Omega.Core.Design;
    using Welsaria.Omega.Core.Library;
    using Welsaria.Omega.Core.Library.Catalog;
    using Welsaria.Omega.Core.Library.ChannelTypes;
    using Welsaria.Omega.Core.Model;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Input;
    using Newtonsoft.Json;

    /// <summary>
    /// ChannelViewModel class.
    /// </summary>
    public class ChannelViewModel : SelectableItem, IComparable, IDisposable
    {
        /// <summary>
        /// The logger instance.
        /// </summary>
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// To count ChannelViewModels instances.
        /// </summary>
        private static int _instanceId = 0;

        /// <summary>
        /// The channel name.
        /// </summary>
        private string name;

        /// <summary>
        /// The function linked to the current channel.
        /// </summary>
        private IFunction functionParam;

        /// <summary>
        /// Resolved once in the constructor from the dependency container and used only to show the
        /// connection codes dialog.
        /// </summary>
        private IDialogService dialogService;

        /// <summary>
        /// Defines the parentDevice.
        /// </summary>
        [JsonIgnore]
        private ProductViewModel parentDevice;

        /// <summary>
        /// Defines the datapoints.
        /// </summary>
        private readonly ObservableCollection<string> datapoints;

        /// <summary>
        /// Defines the _canShow.
        /// </summary>
        private bool canShow = false;

        /// <summary>
        /// Defines the _isVisible.
        /// </summary>
        private bool isVisible = false;

        /// <summary>
        /// Defines the _isCompatible.
        /// </summary>
        private bool isCompatible;

        /// <summary>
        /// Defines the _isSceneCompatible.
        /// </summary>
        private bool isSceneCompatible;

        /// <summary>
        /// Defines the isInScene.
        /// </summary>
        private bool isInScene;

        /// <summary>
        /// Defines isInSelectedScene.
        /// </summary>
        private bool isInSelectedScene;

        /// <summary>
        /// Defines isLinkableAndSceneCompatible.
        /// </summary>
        private bool isLinkableAndSceneCompatible;

        /// <summary>
        /// Indicate whether the manual dispose method has been already called.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Defines the isInCentralCommand.
        /// </summary>
        private bool isInCentralCommand;

        /// <summary>
        /// Defines the DisplayConnectionCodesCommand.
        /// </summary>
        private ICommand displayConnectionCodesCommand;

        /// <summary>
        /// Defines the isInNewScene.
        /// </summary>
        private bool isInNewScene;

        /// <summary>
        /// Gets or sets the instance unique identifier, a temporary Id to help with debugging only!
        /// </summary>
        public int InstanceId { get; set; }

        #region Public Properties

        /// <summary>
        /// Gets or sets the Item.
        /// </summary>
        [JsonIgnore]
        public IFunction Function
        {
            get { return functionParam; }
            set
            {
                if (this.functionParam != value)
                {
                    this.functionParam = value;
                    // Raised only on a real change, so assigning the same function again stays
                    // quiet; Col, Row, Preset and BusFunction all read through this value on every
                    // access.
                    OnPropertyChanged("Function");
                }
            }
        }

        /// <summary>
        /// Gets or sets the ParentDevice.
        /// </summary>
        [JsonIgnore]
        public ProductViewModel ParentDevice
        {
            get { return parentDevice; }
            set
            {
                if (this.parentDevice != value)
                {
                    this.parentDevice = value;
                    OnPropertyChanged("ParentDevice");
                }
            }
        }

        public BusFunction BusFunction
        {
            // Null whenever the function is not a BusFunction; visibility write-back, Preset and
            // CompareTo all go through this cast.
            get { return this.Function as BusFunction; }
        }

        /// <summary>
        /// Gets or sets the channel name.
        /// </summary>
        public string Name
        {
            get { return this.name; }
            set
            {
                if (this.name != value)
                {
                    this.name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// Filled in the constructor from the channel type's preset label, falling back to a
        /// generic resource text when that label is null or empty; stays null when no function is
        /// given.
        /// </summary>
        public string ChannelType { get; set; }

        /// <summary>
        /// <inheritdoc/>
        /// </summary>
        public int Col
        {
            get
            {
                // Channel positions are 1-based and optional; a missing function or column falls
                // back to the first column.
                if (this.Function == null || !this.Function.Channel.Col.HasValue)
                {
                    return 0;
                }

                // Shifts to the 0-based grid index, e.g. a stored Col of 3 places the channel in
                // grid column 2.
                return this.Function.Channel.Col.Value - 1;
            }
        }

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        public int Row
        {
            get
            {
                // Same rule as Col: no function or no stored row means the first row.
                if (this.Function == null || !this.Function.Channel.Row.HasValue)
                {
                    return 0;
                }

                // A stored Row of 1 becomes grid row 0.
                return this.Function.Channel.Row.Value - 1;
            }
        }

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        public int RowSpan
        {
            // Each channel always fills exactly one grid cell in both directions.
            get { return 1; }
        }

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        public int ColSpan
        {
            get { return 1; }
        }

        /// <summary>
        /// Gets or sets _canShow.
        /// </summary>
        public bool CanShow
        {
            // Shown only when both flags are set, e.g. CanShow set to true while IsVisible is
            // false still reads false; the setter changes only the first flag.
            get { return this.canShow && this.isVisible; }
            set
            {
                if (this.canShow != value)
                {
                    this.canShow = value;
                    OnPropertyChanged("CanShow");
                }
            }
        }

        /// <summary>
        /// Gets or sets _isVisible.
        /// </summary>
        public bool IsVisible
        {
            get { return this.isVisible; }
            set
            {
                if (this.isVisible != value)
                {
                    this.isVisible = value;
                    OnPropertyChanged("IsVisible");
                    // CanShow is derived from isVisible, so bindings to it must refresh as well.
                    OnPropertyChanged("CanShow");
                }
            }
        }

        /// <summary>
        /// Gets wether the user can change visibility state.
        /// </summary>
        public bool CanChangeVisibility
        {
            get
            {
                // Visibility can be toggled only when a function exists, the channel is not forced
                // visible and the parent device has at least two channels, so a device with a
                // single channel keeps it visible.
                return this.Function != null && ( // no ViewChannel (no device selected)
                            !this.Function.Channel.ForceVisible && // channel  not forced visible
                            this.ParentDevice.Channels.Count > 1); // parent has at least one more channel
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether _isCompatible.
        /// </summary>
        public bool IsCompatible
        {
            get { return this.isCompatible; }
            set
            {
                if (this.isCompatible != value)
                {
                    this.isCompatible = value;
                    OnPropertyChanged("IsCompatible");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether _isSceneCompatible.
        /// </summary>
        public bool IsSceneCompatible
        {
            get { return this.isSceneCompatible; }
            set
            {
                if (this.isSceneCompatible != value)
                {
                    this.isSceneCompatible = value;
                    OnPropertyChanged("IsSceneCompatible");
                }
            }
        }

        /// <summary>
        /// Gets or sets whether this is used in a scene.
        /// </summary>
        public bool IsInScene
        {
            get { return this.isInScene; }
            set
            {
                RaiseAndSetIfChanged(ref this.isInScene, value, "IsInScene");
            }
        }

        /// <summary>
        /// Gets or sets whether this is used in a central command.
        /// </summary>
        public bool IsInCentralCommand
        {
            get { return this.isInCentralCommand; }
            set
            {
                RaiseAndSetIfChanged(ref this.isInCentralCommand, value, "IsInCentralCommand");
            }
        }

        /// <summary>
        /// Gets or sets whether this is used in the selected scene.
        /// </summary>
        public bool IsInSelectedScene
        {
            get { return this.isInSelectedScene; }
            set
            {
                if (isInSelectedScene != value)
                {
                    this.isInSelectedScene = value;
                    OnPropertyChanged("IsInSelectedScene");
                }
            }
        }

        /// <summary>
        /// Gets or sets whether this is used in the new scene.
        /// </summary>
        public bool IsInNewScene
        {
            get { return this.isInNewScene; }
            set
            {
                if (isInNewScene != value)
                {
                    this.isInNewScene = value;
                    OnPropertyChanged("IsInNewScene");
                }
            }
        }

        /// <summary>
        /// Gets or sets whether channel is ready for scene associated (is Linkable and Scene compatible).
        /// </summary>
        public bool IsLinkableAndSceneCompatible
        {
            get { return this.isLinkableAndSceneCompatible; }
            set
            {
                if (this.isLinkableAndSceneCompatible != value)
                {
                    this.isLinkableAndSceneCompatible = value;
                    OnPropertyChanged("IsLinkableAndSceneCompatible");
                }
            }
        }

        /// <summary>
        /// Gets _datapoints.
        /// </summary>
        public ObservableCollection<string> Datapoints { get { return this.datapoints; } }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        public int Id { get; private set; }

        /// <summary>
        /// Gets the preset of the target device. Will only be a value in the Room Wiring Link context.
        /// </summary>
        public string Preset
        {
            get
            {
                var busFunction = this.Function as BusFunction;
                if (busFunction == null)
                    return null;

                var preset = busFunction.Preset;
                if (preset == null)
                    return null;

                // The stored preset is passed through the localization manager so that the view
                // shows translated text.
                return LocalizationManager.Label(preset);
            }
        }

        /// <summary>
        /// Gets the adjusted FunctionDirection at the channel level.
        /// </summary>
        public FunctionDirection EffectiveDirection { get; set; }

        /// <summary>
        /// Indicates whether the function has at least one link that is not a scene link.
        /// </summary>
        /// <returns>True if such a link exists.</returns>
        public bool IsLinkedExcludingSceneLink()
        {
            // Only links of type Direct count; scene links and any other link types are ignored,
            // and a function with no links gives false.
            return this.Function.GetLinks().Any(l => l.LinkType == LinkType.Direct);
        }

        /// <summary>
        /// Get the Business corresponding to the Function Template.
        /// </summary>
        public string BusinessCat { get; private set; }
        #endregion

        /// <summary>
        /// A channel sits at its place in its product: the product's coordinates are stored.
        /// </summary>
        public override void SaveCoordinates(Domain domain = null)
        {
            this.ParentDevice?.SaveCoordinates(domain);
        }

        #region Constructor / Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ChannelViewModel"/> class.
        /// </summary>
        /// <param name="function">Function of a device or a link.</param>
        /// <param name="device">ParentDevice.</param>
        public ChannelViewModel(IFunction function, ProductViewModel device)
        {
            // Looked up at construction time, so the service must be available in the container
            // before any channel view model is created.
            this.dialogService = DIHelper.GetRequiredService<IDialogService>() as IDialogService;
            // Post-increment of the shared static counter gives each instance a distinct number in
            // creation order (0, 1, 2, ...), used only in log lines and ToString.
            this.InstanceId = _instanceId++;
            _logger.Debug($"[{this.InstanceId}] constructor ChannelViewModel()");

            // Reads the constructor arguments directly, so its place before the Function
            // assignment does not matter; the private setter means it is set only here and never
            // recomputed.
            this.BusinessCat = this.GetBusinessCategory(function, device);
            this.Function = function;
            // Sets only the first of the two flags behind CanShow; whether the channel shows still
            // depends on the IsVisible value set below.
            this.CanShow = true;
            if (function != null)
            {
                this.Name = function.Name;
                // Copied once from the function; with no function it stays 0.
                this.Id = function.Id;

                // Starts as the function's declared direction; the public setter lets other code
                // adjust it per channel without touching the function.
                this.EffectiveDirection = function.Direction;
                string presetLabel = function.Channel.Type.PresetsLabel();
                this.ChannelType = string.IsNullOrEmpty(presetLabel) ? Resources_Controls.txtChannelPreset : presetLabel;

                var busFunction = function as BusFunction;
                if (busFunction != null)
                {
                    // Bus functions keep their own persisted visibility, while all other functions
                    // start visible.
                    this.IsVisible = busFunction.IsVisible;
                }
                else
                {
                    this.IsVisible = true;
                }

                // Scene readiness is decided from the declared direction of the function.
                switch (function.Direction)
                {
                    case FunctionDirection.Auto:
                        // For Auto, readiness follows the scene value type: a bus function reads
                        // it from its channel type, and any other function asks SceneDesigner; any
                        // type other than None means ready.
                        this.IsLinkableAndSceneCompatible = function is BusFunction
                                                                ? ((BusFunction)function).Channel.Type.SceneType != SceneValueType.None
                                                                : SceneDesigner.GetSceneValueType(function) != SceneValueType.None;
                        break;
                    case FunctionDirection.Input: // end device or input of a system
                        // Input functions are never scene ready.
                        this.IsLinkableAndSceneCompatible = false;
                        break;
                    case FunctionDirection.Output: // output of a system (scene not allowed)
                        this.IsLinkableAndSceneCompatible = true;
                        break;
                    default: // not specified = in & out allowed => scene allowed
                        // Output and any unlisted direction both count as scene ready.
                        this.IsLinkableAndSceneCompatible = true;
                        break;
                }
            }
            else
            {
                // With no function, name, id, channel type and direction keep their defaults,
                // IsLinkableAndSceneCompatible stays false and only visibility is set.
                this.IsVisible = true;
            }

            // Assigned through the field, so no ParentDevice change is raised while constructing;
            // it must be set before GetDatapoints, which prefers the device's load.
            this.parentDevice = device;
            // Created here and never replaced, so views bound to Datapoints keep the same
            // collection while GetDatapoints refills it.
            this.datapoints = new ObservableCollection<string>();
            this.GetDatapoints();

            // Subscribed last so that the initial IsVisible copied from the bus function above
            // does not trigger a write-back and save.
            this.PropertyChanged += ChannelViewModel_PropertyChanged;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Set the list of datapoints.
        /// </summary>
        public void GetDatapoints()
        {
            // Cleared and refilled in place because the collection is readonly and bound; each Add
            // below raises its own collection notification.
            this.datapoints.Clear();
            var data = new List<string>();
            // The device load takes priority over the function; with neither, the list ends up
            // empty.
            if (this.parentDevice?.Load != null)
            {
                // Data points are ordered by their Order value and shown by MainCC.Abbrev.
                data = this.parentDevice.Load.GetDatapoints().OrderBy(d => d.Order).Select(d => d.MainCC.Abbrev).ToList();
            }
            else if (this.Function != null)
            {
                // Used only when the parent device is missing or has no load.
                data = this.Function.GetDatapoints().OrderBy(d => d.Order).Select(d => d.MainCC.Abbrev).ToList();
            }

            foreach (var item in data)
            {
                this.datapoints.Add(item);
            }
        }
        #endregion      

        #region compareTo/equals interface for list/grid binding

        /// <summary>
        /// Compare two device on their order.
        /// </summary>
        /// <param name="obj">The object to compare.</param>
        /// <returns>An int to compare.</returns>
        public int CompareTo(object obj)
        {
            // The argument must be a ChannelViewModel, otherwise the cast throws; both instances
            // are read through BusFunction.
            ChannelViewModel viewObj = (ChannelViewModel)obj;
            // Sorting follows the channel Order value, e.g. orders 2 and 5 give a negative result,
            // placing this channel first.
            return this.BusFunction.Channel.Order.CompareTo(viewObj.BusFunction.Channel.Order);
        }

        /// <summary>
        /// Method ToString() overriden.
        /// </summary>
        /// <returns>Returns a string with the current instance attributes values.</returns>
        public override string ToString()
        {
            // One-line summary for logs; the parent id is written empty when no parent device is
            // set.
            return $"ChannelViewModel: Id={this.Id}, InstanceId={this.InstanceId}, CoreId={this.ParentDevice?.Id}, Name={this.Name}, BusinessCat={this.BusinessCat}, IsSelected={this.IsSelected}";
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Method overriden to free some resources.
        /// </summary>
        public void Dispose()
        {
            // Runs the shared cleanup, then tells the garbage collector not to finalize this
            // instance.
            this.Dispose(true);

            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }
        #endregion
        #region Protected Methods

        /// <summary>
        /// Forbid the usage of X and Y properties.
        /// </summary>
        /// <exception cref="InvalidOperationException">Forbidden operation.</exception>
        protected override void OnXYChanged()
        {
            // Grid placement goes through Row and Col, so any change to the base X or Y properties
            // is turned into an exception.
            throw new InvalidOperationException("Using the X and/or Y properties on a ChannelViewModel instance is forbidden.");
        }
        #endregion
        #region Private Methods

        /// <summary>
        /// PropertyChanged event subscriber.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">PropertyChangedEventHandler event data.</param>
        private void ChannelViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // ** Update Wago visibility **
            if (e.PropertyName == "IsVisible" && this.BusFunction != null)
            {
                // Only IsVisible changes on a bus function are persisted: the value is copied to
                // the function and saved at once, once per change.
                this.BusFunction.IsVisible = this.IsVisible;
                this.Function.Save();
            }
        }

        /// <summary>
        /// Dispose the object.
        /// </summary>
        /// <param name="disposing">Defined if the object needs to be disposed.</param>
        private void Dispose(bool disposing)
        {
            // Logged before the guard, so a second Dispose call still writes this line but does
            // nothing else.
            _logger.Debug($"[{this.InstanceId}] ChannelViewModel.Dispose()");
            // The flag makes repeated calls harmless: only the first call detaches the handler.
            if (this._disposed)
            {
                return;
            }

            // Detaching the self-subscription stops later IsVisible changes from being saved to
            // the function.
            if (disposing)
            {
                //Dispose any managed objects referenced in this class
                this.PropertyChanged -= ChannelViewModel_PropertyChanged;
            }

            // Set the flag to true.
            this._disposed = true;
            _logger.Debug($"[{this.InstanceId}] ChannelViewModel.Dispose() done");
        }

        /// <summary>
        /// Returns the business category key used for BusinessCat.
        /// </summary>
        private string GetBusinessCategory(IFunction function, ProductViewModel device)
        {
            //Hack for wago valve in thermostat.
            if (device != null && device.DeviceModel == "MTN6921-0001")
            {
                // One device model and channel type pair is forced into the Hvac category; every
                // other case is left to FunctionDesigner.
                if (function != null && function.Channel.Type.Id == "MTN6921_0001.valve")
                    return BusinessCategory.Hvac.ToKey();
            }

            return FunctionDesigner.GetBusinessCategory(function);
        }
        #endregion

        #region DisplayConnectionCodesCommand

        /// <summary>
        /// Gets the DisplayConnectionCodesCommand.
        /// </summary>
        public ICommand DisplayConnectionCodesCommand => this.displayConnectionCodesCommand ?? (this.displayConnectionCodesCommand = new DelegateCommand(this.DisplayConnectionCodesExecute));

        /// <summary>
        /// Shows the connection codes dialog.
        /// </summary>
        private void DisplayConnectionCodesExecute()
        {
            // A new view is built on each execution from the currently wrapped function.
            var control = new ConnectionCodesView(this.functionParam);
            // Shown through the dialog service with the connection code title, an OK button and an
            // information icon; this view model is passed as the final argument.
            this.dialogService.ShowDialog(control, true, Resources_Design.txtModalConnectionCodeTitle, DialogServiceButtons.OK, DialogServiceIcon.Information, string.Empty, string.Empty, null, false, this);
        }

        #endregion
    }
}
