/*
 * CMutableIconVector is an icon control whose rendered output can be scaled and rotated, either
 * directly or through an animated rotation. One TransformGroup holds a ScaleTransform followed by
 * a RotateTransform, both centred on the control's middle each time run finishes. Every transform
 * call updates those parts and then reassigns the group as RenderTransform. A single
 * DoubleAnimation, 250 ms by default, is reused for all animated rotations, so a duration or
 * easing ratio set once applies to later rotations too.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using dalnetix.UI.Extension;

namespace dalnetix.UI
{
    public sealed class CMutableIconVector : CIconVector
    {
        private TransformGroup transformer;
        private RotateTransform rotation;
        private ScaleTransform scaling;
        private DoubleAnimation animation;

        /// <summary>
        /// Returns null without creating anything when data is null; otherwise the icon is attached
        /// to parent at once.
        /// </summary>
        public static CMutableIconVector create(CIconVectorData data, Canvas parent)
        {
            CMutableIconVector icon = null;
            if (data != null)
            {
                icon = new CMutableIconVector(data);
                icon.run(parent);
            }

            return icon;
        }

        /// <summary>
        /// Places the icon at 0,0 in the parent.
        /// </summary>
        public static CMutableIconVector create(string name, int width, int height, Canvas parent)
        {
            CMutableIconVector icon = new CMutableIconVector(name, 0, 0, width, height);
            icon.run(parent);

            return icon;
        }

        public CMutableIconVector(CIconVectorData data)
            : base(data)
        {
            Initialize();
        }

        public CMutableIconVector(string name, int left, int top, int width, int height)
            : base(name, left, top, width, height)
        {
            Initialize();
        }

        public double AccelerationRatio
        {
            get { return animation != null ? animation.AccelerationRatio : 0.0; }
            set { SetAcceleration(value); }
        }

        public double DecelerationRatio
        {
            get { return animation != null ? animation.DecelerationRatio : 0.0; }
            set { SetDeceleration(value); }
        }

        public int AnimationDuration
        {
            get { return animation != null ? (int)animation.Duration.TimeSpan.TotalMilliseconds : 0; }
            set { SetDuration(value); }
        }

        public double RotationCenterX
        {
            get { return rotation.CenterX; }
            set
            {
                rotation.CenterX = value;
            }
        }

        public double RotationCenterY
        {
            get { return rotation.CenterY; }
            set
            {
                rotation.CenterY = value;
            }
        }

        public double ScalingCenterX
        {
            get { return scaling.CenterX; }
            set
            {
                scaling.CenterX = value;
            }
        }

        public double ScalingCenterY
        {
            get { return scaling.CenterY; }
            set
            {
                scaling.CenterY = value;
            }
        }

        /// <summary>
        /// The centres are recomputed after every run, so values set through the centre properties
        /// before run are replaced by half of Width and Height.
        /// </summary>
        public override void run(Canvas parent)
        {
            base.run(parent);
            CalculateCenter();
        }

        public override void run()
        {
            base.run();
            CalculateCenter();
        }

        public void SetAcceleration(double ratio)
        {
            if (animation != null)
                animation.AccelerationRatio = ratio;
        }

        public void SetDeceleration(double ratio)
        {
            if (animation != null)
                animation.DecelerationRatio = ratio;
        }

        public void SetDuration(int duration)
        {
            if (animation != null)
                animation.Duration = new Duration(TimeSpan.FromMilliseconds(duration));
        }

        public void Rotate(float angle)
        {
            SetRotation(angle);
            Render();
        }

        /// <summary>
        /// The duration stays set for later animated rotations as well.
        /// </summary>
        public void Rotate(float from, float to, int duration)
        {
            SetDuration(duration);
            Rotate(from, to);
        }

        public void Rotate(float from, float to)
        {
            SetRotation(from, to);
            Render();
        }

        public void Scale(float scale)
        {
            SetScaling(scale);
            Render();
        }

        public void Transform(float scale, float angle)
        {
            SetScaling(scale);
            SetRotation(angle);
            Render();
        }

        private void Initialize()
        {
            transformer = new TransformGroup();
            rotation = new RotateTransform();
            scaling = new ScaleTransform();

            // Scaling is applied before rotation, both about the same centre.
            transformer.Children.Add(scaling);
            transformer.Children.Add(rotation);

            animation = new DoubleAnimation();
            // The animation must exist before this line, because SetDuration does nothing while it
            // is null.
            AnimationDuration = 250;
        }

        private void CalculateCenter()
        {
            scaling.CenterX = Width / 2.0;
            scaling.CenterY = Height / 2.0;

            rotation.CenterX = scaling.CenterX;
            rotation.CenterY = scaling.CenterY;
        }

        private void Render()
        {
            this.Collapse();
            RenderTransform = transformer;
            this.Enable();
        }

        private void SetScaling(float scale)
        {
            scaling.ScaleX = scale;
            scaling.ScaleY = scale;
        }

        private void SetRotation(float angle)
        {
            // Passing null removes a running or held rotation animation; without this the animated
            // value would keep overriding the fixed angle.
            rotation.BeginAnimation(RotateTransform.AngleProperty, null);
            rotation.Angle = angle;
        }

        private void SetRotation(float from, float to)
        {
            animation.From = from;
            animation.To = to;
            // Starting the animation replaces any earlier one on Angle, e.g. Rotate(0, 90) turns
            // from 0 to 90 degrees over the current duration.
            rotation.BeginAnimation(RotateTransform.AngleProperty, animation);
        }
    }
}
