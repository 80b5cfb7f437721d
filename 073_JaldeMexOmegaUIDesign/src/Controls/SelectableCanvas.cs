/*
 * Keeps a canvas of controls in step with a collection of SelectableItem view models. Each item
 * gets one control from the subclass's ProvideControlForItem, kept in a map, and is placed so that
 * its X/Y point, scaled by the zoom from DesignView's design options, is the control's centre.
 * Collection notifications add, remove or rebuild controls, and changes to an item's X/Y or to the
 * zoom move them. A control joins Children only during positioning while the canvas is loaded and
 * design options exist, so items added earlier wait in the map until Loaded places them.
 */
using JaldeMex.Omega.Common.Toolkit;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace JaldeMex.Omega.UI.Design.Controls
{
    [ContentProperty("Items")]
    public abstract class SelectableCanvas<TViewModel, TControl>
        : Canvas
        where TViewModel : SelectableItem
        where TControl : FrameworkElement
    {
        //
        // control setup
        //
        private readonly Dictionary<TViewModel, TControl> itemsToChildren
            = new Dictionary<TViewModel, TControl>();

        protected SelectableCanvas()
        {
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }

        /// <summary>
        /// Called once for each added item, and the returned control is added to Children later,
        /// when it is first positioned.
        /// </summary>
        protected abstract TControl ProvideControlForItem(TViewModel item);

        #region Properties

        //
        // public properties
        //
        public IEnumerable Items
        {
            get { return (IEnumerable)GetValue(ItemsProperty); }
            set { SetValue(ItemsProperty, value); }
        }

        /// <summary>
        /// A null value means no controls. A collection that raises CollectionChanged is followed
        /// item by item, while any other collection is re-read only when the property is set again.
        /// </summary>
        public static readonly DependencyProperty ItemsProperty =
                DependencyProperty.Register(
                        "Items",
                        typeof(IEnumerable),
                        typeof(SelectableCanvas<TViewModel, TControl>),
                        new PropertyMetadata(null, OnItemsChanged));

        /// <summary>
        /// Moves the collection subscription from the old value to the new one and rebuilds every
        /// control under a wait cursor, writing the elapsed time to the console.
        /// </summary>
        private static void OnItemsChanged(
                DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            using (new WaitCursor())
            {
                var stopWatch = Stopwatch.StartNew();
                if (sender is SelectableCanvas<TViewModel, TControl> canvas)
                {
                    if (e.OldValue is INotifyCollectionChanged oldCollection)
                    {
                        oldCollection.CollectionChanged -= canvas.OnItemsChanged;
                    }

                    if (e.NewValue is INotifyCollectionChanged newCollection)
                    {
                        newCollection.CollectionChanged += canvas.OnItemsChanged;
                    }

                    canvas.ResetChildren();
                    Console.WriteLine($"Floor change: {stopWatch.ElapsedMilliseconds}ms {canvas.Name}");
                }
            }
        }

        private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    AddChildrenForItems(e.NewItems);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    RemoveChildrenForItems(e.OldItems);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    RemoveChildrenForItems(e.OldItems);
                    AddChildrenForItems(e.NewItems);
                    break;
                // Reset carries no item lists, so the whole map is rebuilt from Items.
                case NotifyCollectionChangedAction.Reset:
                    ResetChildren();
                    break;
                // Move is ignored because placement comes from each item's X and Y, not from its
                // index.
                case NotifyCollectionChangedAction.Move:
                default:
                    break;
            }
        }

        private void AddChildrenForItems(IList addedItems)
        {
            // note: we don't refresh the layout until the collection is updated
            foreach (var item in addedItems)
            {
                AddItem(item);
            }
        }

        private void RemoveChildrenForItems(IList removedItems)
        {
            // note: we don't refresh the layout until the collection is updated
            foreach (var item in removedItems)
            {
                RemoveItem(item);
            }
            UpdateLayout();
        }

        /// <summary>
        /// Removes every mapped control, then rebuilds from Items. The keys are copied first
        /// because RemoveItem changes the dictionary, and enumerating it directly would throw.
        /// UpdateLayout runs only if something was removed or added.
        /// </summary>
        private void ResetChildren()
        {
            var updated = false;
            // remove the old controls
            foreach (var item in new List<TViewModel>(itemsToChildren.Keys))
            {
                RemoveItem(item);
                updated = true;
            }

            if (Items != null)
            {
                foreach (var item in Items)
                {
                    AddItem(item);
                    updated = true;
                }
            }

            if (updated)
            {
                UpdateLayout();
            }
        }

        /// <summary>
        /// Items that are not TViewModel are skipped. Adding the same instance twice throws from
        /// Dictionary.Add, so each item may appear only once.
        /// </summary>
        private void AddItem(object addedItem)
        {
            if (addedItem is TViewModel item)
            {
                var childControl = ProvideControlForItem(item);
                itemsToChildren.Add(item, childControl);
                item.PropertyChanged += OnItemPropertyChanged;

                UpdatePositionRelativeToCanvas(item);
            }
        }

        /// <summary>
        /// The item must have been added, otherwise the indexer throws KeyNotFoundException. The
        /// DisposeControl hook sees the control before it leaves Children.
        /// </summary>
        private void RemoveItem(object removedItem)
        {
            if (removedItem is TViewModel item)
            {
                var childControl = itemsToChildren[item];
                DisposeControl(childControl);
                Children.Remove(childControl);
                item.PropertyChanged -= OnItemPropertyChanged;
                itemsToChildren.Remove(item);
            }
        }

        /// <summary>
        /// Caches the design options to follow zoom changes and places every mapped item, which
        /// also adds the controls that could not join Children before load.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            using (new WaitCursor())
            {
                _designOptions = DesignView.GetDesignOptions(this);
                if (_designOptions != null)
                {
                    _designOptions.ZoomChanged += OnZoomChanged;

                    foreach (var item in itemsToChildren.Keys)
                    {
                        UpdatePositionRelativeToCanvas(item);
                    }
                }
            }
        }

        /// <summary>
        /// Dropping the cached options means the next Loaded subscribes exactly once again.
        /// </summary>
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (_designOptions != null)
            {
                _designOptions.ZoomChanged -= OnZoomChanged;
                _designOptions = null;
            }
        }

        private void OnZoomChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            foreach (var item in itemsToChildren.Keys)
                UpdatePositionRelativeToCanvas(item);
        }

        /// <summary>
        /// An empty property name also counts, because it signals that all properties may have
        /// changed.
        /// </summary>
        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "X" || e.PropertyName == "Y" || string.IsNullOrEmpty(e.PropertyName))
                UpdatePositionRelativeToCanvas((TViewModel)sender);
        }


        /// <summary>
        /// Kept only so that ZoomChanged can be unsubscribed on unload, while positioning reads the
        /// options afresh each time.
        /// </summary>
        private DesignOptions _designOptions;
        #endregion Properties


        #region Functions

        private void UpdatePositionRelativeToCanvas(TViewModel item)
        {
            // We don't do anything if the viewmodel item
            // Hasn't been fully loaded up ye
            var designOptions = DesignView.GetDesignOptions(this);
            // Without design options there is no zoom, so the item stays unplaced until Loaded or
            // a later change.
            if (designOptions == null) return;

            var zoom = designOptions.Zoom;
            var childControl = itemsToChildren[item];

            // Before load nothing is placed, added or reported.
            if (IsLoaded)
            {
                if (!Children.Contains(childControl))
                {
                    // On an item's first placement its control is added here and laid out, so that
                    // ActualWidth and ActualHeight can be used below.
                    Children.Add(childControl);
                    childControl.UpdateLayout();
                }

                // This is a workaround for wpf bug where it doesn't properly
                // size the control we need it as soon as possible for layout
                // purposes.
                bool wpfUpdateLayoutBug = childControl.ActualWidth.Equals(0.0) && childControl.ActualHeight.Equals(0.0);

                //x and y coordinates are the middle of the item. Canvas.left is on the left side middle of the item. Same for Canvas.Top
                Canvas.SetLeft(childControl, item.X * zoom - childControl.ActualWidth / 2);
                Canvas.SetTop(childControl, item.Y * zoom - childControl.ActualHeight / 2);
                childControl.UpdateLayout();

                // A control that had no size yet was placed at its bare centre point, so the
                // position is computed again once UpdateLayout has sized it. For example, X 100 at
                // zoom 1.5 with width 0 gives Left 150, and once the control measures 40 wide it
                // becomes 150 - 20 = 130.
                if (wpfUpdateLayoutBug)
                {
                    Canvas.SetLeft(childControl, item.X * zoom - childControl.ActualWidth / 2);
                    Canvas.SetTop(childControl, item.Y * zoom - childControl.ActualHeight / 2);
                }

                // Called after every placement, and only while the canvas is loaded.
                OnPositionUpdated(item, childControl);
            }
        }

        /// <summary>
        /// Hook called for each removed item before its control leaves Children.
        /// </summary>
        protected virtual void DisposeControl(TControl control)
        {

        }

        protected virtual void OnPositionUpdated(TViewModel item, TControl control)
        {

        }
        #endregion
    }

    /// <summary>
    /// Routed event data carrying a position, which only code in this assembly can create.
    /// </summary>
    public class SelectionMovedEventArgs : RoutedEventArgs
    {
        public double X { get; set; }
        public double Y { get; set; }

        internal SelectionMovedEventArgs(
            double x, double y, object source, RoutedEvent routedEvent)
            : base(routedEvent, source)
        {
            X = x;
            Y = y;
        }
    }
}
