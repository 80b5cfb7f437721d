/*
 * Wraps a core Domain as a selectable zone drawn on a floor plan, holding its outline as a point
 * list, its name, size, stacking order and the product and link view models built from the
 * domain's devices. UpdateZone reads the domain into the view model: it parses the stored shape
 * string into Points, syncs Products, and only then rebuilds links, because link members are
 * looked up among those products. Edits go back the other way: UpdatePointsCollection rebuilds
 * rectangle corners from X, Y, Width and Height and writes the shape string to the domain, and
 * NameChangedCommand validates a new name before saving it. While SetPoints refills the outline,
 * Points notifications are muted so listeners see one change.
 */
#region using

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using Newtonsoft.Json;
using NLog;
using JaldeMex.Omega.Common.Controls.OmegaProduct;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Common.Toolkit.Extensions;
using JaldeMex.Omega.Common.Toolkit.Strings;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Services.Controllers;
using JaldeMex.Omega.UI.Design.OmegaProduct;
using JaldeMex.Omega.UI.Design.Parameters;
using Welsaria.Omega.Core.Design;
using Welsaria.Omega.Core.Library.Products;
using Welsaria.Omega.Core.Model;
using static JaldeMex.Omega.Common.Toolkit.Extensions.DebugExtensions;

#endregion

namespace JaldeMex.Omega.UI.Design.Domains
{
      /// <summary>
      /// The Domain may be null at construction; UpdateZone and UpdateZoneProducts read it without
      /// a null check, so it must be assigned before they run.
      /// </summary>
      public class ZoneViewModel : SelectableItem, IDisposable
      {
         #region attributes

         #region column attributes

         private int id;
         private double width;
         private double height;
         private string name;
         private int zIndex;
         private ZoneShapeType shapeType;
         private ObservableCollection<ZoneViewModel> subZones;
         private ZoneViewModel parentZone;

         #endregion

         #region Core Model Attributes

         /// <summary>
         /// Core domain backing this zone; when it is null, name saves and shape writes are
         /// skipped.
         /// </summary>
         private Domain zone;

         #endregion

         #region Design Model Attributes

         private ObservableCollection<ProductViewModel> products;
         private ProductViewModel selectedProduct;
         private ObservableCollection<LinkViewModel> links;

         #endregion

         /// <summary>
         /// True only while SetPoints clears and refills Points, so OnPointsCollectionChanged
         /// raises no per-item Points change.
         /// </summary>
         private bool ignorePointsNotifications;
         private IControllerManager controllerManager;
         private ILinkHelper linkHelper;
         private IChannelHelper channelHelper;
         private bool showName;
         private ObservableCollection<Point> points;

         #endregion

         #region properties

         #region Column properties
         
         public int Id
         {
            get => this.id;
            set
            {
               if (value == this.id)
                  return;

               this.id = value;
               this.OnPropertyChanged(nameof(this.Id));
            }
         }
         
         public double Width
         {
            get => this.width;
            set
            {
               // double.Equals treats NaN as equal to NaN, so assigning NaN twice raises only one
               // notification.
               if (value.Equals(this.width)) 
                  return;

               this.width = value;
               this.OnPropertyChanged(nameof(this.Width));
            }
         }
         
         public double Height
         {
            get => this.height;
            set
            {
               if (value.Equals(this.height)) 
                  return;

               this.height = value;
               this.OnPropertyChanged(nameof(this.Height));
            }
         }

         public ObservableCollection<Point> Points
         {
            get => this.points;
            // Assigned only in the constructor and Dispose; other code edits the collection in
            // place, which keeps the CollectionChanged handler attached.
            private set
            {
               if (Equals(this.points, value)) 
                  return;

               this.points = value;
               this.OnPropertyChanged(nameof(this.Points));
            }
         }

         public string Name
         {
            get => this.name;
            set
            {
               if (value == this.name)
               {
                  return;
               }

               this.name = value;
               this.OnPropertyChanged(nameof(this.Name));
            }
         }
         
