/*
 * Adds animated turning, resizing and recolouring to the sector shape from CircleSector. Move
 * animates the Angle property from its current value to a target, Scale animates Radius by a
 * factor, and a colour change animates the Fill brush's Color. Each motion has its own reusable
 * animation object, whose easing ratios and duration are exposed as properties and set in
 * Initialize. CompletionEvent is raised when the angle animation finishes, and only while the
 * shape is loaded, because the handler is attached in OnLoad and detached in OnUnload.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace dalnetix.UI.Shape
{
    public sealed class MovableCircleSector : CircleSector
    {
        private ColorAnimation colorAnimation;
        private DoubleAnimation angleAnimation;
        private DoubleAnimation scaleAnimation;

        /// <summary>
        /// Reports only the end of an angle animation; colour and scale changes do not raise it.
        /// </summary>
        public event EventHandler CompletionEvent;

        public MovableCircleSector()
        {
            Initialize();
        }
        public MovableCircleSector(int x, int y) : base(x, y)
        {
            Initialize();
        }

        /// <summary>
        /// The ratios are the fractions of the duration spent speeding up and slowing down, and WPF
        /// requires their sum to stay at or below 1.
        /// </summary>
        public double AngleAccelerationRatio
        {
            get { return angleAnimation == null ? 0 : angleAnimation.AccelerationRatio; }
            set { if (angleAnimation != null) angleAnimation.AccelerationRatio = value; }
        }

        public double AngleDecelerationRatio
        {
            get { return angleAnimation == null ? 0 : angleAnimation.DecelerationRatio; }
            set { if (angleAnimation != null) angleAnimation.DecelerationRatio = value; }
        }

        /// <summary>
        /// The value is in milliseconds and takes effect when the next animation starts.
        /// </summary>
        public int AngleAnimationDuration
        {
            get
            {
                return angleAnimation == null ? 0 :
                    (int)angleAnimation.Duration.TimeSpan.TotalMilliseconds;
            }
            set
            {
                if (angleAnimation != null)
                    angleAnimation.Duration = TimeSpan.FromMilliseconds(value);
            }
        }

        public double ColorAccelerationRatio
        {
            get { return colorAnimation == null ? 0 : colorAnimation.AccelerationRatio; }
            set { if (colorAnimation != null) colorAnimation.AccelerationRatio = value; }
        }

        public double ColorDecelerationRatio
        {
            get { return colorAnimation == null ? 0 : colorAnimation.DecelerationRatio; }
            set { if (colorAnimation != null) colorAnimation.DecelerationRatio = value; }
        }

        public int ColorAnimationDuration
        {
            get
            {
                return colorAnimation == null ? 0 :
                    (int)colorAnimation.Duration.TimeSpan.TotalMilliseconds;
            }
            set
            {
                if (colorAnimation != null)
                    colorAnimation.Duration = TimeSpan.FromMilliseconds(value);
            }
        }

        public double ScaleAccelerationRatio
        {
            get { return scaleAnimation == null ? 0 : scaleAnimation.AccelerationRatio; }
            set { if (scaleAnimation != null) scaleAnimation.AccelerationRatio = value; }
        }

        public double ScaleDecelerationRatio
        {
            get { return scaleAnimation == null ? 0 : scaleAnimation.DecelerationRatio; }
            set { if (scaleAnimation != null) scaleAnimation.DecelerationRatio = value; }
        }

        public int ScaleAnimationDuration
        {
            get
            {
                return scaleAnimation == null ? 0 :
                    (int)scaleAnimation.Duration.TimeSpan.TotalMilliseconds;
            }
            set
            {
                if (scaleAnimation != null)
                    scaleAnimation.Duration = TimeSpan.FromMilliseconds(value);
            }
        }

        public void Move(double to)
        {
            // A target of exactly 360, a full circle, is allowed.
            if (to > 360)
                throw new ArgumentException("Value must not exceed full circle size.", "to");

            SetMotion(Angle, to);
        }

        public void Move(double to, Color color)
        {
            if (to > 360)
                throw new ArgumentException("Value must not exceed full circle size.", "to");

            SetMotion(Angle, to);
            SetColor(color);
        }

        public void Scale(double scale)
        {
            // The factor multiplies the current radius: radius 40 with scale 1.5 animates from 40
            // to 60, and scale 1 replays an animation to the same size.
            SetScaling(Radius, Radius * scale);
        }

        protected override void OnLoad(object sender, RoutedEventArgs args)
        {
            base.OnLoad(sender, args);
            // Using a new EventHandler for both add and remove still matches, because delegates
            // compare by target and method.
            angleAnimation.Completed += new EventHandler(OnAngleAnimationCompleted);
        }

        protected override void OnUnload(object sender, RoutedEventArgs args)
        {
            angleAnimation.Completed -= new EventHandler(OnAngleAnimationCompleted);
            base.OnUnload(sender, args);
        }

        private void Initialize()
        {
            angleAnimation = new DoubleAnimation();
            // Half of the time speeding up and half slowing down, over one second, gives a smooth
            // start and stop with no constant-speed stretch.
            AngleAccelerationRatio = .5;
            AngleDecelerationRatio = .5;
            AngleAnimationDuration = 1000;

            colorAnimation = new ColorAnimation();
            ColorAccelerationRatio = .5;
            ColorDecelerationRatio = .5;
            ColorAnimationDuration = 1000;

            scaleAnimation = new DoubleAnimation();
            ScaleAccelerationRatio = .5;
            ScaleDecelerationRatio = .5;
            ScaleAnimationDuration = 1000;
        }

        private void SetColor(Color color)
        {
            // A default Color value means no colour change, so Move(to, default) animates the
            // angle alone.
            if (color != default(System.Windows.Media.Color))
            {
                colorAnimation.From = null;
                // A solid fill is replaced by a modifiable copy of its current value, so the
                // animation runs on a brush owned by this shape rather than one that may be frozen
                // or shared.
                if (Fill is SolidColorBrush firstBrush)
                {
                    colorAnimation.From = firstBrush.Color;
                    Fill = firstBrush.CloneCurrentValue();
                }
                // A linear gradient is replaced by a solid brush of its last stop colour, and the
                // fade starts from that colour.
                if (Fill is LinearGradientBrush linearBrush && linearBrush.GradientStops.Count > 0)
                {
                    var lastColor = linearBrush.GradientStops[linearBrush.GradientStops.Count - 1].Color;
                    colorAnimation.From = lastColor;
                    Fill = new SolidColorBrush(lastColor);
                }

                colorAnimation.To = color;
                // Any other brush, or no Fill, leaves From empty and the fill unchanged.
                if (colorAnimation.From.HasValue)
                    Fill.BeginAnimation(SolidColorBrush.ColorProperty, colorAnimation);
            }
        }
        private void SetMotion(double from, double to)
        {
            // Setting From explicitly makes the motion start at the given value, replacing any
            // animation already running on the property.
            angleAnimation.From = from;
            angleAnimation.To = to;
            BeginAnimation(AngleProperty, angleAnimation);
        }
        private void SetScaling(double from, double to)
        {
            scaleAnimation.From = from;
            scaleAnimation.To = to;
            BeginAnimation(RadiusProperty, scaleAnimation);
        }

        private void OnAngleAnimationCompleted(object sender, EventArgs args)
        {
            RaiseCompletion(args);
        }

        private void RaiseCompletion(EventArgs args)
        {
            if (CompletionEvent != null)
                CompletionEvent(this, args);
        }
    }
}
