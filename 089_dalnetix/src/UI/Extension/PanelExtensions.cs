/*
 * Disables and re-enables the elements around a panel that is shown as modal, and offers
 * Panel-typed ancestor and predecessor lookups. Every element that
 * DisableParentChildrenAndSiblings disables is tagged with the DisabledByModalPanel flag.
 * EnableParentChildrenAndSiblings re-enables only tagged elements, so elements disabled for other
 * reasons stay disabled. Both methods walk up the Panel chain by the same level, so enabling with
 * the level that was used for disabling restores the same set.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;

namespace dalnetix.UI.Extension
{
  using Panel = System.Windows.Controls.Panel;

  public static class PanelExtensions
  {
    /// <summary>
    /// Marker, default false, set only on elements that were enabled before the modal disable
    /// turned them off.
    /// </summary>
    public static readonly DependencyProperty DisabledByModalPanelProperty = DependencyProperty.Register("DisabledByModalPanel", typeof(Boolean), typeof(Panel), new PropertyMetadata(false));

    /// <summary>
    /// At each level, disables every enabled sibling of panel within its parent and every enabled
    /// sibling of the parent within the grandparent, then repeats one level up from the parent.
    /// Example: level 2 covers the children of the parent, grandparent and great-grandparent
    /// panels, while the chain from panel upward stays enabled. The walk stops early at the first
    /// ancestor that is not a Panel.
    /// </summary>
    public static void DisableParentChildrenAndSiblings(this Panel panel, int level)
    {
      if (level > 0)
      {
        Panel parent = panel.Parent as Panel;
        if (parent != null)
        {
          foreach (UIElement child in parent.Children)
          {
            if (child != panel && child.IsEnabled == true)
            {
              child.IsEnabled = false;
              child.SetValue(PanelExtensions.DisabledByModalPanelProperty, true);
            }
          }
          Panel grandParent = parent.Parent as Panel;
          if (grandParent != null)
          {
            foreach (UIElement child in grandParent.Children)
            {
              if (child != panel.Parent && child.IsEnabled == true)
              {
                child.IsEnabled = false;
                child.SetValue(PanelExtensions.DisabledByModalPanelProperty, true);
              }
            }
          }
          if (level > 1)
            parent.DisableParentChildrenAndSiblings(level - 1);
        }
      }
    }
    /// <summary>
    /// Mirrors the disable walk. A child is re-enabled only while it is still disabled and carries
    /// the marker, and the marker is then cleared, so a second call changes nothing.
    /// </summary>
    public static void EnableParentChildrenAndSiblings(this Panel panel, int level)
    {
      if (level > 0)
      {
        Panel parent = panel.Parent as Panel;
        if (parent != null)
        {
          foreach (UIElement child in parent.Children)
          {
            if (child != panel && child.IsEnabled == false && (bool)child.GetValue(PanelExtensions.DisabledByModalPanelProperty) == true)
            {
              child.IsEnabled = true;
              child.SetValue(PanelExtensions.DisabledByModalPanelProperty, false);
            }
          }
          Panel grandParent = parent.Parent as Panel;
          if (grandParent != null)
          {
            foreach (UIElement child in grandParent.Children)
            {
              if (child != panel.Parent && child.IsEnabled == false && (bool)child.GetValue(PanelExtensions.DisabledByModalPanelProperty) == true)
              {
                child.IsEnabled = true;
                child.SetValue(PanelExtensions.DisabledByModalPanelProperty, false);
              }
            }
          }
          if (level > 1)
            parent.EnableParentChildrenAndSiblings(level - 1);
        }
      }
    }
    /// <summary>
    /// Uses the FrameworkElement walk with T = Panel, so the ancestor level steps up must itself be
    /// a Panel, or null is returned.
    /// </summary>
    public static Panel GetParent(this Panel panel, int level)
    {
      return panel.GetParent<Panel>(level);
    }
    public static Panel[] GetParents(this Panel panel, int level)
    {
      return panel.GetParents<Panel>(level);
    }
    /// <summary>
    /// Returns the last child of type T that comes before element in Children order, compared by
    /// reference. It returns null when element is the first T or no T precedes it. If element is
    /// not a child at all, the last T child is returned.
    /// </summary>
    public static T GetPredecessor<T>(this Panel panel, FrameworkElement element)
      where T : FrameworkElement
    {
      if (panel == null)
        return default(T);
      var children = panel.Children.OfType<T>();
      return children.TakeWhile(x => x != element).LastOrDefault();
    }
  }
}