         public int ZIndex
         {
            get => this.zIndex;
            set
            {
               if (value == this.zIndex) 
                  return;

               this.zIndex = value;
               this.OnPropertyChanged(nameof(this.ZIndex));
            }
         }


         /// <summary>
         /// Computed from three properties, with its change raised by
         /// ZoneViewModel_PropertyChanged; for example IsSelected true with CanEdit true gives
         /// false, because the name is hidden in edit mode.
         /// </summary>
         public bool IsNameVisible => (this.IsSelected || this.ShowName) && !this.CanEdit;

         public bool ShowName
         {
            get => this.showName;
            set => this.RaiseAndSetIfChanged(ref this.showName, value, nameof(this.ShowName));
         }

         /// <summary>
         /// Raises no change notification; it is set while parsing the shape and read when
         /// rebuilding points and choosing the shape prefix.
         /// </summary>
         public ZoneShapeType ShapeType
         {
            get => this.shapeType;
            set => this.shapeType = value;
         }

         /// <summary>
         /// Raises no change notification; UpdateZone sets it from the domain type.
         /// </summary>
         public ZoneType Type
         {
            get => this.type;
            set => this.type = value;
         }

         #endregion

         #region Core Model Properties

         /// <summary>
         /// Kept out of JSON, so the core domain is not serialized with the view model.
         /// </summary>
         [JsonIgnore]
         public Domain Zone
         {
            get => this.zone;
            set
            {
               if (this.zone != value)
               {
                  this.zone = value;
                  this.OnPropertyChanged(nameof(this.Zone));
               }
            }
         }

         public ObservableCollection<ZoneViewModel> SubZones
         {
            get => this.subZones;
            set
            {
               if (Equals(this.subZones, value))
               {
                  return;
               }

               this.subZones = value;
               this.OnPropertyChanged(nameof(this.SubZones));
            }
         }

         /// <summary>
         /// Kept out of JSON, so a serialized zone carries its SubZones but no reference back to
         /// its parent.
         /// </summary>
         [JsonIgnore]
         public ZoneViewModel ParentZone
         {
            get => this.parentZone;
            set
            {
               if (this.parentZone != value)
               {
                  this.parentZone = value;
                  this.OnPropertyChanged(nameof(this.ParentZone));
               }
            }
         }

         #endregion

         #region Design Model Properties

         #region products

         public ObservableCollection<ProductViewModel> Products
         {
            get => this.products;
            set
            {
               if (Equals(this.products, value)) 
                  return;

               this.products = value;
               this.OnPropertyChanged(nameof(this.Products));
            }
         }

         public ProductViewModel SelectedProduct
         {
            get => this.selectedProduct;
            set
            {
               if (Equals(this.selectedProduct, value))
               {
                  return;
               }

               this.selectedProduct = value;
               this.OnPropertyChanged(nameof(this.SelectedProduct));
            }
         }

         #endregion

         #region links

         public ObservableCollection<LinkViewModel> Links
         {
            get => this.links;
            set
            {
               if (Equals(value, this.links))
               {
                  return;
               }

               this.links = value;
               this.OnPropertyChanged(nameof(this.Links));
            }
         }

         #endregion

         #endregion

         #endregion

         #region static

         private static readonly NLog.Logger logger = LogManager.GetCurrentClassLogger();

         #endregion

         #region constructor

         /// <summary>
         /// Stays NotPlacedYet until UpdateZone sets Meter or SubDomain.
         /// </summary>
         private ZoneType type = ZoneType.NotPlacedYet;

