/*
 * Gives, for a drop target, the one QueryContinueDrag handler that removes the target's drag
 * adorner when the drag ends, so that the same handler can be added and removed again. A screen
 * that closes forgets the handlers of its targets with ClearHandlers.
 */
using System.Collections.Generic;
using System.Windows;
using JaldeMex.Omega.Common.Toolkit;

namespace JaldeMex.Omega.Common.Controls.Adorners
{
    public static class DragHandlerProvider
    {
        private static readonly Dictionary<IDragDropAdornerSupport, QueryContinueDragEventHandler> Handlers =
            new Dictionary<IDragDropAdornerSupport, QueryContinueDragEventHandler>();

        public static QueryContinueDragEventHandler GetHandlerForSupport(IDragDropAdornerSupport support)
        {
            if (!Handlers.TryGetValue(support, out var handler))
            {
                handler = (sender, e) =>
                {
                    if (e.Action == DragAction.Drop || e.Action == DragAction.Cancel)
                        support.RemoveAdorner();
                };
                Handlers.Add(support, handler);
            }
            return handler;
        }

        public static void ClearHandlers() => Handlers.Clear();
    }
}
