/*
 * Runs the drag-and-drop screen that moves loads between the catalog, actuator channels and the
 * semi-automatic panel, and steps through floor and switchboard tabs. Each drag starts in a
 * MouseDown handler. It packs the load under "Product", its origin under "source" ("panel" or
 * "channel"; drop handlers also accept "catalog") and, for channel drags, the origin channel under
 * "channelOrigin". It then shows a translucent adorner, which every DragOver handler moves through
 * HandleDragOver. Drop handlers read those keys and call the view model to add the load at the
 * target and remove it at the origin. The adorner layer, the event subscriptions and the toaster
 * window are only set up in Loaded, so adorner and drop methods need Loaded to have run first.
 */
namespace JaldeMex.Omega.UI.Panels.Actuators
{
    using JaldeMex.Omega.Common.Controls.Adorners;
    using JaldeMex.Omega.Common.Toolkit;
    using JaldeMex.Omega.Common.Toolkit.ObservableModel;
    using JaldeMex.Omega.Services.Events;
    using JaldeMex.Omega.UI.Panels.ActuatorCatalog;
    using JaldeMex.Omega.UI.Panels.Domains;
    using JaldeMex.Omega.UI.Panels.Resources;
    using Welsaria.Omega.Core.Design;
    using Welsaria.Omega.Core.Model;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media;
    using Panel = JaldeMex.Omega.UI.Panels.Domains.Panel;

    /// <summary>
    /// The actuator configuration View.
    /// </summary>
    public partial class ActuatorsConfigurationView : IDragDropAdornerSupport
    {
        #region Fields
        /// <summary>
        /// Tokens kept from the Loaded subscriptions so Unloaded can unsubscribe the same handlers.
        /// </summary>
        private Subscription<UpdateActuatorCatalogEventMessage> updateActuatorCatalogToken;
        private Subscription<UpdateNotConnectedLoadsEventMessage> updateNotConnectedLoadsToken;

        /// <summary>
        /// Gets the ActuatorConfiguration View model associated to this view.
        /// </summary>
        private readonly ActuatorsConfigurationViewModel actuatorConfViewModel;

        /// <summary>
        /// The drag and drop adorner
        /// </summary>
        private DragDropAdorner adorner;

        /// <summary>
        /// The adorner layer of the dragging control.
        /// </summary>
        private AdornerLayer adornerLayer;

        /// <summary>
        /// The toaster window used to display notifications.
        /// </summary>
        private Common.Controls.Toaster.ToasterWindow toasterWindow;

        /// <summary>
        /// Links a specific element to the adorner
        /// </summary>
        /// <param name="newAdorner">
        /// The new adorner.
        /// </param>
        /// <exception cref="System.NotSupportedException">Adorners that are not of type DragDropAdorner are not supported.</exception>
        /// <remarks>
        /// Only DragDropAdorner type is presently supported.
        /// </remarks>
        public void AddAdorner(Adorner newAdorner)
        {
            // Verify argument and type
            var dragDropAdorner = newAdorner as DragDropAdorner;
            // Any other adorner type is refused before the layer is touched, so the adorner field
            // always holds a DragDropAdorner.
            if (dragDropAdorner == null)
            {
                throw new NotSupportedException("Adorners that are not of type DragDropAdorner are not supported.");
            }

            // Requires Loaded to have run, since adornerLayer is assigned there.
            this.adorner = dragDropAdorner;
            this.adornerLayer.Add(this.adorner);
        }

        /// <summary>
        /// Gets the drag container.
        /// </summary>
        /// <returns>Returns the drag container.</returns>
        public UIElement GetUIElement()
        {
            // The view itself serves as the drag container.
            return this;
        }
        #endregion