         /// <summary>
         /// The controller manager comes from DI, while the channel and link helpers are created
         /// for each zone, and the link helper shares this zone's channel helper.
         /// </summary>
         public ZoneViewModel(Domain domZone = null)
         {
            this.controllerManager = DIHelper.GetRequiredService<IControllerManager>() as IControllerManager;
            this.channelHelper = new ChannelHelper();
            this.linkHelper = new LinkHelper(this.channelHelper);

            #region Initialize Atributes

            // The collections are created before the handlers are wired below, so creating them
            // triggers no Points or IsNameVisible reactions.
            this.Points = new ObservableCollection<Point>();
            this.subZones = new ObservableCollection<ZoneViewModel>();
            this.products = new ObservableCollection<ProductViewModel>();
            this.links = new ObservableCollection<LinkViewModel>();

            #endregion

            #region Initialize Attributes

            this.zone = domZone;

            #endregion

            // The command runs UpdateAndSaveName only when IsZoneNameValid accepts the string.
            this.NameChangedCommand = new DelegateCommand<string>(this.UpdateAndSaveName, this.IsZoneNameValid);

            this.Points.CollectionChanged += this.OnPointsCollectionChanged;
            this.PropertyChanged += this.ZoneViewModel_PropertyChanged;
         }
         
         /// <summary>
         /// A selected zone gets ZIndex 1 and an unselected one gets 0. IsNameVisible is re-raised
         /// on CanEdit, IsSelected or ShowName because it is computed rather than stored.
         /// </summary>
         private void ZoneViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
         {
            switch (e.PropertyName)
            {
               case nameof(this.IsSelected):
                  this.ZIndex = this.IsSelected == true ? 1 : 0;
                  break;
            }

            switch (e.PropertyName)
            {
               case nameof(this.CanEdit):
               case nameof(this.IsSelected):
               case nameof(this.ShowName):
                  this.OnPropertyChanged(nameof(this.IsNameVisible));
                  break;
            }
         }

         #endregion

         #region methods

         /// <summary>
         ///     Validate zone name before updating it:
         ///     - not be empty or contains only white space
         ///     - not be the same as the name of another zone on the same floor (and level)
         ///     - not be the same as parent zone
         /// </summary>
         /// <param name="zoneName"></param>
         /// <returns></returns>
         private bool IsZoneNameValid(string zoneName)
         {
            // Also rejects null.
            if (string.IsNullOrWhiteSpace(zoneName))
            {
               return false;
            }

            // Sibling names come from the children of the domain's parent, which must not be null
            // when a domain is set; the zone's own Id is excluded so that keeping the current name
            // is not a conflict.
            if (this.zone != null && this.zone.Parent.GetChildren().Any(domain => domain.Name == zoneName && domain.Id != this.Id))
            {
               return false;
            }

            // A name already used by one of this zone's sub-zones is rejected too.
            if (this.subZones.Count > 0 && this.subZones.Any(z => z.Name == zoneName && z.Id != this.Id))
            {
               return false;
            }

            // Comparison is exact and case-sensitive, as in the checks above.
            if (this.parentZone != null && this.parentZone.Name == zoneName)
            {
               return false;
            }

            return true;
         }

         /// <summary>
         /// Replaces the whole outline and then raises a single Points change; it does not write
         /// the shape to the domain, which UpdatePointsCollection does.
         /// </summary>
         public void SetPoints(IEnumerable<Point> points)
         {
            this.ignorePointsNotifications = true;
            this.Points.Clear();
            foreach (var point in points)
            {
               this.Points.Add(point);
            }

            this.ignorePointsNotifications = false;
            this.OnPropertyChanged(nameof(this.Points));
         }

         /// <summary>
         /// When Points are modified, take in account modification
         /// </summary>
         /// <param name="sender"></param>
         /// <param name="e"></param>
         private void OnPointsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
         {
            //Don't notify while initializing
            if (this.ignorePointsNotifications)
            {
               return;
            }

            this.OnPropertyChanged(nameof(this.Points));
         }

