/*
 * Wraps one core device, either a bus device or a power load, for display on a design plan and
 * keeps the two in step. UpdateProductFromCore is the entry point: it copies the position, name
 * and tooltip data, loads the icon, builds one ChannelViewModel and one
 * ChannelDescriptionViewModel per function, then sizes the grid from the icon and channel cells.
 * Channels, ChannelsDescription and IconRepresentation feed StuffToDraw, and any change to them
 * raises a StuffToDraw notification. The instance listens to its own PropertyChanged so that a
 * rename is written back to the core device, and SaveCoordinates writes X and Y back to the
 * device's map. Dispose undoes these subscriptions and disposes the channels.
 */
using Newtonsoft.Json;
using NLog;
using Welsaria.Omega.Core.Design;
using Welsaria.Omega.Core.Library;
using Welsaria.Omega.Core.Library.Catalog;
using Welsaria.Omega.Core.Library.Products;
using Welsaria.Omega.Core.Model;
using JaldeMex.Omega.Common.Controls.OmegaProduct;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Services;
using JaldeMex.Omega.UI.Design.Domains;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace JaldeMex.Omega.UI.Design.OmegaProduct
{
    /// <summary>
    /// X, Y, OnPropertyChanged(string), SetIfChanged, RaiseAndSetIfChanged and the SaveCoordinates
    /// hook come from SelectableItem.
    /// </summary>
    public class ProductViewModel : SelectableItem, IDisposable
    {
        /// <summary>
        /// Shared by all instances; each constructor takes the next value atomically with
        /// Interlocked.Increment, so the first instance gets Id 1.
        /// </summary>
        protected static int id;
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Counts constructed instances for log tags; the first instance gets InstanceId 0 because
        /// the post-increment yields the old value.
        /// </summary>
        private static int _instanceId = 0;
        private string name;
        private ProductType type;
        private BusDevice device;
        private PowerDevice load;
        private ProductIconRepresentation iconRepresentation;
        private CatalogProduct productModel;
        private Product loadModel;
        private ZoneViewModel parent;
        private ObservableCollection<ChannelViewModel> channels;
        private ObservableCollection<ChannelDescriptionViewModel> channelsDescription;
        private int numberRows;
        private int numberColumns;
        private bool showPhysicalAddress;
        private string physicalAddress;
        private bool _disposed;
        private IProductImageHelper productImageHelper;
        public int InstanceId { get; set; }
        public event EventHandler<ProductChangedEventArgs> ProductChanged;

        /// <summary>
        /// The collection of channels that can be shown visually
        /// </summary>
        public ObservableCollection<ChannelViewModel> Channels
        {
            get
            {
                return channels;
            }

            set
            {
                if (channels != value)
                {
                    // The CollectionChanged handler moves from the old collection to the new one,
                    // so only the collection now assigned raises StuffToDraw for this item.
                    if (channels != null)
                    {
                        channels.CollectionChanged -= UpdateStuffToDraw;
                    }

                    channels = value;
                    OnPropertyChanged("Channels");
                    if (channels != null)
                    {
                        channels.CollectionChanged += UpdateStuffToDraw;
                    }
                }
            }
        }

        /// <summary>
        /// The collection of channels description that can be shown visually
        /// </summary>
        public ObservableCollection<ChannelDescriptionViewModel> ChannelsDescription
        {
            get
            {
                return channelsDescription;
            }

            set
            {
                // Same handler swap as Channels, so adds and removes in either collection refresh
                // StuffToDraw.
                if (channelsDescription != value)
                {
                    if (channelsDescription != null)
                    {
                        channelsDescription.CollectionChanged -= UpdateStuffToDraw;
                    }

                    channelsDescription = value;
                    OnPropertyChanged("ChannelsDescription");
                    if (channelsDescription != null)
                    {
                        channelsDescription.CollectionChanged += UpdateStuffToDraw;
                    }
                }
            }
        }

        /// <summary>
        /// The model of the device icon (its row, column, type, etc.)
        /// </summary>
        /// <remarks>
        /// Set only when the channels list is updated
        /// </remarks>
        [JsonIgnore]
        public ProductIconRepresentation IconRepresentation
        {
            get
            {
                return iconRepresentation;
            }

            set
            {
                if (iconRepresentation != value)
                {
                    iconRepresentation = value;
                    OnPropertyChanged("IconRepresentation");
                    // The icon is part of StuffToDraw, so replacing it refreshes the draw list as
                    // well; the handler ignores the null event args.
                    UpdateStuffToDraw(value, null);
                }
            }
        }

        /// <summary>
        /// The list of all products that can be shown visually.
        /// </summary>
        [JsonIgnore]
        public IEnumerable StuffToDraw
        {
            get
            {
                // This is an iterator, so the sequence is rebuilt from the current collections on
                // every enumeration, in the order channels, then descriptions, with the icon
                // always last.
                foreach (ChannelViewModel channel in Channels)
                {
                    yield return channel;
                }

                foreach (ChannelDescriptionViewModel channelDesc in ChannelsDescription)
                {
                    yield return channelDesc;
                }

                yield return IconRepresentation;
            }
        }

        /// <summary>
        /// Gets or sets the product name
        /// </summary>
        /// <seealso cref="Device.Name"/>
        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                if (name != value)
                {
                    name = value;
                    OnPropertyChanged("Name");
                    // DisplayedName depends on Name, so it is raised too; raising Name also
                    // reaches this instance's own handler, which writes the new name back to the
                    // core device or load.
                    OnPropertyChanged("DisplayedName");
                }
            }
        }

        [JsonIgnore]
        public string DisplayedName
        {
            get
            {
                // With ShowName on, the name is always shown, and a reference or
                // individual-address hit is appended in parentheses; for example, name Lamp with a
                // Reference hit and reference R1 gives "Lamp (R1)", while a Name or None hit
                // leaves the bare name.
                if (ShowName)
                {
                    var name = Name;
                    string r = null;
                    switch (ProductSearchHit)
                    {
                        case OmegaProduct.ProductSearchHit.Reference:
                            r = Reference;
                            break;
                        case OmegaProduct.ProductSearchHit.IA:
                            r = IndividualAddress;
                            break;
                    }
                    return r != null ? $"{name} ({r})" : name;
                }
                else
                {
                    // With ShowName off, only the field that matched the search is shown; with no
                    // hit the result is null, which is when IsNameVisible is false.
                    switch (ProductSearchHit)
                    {
                        case OmegaProduct.ProductSearchHit.Name:
                            return Name;
                        case OmegaProduct.ProductSearchHit.Reference:
                            return Reference;
                        case OmegaProduct.ProductSearchHit.IA:
                            return IndividualAddress;
                        default:
                            return null;
                    }
                }
            }
        }

        private bool showName;
        public bool ShowName
        {
            get
            {
                return showName;
            }
            set
            {
                // The dependants DisplayedName and IsNameVisible are raised only when the value
                // actually changed.
                if (SetIfChanged(ref showName, value))
                {
                    OnPropertyChanged("DisplayedName");
                    OnPropertyChanged("IsNameVisible");
                }
            }
        }

        private ProductSearchHit productSearchHit;
        [JsonIgnore]
        public ProductSearchHit ProductSearchHit
        {
            get
            {
                return productSearchHit;
            }

            set
            {
                // Same dependants as ShowName, since both properties decide what DisplayedName
                // returns.
                if (RaiseAndSetIfChanged(ref productSearchHit, value))
                {
                    OnPropertyChanged("DisplayedName");
                    OnPropertyChanged("IsNameVisible");
                }
            }
        }

        /// <summary>
        /// Has no setter of its own; ShowName and ProductSearchHit raise its change notification.
        /// </summary>
        public bool IsNameVisible => ShowName || ProductSearchHit != ProductSearchHit.None;

        /// <summary>
        /// Gets or sets the product type
        /// </summary>
        /// <seealso cref="Model.Product"/>
        public ProductType Type
        {
            get
            {
                return type;
            }

            set
            {
                if (type != value)
                {
                    type = value;
                    OnPropertyChanged("Type");
                }
            }
        }

        /// <summary>
        /// Gets or sets the product device
        /// </summary>
        [JsonIgnore]
        public BusDevice Device
        {
            get
            {
                return device;
            }

            set
            {
                if (device != value)
                {
                    device = value;
                    OnPropertyChanged("Device");
                }
            }
        }

        /// <summary>
        /// Gets a string that indicates the device model
        /// </summary>
        public string DeviceModel => device == null ? string.Empty : device.CatalogProduct.Model;

        /// <summary>
        /// Gets or sets the product device
        /// </summary>
        [JsonIgnore]
        public PowerDevice Load
        {
            get
            {
                return load;
            }

            set
            {
                if (load != value)
                {
                    load = value;
                    OnPropertyChanged("Load");
                }
            }
        }

        /// <summary>
        /// Gets or sets the product model
        /// </summary>
        [JsonIgnore]
        public CatalogProduct ProductModel
        {
            get
            {
                return productModel;
            }

            set
            {
                if (productModel != value)
                {
                    productModel = value;
                    OnPropertyChanged("ProductModel");
                }
            }
        }

        /// <summary>
        /// Gets or sets the product model
        /// </summary>
        [JsonIgnore]
        public Product LoadModel
        {
            get
            {
                return loadModel;
            }

            set
            {
                if (loadModel != value)
                {
                    loadModel = value;
                    OnPropertyChanged("LoadModel");
                }
            }
        }

        /// <summary>
        /// Gets or sets the product zone
        /// </summary>
        /// <seealso cref="Device.Zone"/>
        public ZoneViewModel Parent
        {
            get
            {
                return parent;
            }

            set
            {
                if (parent != value)
                {
                    parent = value;
                    OnPropertyChanged("Parent");
                }
            }
        }

        /// <summary>
        /// Gets or sets the product icomCet's row
        /// </summary>
        public int NumberRows
        {
            get
            {
                return numberRows;
            }

            set
            {
                if (numberRows != value)
                {
                    numberRows = value;
                    OnPropertyChanged("NumberRows");
                }
            }
        }

        /// <summary>
        /// Gets or sets the product column
        /// </summary>
        public int NumberColumns
        {
            get
            {
                return numberColumns;
            }

            set
            {
                if (numberColumns != value)
                {
                    numberColumns = value;
                    OnPropertyChanged("NumberColumns");
                }
            }
        }

        /// <summary>
        /// Gets or sets the presentation level identifier. 
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the model identifier in the catalog
        /// </summary>
        public string ProductId { get; set; }

        public string PhysicalAddress
        {
            get
            {
                return physicalAddress;
            }

            set
            {
                if (physicalAddress != value)
                {
                    physicalAddress = value;
                    OnPropertyChanged("PhysicalAddress");
                }
            }
        }

        public bool ShowPhysicalAddress
        {
            get
            {
                return showPhysicalAddress;
            }

            set
            {
                if (showPhysicalAddress != value)
                {
                    showPhysicalAddress = value;
                    OnPropertyChanged("ShowPhysicalAddress");
                }
            }
        }

        public string Designation { get; set; }

        public string Reference { get; set; }

        public string Manufacturer { get; set; }

        public string Range { get; set; }

        public string SerialNb { get; set; }

        public string IndividualAddress { get; set; }

        public BusType BusType { get; set; }

        public ProductViewModel()
        {
            // Resolved from the service container once per instance and used by both icon
            // initialisers.
            productImageHelper = DIHelper.GetRequiredService<IProductImageHelper>() as IProductImageHelper;

            InstanceId = _instanceId++;
            _logger.Debug($"[{InstanceId}] constructor ProductViewModel()");
            Id = Interlocked.Increment(ref id);
            // The icon is created first, with a back reference to this item; assigning it already
            // raises a StuffToDraw notification.
            IconRepresentation = new ProductIconRepresentation { Parentdevice = this };

            // Assigning through the setters hooks each collection's CollectionChanged, so later
            // channel adds refresh StuffToDraw.
            Channels = new ObservableCollection<ChannelViewModel>();
            ChannelsDescription = new ObservableCollection<ChannelDescriptionViewModel>();
            // Listening to its own PropertyChanged is how renames reach the core model; Dispose
            // removes this handler.
            this.PropertyChanged += OnPropertyChanged;
        }

        public void Change()
        {
            // Raises ProductChanged with this instance as the changed product; the handlers run on
            // a thread-pool thread.
            OnProductChanged(this);
        }

        public void UpdatePhysicalAddress(BusDevice device)
        {
            // Only an SModeDevice yields an address here; for any other device PhysicalAddress
            // keeps its previous value. The text is the line address, a dot, then the individual
            // address.
            if (device.PhysicalDevice is SModeDevice smodeDevice)
            {
                PhysicalAddress = LineDesigner.AddressToString(smodeDevice.Line.Address) + "." + smodeDevice.Ia.ToString();
            }
        }

        public void UpdateProductFromCore(Welsaria.Omega.Core.Model.AbstractDevice productToAdd, ProductType productType, Domain domain)
        {
            try
            {
                // The position is read from the map of the given domain before any type-specific
                // setup.
                var m = productToAdd.GetMap(domain);

                X = m.X;
                Y = m.Y;

                Type = productType;

                // A bus device gets its name, tooltip data, icon, icon cell and one channel per
                // function, in that order, because ComputeNumberRowsAndColumns reads the icon cell
                // set by InitializeIconRepresentation and the device's functions.
                if (productType == ProductType.Bus)
                {
                    Device = (BusDevice)productToAdd;
                    UpdatePhysicalAddress(Device);
                    if(Device?.Product?.Id != null) ProductId = Device.CatalogProduct.ProductId;

                    if (Device != null)
                    {
                        // The name is copied from the device, so the self handler finds both names
                        // equal and writes nothing back.
                        Name = Device.Name;

                        GetInfoForTooltip(Device);
                        InitializeBusDeviceIcon();
                        InitializeIconRepresentation();

                        // Create the functions that are shown visually.
                        foreach (Welsaria.Omega.Core.Model.IFunction f in Device.GetFunctions())
                        {
                            ChannelViewModel channel = new ChannelViewModel(f, this);

                            // UpdateChannel replaces any channel already held for the same
                            // function id, so repeating this for the same device does not
                            // duplicate channels.
                            UpdateChannel(channel, f);
                        }

                        // Has to be done when the device has an Icon and all of its functions.
                        ComputeNumberRowsAndColumns();
                    }
                }

                // A power load shows only its first function, as one channel with one description;
                // its icon is loaded only when the load has a product.
                if (productType == ProductType.Power)
                {
                    Load = productToAdd as PowerDevice;
                    if (Load != null && Load.Product != null) ProductId = Load.Product.Id;
                    if (Load != null)
                    {
                        Name = Load.Name;

                        if (Load.Product != null)
                        {
                            InitializePowerDeviceIcon();
                        }

                        var gf = Load.GetFunctions().FirstOrDefault();
                        //create channel view model for this load
                        // UpdateChannel replaces any channel already held for the same function,
                        // so the description always points at the channel created here.
                        UpdateChannel(new ChannelViewModel(gf, this), gf);
                    }
                }
            }
            catch (Exception e)
            {
                // The error is logged with the device name and type, then rethrown; properties set
                // before the failure, such as X, Y and Type, keep their new values.
                _logger.Error(e, "Error in UpdateProductFromCore for device {0} type {1}: {2}", productToAdd.Name, productType, e.ToString());

                throw;
            }
        }

        /// <summary>
        /// Channels are matched by function id. An old channel is removed and the new one appended,
        /// so a replaced channel moves to the end, while its description keeps its place and is
        /// only re-pointed at the new channel.
        /// </summary>
        private void UpdateChannel(ChannelViewModel channel, Welsaria.Omega.Core.Model.IFunction function)
        {
            // Remove the existing ChannelViewModel if it exists
            var existingChannel = Channels.FirstOrDefault(c => c.Function.Id == function.Id);
            if (existingChannel != null)
            {
                Channels.Remove(existingChannel);
                existingChannel.Dispose();
            }

            //Update the list and notify UI
            Channels.Add(channel);

            var existingChannelDescription = ChannelsDescription.FirstOrDefault(c => c.ChannelAssociated.Function.Id == function.Id);
            if (existingChannelDescription != null)
            {
                // Update the existing ChannelDescriptionViewModel with the new ChannelViewModel
                existingChannelDescription.ChannelAssociated = channel;
            }
            else
            {
                // Create a new ChannelDescriptionViewModel and add it to the ObservableCollection
                ChannelsDescription.Add(new ChannelDescriptionViewModel(channel));
            }
        }

        /// <summary>
        /// Update all the information that will be printed in the device tooltip.
        /// </summary>
        /// <param name="device"> The device with its information </param>
        public void GetInfoForTooltip(BusDevice device)
        {
            // Tooltip text comes from the first catalog reference; with no reference, Reference
            // and Manufacturer are null and Range becomes "-".
            if (device != null)
            {
                Reference = Device.CatalogProduct?.References?.FirstOrDefault()?.Model;
                Manufacturer = Device.CatalogProduct?.References?.FirstOrDefault()?.Manufacturer;
                Designation = LocalizationManager.Label(Device.CatalogProduct);
                Range = Device.CatalogProduct?.References?.FirstOrDefault()?.Range;
                // A missing or empty range is shown as "-".
                Range = string.IsNullOrEmpty(Range) ? "-" : Range;

                //default value
                this.IndividualAddress = "-";

                // The individual address stays "-" unless the device is an SModeDevice and
                // Strings.IaToString returns a non-null text.
                if (device.PhysicalDevice is SModeDevice smodeDevice)
                {
                    var ia = Strings.IaToString(smodeDevice);
                    if (ia is not null) this.IndividualAddress = ia;
                }
                BusType = Device.CatalogProduct.BusType;
            }
        }

        public void InitializeBusDeviceIcon()
        {
            Welsaria.Omega.Core.Library.Icon icon = Device.CatalogProduct.Icon;
            // Uses the medium image of the catalog icon, loaded with hit testing enabled.
            IconRepresentation.IconSource = productImageHelper.LoadIcon(icon.ImageMedium, false);
        }

        public void InitializePowerDeviceIcon()
        {
            if (Load == null)
            {
                return;
            }

            Welsaria.Omega.Core.Library.Icon icon = null;
            // A dynamic icon from DeviceDesigner takes precedence; the preset icon is the fallback
            // when the load has no dynamic icon or none is returned.
            if (DeviceDesigner.SupportsDynamicIcon(Load))
            {
                icon = DeviceDesigner.GetDynamicIcon(Load);
            }

            if (icon == null)
            {
                // The preset is looked up by the load's PresetId among the presets of the
                // product's first channel type; no match raises ProductLoadException with the load
                // name.
                Welsaria.Omega.Core.Library.ChannelTypes.ChannelTypePreset preset = Load.Product.Channels.First().Type.Presets.FirstOrDefault(p => p.Id == Load.PresetId);
                if (preset == null)
                {
                    throw new ProductLoadException(Load.Name);
                }

                icon = preset.Icon;
            }

            IconRepresentation.IconSource = productImageHelper.LoadIcon(icon.ImageMedium, true);
        }

        public void InitializeIconRepresentation()
        {
            if (Device.Product != null)
            {
                // Catalog icon cells are 1-based and nullable; they are stored 0-based, a missing
                // column or row becomes 0 and a missing span becomes 1. For example, IconCol 3
                // with IconWidth 2 gives Col 2 and ColSpan 2. Without a product, the previous
                // values stay.
                IconRepresentation.Col = (Device.Product.IconCol ?? 1) - 1;
                IconRepresentation.Row = (Device.Product.IconRow ?? 1) - 1;
                IconRepresentation.ColSpan = Device.Product.IconWidth ?? 1;
                IconRepresentation.RowSpan = Device.Product.IconHeight ?? 1;
            }
        }

        /// <summary>
        /// Compute the number of rows and columns that have to be shown on the Design Editor.
        /// </summary>
        public void ComputeNumberRowsAndColumns()
        {
            // default is based on icon
            int maxCol = IconRepresentation.Col + IconRepresentation.ColSpan - 1;
            // The icon's last occupied cell starts the maximum; for example, Col 1 with ColSpan 2
            // covers columns 1 and 2, so maxCol starts at 2.
            int maxRow = IconRepresentation.Row + IconRepresentation.RowSpan - 1;

            // Every function from GetAllFunctions can push the maximum further; a channel with no
            // column or row value leaves it unchanged.
            foreach (var function in Device.GetAllFunctions())
            {
                if (function.Channel.Col.HasValue)
                {
                    maxCol = Math.Max(maxCol, (int)function.Channel.Col);
                }

                if (function.Channel.Row.HasValue)
                {
                    maxRow = Math.Max(maxRow, (int)function.Channel.Row);
                }
            }

            // Indices are 0-based, so each count is the maximum plus one; with the icon ending at
            // column 2 and a channel at column 4, NumberColumns becomes 5.
            NumberColumns = maxCol + 1;
            NumberRows = maxRow + 1;
        }


        public override void SaveCoordinates(Domain domain = null)
        {
            // With a domain, the position goes to that domain's map, the same map
            // UpdateProductFromCore reads; without one, the parameterless SetMap is used.
            // Whichever of device and load is null is skipped.
            if (domain is not null)
            {
                device?.SetMap(domain, X, Y);
                load?.SetMap(domain, X, Y);
            }
            else
            {
                device?.SetMap(X, Y);
                load?.SetMap(X, Y);
            }
        }

        public override string ToString()
        {
            return $"ProductViewModel[{InstanceId}]: Id={Id}, Insta={InstanceId}, CoreId={ProductId}, Name={Name} Type={type} Channels={Channels.Count}";
        }

        public void Dispose()
        {
            // Runs the managed cleanup, then suppresses finalization for this instance.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Filter  the channel according to the given filters
        /// </summary>
        /// <param name="filters"> List of channel type which can be shown </param>
        internal void FilterChannel(IEnumerable<string> filters)
        {
            foreach (var channelToCheck in Channels)
            {
                // A channel is shown when its BusinessCat is among the filters or when it has
                // none; this method only ever sets CanShow to true, so channels that don't match
                // keep their current value.
                if (filters.Cast<string>().Contains(channelToCheck.BusinessCat) ||
                    channelToCheck.BusinessCat == null)
                {
                    channelToCheck.CanShow = true;
                }
            }
        }

        private void UpdateStuffToDraw(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Both collection events and the icon setter end here; sender and args are unused, and
            // only a StuffToDraw notification is raised.
            OnPropertyChanged("StuffToDraw");
        }

        /// <summary>
        /// Update the name device when it changed from the UI
        /// </summary>
        /// <param name="sender"> The sender object </param>
        /// <param name="e"> The event args </param>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            //Update the device name
            if (e.PropertyName == "Name")
            {
                // Each target is written only when its name differs, so assigning the name just
                // read from the device neither marks it dirty nor modifies it again.
                if (Device != null && Device.Name != Name)
                {
                    BusDeviceDesigner.SetBusState(Device, BusDeviceBusState.Dirty, false); //ModifyDevice does not set BusDeviceBusState.Dirty
                    Device.Name = Name;
                    BusDeviceDesigner.ModifyDevice(Device);
                }

                // A load is renamed through DeviceDesigner and gets no bus state change.
                if (Load != null && Load.Name != Name)
                {
                    Load.Name = Name;
                    DeviceDesigner.ModifyDevice(Load);
                }
            }
        }

        private void OnProductChanged(ProductViewModel product)
        {
            try
            {
                // The delegate is copied before the null check so a handler removed in between
                // doesn't matter; handlers run on the thread pool, so any subscriber touching WPF
                // objects has to marshal back to the UI thread.
                var handler = ProductChanged;
                if (handler != null)
                {
                    Task.Run(() =>
                                {
                                    try
                                    {
                                        handler(this, new ProductChangedEventArgs(product));
                                    }
                                    catch (Exception ex)
                                    {
                                        _logger.Fatal(ex);
                                    }
                                });
                }
            }
            catch (Exception ex)
            {
                _logger.Fatal(ex);
            }
        }

        private void Dispose(bool disposing)
        {
            _logger.Debug($"[{InstanceId}] ProductViewModel.Dispose()");
            // A second call only logs and returns here, so Dispose can be called more than once.
            if (_disposed)
            {
                return;
            }

            if (disposing)
            {
                // Unhooked first, so later Name changes no longer reach the core device or load.
                this.PropertyChanged -= OnPropertyChanged;

                if (channels != null)
                {
                    // The handler is removed before Clear, so emptying the collection raises no
                    // StuffToDraw notification.
                    channels.CollectionChanged -= UpdateStuffToDraw;
                    // Dispose all channels
                    foreach (var channel in channels)
                    {
                        channel.Dispose();
                    }
                    channels.Clear();
                }

                if (channelsDescription != null)
                {
                    channelsDescription.CollectionChanged -= UpdateStuffToDraw;

                    channelsDescription.Clear();
                    // The description collection is dropped, while the emptied channel collection
                    // stays assigned.
                    channelsDescription = null;

                }
            }

            _disposed = true;
            _logger.Debug($"[{InstanceId}] ProductViewModel.Dispose() done");
        }
    }
}