        public ActuatorsConfigurationView(Installation installation,
            Domain defaultBuilding,
            IList<OmegaFloor> floors,
            ObservableCollection<Panel> panels,
            int preferenceSpares)
        {
            // DataContext is set before InitializeComponent so the XAML bindings resolve against
            // the view model from the first layout.
            this.actuatorConfViewModel = new ActuatorsConfigurationViewModel(installation, defaultBuilding, floors, panels, preferenceSpares);
            this.DataContext = actuatorConfViewModel;
            this.InitializeComponent();

            // Drop and QueryContinueDrag on the whole view clear the adorner however a drag ends
            // inside it, and MouseEnter catches drags that ended outside it.
            this.Drop += this.ActuatorsConfigurationView_Drop;
            this.MouseEnter += this.ActuatorsConfigurationView_MouseEnter;
            this.Loaded += this.ActuatorsConfigurationView_Loaded;
            this.Unloaded += this.ActuatorsConfigurationView_Unloaded;
            this.QueryContinueDrag += ActuatorsConfigurationView_QueryContinueDrag;
        }

        private void ActuatorsConfigurationView_Unloaded(object sender, RoutedEventArgs routedEventArgs)
        {
            // Unsubscribes the tokens taken in Loaded so the event aggregator stops calling this
            // view model once the view leaves the tree, then closes the toaster opened in Loaded.
            EventAggregator.Instance.UnSubscribe(this.updateActuatorCatalogToken);
            EventAggregator.Instance.UnSubscribe(this.updateNotConnectedLoadsToken);
            this.toasterWindow.Close();
            this.toasterWindow = null;
        }

        private void ActuatorsConfigurationView_Loaded(object sender, RoutedEventArgs e)
        {
            // The adorner layer above GridContainer hosts every drag adorner, and HandleDragOver
            // measures pointer positions against the same grid.
            this.adornerLayer = AdornerLayer.GetAdornerLayer(this.GridContainer);
            // Catalog and not-connected-load updates published through the event aggregator go
            // straight to the view model while the view is loaded.
            this.updateActuatorCatalogToken = EventAggregator.Instance.Subscribe<UpdateActuatorCatalogEventMessage>(this.actuatorConfViewModel.UpdateCatalog);
            this.updateNotConnectedLoadsToken = EventAggregator.Instance.Subscribe<UpdateNotConnectedLoadsEventMessage>(this.actuatorConfViewModel.UpdateNotConnectedLoads);
            // The toaster is a separate window shown for as long as the view is loaded; Thumb_Drop
            // uses it to warn about incompatible loads.
            this.toasterWindow = new Common.Controls.Toaster.ToasterWindow();
            this.toasterWindow.Show();
        }

        /// <summary>
        /// Removes the adorner if the user releases the mousebutton outside the usercontrol
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void ActuatorsConfigurationView_MouseEnter(object sender, MouseEventArgs e)
        {
            // A released left button on entry means a drag ended outside the view without a Drop
            // here, so the leftover adorner is removed.
            if (e.LeftButton == MouseButtonState.Released && this.adorner != null)
            {
                this.RemoveAdorner();
            }
        }

        /// <summary>
        /// The actuators conf view_ drop.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void ActuatorsConfigurationView_Drop(object sender, DragEventArgs e)
        {
            // Clearing DraggedDevice ends the drag state the view model received in
            // ActuatorsView_DragEnter.
            this.RemoveAdorner();
            this.actuatorConfViewModel.DraggedDevice = null;
        }

        void ActuatorsConfigurationView_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            // Escape cancels the WPF drag and no Drop follows, so the adorner has to be removed
            // here.
            if (e.EscapePressed)
            {
                this.RemoveAdorner();
            }
        }

        /// <summary>
        /// Sets the adorner and adds it to the adornerlayer. The lement set in this adorner will be clipped to the dragdroparea
        /// </summary>
        /// <param name="newAdorner">
        /// The new adorner.
        /// </param>
        public void SetAdorner(DragDropAdorner newAdorner)
        {
            // Same as AddAdorner without the type check; it also requires adornerLayer from
            // Loaded.
            this.adorner = newAdorner;
            this.adornerLayer.Add(this.adorner);
        }