         /// <summary>
         /// Updates the view model from its Domain
         /// </summary>
         /// <param name="floorParent">the floor holding the zone</param>
         /// <param name="fromCopy">true to skip loading the links</param>
         public void UpdateZone(FloorViewModel floorParent, bool fromCopy = false)
         {
            // Requires the domain to be set; every domain type other than Meter maps to SubDomain.
            this.Name = this.zone.Name;
            this.Id = this.zone.Id;
            this.Type = this.zone.DomainType == DomainType.Meter ? ZoneType.Meter : ZoneType.SubDomain;

            //Cleaning existing zone and setting it up again with stored configuration
            if (!string.IsNullOrEmpty(this.zone.Shape))
            {
               // The stored shape reads "kind|p;p;...", with each point written as "x,y"; for
               // example "rect|0,0;10,0;10,5;0,5" gives Width 10-0=10, Height 5-0=5, X 0 and Y 0.
               var coords = this.zone.Shape.Split('|');
               // A shape that does not split into exactly two parts on '|' is ignored and the
               // current points stay.
               if (coords.Length == 2)
               {
                  var pts = coords[1].Split(';');
                  try
                  {
                     // These clears and adds are not muted, so each raises a Points change. A
                     // "rect" without four points or an unknown kind leaves Points empty, and a
                     // parse error is logged, not rethrown, keeping the points added so far.
                     this.Points.Clear();

                     if (coords[0] == "rect" && pts.Length == 4)
                     {
                        var p1 = Point.Parse(pts[0]);
                        var p2 = Point.Parse(pts[1]);
                        var p3 = Point.Parse(pts[2]);
                        var p4 = Point.Parse(pts[3]);
                        this.Points.Add(p1);
                        this.Points.Add(p2);
                        this.Points.Add(p3);
                        this.Points.Add(p4);
                        this.ShapeType = ZoneShapeType.Rectangle;

                        // p3 is taken as the corner opposite p1, which matches the order
                        // UpdatePointsCollection writes.
                        this.Width = p3.X - p1.X;
                        this.Height = p3.Y - p1.Y;
                        this.X = p1.X;
                        this.Y = p1.Y;
                     }
                     else if (coords[0] == "poly")
                     {
                        this.ShapeType = ZoneShapeType.Polygon;
                        // Width, Height, X and Y are not derived for polygons.
                        pts.ToList().ForEach(xy => this.Points.Add(Point.Parse(xy)));
                     }
                  }
                  catch (Exception ex)
                  {
                     logger.Error("Error during polygone update. Shape : " + this.zone.Shape + ". Message : " + ex.Message);
                  }
               }
            }

            // Products are synced before links because UpdateZoneLinks finds link channels among
            // this.Products.
            this.UpdateZoneProducts();

            // A copied zone skips link loading.
            if (!fromCopy)
            {
               this.UpdateZoneLinks(floorParent);
            }
         }


        /// <summary>
        /// Method called when zone name key down on zone namne textbox
        /// </summary>
        /// <param name="zoneName"></param>
        public void UpdateAndSaveName(string zoneName)
         {
            // we update zone name
            if (this.zone != null && zoneName != this.Name)
            {
               // Nothing happens without a domain or when the name is unchanged. Otherwise both
               // the view model and the domain take the name, the domain is saved, edit mode ends
               // (which re-raises IsNameVisible), and the controller device, if there is one, is
               // set to the Update bus state.
               this.Name = zoneName;
               this.zone.Name = zoneName;

               // saving the model with new name
               DomainDesigner.ModifyDomain(this.zone);
               this.CanEdit = false;
               
               this.controllerManager.GetControllerDevice()?.SetBusState(BusDeviceBusState.Update);
            }
         }

         public ICommand NameChangedCommand { get; private set; }
         
         /// <summary>
         /// Change point collection related to coordinate modification
         /// </summary>
         public void UpdatePointsCollection()
         {
            // Only rectangles are regenerated; for example X 2, Y 3, Width 10, Height 5 gives
            // (2,3), (12,3), (12,8), (2,8). Polygon points are left as they are.
            if (this.ShapeType == ZoneShapeType.Rectangle)
            {
               this.SetPoints
               (
                  new[]
                  {
                     new Point(this.X, this.Y), new Point(this.X + this.Width, this.Y),
                     new Point(this.X + this.Width, this.Y + this.Height), new Point(this.X, this.Y + this.Height)
                  }
               );
            }

            // The shape is written only when a domain is attached.
            if (this.zone != null)
            {
               this.UpdateZoneShape();
            }
         }

