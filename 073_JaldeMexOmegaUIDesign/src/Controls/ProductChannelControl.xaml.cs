/*
 * Makes a product channel a drag source for links and a click target, raising its own bubbling
 * routed events that carry this control. A press first reaches OnPreviewMouseLeftButtonDown, which
 * selects the channel; the thumb then drives the drag events, whose delta and completion handlers
 * live only for one linkable drag. hasMoved records whether a drag step happened, so a release
 * raises MouseUpEvent only for a press without movement. Hovering builds the tooltip and context
 * menu from the DataContext, and Dispose detaches every handler and clears the data.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using JaldeMex.Omega.UI.Design.OmegaProduct;
using JaldeMex.Omega.UI.Design.Scene;

namespace JaldeMex.Omega.UI.Design.Controls
{
    public partial class ProductChannelControl : UserControl
    {
        public int InstanceId { get; set; }

        private static readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Counter shared by all instances. Each constructor takes the current value as InstanceId
        /// and then increments it, so ids start at 0; here they tag log lines.
        /// </summary>
        private static int _instanceId = 0;

        private bool hasMoved;
        private ToolTipService toolTipService;

        public static readonly RoutedEvent DragStartedEvent =
            EventManager.RegisterRoutedEvent("DragStarted", RoutingStrategy.Bubble,
                typeof(RoutedEventHandler), typeof(ProductChannelControl));

        public event RoutedEventHandler DragStarted
        {
            add { AddHandler(DragStartedEvent, value); }
            remove { RemoveHandler(DragStartedEvent, value); }
        }

        public static readonly RoutedEvent DragDeltaEvent =
            EventManager.RegisterRoutedEvent("DragDelta", RoutingStrategy.Bubble,
                typeof(RoutedEventHandler), typeof(ProductChannelControl));

        public event RoutedEventHandler DragDelta
        {
            add { AddHandler(DragDeltaEvent, value); }
            remove { RemoveHandler(DragDeltaEvent, value); }
        }

        public static readonly RoutedEvent DragCompletedEvent =
            EventManager.RegisterRoutedEvent("DragCompleted", RoutingStrategy.Bubble,
                typeof(RoutedEventHandler), typeof(ProductChannelControl));

        public event RoutedEventHandler DragCompleted
        {
            add { AddHandler(DragCompletedEvent, value); }
            remove { RemoveHandler(DragCompletedEvent, value); }
        }

        public static readonly RoutedEvent MouseClickEvent =
            EventManager.RegisterRoutedEvent("MouseClick", RoutingStrategy.Bubble,
                typeof(RoutedEventHandler), typeof(ProductChannelControl));

        public event RoutedEventHandler MouseClick
        {
            add { AddHandler(MouseClickEvent, value); }
            remove { RemoveHandler(MouseClickEvent, value); }
        }

        public static readonly RoutedEvent MouseUpEvent =
            EventManager.RegisterRoutedEvent("MouseUp", RoutingStrategy.Bubble,
                typeof(RoutedEventHandler), typeof(ProductChannelControl));

        public event RoutedEventHandler MouseUp
        {
            add { AddHandler(MouseUpEvent, value); }
            remove { RemoveHandler(MouseUpEvent, value); }
        }

        #region Multifloor properties

        /// <summary>
        /// Static, so one setting applies to every channel control at once. OnMouseClick only acts
        /// when either flag is true.
        /// </summary>
        public static bool MultifloorLinkCreationMode { get; set; }
        public static bool SceneMode { get; set; }

        #endregion

        public ProductChannelControl()
        {
            toolTipService = new ToolTipService();

            InstanceId = _instanceId++;

            _logger.Debug($"[{InstanceId}] constructor ProductChannelControl()");
            InitializeComponent();

            Draggable.DragStarted += OnDragStarted;
            Draggable.PreviewMouseLeftButtonDown += OnMouseClick;
            Draggable.PreviewMouseLeftButtonUp += OnMouseUp;
            hasMoved = false;

            this.MouseEnter += ProductChannelControl_MouseEnter;
            this.MouseLeave += ProductChannelControl_MouseLeave;
        }

        public void Dispose()
        {
            _logger.Debug($"[{InstanceId}] ProductChannelControl.Dispose()");
            Draggable.DragStarted -= OnDragStarted;
            // Delta and completion are detached too, because Dispose may run during a drag while
            // they are still attached.
            Draggable.DragDelta -= OnDragDelta;
            Draggable.DragCompleted -= OnDragCompleted;
            Draggable.PreviewMouseLeftButtonDown -= OnMouseClick;
            Draggable.PreviewMouseLeftButtonUp -= OnMouseUp;

            this.MouseEnter -= ProductChannelControl_MouseEnter;
            this.MouseLeave -= ProductChannelControl_MouseLeave;


            this.DataContext = null;
            this.Content = null;
        }

        /// <summary>
        /// Runs on the tunnelling press before the thumb's PreviewMouseLeftButtonDown handler. When
        /// the select command runs, the press is marked handled, so OnMouseClick is not called for
        /// it.
        /// </summary>
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            ICommand selectChannelCommand = ProductControl.GetSelectChannelCommand(this);

            if (selectChannelCommand != null)
            {
                if (selectChannelCommand.CanExecute(DataContext))
                {
                    selectChannelCommand.Execute(DataContext);

                    ChannelViewModel selectedChannel = this.DataContext as ChannelViewModel;
                    if (selectedChannel != null)
                    {
                        // Leaves the pressed channel as the only selected one of its device: with
                        // channels A, B and C, pressing B sets A and C to false and B to true.
                        // ParentDevice must be set.
                        foreach(ChannelViewModel channel in selectedChannel.ParentDevice.Channels)
                        {
                            if(selectedChannel != channel)
                            {
                                channel.IsSelected = false;
                            }
                        }
                        selectedChannel.IsSelected = true;
                    }

                    e.Handled = true;
                }
            }
        }

        private void OnDragStarted(object sender, DragStartedEventArgs e)
        {
            if (ProductControl.GetIsLinkable(this))
            {
                // The context menu is dropped while dragging and comes back on the next mouse
                // enter.
                this.ContextMenu = null;
                hasMoved = false;
                Draggable.DragDelta += OnDragDelta;
                Draggable.DragCompleted += OnDragCompleted;

                RaiseEvent(new RoutedEventArgs(DragStartedEvent, this));
                e.Handled = true;
            }
        }

        private void OnDragDelta(object sender, DragDeltaEventArgs e)
        {
            if (ProductControl.GetIsLinkable(this))
            {
                // Any step, however small, marks the gesture as a drag, which stops OnMouseUp from
                // reporting a click on release.
                hasMoved = true;
                RaiseEvent(new RoutedEventArgs(DragDeltaEvent, this));
                e.Handled = true;
            }
        }

        private void OnDragCompleted(object sender, DragCompletedEventArgs e)
        {
            Draggable.DragDelta -= OnDragDelta;
            Draggable.DragCompleted -= OnDragCompleted;
            if (ProductControl.GetIsLinkable(this))
            {
                RaiseEvent(new RoutedEventArgs(DragCompletedEvent, this));
                e.Handled = true;
            }
        }

        private void OnMouseClick(object sender, MouseButtonEventArgs e)
        {
            // Clicks are reported here only in multifloor link creation or scene mode, and only
            // for a linkable control. Otherwise the press passes on untouched.
            if (MultifloorLinkCreationMode || SceneMode)
            {
                if (ProductControl.GetIsLinkable(this))
                {
                    RaiseEvent(new ChannelClickedEventArgs(this.DataContext as ChannelViewModel, this, MouseClickEvent));
                    e.Handled = true;
                }
            }
        }

        private void ProductChannelControl_MouseEnter(object sender, MouseEventArgs e)
        {            
            // Both are rebuilt from the current DataContext on every entry. Leaving clears only
            // the context menu, so the last tooltip stays set.
            this.ToolTip = toolTipService.GetToolTip(this.DataContext);
            this.ContextMenu = ContextMenuService.GetContextMenu(this.DataContext);
        }

        private void ProductChannelControl_MouseLeave(object sender, MouseEventArgs e)
        {            
            this.ContextMenu = null;
        }

        private void OnMouseUp(object sender, MouseButtonEventArgs e)
        {
            // The preview release runs before the thumb completes the drag, so hasMoved still
            // reflects this gesture. A press and release without any drag step raises
            // MouseUpEvent; one with a step does not.
            if (!hasMoved)
            {
                RaiseEvent(new ChannelClickedEventArgs(this.DataContext as ChannelViewModel, this, MouseUpEvent));
                // The release stays unhandled when the right button is also down, so it keeps
                // routing.
                e.Handled = !(e.RightButton == MouseButtonState.Pressed);
            }
        }
    }
}