        /// <summary>
        /// Removes the adorner from the AdornerLayer
        /// </summary>
        public void RemoveAdorner()
        {
            // With no adorner this only leaves the field null, so drag starts can call it
            // unconditionally before creating a new adorner.
            if (this.adorner != null)
            {
                this.adornerLayer.Remove(this.adorner);
            }

            this.adorner = null;
        }

        private void ButtonPreviousFloor_Click(object sender, RoutedEventArgs e)
        {
            // Wraps around: with 3 floors, Previous from index 0 selects index 2; otherwise the
            // selection moves one tab back.
            if (TabControlFloors.HasItems)
            {
                if (TabControlFloors.SelectedIndex == 0)
                {
                    TabControlFloors.SelectedIndex = TabControlFloors.Items.Count - 1;
                }
                else
                {
                    TabControlFloors.SelectedIndex--;
                }
            }
        }

        private void ButtonNextFloor_Click(object sender, RoutedEventArgs e)
        {
            if (TabControlFloors.HasItems)
            {
                // Wraps around: with 3 floors, Next from index 2 selects index 0.
                if (TabControlFloors.Items.Count - 1 == TabControlFloors.SelectedIndex)
                {
                    TabControlFloors.SelectedIndex = 0;
                }
                else
                {
                    TabControlFloors.SelectedIndex++;
                }
            }
        }

        private void ButtonPreviousSwitchboard_Click(object sender, RoutedEventArgs e)
        {
            if (TabControlSwitchboards.HasItems)
            {
                // Same wrap-around as the floor buttons, applied to the switchboard tabs.
                if (TabControlSwitchboards.SelectedIndex == 0)
                {
                    TabControlSwitchboards.SelectedIndex = TabControlSwitchboards.Items.Count - 1;
                }
                else
                {
                    TabControlSwitchboards.SelectedIndex--;
                }
                // After the switch, the view model resets actuator expansion and the actuator list
                // scrolls to its top, so each switchboard opens at its start.
                this.actuatorConfViewModel.ActuatorsExpandInitState();
                this.SetScrollbarToTop(TabControlSwitchboards, "ScrollViewerActuators");
            }
        }

        private void ButtonNextSwitchboard_Click(object sender, RoutedEventArgs e)
        {
            if (TabControlSwitchboards.HasItems)
            {
                // Wraps from the last switchboard back to the first.
                if (TabControlSwitchboards.Items.Count - 1 == TabControlSwitchboards.SelectedIndex)
                {
                    TabControlSwitchboards.SelectedIndex = 0;
                }
                else
                {
                    TabControlSwitchboards.SelectedIndex++;
                }
                this.actuatorConfViewModel.ActuatorsExpandInitState();
                this.SetScrollbarToTop(TabControlSwitchboards, "ScrollViewerActuators");
            }
        }