         /// <summary>
         /// Method to update zone shape on core model
         /// </summary>
         private void UpdateZoneShape()
         {
            StringBuilder coords = new StringBuilder();
            string prefix;
            var index = 0;
            foreach (var pt in this.Points)
            {
               // ';' separates points in the stored shape, so any ';' inside a point's text
               // becomes ',' to keep each point a single item.
               var pointStr = pt.ToString(CultureInfo.InvariantCulture);
               coords.Append(pointStr.Contains(';') ? pointStr.Replace(';', ',') : pointStr);

               // The separator goes between points but not after the last one.
               if (++index < this.Points.Count)
               {
                  coords.Append(';');
               }
            }

            // The prefix is the one UpdateZone checks for when choosing rectangle or polygon
            // parsing.
            prefix = this.shapeType == ZoneShapeType.Rectangle ? "rect|" : "poly|";

            this.zone.Shape = prefix + coords;
            DomainDesigner.ModifyDomain(this.zone);
         }

         private void UpdateZoneProducts()
         {
            // Reconciles Products with the domain by Id in three passes: drop stale view models,
            // then update or add one Module per PC bus device, then one Breaker per power device.
            var busDevices = this.zone.GetBusDevices(BusType.PC);
            var powerDevices = this.zone.GetPowerDevices();

            //Loop on Products model to se if any of them has to be deleted
            foreach (var product in this.Products.ToArray())
            {
               // A product is kept only if it is a Module whose Device Id is among the bus
               // devices, or a Breaker whose Load Id is among the power devices; any other product
               // type is removed.
               if (!(product.Type == ProductType.Module && product.Device != null && busDevices.Any(p => p.Id == product.Device.Id)) && !(product.Type == ProductType.Breaker && product.Load != null && powerDevices.Any(p => p.Id == product.Load.Id)))
               {
                  // Removal is safe inside the loop because the loop runs over an array copy of
                  // Products.
                  this.Products.Remove(product);
               }
            }

            //Loop on Bus Devices to update existing and add new ones
            foreach (var busDevice in busDevices)
            {
               // After the removal pass, every remaining Module has a non-null Device.
               var product = this.Products.FirstOrDefault(p => p.Type == ProductType.Module && p.Device.Id == busDevice.Id);
               if (product != null)
               {
                  product.UpdateProductFromCore(busDevice, ProductType.Module, this.zone);
               }
               else
               {
                  //New product, add it
                  product = new ProductViewModel
                  {
                     ShowName = this.ShowName
                  };
                  // New products take the zone's ShowName and this zone as Parent, both in the
                  // Module pass and in the Breaker pass.
                  product.UpdateProductFromCore(busDevice, ProductType.Module, this.zone);
                  product.Parent = this;
                  this.Products.Add(product);
               }
            }

            //Loop on powerdevices to update exising ones or add news
            foreach (var powerDevice in powerDevices)
            {
               // After the removal pass, every remaining Breaker has a non-null Load.
               var product = this.Products.FirstOrDefault(p => p.Type == ProductType.Breaker && p.Load.Id == powerDevice.Id);
               if (product != null)
               {
                  product.UpdateProductFromCore(powerDevice, ProductType.Breaker, this.zone);
               }
               else
               {
                  //New product, add it
                  product = new ProductViewModel { ShowName = this.ShowName };
                  product.UpdateProductFromCore(powerDevice, ProductType.Breaker, this.zone);
                  product.Parent = this;
                  this.Products.Add(product);
               }
            }
         }

