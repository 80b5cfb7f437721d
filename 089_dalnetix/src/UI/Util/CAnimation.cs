/*
 * FadeInOut animates an element's opacity from 0 to 1 when _fade is true, or from 1 to 0
 * otherwise, over _duration milliseconds. It adds the animation to the given storyboard and starts
 * it, and it ignores targets that are not UIElements.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace dalnetix.UI.Util
{
    public static class CAnimation
    {
        public const short DefaultFadingDuration = 500;

        public static void FadeInOut(Storyboard _storyboard, DependencyObject _ctrl, bool _fade, int _duration)
        {
            UIElement xElem = _ctrl as UIElement;
            if (xElem != null)
            {
                DoubleAnimation xFadeAni = new DoubleAnimation();
                if (_fade)
                {
                    // Einblenden
                    xFadeAni.From = 0.0;
                    xFadeAni.To = 1.0;
                    // IsEnabled changes when the fade starts, so a fading-out element stops taking
                    // input at once.
                    xElem.IsEnabled = true;
                }
                else
                {
                    // Ausblenden
                    xElem.IsEnabled = false;
                    xFadeAni.From = 1.0;
                    xFadeAni.To = 0.0;
                }

                xFadeAni.Duration = new Duration(new TimeSpan(0, 0, 0, 0, _duration));
                Storyboard.SetTarget(xFadeAni, _ctrl);
                Storyboard.SetTargetProperty(xFadeAni, new PropertyPath(UIElement.OpacityProperty));

                // Each call adds another child to the storyboard, and Begin starts all of them, so
                // a reused storyboard replays its earlier fades too.
                _storyboard.Children.Add(xFadeAni);

                _storyboard.Begin();
            }
        }
        
    }

}
