/*
 * Extension helpers for FrameworkElement. They read and write Canvas position and size, ignoring
 * null elements. They add or remove a named child by calling the element's non-public logical and
 * visual child methods through reflection. They also walk up the logical Parent chain to find
 * ancestors by type, by exact type, by implemented interface or by a fixed number of steps. The
 * ancestor walks follow FrameworkElement.Parent only, so they stop as soon as a parent is missing
 * or is not a FrameworkElement, and GetExactParent and the non-generic GetParents build on the
 * generic GetParent and GetParents.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Reflection;

namespace dalnetix.UI.Extension
{
  public static class FrameworkElementExtensions
  {
    /// <summary>
    /// Reads the Canvas.Left attached value, which is NaN when it was never set; a null element
    /// also yields NaN, so callers can test both cases the same way.
    /// </summary>
    public static double Left(this FrameworkElement element)
    {
      return element != null ? (double)element.GetValue(Canvas.LeftProperty) : double.NaN;
    }
    /// <summary>
    /// Sets Canvas.Left, which only affects layout when the element sits in a Canvas; a null
    /// element is ignored.
    /// </summary>
    public static void Left(this FrameworkElement element, double left)
    {
      if (element != null)
      {
        try { element.SetValue(Canvas.LeftProperty, left); }
        catch (ArithmeticException) { element.SetValue(Canvas.LeftProperty, left); }
      }
    }
    public static double Top(this FrameworkElement element)
    {
      return element != null ? (double)element.GetValue(Canvas.TopProperty) : double.NaN;
    }
    public static void Top(this FrameworkElement element, double top)
    {
      if (element != null)
      {
        try { element.SetValue(Canvas.TopProperty, top); }
        catch (ArithmeticException) { element.SetValue(Canvas.TopProperty, top); }
      }
    }
    /// <summary>
    /// Sets the layout Width; null elements are ignored, as in the Left and Top setters.
    /// </summary>
    public static void Width(this FrameworkElement element, double width)
    {
      if (element != null)
      {
        try { element.Width = width; }
        catch (ArithmeticException) { element.Width = width; }
      }
    }
    public static void Height(this FrameworkElement element, double height)
    {
      if (element != null)
      {
        try { element.Height = height; }
        catch (ArithmeticException) { element.Height = height; }
      }
    }
    /// <summary>
    /// Returns the element found under name in the element's name scope, or creates a new T with
    /// that name and attaches it to element as both logical and visual child. AddLogicalChild and
    /// AddVisualChild are protected members, so they are reached through reflection on the runtime
    /// type. The logical link gives the child inheritance of properties and resources, and the
    /// visual link makes it part of rendering.
    /// </summary>
    public static T CreateComponent<T>(this FrameworkElement element, string name) where T : FrameworkElement, new()
    {
      T component = default(T);
      component = element.FindName(name) as T;
      if (component == null)
      {
        component = new T() { Name = name };
        BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
        MethodInfo methodInfoLogicalChild = element.GetType().GetMethod("AddLogicalChild", flags);
        MethodInfo methodInfoVisualChild = element.GetType().GetMethod("AddVisualChild", flags);
        methodInfoLogicalChild.Invoke(element, new[] { component });
        methodInfoVisualChild.Invoke(element, new[] { component });
      }
      return component;
    }
    /// <summary>
    /// Counterpart of CreateComponent: if FindName finds a T under that name, it is detached as
    /// logical and visual child. Nothing happens when no element is found or the one found is not a
    /// T.
    /// </summary>
    public static void ClearComponent<T>(this FrameworkElement element, string name) where T : FrameworkElement, new()
    {
      T component = default(T);
      component = element.FindName(name) as T;
      if (component != null)
      {
        BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
        MethodInfo methodInfoLogicalChild = element.GetType().GetMethod("RemoveLogicalChild", flags);
        MethodInfo methodInfoVisualChild = element.GetType().GetMethod("RemoveVisualChild", flags);
        methodInfoLogicalChild.Invoke(element, new[] { component });
        methodInfoVisualChild.Invoke(element, new[] { component });
      }
    }
    /// <summary>
    /// Walks Parent recursively and returns the nearest ancestor that is a T, derived types
    /// included; e.g. for a Button in a StackPanel in a Grid, T = Grid gives the Grid. Returns null
    /// when the chain ends or reaches a parent that is not a FrameworkElement.
    /// </summary>
    public static T GetParent<T>(this FrameworkElement element) where T : FrameworkElement
    {
      if (element == null)
        return default(T);
      T parent = element.Parent as T;
      if (parent == null)
      {
        FrameworkElement nextParent = element.Parent as FrameworkElement;
        if (nextParent != null)
          parent = nextParent.GetParent<T>();
      }
      return parent;
    }
    // hauptsaechlich fuer menuItems.. die uebergeben als parents erstmal kack parents zurueck..
    public static T GetExactParent<T>(this FrameworkElement element) where T : FrameworkElement
    {
      // Only the immediate parent must have exactly type T; above it the search goes on with
      // GetParent, which also accepts types derived from T.
      if (element == null
       || element.Parent == null)
        return default(T);
      T parent = default(T);
      if (element.Parent.GetType() == typeof(T))
        return element.Parent as T;
      FrameworkElement nextParent = element.Parent as FrameworkElement;
      if (nextParent != null)
        parent = nextParent.GetParent<T>();
      return parent;
    }

    /// <summary>
    /// Same upward walk as GetParent, but T may be an interface or any class, so the nearest
    /// ancestor implementing an interface can be found.
    /// </summary>
    public static T GetParentImplementing<T>(this FrameworkElement element) where T : class
    {
      if (element == null)
        return default(T);
      T parent = element.Parent as T;
      if (parent == null)
      {
        FrameworkElement nextParent = element.Parent as FrameworkElement;
        if (nextParent != null)
          parent = nextParent.GetParentImplementing<T>();
      }
      return parent;
    }



    /// <summary>
    /// Returns the ancestor exactly level steps up as T, or null if the chain is shorter or that
    /// ancestor is not a T; the ancestors in between need not be T. Level 0 returns the element
    /// itself as T. Example: level 2 from a Button in a StackPanel in a Grid returns the Grid when
    /// T is Grid or FrameworkElement.
    /// </summary>
    public static T GetParent<T>(this FrameworkElement element, int level) where T : FrameworkElement
    {
      if (element == null)
        return default(T);
      T parent = element as T;
      if (level > 0)
      {
        parent = element.Parent as T;
        if (parent != null)
          parent = parent.GetParent<T>(level - 1);
        else
        {
          FrameworkElement nextParent = element.Parent as FrameworkElement;
          if (nextParent != null)
            parent = nextParent.GetParent<T>(level - 1);
        }
      }
      return parent;
    }
    /// <summary>
    /// Fills an array of length level + 1, with index 0 holding the element itself as T. The walk
    /// stops at the first missing or non-T entry and leaves the remaining slots null. Example:
    /// level 2 where the parent is not a T gives [element, null, null].
    /// </summary>
    public static T[] GetParents<T>(this FrameworkElement element, int level) where T : FrameworkElement
    {
      if (element == null)
        return null;
      T[] parents = new T[level + 1];
      T parent = element as T;
      parents[0] = parent;
      for (int i = 0; i < level; i++)
      {
        parent = parents[i] != null ? parents[i].Parent as T : null;
        if (parent == null)
          break;
        parents[i + 1] = parent;
      }
      return parents;
    }
    // nur fuer bestehenden code return value aendern...
    public static FrameworkElement[] GetParents(this FrameworkElement element, int level)
    {
      return element.GetParents<FrameworkElement>(level);
    }
  }
}
