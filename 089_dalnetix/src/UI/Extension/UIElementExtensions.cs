/*
 * Shows, hides and fades UIElements. Visualize keeps IsEnabled in step with Visibility, so hidden
 * or collapsed elements also stop taking input, and Enable, Disable and Collapse are shortcuts for
 * its three states. The Fade overloads run a caller-supplied animation on an element's opacity or
 * on a solid brush's color. They overwrite the animation's From and To and skip starting it when
 * the target value is already reached. The FadeIn and FadeOut overloads hand the element and a
 * storyboard to CAnimation.FadeInOut.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using dalnetix.UI.Util;

//Make sure that your extension methods are static methods on a static class.
namespace dalnetix.UI.Extension
{
  public static class UIElementExtensions
  {
    public static void Visualize(this UIElement element, Visibility visibility)
    {
      if (element != null)
      {
        element.IsEnabled = visibility == Visibility.Visible ? true : false;
        element.Visibility = visibility;
      }
    }
    public static void Enable(this UIElement element)
    {
      element.Visualize(Visibility.Visible);
    }
    /// <summary>
    /// Uses Hidden rather than Collapsed, so the element keeps its layout space while it is
    /// invisible and disabled.
    /// </summary>
    public static void Disable(this UIElement element)
    {
      element.Visualize(Visibility.Hidden);
    }
    public static void Collapse(this UIElement element)
    {
      element.Visualize(Visibility.Collapsed);
    }
    /// <summary>
    /// IsEnabled changes at once, before the opacity animation runs, so an element fading out stops
    /// taking input immediately.
    /// </summary>
    public static void Fade(this UIElement element, bool @in, DoubleAnimation animation)
    {
      if (element == null)
        throw new ArgumentNullException(@"element");
      element.IsEnabled = @in;
      element.Fade(@in, 0.0d, 1.0d, animation);
    }
    /// <summary>
    /// A fade in runs from "from" to "to", and a fade out runs back from "to" to "from"; e.g.
    /// fading in with 0.2 and 0.8 animates 0.2 to 0.8. The caller's animation object gets its From
    /// and To overwritten.
    /// </summary>
    public static void Fade(this UIElement element, bool @in, double from, double to, DoubleAnimation animation)
    {
      if (element == null)
        throw new ArgumentNullException(@"element");
      double start = @in ? from : to;
      double end = @in ? to : from;
      // Exact comparison with the target opacity; an element that is already fully opaque is not
      // faded in again.
      if (element.Opacity != end)
      {
        animation.From = start;
        animation.To = end;
        element.BeginAnimation(UIElement.OpacityProperty, animation);
      }
    }
    public static void Fade(this Brush brush, bool @in, Color from, Color to, ColorAnimation animation)
    {
      if (brush == null)
        throw new ArgumentNullException(@"brush");
      brush.Fade(@in, from, to, animation, false);
    }
    /// <summary>
    /// Only a SolidColorBrush is animated, and other brushes are left alone unless force is set, in
    /// which case a new transparent SolidColorBrush is animated instead. The brush must not be
    /// frozen, since starting an animation on a frozen Freezable throws.
    /// </summary>
    public static void Fade(this Brush brush, bool @in, Color from, Color to, ColorAnimation animation, bool force)
    {
      if (brush == null)
        throw new ArgumentNullException(@"brush");
      SolidColorBrush solidBrush = brush as SolidColorBrush;
      if (solidBrush == null && force)
        solidBrush = new SolidColorBrush(Colors.Transparent);
      if (solidBrush != null)
      {
        Color start = @in ? from : to;
        Color end = @in ? to : from;
        // Color.AreClose tolerates small differences in the channels, so a brush already at the
        // end color is not restarted.
        if (!Color.AreClose(solidBrush.Color, end))
        {
          animation.From = start;
          animation.To = end;
          solidBrush.BeginAnimation(SolidColorBrush.ColorProperty, animation);
        }
      }
    }
    /// <summary>
    /// Uses CAnimation.DefaultFadingDuration; the overloads below take an explicit duration
    /// instead.
    /// </summary>
    public static void FadeIn(this UIElement element, Storyboard storyboard)
    {
      CAnimation.FadeInOut(storyboard, element, true, CAnimation.DefaultFadingDuration);
    }
    public static void FadeOut(this UIElement element, Storyboard storyboard)
    {
      CAnimation.FadeInOut(storyboard, element, false, CAnimation.DefaultFadingDuration);
    }
    public static void FadeIn(this UIElement element, Storyboard storyboard, int duration)
    {
      CAnimation.FadeInOut(storyboard, element, true, duration);
    }
    public static void FadeOut(this UIElement element, Storyboard storyboard, int duration)
    {
      CAnimation.FadeInOut(storyboard, element, false, duration);
    }
  }
}