        /// <summary>
        /// Depth-first search of the visual tree for the first element of type T whose Name
        /// matches.
        /// </summary>
        private T FindVisualChildByName<T>(DependencyObject parent, string name) where T : FrameworkElement
        {
            T child = null;
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject childDep = VisualTreeHelper.GetChild(parent, i);
                child = childDep as T;
                if (child != null && child.Name == name)
                {
                    break;
                }
                // The recursive result overwrites child, so a subtree without a match leaves null
                // and the loop moves on. When nothing matches, including a parent with no
                // children, the method returns null.
                child = FindVisualChildByName<T>(childDep, name);
                if (child != null)
                {
                    break;
                }
            }
            return child;
        }

        private void SetScrollbarToTop(TabControl tabControl, string scrollViewerName)
        {
            // The ScrollViewer sits inside the tab control's generated content, so it is found by
            // name in the visual tree; if it is not there, nothing is scrolled.
            ScrollViewer scrollViewer = FindVisualChildByName<ScrollViewer>(tabControl, scrollViewerName);

            if (scrollViewer != null)
            {
                scrollViewer.ScrollToHome();
            }
        }

        private void TextBlockSwitchboardsNavigation_MouseEnter(object sender, MouseEventArgs e)
        {
            // The hand cursor marks the switchboard navigation text as clickable; MouseLeave
            // restores the arrow.
            this.Cursor = System.Windows.Input.Cursors.Hand;
        }
        private void TextBlockSwitchboardsNavigation_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        private void SemiAutomaticDropZone_Drop(object sender, DragEventArgs e)
        {
            // A drop whose data is not a DataObject is ignored.
            DataObject data = e.Data as DataObject;
            if (data == null)
            {
                return;
            }

            // The load is first added to the semi-automatic panel's list, then taken off wherever
            // the drag started.
            LoadsProductViewModel product = (LoadsProductViewModel)data.GetData("Product");

            if (product != null)
            {
                this.actuatorConfViewModel.AddLoadToLoadList(product);
            }

            object source = data.GetData("source");
            var originChannel = (ChannelContainer)data.GetData("channelOrigin");
            
            if (source != null)
            {
                // A "channel" drag empties its origin channel and a "catalog" drag removes the
                // product from the catalog; any other source, such as "panel", removes nothing.
                switch (source.ToString())
                {
                    case "channel":
                        if (originChannel != null)
                        {
                            this.actuatorConfViewModel.RemoveDeviceFromChannel(originChannel);
                        }

                        break;
                    case "catalog":
                        this.actuatorConfViewModel.RemoveDeviceFromCatalog(product);
                        break;
                    default:
                        return;
                }
            }
        }

        private void DraggedLoad_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Drag from the semi-automatic panel: the sender's DataContext is the load being
            // moved.
            var senderAsFrameworkElement = (FrameworkElement)sender;
            LoadsProductViewModel product = (LoadsProductViewModel)senderAsFrameworkElement.DataContext;

            DataObject data = new DataObject("Product", product);
            // The "panel" source tells the drop handlers to take the load off the semi-automatic
            // panel when the drop succeeds.
            data.SetData("source", "panel");

            // Clears any adorner left by an earlier drag before a new one is created.
            RemoveAdorner();

            // Create adorner
            FrameworkElement sourceElement = BitmapHelpers.CaptureVisual(senderAsFrameworkElement, new Rect(0, 0, senderAsFrameworkElement.ActualWidth, senderAsFrameworkElement.ActualHeight));
            // When the snapshot cannot be captured, the drag is not started at all.
            if (sourceElement == null)
            {
                return;
            }

            // The snapshot is drawn at 0.8 opacity and at the source element's rendered size.
            sourceElement.Opacity = 0.8;
            sourceElement.Width = senderAsFrameworkElement.ActualWidth;
            sourceElement.Height = senderAsFrameworkElement.ActualHeight;

            
            var dragDropAdorner = new DragDropAdorner(this, sourceElement, true);
            this.SetAdorner(dragDropAdorner);

            // DoDragDrop returns only when the drop completes or is cancelled; Drop,
            // QueryContinueDrag and MouseEnter take care of the adorner.
            DragDrop.DoDragDrop(senderAsFrameworkElement, data, DragDropEffects.Move);
        }

        private void ActuatorsConf_DragOver(object sender, DragEventArgs e)
        {
            // All DragOver handlers share HandleDragOver so the adorner follows the pointer over
            // every zone.
            this.HandleDragOver(sender, e);
        }

        /// <summary>
        /// Performs the move after Thumb_Drop has validated it; selector is the drag's "source"
        /// value and decides where the load is taken from.
        /// </summary>
        private void RemoveChannelFromSource(string selector, ChannelContainer originChannel, ChannelContainer channel, LoadsProductViewModel loadProduct)
        {
            switch (selector)
            {
                case "panel":
                    // When the target channel already holds a load, that load goes back to the
                    // catalog before the dragged load takes its place.
                    if (channel.LoadAdded != null)
                    { // cannot modify an actuator config from setup when a device is added to a channel
                        this.actuatorConfViewModel.AddDevicetoCatalog(channel.LoadAdded);
                        this.actuatorConfViewModel.AddDeviceToActuator(loadProduct, channel);
                        this.actuatorConfViewModel.RemoveDeviceFromSemiAutoPanel(loadProduct);
                    }
                    else
                    {
                        this.actuatorConfViewModel.RemoveDeviceFromSemiAutoPanel(loadProduct);
                        this.actuatorConfViewModel.AddDeviceToActuator(loadProduct, channel);
                    }

                    break;
                case "channel":
                    // Dropping a channel's load back onto its own channel does nothing.
                    if (originChannel != null && channel != originChannel)
                    {
                        // Occupied target: the two loads swap. Example: A holds L1 and B holds L2;
                        // dragging L1 onto B leaves B with L1 and A with L2.
                        if (channel.LoadAdded != null)
                        {
                            this.actuatorConfViewModel.AddDeviceToActuator(channel.LoadAdded, originChannel);
                            this.actuatorConfViewModel.AddDeviceToActuator(loadProduct, channel);
                        }
                        else if (originChannel.LoadAdded != null)
                        {
                            // Empty target: the origin is emptied and the load moves over. When
                            // neither channel holds a load, nothing happens.
                            this.actuatorConfViewModel.RemoveDeviceFromChannel(originChannel);
                            this.actuatorConfViewModel.AddDeviceToActuator(loadProduct, channel);
                        }
                    }

                    break;
                case "catalog":
                    // A catalog drag without a product ends here without changes.
                    if (loadProduct == null)
                    {
                        return;
                    }

                    // Same replacement rule as "panel", except the dragged load is removed from
                    // the catalog instead of from the panel.
                    if (channel.LoadAdded != null)
                    {
                        this.actuatorConfViewModel.AddDevicetoCatalog(channel.LoadAdded);
                        this.actuatorConfViewModel.AddDeviceToActuator(loadProduct, channel);
                        this.actuatorConfViewModel.RemoveDeviceFromCatalog(loadProduct);
                    }
                    else
                    {
                        this.actuatorConfViewModel.AddDeviceToActuator(loadProduct, channel);
                        this.actuatorConfViewModel.RemoveDeviceFromCatalog(loadProduct);
                    }

                    break;
            }

        }

        /// <summary>
        /// 
        /// Drop in actuator's channels.
        /// 
        /// </summary>
        /// <param name="sender">The channels container (usually a Thumb that defines the dragdrop zone for dropping)</param>
        /// <param name="e"></param>
        private void Thumb_Drop(object sender, DragEventArgs e)
        {
            DataObject data = e.Data as DataObject;
            if (data == null)
            {
                return;
            }

            // The drop target's DataContext is the channel under the pointer.
            var channel = (ChannelContainer)((FrameworkElement)sender).DataContext;
            object source = data.GetData("source");

            var loadProduct = (LoadsProductViewModel)data.GetData("Product");
            var originChannel = (ChannelContainer)data.GetData("channelOrigin");

            // Without a "source" key, nothing is changed.
            if (source != null)
            {
                // all the drop validation
                if (channel?.Function == null)
                {
                    return;
                }

                if (loadProduct?.Load == null)
                {
                    return;
                }

                // Checks the load against the target channel's current function before deciding
                // whether the function can be adapted.
                ConnectabilityStatus incompatibleStatus = PowerDesigner.IsConnectable(loadProduct.Load, channel.Function);

                BusFunction adaptedFunction = channel.Function;
                bool refreshNeeded = false;

                // Example: the status is ConnectableButNeedsAdaptedFunction and PowerDesigner
                // returns a function with a different Id, so the status is recomputed against that
                // function and the channel list is rebuilt. If it throws or returns the same Id,
                // the status stays ConnectableButNeedsAdaptedFunction and the drop is refused
                // below.
                if (ConnectabilityStatus.ConnectableButNeedsAdaptedFunction == incompatibleStatus)
                {
                    try
                    {
                        adaptedFunction = PowerDesigner.AdaptFunctionToPowerDevice(channel.Function, loadProduct.Load);
                    }
                    catch (Exception)
                    {
                        // A failed adaptation is treated the same as no adaptation.
                        adaptedFunction = null;
                    }

                    if (adaptedFunction != null && adaptedFunction.Id != channel.Function.Id)
                    {
                        refreshNeeded = true;
                        incompatibleStatus = PowerDesigner.IsConnectable(loadProduct.Load, adaptedFunction);
                    }
                }

                int? adaptedNewOriginId = null;
                // When the move leaves the origin channel's function incompatible, the origin is
                // adapted too, once the load is known to fit the target; the returned identity lets
                // RefreshChannel find the rebuilt origin channel.
                if (incompatibleStatus == ConnectabilityStatus.Connectable && originChannel != null && originChannel != channel && AdaptedFunctionHelper.IsOriginalChannelIncompatible(originChannel, channel))
                {
                    adaptedNewOriginId = AdaptedFunctionHelper.AdaptOriginalChannel(originChannel, channel);
                    refreshNeeded = true;
                }

                // Any status other than Connectable, including a function that still needs
                // adapting, shows a warning toast and stops the drop.
                if (incompatibleStatus != ConnectabilityStatus.Connectable)
                {
                    toasterWindow.NewToast(Common.Controls.Toaster.Criticity.Warning, Panels.Resources.Resources_Panel.toastTitleIncompatibleLoad, Panels.Resources.Resources_Panel.toastMsgincompatibleLoad);
                    return;
                }

                // Adapted functions change the actuator's channels, so the list is rebuilt and the
                // channel objects held by this drop are exchanged for their new instances.
                if (refreshNeeded)
                {
                    // Adapted function in new actuator with its adapted functions has replaced the old one
                    ActuatorViewModel parentActuator = channel.ParentActuator;

                    // This is the list read before the refresh; its channels are compared by
                    // Identity with the rebuilt list below.
                    ObservableCollection<ChannelContainer> channelList = parentActuator.ChannelList;
                    parentActuator.RefreshChannelList();
                    parentActuator.InitializeChannels();

                    this.actuatorConfViewModel.ApplyCurrentOrder();
                    var channelListIdenties = parentActuator.ChannelList.Select(c => c.Identity);
                    // Channels whose Identity is missing from the rebuilt list are gone, so their
                    // loads return to the catalog. The origin and target loads are excluded
                    // because RefreshChannel carries them over.
                    foreach (var c in channelList.Where(c => !channelListIdenties.Contains(c.Identity)))
                    {
                        if (c.LoadAdded != null && c.Identity != originChannel?.Identity && c.Identity != channel?.Identity)
                        {
                            this.actuatorConfViewModel.AddDevicetoCatalog(c.LoadAdded);
                        }
                    }

                    // The origin and the target are replaced by their rebuilt counterparts, looked
                    // up first by the new identity and otherwise by the old one.
                    originChannel = this.RefreshChannel(parentActuator.ChannelList, originChannel, adaptedNewOriginId);
                    channel = this.RefreshChannel(parentActuator.ChannelList, channel, adaptedFunction?.Id);
                }

                // The move runs on the refreshed channels so that loads land on instances present
                // in the current list.
                this.RemoveChannelFromSource(source.ToString(), originChannel, channel, loadProduct);


            }
        }

        /// <summary>
        /// Returns the channel in channelList that replaces channel, after copying channel's
        /// LoadAdded onto it.
        /// </summary>
        private ChannelContainer RefreshChannel(ObservableCollection<ChannelContainer> channelList, ChannelContainer channel, int? newIdentity)
        { // We have to update all the instances of the channels on which a change has been done
            // first we try with the origin Id to find the new channel
            var newParent = channelList.FirstOrDefault(c => c.Identity == newIdentity);
            // Example: newIdentity is 12 and a rebuilt channel with Identity 12 exists, so that
            // channel receives the load and is returned.
            if (newParent != null)
            {
                newParent.LoadAdded = channel.LoadAdded;
                return newParent;
            }
            // then if it hasn't been found (i.e, the channel where the device is added is incompatible with the function of the device)

            // we try to find the newly updated channel with the original id
            var newChannelListIdentity = channelList.FirstOrDefault(c => c.Identity == channel?.Identity);
            // With no match on newIdentity, the channel with the old Identity is used; if there is
            // none either, the original instance is returned unchanged.
            if (newChannelListIdentity != null)
            {
                newChannelListIdentity.LoadAdded = channel.LoadAdded;
            }
            return newChannelListIdentity ?? channel;
        }

        /// <summary>
        /// 
        /// Click on an Actuator's channel.
        /// 
        /// </summary>
        /// <param name="sender">The channel that was clicked, usually a Thumb that defines the dragdrop zone</param>
        /// <param name="e"></param>
        private void Thumb_MouseDown(object sender, MouseButtonEventArgs e)
        {
            var senderAsFrameworkElement = (FrameworkElement)sender;

            ChannelContainer draggedChannel = (ChannelContainer)senderAsFrameworkElement.DataContext;

            ImageSource sourceIconMedium = null;
            DataObject data = null;

            // A channel without a load starts no drag; the dragged product is the channel's load.
            if (draggedChannel != null && draggedChannel.LoadAdded != null)
            {
                data = new DataObject("Product", draggedChannel.LoadAdded);
                sourceIconMedium = draggedChannel.LoadAdded.IconMediumSource;
            }

            if (data != null)
            {
                data.SetData("source", "channel");
                // channelOrigin lets the drop handlers empty, swap or adapt the origin channel.
                data.SetData("channelOrigin", draggedChannel);

                // Without a medium icon the drag still runs, just without an adorner.
                if (sourceIconMedium != null) // create adorned element
                {
                    RemoveAdorner();

                    Image sourceElement = new Image { Source = sourceIconMedium };
                    FrameworkElement topAsFrameworkElement = sourceElement;
                    topAsFrameworkElement.Opacity = 0.8;
                    // The adorner image takes the icon source's own width and height.
                    topAsFrameworkElement.Width = sourceElement.Source.Width;
                    topAsFrameworkElement.Height = sourceElement.Source.Height;

                    var dragDropAdorner = new DragDropAdorner(this, topAsFrameworkElement, true);

                    this.SetAdorner(dragDropAdorner);
                }

                DragDrop.DoDragDrop(senderAsFrameworkElement, data, DragDropEffects.Move);
            }
        }

        /// <summary>
        /// the CatalogControl_Drop.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void CatalogControl_Drop(object sender, DragEventArgs e)
        {
            // A drop whose data is not a DataObject is ignored.
            DataObject data = e.Data as DataObject;
            if (data == null)
            {
                return;
            }

            object source = data.GetData("source");

            // if the source is the catalog this means we are in a drag drop in the catalog. we do nothing
            if (source == null || source.ToString() == "catalog")
            {
                return;
            }

            LoadsProductViewModel product = (LoadsProductViewModel)data.GetData("Product");

            // The load always goes back to the catalog first; the source then decides what is
            // removed.
            if (product != null)
            {
                this.actuatorConfViewModel.AddDevicetoCatalog(product);
                if (this.actuatorConfViewModel != null)
                {
                    var originChannel = (ChannelContainer)data.GetData("channelOrigin");

                    // If the drag dropped product is from the channels, remove it from the chennel
                    switch (source.ToString())
                    {
                        // A "panel" drag removes the load from the semi-automatic panel; a
                        // "channel" drag empties its origin channel.
                        case "panel":
                            this.actuatorConfViewModel.RemoveDeviceFromSemiAutoPanel(product);
                            return;
                        case "channel":
                            if (originChannel != null)
                            {
                                this.actuatorConfViewModel.RemoveDeviceFromChannel(originChannel);
                            }
                            break;
                    }
                }
            }
        }

        private void Expander_OnExpanded(object sender, RoutedEventArgs e)
        {
            // Passes the new expand state to the view model; ActuatorsExpandInitState resets it
            // when the switchboard changes.
            this.actuatorConfViewModel.ActuatorsExpandStateUpdate(true);
        }

        private void Expander_OnCollapsed(object sender, RoutedEventArgs e)
        {
            this.actuatorConfViewModel.ActuatorsExpandStateUpdate(false);
        }

        private void UserGuideClick(object sender, RoutedEventArgs e)
        {
            Hyperlink hyperlink = (Hyperlink)sender;
            if (hyperlink != null && hyperlink.NavigateUri != null)
            {
                string url = hyperlink.NavigateUri.ToString();
                try
                {
                    // The shell opens the hyperlink's NavigateUri with whatever handler is
                    // registered for it.
                    if (!string.IsNullOrEmpty(url))
                    {
                        Process.Start(new ProcessStartInfo
                        {
                            FileName = url,
                            UseShellExecute = true
                        });
                    }
                }
                catch (Win32Exception w)
                {
                    // Only this ErrorCode shows the exception message; a Win32Exception with any
                    // other code is dropped without a message.
                    if (w.ErrorCode == -2147467259)
                    {
                        MessageBox.Show(w.Message);
                    }
                }
                catch (Exception ex)
                {
                    // Any other failure to start the process is reported in a message box.
                    MessageBox.Show(ex.Message);
                }
            }

            // The click is marked handled whether or not the launch succeeded.
            e.Handled = true;
        }

        private void ActuatorsView_DragEnter(object sender, DragEventArgs e)
        {
            // Hands the dragged load and, for channel drags, the origin channel's function to the
            // view model; DragLeave and Drop clear DraggedDevice again.
            DataObject d = e.Data as DataObject;
            var product = d.GetData("Product") as LoadsProductViewModel;
            var originChannel = d.GetData("channelOrigin") as ChannelContainer;
            this.actuatorConfViewModel.DraggedDevice = product?.Load;
            this.actuatorConfViewModel.SourceFunction = originChannel?.Function;
        }

        private void ActuatorsView_DragLeave(object sender, DragEventArgs e)
        {
            this.actuatorConfViewModel.DraggedDevice = null;
        }

        /// <summary>
        /// The thumb of the actuator. Used to detect position in the DragOver event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Thumb_DragOver(object sender, DragEventArgs e)
        {
            // Keeps the adorner following the pointer while it is over a channel.
            HandleDragOver(sender, e);
        }

        /// <summary>
        /// BorderSwitchboards_DragOver.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void BorderSwitchboards_DragOver(object sender, DragEventArgs e)
        {
            // Setting Effects to None stops the switchboard border from accepting a drop, while
            // the adorner still follows the pointer.
            e.Effects = DragDropEffects.None;
            HandleDragOver(sender, e);
        }

        /// <summary>
        /// Semis the automatic drop zone_ drag over.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void SemiAutomaticDropZone_DragOver(object sender, DragEventArgs e)
        {
            HandleDragOver(sender, e);
        }

        /// <summary>
        /// Handle the dragging of the two Drop zone. Which are the actuator (actually the thumb in the actuator that wraps the channel holding during drag operation,
        /// the switchboards and the semi-automatic modelling panel.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void HandleDragOver(object sender, DragEventArgs e)
        {
            if (this.adorner != null)
            {
                // The position is measured against GridContainer, whose adorner layer holds the
                // adorner, and Update makes that layer redraw at the new point.
                Point position = e.GetPosition(this.GridContainer);
                this.adorner.UpdatePosition(position);
                this.adornerLayer.Update(this.adorner.AdornedElement);
            }

            // handle is required to arrive at /DragOver;
            e.Handled = true;
        }
    }
}
