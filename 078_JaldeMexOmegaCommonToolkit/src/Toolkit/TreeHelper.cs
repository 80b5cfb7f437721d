/*
 * Searches the visual tree below an element.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace JaldeMex.Omega.Common.Toolkit
{
    public interface ITreeHelper
    {
        /// <summary>
        /// The first descendant whose Name is the given one, or null.
        /// </summary>
        DependencyObject FindVisualChildByPropertyName(DependencyObject parent, string name);

        /// <summary>
        /// Every descendant of type T, depth first.
        /// </summary>
        IEnumerable<T> FindVisualChildren<T>(DependencyObject parent) where T : DependencyObject;
    }

    public class TreeHelper : ITreeHelper
    {
        public DependencyObject FindVisualChildByPropertyName(DependencyObject parent, string name)
        {
            if (parent == null) return null;
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                if (child is FrameworkElement element && element.Name == name)
                {
                    return child;
                }
                DependencyObject found = FindVisualChildByPropertyName(child, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public IEnumerable<T> FindVisualChildren<T>(DependencyObject parent) where T : DependencyObject
        {
            if (parent == null) yield break;
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                if (child is T typed)
                {
                    yield return typed;
                }
                foreach (T descendant in FindVisualChildren<T>(child))
                {
                    yield return descendant;
                }
            }
        }
    }
}
