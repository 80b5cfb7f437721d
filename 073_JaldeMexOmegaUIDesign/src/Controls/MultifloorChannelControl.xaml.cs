/*
 * Turns a thumb drag on a channel into three bubbling routed events for multifloor link creation,
 * and selects the channel on a left press. The constructor listens only for drag start. Delta and
 * completion handlers are attached when a drag starts on a linkable control and detached when it
 * completes, so a drag that starts while the control is not linkable raises nothing. Linkability
 * is the inherited ProductControl.IsLinkable value, read afresh at every step.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using JaldeMex.Omega.UI.Design.OmegaProduct;

namespace JaldeMex.Omega.UI.Design.Controls
{
    public partial class MultifloorChannelControl : UserControl
    {
        public static readonly RoutedEvent MultifloorDragStartedEvent =
            EventManager.RegisterRoutedEvent("MultifloorDragStarted", RoutingStrategy.Bubble,
                typeof(RoutedEventHandler), typeof(ProductChannelControl));

        public event RoutedEventHandler MultifloorDragStarted
        {
            add => AddHandler(MultifloorDragStartedEvent, value);
            remove => RemoveHandler(MultifloorDragStartedEvent, value);
        }

        public static readonly RoutedEvent MultifloorDragDeltaEvent =
            EventManager.RegisterRoutedEvent("MultifloorDragDelta", RoutingStrategy.Bubble,
                typeof(RoutedEventHandler), typeof(ProductChannelControl));

        public event RoutedEventHandler MultifloorDragDelta
        {
            add => AddHandler(MultifloorDragDeltaEvent, value);
            remove => RemoveHandler(MultifloorDragDeltaEvent, value);
        }

        public static readonly RoutedEvent MultifloorDragCompletedEvent =
            EventManager.RegisterRoutedEvent("MultifloorDragCompleted", RoutingStrategy.Bubble,
                typeof(RoutedEventHandler), typeof(ProductChannelControl));

        public event RoutedEventHandler MultifloorDragCompleted
        {
            add => AddHandler(MultifloorDragCompletedEvent, value);
            remove => RemoveHandler(MultifloorDragCompletedEvent, value);
        }

        public MultifloorChannelControl()
        {
            InitializeComponent();
            Draggable.DragStarted += OnMultifloorDragStarted;
        }

        /// <summary>
        /// Attaching delta and completion here, not in the constructor, ties them to one drag at a
        /// time and keeps non-linkable drags silent.
        /// </summary>
        private void OnMultifloorDragStarted(object sender, DragStartedEventArgs e)
        {
            if (ProductControl.GetIsLinkable(this))
            {
                Draggable.DragDelta += OnMultifloorDragDelta;
                Draggable.DragCompleted += OnMultifloorDragCompleted;

                // Raised with this control as the source, so listeners up the tree can tell which
                // channel began the drag.
                RaiseEvent(new RoutedEventArgs(MultifloorDragStartedEvent, this));
                e.Handled = true;
            }
        }

        private void OnMultifloorDragDelta(object sender, DragDeltaEventArgs e)
        {
            if (ProductControl.GetIsLinkable(this))
            {
                RaiseEvent(new RoutedEventArgs(MultifloorDragDeltaEvent, this));
                e.Handled = true;
            }
        }

        private void OnMultifloorDragCompleted(object sender, DragCompletedEventArgs e)
        {
            // Detached before the linkability check, so the handlers are removed even if the
            // control stopped being linkable during the drag.
            Draggable.DragDelta -= OnMultifloorDragDelta;
            Draggable.DragCompleted -= OnMultifloorDragCompleted;
            if (ProductControl.GetIsLinkable(this))
            {
                RaiseEvent(new RoutedEventArgs(MultifloorDragCompletedEvent, this));
                e.Handled = true;
            }
        }

        /// <summary>
        /// Runs on the tunnelling press before the inner thumb's handlers. It only handles the
        /// press when the inherited select command exists and can run for this DataContext.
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
                        foreach (ChannelViewModel channel in selectedChannel.ParentDevice.Channels)
                        {
                            if (selectedChannel != channel)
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
    }
}