         /// <summary>
         /// When loading zone, updates links from core
         /// </summary>
         /// <param name="floorParent"></param>
         private void UpdateZoneLinks(FloorViewModel floorParent)
         {
            // For each core link, collects channels from this zone's products only: for a bus
            // device, the channel whose Function Id matches the name function; for a power device,
            // its first channel.
            var linksFromCore = this.zone.GetLinks();
            foreach (var link in linksFromCore)
            {
               // Each core link gets a fresh view model; whether it is already present in
               // floorParent.Links is decided by Contains.
               LinkViewModel linkViewModel = new LinkViewModel(this.linkHelper);

               //Search functions that are names
               foreach (var function in link.GetFunctions(FunctionType.Name))
               {
                  //Search for bus Device using function
                  var linkedObject = function.GetDevice();

                  if (linkedObject is BusDevice)
                  {
                     //Search for bus device in control available (only on same zone)
                     foreach (var busDeviceProduct in this.Products)
                     {
                        if (busDeviceProduct.Device != null && busDeviceProduct.Device.Id == linkedObject.Id)
                        {
                           // Matches the channel to the link's name function by Id, not by channel
                           // order.
                           var channel = busDeviceProduct.Channels.FirstOrDefault(c => c.Function.Id == function.Id);
                           if (channel != null)
                           {
                              linkViewModel.Members.Add(channel);
                           }
                        }
                     }
                  }

                  if (linkedObject is PowerDevice)
                  {
                     //Search for Power device in control available (only on same zone)
                     foreach (var powerDeviceProduct in this.Products)
                     {
                        if (powerDeviceProduct.Load != null && powerDeviceProduct.Load.Id == linkedObject.Id)
                        {
                           // A breaker contributes only its first channel.
                           var channel = powerDeviceProduct.Channels.FirstOrDefault();
                           if (channel != null)
                           {
                              linkViewModel.Members.Add(channel);
                           }
                        }
                     }
                  }

                  //If we have at least 2 members, than it's valid and create it's viewModel
                  if (linkViewModel.Members.Count > 1)
                  {
                     // The member check runs after each function, so the link is positioned and
                     // added once it has two members; later functions add their channels to the
                     // same instance. The position is read from the link's map on the parent
                     // floor.
                     var map = link.GetMap(floorParent.Floor);
                     linkViewModel.X = map.X;
                     linkViewModel.Y = map.Y;
                     linkViewModel.CoreLink = link;

                     //set opacity to floor opacity
                     linkViewModel.Opacity = floorParent.SelectedLinkOpacityForFloor;

                     //Adding Link if not already added
                     if (!floorParent.Links.Contains(linkViewModel))
                     {
                        floorParent.Links.Add(linkViewModel);
                     }
                  }
               }
            }
         }

         /// <summary>
         /// Removes the product view model only; the domain's devices are not touched.
         /// </summary>
         public void RemoveDevice(ProductViewModel device)
         {
            this.products.Remove(device);
         }

         /// <summary>
         /// Zones do not save coordinates here; their geometry goes to the domain through
         /// UpdatePointsCollection.
         /// </summary>
         public override void SaveCoordinates(Domain domain = null)
         {
            throw new NotSupportedException();
         }

         public static bool IsItemInsideZone(SelectableItem item)
         {
            return true;
         }

         /// <summary>
         /// Clears and then nulls each collection, and each setter raises a change for the null;
         /// after this, members that read the collections find null.
         /// </summary>
         public void Dispose()
         {
            this.Points.Clear();
            this.Points = null;

            this.SubZones.Clear();
            this.SubZones = null;

            this.Products.Clear();
            this.Products = null;

            this.Links.Clear();
            this.Links = null;
         }

         #endregion

         #region overrides

         public override string ToString()
         {
            // ParentZone is formatted through its own ToString, so the text includes each ancestor
            // in turn.
            return $"Zone: Name={this.Name} Parent={this.ParentZone} Products={this.Products.Count} Links={this.Links.Count} SubZones={this.subZones.Count}";
         }

         #endregion
      }
}
