/*
 * A drop target that shows the drag adorner of a product being dragged over it.
 */
using System.Windows;
using System.Windows.Documents;

namespace JaldeMex.Omega.Common.Toolkit
{
    public interface IDragDropAdornerSupport
    {
        void AddAdorner(Adorner newAdorner);

        UIElement GetUIElement();

        void RemoveAdorner();
    }
}
