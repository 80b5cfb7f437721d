/*
 * Gives, for a drop target, the one QueryContinueDrag handler that removes the target's drag
 * adorner when the drag ends, so that the same handler can be added and removed again.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using JaldeMex.Omega.Common.Toolkit;

namespace JaldeMex.Omega.Common.Controls.Adorners
{
    public static class DragHandlerProvider
    {
        private static readonly ConditionalWeakTable<IDragDropAdornerSupport, QueryContinueDragEventHandler> Handlers =
            new ConditionalWeakTable<IDragDropAdornerSupport, QueryContinueDragEventHandler>();

        public static QueryContinueDragEventHandler GetHandlerForSupport(IDragDropAdornerSupport support)
        {
            return Handlers.GetValue(support, s => (sender, e) =>
            {
                if (e.Action == DragAction.Drop || e.Action == DragAction.Cancel)
                    s.RemoveAdorner();
            });
        }
    }
}
