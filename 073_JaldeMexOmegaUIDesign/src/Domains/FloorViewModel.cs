/*
 * One floor of the design screen: the floor domain with its plan, its zones (rooms) and sub-zones,
 * the products placed on it and the links drawn on it, and the selection on it. Products are held
 * at floor level whatever zone domain they sit in, except the loads and panel modules that the
 * zones show themselves. Placing, moving and deleting products, and adding, moving, resizing and
 * deleting zones, change the core model first and then the view models. Positions are in plan
 * units (pixels of the plan picture).
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using JaldeMex.Omega.Common.Controls.Catalog;
using JaldeMex.Omega.Common.Controls.OmegaProduct;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.CommonProtocol;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Modules.Import;
using JaldeMex.Omega.Services.Controllers;
using JaldeMex.Omega.Services.ProjectManagement;
using JaldeMex.Omega.UI.Design.OmegaProduct;
using JaldeMex.Omega.UI.Design.Resources;
using JaldeMex.Omega.UI.Design.Solution;
using Welsaria.Omega.Core.Design;
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.UI.Design.Domains
{
    public class FloorViewModel : NotifyPropertyChangedBase, IDisposable
    {
        /// <summary>
        /// Zones nest two levels deep: rooms and their sub-zones.
        /// </summary>
        private const int MaxZoneLevel = 2;

        private readonly OmegaProject project;
        private readonly IDesignZoneHelper designZoneHelper;
        private readonly ILinkHelper linkHelper;
        private readonly IControllerManager controllerManager;
        private readonly IDeviceHelper deviceHelper;

        private string name;
        private string description;
        private BitmapImage plan;
        private double zoom = 1;
        private bool showNames;
        private ProductViewModel selectedProduct;
        private LinkViewModel selectedLink;
        private ZoneViewModel selectedZone;
        private double selectedLinkOpacityForFloor = 1;

        public FloorViewModel(Domain floor, OmegaProject project, IDesignZoneHelper designZoneHelper, ILinkHelper linkHelper, bool isNewPlan)
        {
            Floor = floor;
            this.project = project;
            this.designZoneHelper = designZoneHelper;
            this.linkHelper = linkHelper;
            controllerManager = DIHelper.GetRequiredService<IControllerManager>() as IControllerManager;
            deviceHelper = DIHelper.GetRequiredService<IDeviceHelper>() as IDeviceHelper;
            Id = floor.Id;
            name = floor.Name;
            description = floor.Description;
            IsNewPlan = isNewPlan;
            var import = DIHelper.GetRequiredService<IImport>() as IImport;
            plan = import.ByteArrayToBitmapImage(floor.GetImage());
        }

        public Domain Floor { get; }
        public int Id { get; }

        /// <summary>
        /// Set for a floor just created, so that the view fits its plan to the screen once.
        /// </summary>
        public bool IsNewPlan { get; set; }

        public string Name
        {
            get => name;
            set => RaiseAndSetIfChanged(ref name, value);
        }

        public string Description
        {
            get => description;
            set => RaiseAndSetIfChanged(ref description, value);
        }

        public BitmapImage Plan
        {
            get => plan;
            set => RaiseAndSetIfChanged(ref plan, value);
        }

        /// <summary>
        /// The zoom and scroll offsets the floor was last shown at.
        /// </summary>
        public double Zoom
        {
            get => zoom;
            set => RaiseAndSetIfChanged(ref zoom, value);
        }

        public double HorizontalOffset { get; set; }
        public double VerticalOffset { get; set; }

        /// <summary>
        /// Whether the names of the products and zones are shown.
        /// </summary>
        public bool ShowNames
        {
            get => showNames;
            set
            {
                if (!RaiseAndSetIfChanged(ref showNames, value))
                    return;
                foreach (var product in GetAllProducts())
                    product.ShowName = value;
                foreach (var zone in AllZones())
                    zone.ShowName = value;
            }
        }

        public ObservableCollection<ProductViewModel> Products { get; } = new ObservableCollection<ProductViewModel>();
        public ObservableCollection<ZoneViewModel> Zones { get; } = new ObservableCollection<ZoneViewModel>();
        public ObservableCollection<LinkViewModel> Links { get; } = new ObservableCollection<LinkViewModel>();
        public ObservableCollection<SelectableItem> SelectedItems { get; } = new ObservableCollection<SelectableItem>();

        public ProductViewModel SelectedProduct
        {
            get => selectedProduct;
            set => RaiseAndSetIfChanged(ref selectedProduct, value);
        }

        public LinkViewModel SelectedLink
        {
            get => selectedLink;
            set => RaiseAndSetIfChanged(ref selectedLink, value);
        }

        public ZoneViewModel SelectedZone
        {
            get => selectedZone;
            set => RaiseAndSetIfChanged(ref selectedZone, value);
        }

        /// <summary>
        /// The opacity the links of this floor are drawn with.
        /// </summary>
        public double SelectedLinkOpacityForFloor
        {
            get => selectedLinkOpacityForFloor;
            set => RaiseAndSetIfChanged(ref selectedLinkOpacityForFloor, value);
        }

        private Installation Installation => Floor.Installation;

        /// <summary>
        /// The floor's products and those its zones and sub-zones show.
        /// </summary>
        public ObservableCollection<ProductViewModel> GetAllProducts() =>
            new ObservableCollection<ProductViewModel>(Products.Concat(AllZones().SelectMany(z => z.Products)).Distinct());

        /// <summary>
        /// Reads the floor again from the core model: its zones (with their products) and the
        /// products at floor level. The links are set up afterwards for the whole building.
        /// </summary>
        public void UpdateProductsAndLinks()
        {
            foreach (var zone in AllZones().ToList())
                zone.Dispose();
            Zones.Clear();
            foreach (var product in Products)
                product.Dispose();
            Products.Clear();
            Links.Clear();
            SelectedItems.Clear();

            foreach (var zoneDomain in Floor.Children)
            {
                var zone = NewZone(zoneDomain, null);
                Zones.Add(zone);
                foreach (var subZoneDomain in zoneDomain.Children)
                    zone.SubZones.Add(NewZone(subZoneDomain, zone));
            }

            var shownByZones = new HashSet<int>(AllZones().SelectMany(z => z.Products).Select(p => (p.Device as AbstractDevice ?? p.Load).Id));
            foreach (var device in new[] { Floor }.Concat(DomainDesigner.GetAllChildren(Floor)).SelectMany(d => d.Devices).ToList())
            {
                if (!shownByZones.Contains(device.Id) && device.GetMap(Floor) != null)
                    Products.Add(NewProduct(device));
            }
        }

        /// <summary>
        /// Places a new product of the catalog at the point: the device (or load) is created in the
        /// zone under the point, or the floor. A bus device starts on line 0, segment 4 (not yet in
        /// the topology) with the lowest free address. Returns an error text, empty on success.
        /// </summary>
        public string AddNewDeviceToMap(ProjectTypeEnum projectType, CatalogProductViewModel catalogProduct, double x, double y, bool isZoomOut, bool isEyeChecked)
        {
            if (catalogProduct == null)
                return Resources_Design.msgErrorCanvasDrop;
            var domain = DomainAt(new Point(x, y));
            AbstractDevice device;
            if (catalogProduct.IsBusDevice)
            {
                var line = Installation.GetLines().FirstOrDefault(l => l.Address == 0) ?? InstallationDesigner.CreateLine(Installation, 0);
                device = deviceHelper.CreateDevice(domain, catalogProduct.DeviceModel, catalogProduct.Label, line, 4, SModeDeviceDesigner.GetFreeAddress(line));
            }
            else if (catalogProduct.LoadModel != null)
            {
                device = DomainDesigner.CreatePowerDevice(domain, catalogProduct.LoadModel, catalogProduct.Label);
            }
            else
            {
                return Resources_Design.msgErrorCanvasDrop;
            }

            device.SetMap(Floor, x, y);
            ShowNewDevice(device, isZoomOut);
            AddOrRemoveHybridModule();
            return string.Empty;
        }

        /// <summary>
        /// Places the devices and links of a solution with its top-left item at the point; the new
        /// products and links are given back for selection. Returns an error text, empty on success.
        /// </summary>
        public string AddNewSolutionToMap(SolutionCatalogProductViewModel solution, out List<SelectableItem> newItems, double x, double y, bool isZoomOut, bool isEyeChecked)
        {
            newItems = new List<SelectableItem>();
            if (solution?.Solution?.ItemsToSave == null)
                return Resources_Design.msgErrorCanvasDrop;

            var line = Installation.GetLines().FirstOrDefault(l => l.Address == 0) ?? InstallationDesigner.CreateLine(Installation, 0);
            var imported = SolutionImporter.Import(Floor, solution.Solution.ItemsToSave, x, y, line, (p, _) => DomainAt(p));
            foreach (var device in imported.Devices)
                newItems.Add(ShowNewDevice(device, isZoomOut));
            if (imported.Missing > 0)
                return Resources_Design.msgErrorCanvasDrop;

            linkHelper.InitializeLinks(Floor, GetAllProducts(), new List<FloorViewModel> { this }, Links.Where(l => l.CoreLink != null).GroupBy(l => l.CoreLink.Id).ToDictionary(g => g.Key, g => g.First()));
            foreach (var link in Links.Where(l => imported.Links.Contains(l.CoreLink)))
            {
                var map = link.CoreLink.GetMap(Floor);
                link.X = map?.X ?? x;
                link.Y = map?.Y ?? y;
                link.CanShow = isEyeChecked;
                link.Opacity = SelectedLinkOpacityForFloor;
                newItems.Add(link);
            }
            AddOrRemoveHybridModule();
            return string.Empty;
        }

        /// <summary>
        /// Puts a product made elsewhere (a pasted copy) on the floor at the point.
        /// </summary>
        public void AddDeviceToMap(ProductViewModel product, double x, double y, bool isZoomOut, bool isEyeChecked, bool save)
        {
            product.X = x;
            product.Y = y;
            if (isZoomOut)
            {
                product.IconRepresentation.Width = ProductIconRepresentation.XSmallWidth;
                product.IconRepresentation.Height = ProductIconRepresentation.XSmallHeight;
            }
            if (save)
                product.SaveCoordinates(Floor);
            if (!Products.Contains(product))
                Products.Add(product);
        }

        /// <summary>
        /// Moves the product to the point; its device goes into the zone now under it.
        /// </summary>
        public void MoveDevice(ProductViewModel product, double x, double y)
        {
            product.X = x;
            product.Y = y;
            SaveProductInZone(product, ZoneAt(new Point(x, y)));
            product.SaveCoordinates(Floor);
        }

        /// <summary>
        /// Puts the product's device (or load) into the zone's domain (the floor's for no zone).
        /// </summary>
        public void SaveProductInZone(ProductViewModel product, ZoneViewModel zone)
        {
            var device = (AbstractDevice)product.Device ?? product.Load;
            var domain = zone?.Zone ?? Floor;
            if (device != null && device.Domain != domain)
            {
                DomainDesigner.MoveDevice(domain, device);
                DomainDesigner.ModifyDomain(domain);
            }
        }

        /// <summary>
        /// Deletes the product's device (or load) with its link memberships, and its view model.
        /// </summary>
        public void RemoveDeviceFromMap(ProductViewModel product)
        {
            foreach (var link in Links.ToList())
                foreach (var channel in link.Members.Where(m => m.ParentDevice == product || product.Channels.Any(c => c.Function == m.Function)).ToList())
                    RemoveLinkMember(channel, link);

            var device = (AbstractDevice)product.Device ?? product.Load;
            if (device?.Domain != null)
                DomainDesigner.DeleteDevice(device.Domain, device, true);

            SelectedItems.Remove(product);
            if (SelectedProduct == product)
                SelectedProduct = null;
            if (!Products.Remove(product))
                foreach (var zone in AllZones())
                    zone.RemoveDevice(product);
            product.Dispose();
            AddOrRemoveHybridModule();
        }

        /// <summary>
        /// Takes the channel out of the link; a link left with fewer than two members is deleted.
        /// </summary>
        public void RemoveLinkMember(ChannelViewModel channel, LinkViewModel link)
        {
            var member = link.Members.FirstOrDefault(m => m.Function == channel.Function);
            if (member != null)
                link.Members.Remove(member);
            var core = link.CoreLink;
            if (core == null)
                return;
            LinkDesigner.DeleteMember(core, core.GetMember(channel.Function));
            if (core.GetMembers().Count < 2)
            {
                LinkDesigner.DeleteLink(Floor, core);
                Links.Remove(link);
                if (SelectedLink == link)
                    SelectedLink = null;
            }
        }

        /// <summary>
        /// A new rectangular zone; null when it would overlap a zone it does not lie in, or lie
        /// deeper than sub-zones.
        /// </summary>
        public ZoneViewModel AddNewZone(double x, double y, double width, double height, bool fromCopy)
        {
            return AddNewZone(new List<Point> { new Point(x, y), new Point(x + width, y), new Point(x + width, y + height), new Point(x, y + height) }, fromCopy, ZoneShapeType.Rectangle);
        }

        /// <summary>
        /// A new polygonal zone; null when it would overlap a zone it does not lie in, or lie
        /// deeper than sub-zones.
        /// </summary>
        public ZoneViewModel AddNewZone(List<Point> points, bool fromCopy) => AddNewZone(points, fromCopy, ZoneShapeType.Polygon);

        /// <summary>
        /// Deletes the zone with its sub-zones and the devices in them.
        /// </summary>
        public void DeleteZone(ZoneViewModel zone)
        {
            var parentDomain = zone.Zone.Parent ?? Floor;
            foreach (var product in new[] { zone }.Concat(zone.SubZones).SelectMany(z => z.Products).ToList())
                SelectedItems.Remove(product);
            foreach (var product in Products.Where(p => zone.Zone.Contains(((AbstractDevice)p.Device ?? p.Load)?.Domain)).ToList())
            {
                Products.Remove(product);
                SelectedItems.Remove(product);
                product.Dispose();
            }
            DomainDesigner.DeleteChild(parentDomain, zone.Zone);
            if (zone.ParentZone != null)
                zone.ParentZone.SubZones.Remove(zone);
            else
                Zones.Remove(zone);
            SelectedItems.Remove(zone);
            if (SelectedZone == zone)
                SelectedZone = null;
            zone.Dispose();
            AddOrRemoveHybridModule();
        }

        /// <summary>
        /// Moves the zone by the offset when it stays on the plan and clear of the other zones of
        /// its level; with moveProducts the products in it move along. Returns whether it moved.
        /// </summary>
        public bool MoveZoneIfPossible(ZoneViewModel zone, double moveX, double moveY, bool checkOnly, bool moveProducts)
        {
            var moved = zone.Points.Select(p => new Point(p.X + moveX, p.Y + moveY)).ToList();
            if (!FitsAt(zone, moved))
                return false;
            if (checkOnly)
                return true;

            var inZone = moveProducts ? ProductsIn(zone).ToList() : new List<ProductViewModel>();
            ApplyShape(zone, moved);
            foreach (var sub in zone.SubZones)
                ApplyShape(sub, sub.Points.Select(p => new Point(p.X + moveX, p.Y + moveY)).ToList());
            foreach (var product in inZone)
            {
                product.X += moveX;
                product.Y += moveY;
                product.SaveCoordinates(Floor);
            }
            return true;
        }

        public bool ResizeZoneIfPossible(ZoneViewModel zone, double x, double y, double width, double height) =>
            ResizeZoneIfPossible(zone, new List<Point> { new Point(x, y), new Point(x + width, y), new Point(x + width, y + height), new Point(x, y + height) });

        /// <summary>
        /// Gives the zone the outline when it stays on the plan, clear of the other zones of its
        /// level, inside its parent and around its sub-zones. Returns whether it changed.
        /// </summary>
        public bool ResizeZoneIfPossible(ZoneViewModel zone, IList<Point> points)
        {
            var outline = points.ToList();
            if (!FitsAt(zone, outline) || zone.SubZones.Any(s => s.Points.Any(p => !designZoneHelper.IsPointInsidePolygone(outline, p))))
                return false;
            ApplyShape(zone, outline);
            return true;
        }

        /// <summary>
        /// Selects the item: alone (the others are unselected) or, in multiple selection, added to
        /// the selection (or taken out when it was in, unless forceAdd). A channel clicked on a link
        /// selects the link.
        /// </summary>
        public void UpdateSelectedItemOnFloor(SelectableItem item, LinkViewModel parentLink, bool multipleSelection, bool forceAdd = false)
        {
            if (item is ChannelViewModel && parentLink != null)
                item = parentLink;
            if (!multipleSelection)
            {
                UnselectItems();
                UnselectAllLinks();
            }
            if (item == null)
                return;

            if (multipleSelection && !forceAdd && SelectedItems.Contains(item))
            {
                item.IsSelected = false;
                SelectedItems.Remove(item);
            }
            else
            {
                item.IsSelected = true;
                if (!SelectedItems.Contains(item))
                    SelectedItems.Add(item);
            }

            switch (item)
            {
                case ProductViewModel product:
                    SelectedProduct = product.IsSelected ? product : null;
                    break;
                case LinkViewModel link:
                    SelectedLink = link.IsSelected ? link : null;
                    break;
                case ZoneViewModel zone:
                    SelectedZone = zone.IsSelected ? zone : null;
                    break;
            }
        }

        public void UnselectItems()
        {
            foreach (var item in SelectedItems)
                item.IsSelected = false;
            SelectedItems.Clear();
            SelectedProduct = null;
            SelectedZone = null;
        }

        public void UnselectAllLinks()
        {
            foreach (var link in Links)
                link.IsSelected = false;
            SelectedLink = null;
        }

        /// <summary>
        /// Hides (or shows) the links of the floor; the selected link stays shown unless
        /// includeSelected.
        /// </summary>
        public void HideShowLinks(bool hide, bool includeSelected = false)
        {
            foreach (var link in Links)
                link.CanShow = !hide || (!includeSelected && link == SelectedLink);
        }

        /// <summary>
        /// Clears the compatibility marks a link drag put on the channels and links.
        /// </summary>
        public void DisableLinkMemberCompatibility()
        {
            foreach (var channel in GetAllProducts().SelectMany(p => p.Channels))
                channel.IsCompatible = false;
            foreach (var link in Links)
                link.IsCompatible = false;
        }

        /// <summary>
        /// The installation has a hybrid module (the Zigbee gateway on the bus) exactly when it has
        /// Zigbee devices.
        /// </summary>
        public void AddOrRemoveHybridModule()
        {
            var controller = controllerManager.ConfiguredController;
            if (controller == null || Installation == null)
                return;
            if (controllerManager.AreZigbeeDevicesPresent(Installation))
                controller.AddHybridModule(Installation);
            else
                controller.RemoveHybridModule(Installation);
        }

        public void Dispose()
        {
            foreach (var product in Products)
                product.Dispose();
            foreach (var zone in AllZones())
                zone.Dispose();
            Products.Clear();
            Zones.Clear();
            Links.Clear();
            SelectedItems.Clear();
        }

        private IEnumerable<ZoneViewModel> AllZones() => Zones.Concat(Zones.SelectMany(z => z.SubZones));

        private ZoneViewModel ZoneAt(Point point) =>
            Zones.SelectMany(z => z.SubZones).FirstOrDefault(z => designZoneHelper.IsPointInsidePolygone(z.Points, point))
            ?? Zones.FirstOrDefault(z => designZoneHelper.IsPointInsidePolygone(z.Points, point));

        private Domain DomainAt(Point point) => ZoneAt(point)?.Zone ?? Floor;

        private IEnumerable<ProductViewModel> ProductsIn(ZoneViewModel zone) =>
            Products.Concat(zone.Products).Concat(zone.SubZones.SelectMany(s => s.Products))
                .Where(p => designZoneHelper.IsPointInsidePolygone(zone.Points, new Point(p.X, p.Y))).Distinct();

        private ZoneViewModel NewZone(Domain domain, ZoneViewModel parent)
        {
            var zone = new ZoneViewModel(domain) { ShowName = ShowNames, ParentZone = parent };
            zone.UpdateZone(this);
            return zone;
        }

        private ProductViewModel NewProduct(AbstractDevice device)
        {
            var product = new ProductViewModel { ShowName = ShowNames };
            product.UpdateProductFromCore(device, device is BusDevice ? ProductType.Bus : ProductType.Power, Floor);
            return product;
        }

        /// <summary>
        /// Shows a device just placed: a load in a zone through the zone, anything else at floor
        /// level.
        /// </summary>
        private ProductViewModel ShowNewDevice(AbstractDevice device, bool isZoomOut)
        {
            var zone = AllZones().FirstOrDefault(z => z.Zone == device.Domain);
            ProductViewModel product;
            if (device is PowerDevice && zone != null)
            {
                zone.UpdateZone(this, true);
                product = zone.Products.First(p => p.Load == device);
            }
            else
            {
                product = NewProduct(device);
                Products.Add(product);
            }
            if (isZoomOut)
            {
                product.IconRepresentation.Width = ProductIconRepresentation.XSmallWidth;
                product.IconRepresentation.Height = ProductIconRepresentation.XSmallHeight;
            }
            return product;
        }

        private ZoneViewModel AddNewZone(List<Point> points, bool fromCopy, ZoneShapeType shape)
        {
            if (points.Count < 3 || !OnPlan(points) || (shape == ZoneShapeType.Polygon && !designZoneHelper.IsPolygonValid(points)))
                return null;

            // The new zone lies in the zone that holds all its points, or at floor level; it must
            // not cross any zone of that level.
            var parent = Zones.FirstOrDefault(z => points.All(p => designZoneHelper.IsPointInsidePolygone(z.Points, p)));
            if (parent != null && parent.ParentZone == null && Level(parent) >= MaxZoneLevel)
                return null;
            var siblings = parent != null ? parent.SubZones : Zones;
            if (siblings.Any(z => Overlap(z.Points.ToList(), points)))
                return null;

            var parentDomain = parent?.Zone ?? Floor;
            var zoneName = UniqueZoneName(parentDomain, parent == null ? Resources_Design.defaultRoomName : Resources_Design.defaultZoneName);
            var domain = DomainDesigner.CreateChild(parentDomain, zoneName, DomainType.Zone);
            var zone = new ZoneViewModel(domain) { ShowName = ShowNames, ParentZone = parent, ShapeType = shape };
            ApplyShape(zone, points);
            zone.UpdateZone(this, fromCopy);
            siblings.Add(zone);

            // Devices already placed inside the new zone now belong to it.
            foreach (var product in Products.Where(p => points.Count > 0 && designZoneHelper.IsPointInsidePolygone(points, new Point(p.X, p.Y))).ToList())
                SaveProductInZone(product, zone);
            return zone;
        }

        private static int Level(ZoneViewModel zone) => zone.ParentZone == null ? 1 : 1 + Level(zone.ParentZone);

        private static string UniqueZoneName(Domain parent, string baseName)
        {
            int number = 1;
            var names = new HashSet<string>(parent.Children.Select(c => c.Name));
            while (names.Contains(baseName + " " + number))
                number++;
            return baseName + " " + number;
        }

        /// <summary>
        /// Whether the outline, put in place of the zone's, stays on the plan, inside the zone's
        /// parent and clear of the zone's siblings.
        /// </summary>
        private bool FitsAt(ZoneViewModel zone, List<Point> outline)
        {
            if (!OnPlan(outline))
                return false;
            if (zone.ParentZone != null && outline.Any(p => !designZoneHelper.IsPointInsidePolygone(zone.ParentZone.Points, p)))
                return false;
            var siblings = zone.ParentZone != null ? zone.ParentZone.SubZones : Zones;
            return !siblings.Where(s => s != zone).Any(s => Overlap(s.Points.ToList(), outline));
        }

        private bool Overlap(IList<Point> area1, IList<Point> area2) =>
            designZoneHelper.PointCollectionsOverlap(area1, area2)
            || area1.Any(p => designZoneHelper.IsPointInsidePolygone(area2, p))
            || area2.Any(p => designZoneHelper.IsPointInsidePolygone(area1, p));

        private bool OnPlan(IEnumerable<Point> points) =>
            Plan == null || points.All(p => p.X >= 0 && p.Y >= 0 && p.X <= Plan.PixelWidth && p.Y <= Plan.PixelHeight);

        private void ApplyShape(ZoneViewModel zone, IList<Point> points)
        {
            zone.X = designZoneHelper.GetMinX(points);
            zone.Y = designZoneHelper.GetMinY(points);
            zone.Width = designZoneHelper.GetMaxX(points) - zone.X;
            zone.Height = designZoneHelper.GetMaxY(points) - zone.Y;
            zone.SetPoints(points);
            zone.UpdatePointsCollection();
        }
    }
}
