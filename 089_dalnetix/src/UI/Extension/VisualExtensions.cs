/*
 * Searches below a DependencyObject in the logical or the visual tree. GetLogicalChildren and
 * GetVisualChildren are lazy iterators that walk depth first, yield each matching node before its
 * descendants, and keep descending through nodes that do not match. The variants taking a Type
 * also require the node's runtime type to be assignable to it. GetVisualChild returns only the
 * first Visual of type T found depth first. Because the iterators are lazy, the tree is read while
 * the result is enumerated, not when the method is called.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

namespace dalnetix.UI.Extension
{
  public static class VisualExtensions
  {
    /// <summary>
    /// Logical children that are not DependencyObjects, such as plain text content, are skipped
    /// together with anything below them. Example: a StackPanel holding a Border that holds a
    /// TextBox yields the Border and then the TextBox for T = FrameworkElement.
    /// </summary>
    public static IEnumerable<T> GetLogicalChildren<T>(this DependencyObject parent)
      where T : DependencyObject
    {
      if (parent != null)
      {
        foreach (object child in LogicalTreeHelper.GetChildren(parent))
        {
          DependencyObject dependencyChild = child as DependencyObject;
          if (dependencyChild != null)
          {
            if (dependencyChild != null && dependencyChild is T)
              yield return (T)dependencyChild;
            foreach (T childOfChild in GetLogicalChildren<T>(dependencyChild))
              yield return childOfChild;
          }
        }
      }
    }
    /// <summary>
    /// A node is yielded only when it is a T and assignableType accepts its runtime type, which
    /// lets a caller filter by an interface while still getting results typed as T. A null
    /// assignableType yields nothing.
    /// </summary>
    public static IEnumerable<T> GetLogicalChildren<T>(this DependencyObject parent, Type assignableType)
      where T : DependencyObject
    {
      if (parent != null && assignableType != null)
      {
        foreach (object child in LogicalTreeHelper.GetChildren(parent))
        {
          DependencyObject dependencyChild = child as DependencyObject;
          if (dependencyChild != null)
          {
            if (dependencyChild != null && dependencyChild is T
              && assignableType.IsAssignableFrom(dependencyChild.GetType()))
              yield return (T)dependencyChild;
            foreach (T childOfChild in GetLogicalChildren<T>(dependencyChild, assignableType))
              yield return childOfChild;
          }
        }
      }
    }


    /// <summary>
    /// Visits children by index through VisualTreeHelper, so template parts such as borders and
    /// presenters are included, unlike in the logical walk.
    /// </summary>
    public static IEnumerable<T> GetVisualChildren<T>(this DependencyObject parent)
      where T : DependencyObject
    {
      if (parent != null)
      {
        int count = VisualTreeHelper.GetChildrenCount(parent);
        for (int i = 0; i < count; i++)
        {
          DependencyObject child = VisualTreeHelper.GetChild(parent, i);
          if (child != null && child is T)
            yield return (T)child;
          foreach (T childOfChild in GetVisualChildren<T>(child))
            yield return childOfChild;
        }
      }
    }
    public static IEnumerable<T> GetVisualChildren<T>(this DependencyObject parent, Type assignableType)
      where T : DependencyObject
    {
      if (parent != null && assignableType != null)
      {
        int count = VisualTreeHelper.GetChildrenCount(parent);
        for (int i = 0; i < count; i++)
        {
          DependencyObject child = VisualTreeHelper.GetChild(parent, i);
          if (child != null && child is T && assignableType.IsAssignableFrom(child.GetType()))
            yield return (T)child;
          foreach (T childOfChild in GetVisualChildren<T>(child, assignableType))
            yield return childOfChild;
        }
      }
    }
    /// <summary>
    /// Returns the first T found depth first, child by child, or null if there is none. The loop
    /// ends as soon as a child is not a Visual, so the siblings after such a child are not
    /// searched.
    /// </summary>
    public static T GetVisualChild<T>(this Visual parent)
      where T : Visual
    {
      if (parent == null)
        return default(T);
      T child = default(T);
      int count = VisualTreeHelper.GetChildrenCount(parent);
      for (int i = 0; i < count; i++)
      {
        Visual visualChild = VisualTreeHelper.GetChild(parent, i) as Visual;
        if (visualChild == null)
          break;
        child = visualChild as T;
        if (child == null)
          child = GetVisualChild<T>(visualChild);
        if (child != null)
          break;
      }
      return child;
    }
    /// <summary>
    /// Entry point for callers holding a DependencyObject; anything that is not a Visual, such as a
    /// content element, gives null.
    /// </summary>
    public static T GetVisualChild<T>(this DependencyObject parent)
      where T : Visual
    {
       Visual visualParent = parent as Visual;
       if (parent == null || visualParent == null)
        return default(T);
      return visualParent.GetVisualChild<T>();
    }
  }
}
