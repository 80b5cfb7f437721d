/*
 * Holds the workspace's view settings as dependency properties so that bindings can drive them.
 * Compatibility display, zoom and name display pass their change callbacks on to instance events.
 * Coercion clamps zoom to 0.1–10 before it is stored. Name display is also copied into a static
 * field, so each new instance starts with the value last set on any instance.
 */
namespace JaldeMex.Omega.UI.Design
{
    using System.Windows;

    public class DesignOptions : DependencyObject
    {
        public static readonly DependencyProperty SceneModeProperty
            = DependencyProperty.Register(nameof(SceneMode), typeof(bool), typeof(DesignOptions), new PropertyMetadata(false));

        public static readonly DependencyProperty SolutionModeProperty
            = DependencyProperty.Register(nameof(SolutionMode), typeof(bool), typeof(DesignOptions), new PropertyMetadata(false));

        public static readonly DependencyProperty CanDrawProperty
            = DependencyProperty.Register(nameof(CanDraw), typeof(bool), typeof(DesignOptions), new PropertyMetadata(false));

        /// <summary>
        /// The callback fires only when the effective value changes, so assigning the current value
        /// again raises no event.
        /// </summary>
        public static readonly DependencyProperty ShowCompatibilityProperty
            = DependencyProperty.Register(nameof(ShowCompatibility), typeof(bool), typeof(DesignOptions), new FrameworkPropertyMetadata(false, (s, e) => ((DesignOptions)s).ShowCompatibilityChanged?.Invoke(s, e)));

        private const double ZoomLowerLimit = 0.1;
        private const double ZoomUpperLimit = 10;

        /// <summary>
        /// Coercion runs before the change callback, so ZoomChanged reports clamped values, and
        /// setting 20 while zoom is already 10 raises nothing.
        /// </summary>
        public static readonly DependencyProperty ZoomProperty
            = DependencyProperty.Register(nameof(Zoom), typeof(double), typeof(DesignOptions), new FrameworkPropertyMetadata(
                1.0, (s, e) => ((DesignOptions)s).ZoomChanged?.Invoke(s, e),
                (DependencyObject d, object v) => CoerceZoomToAllowedRange((double)v)));

        public static readonly DependencyProperty ShowNamesProperty
            = DependencyProperty.Register(nameof(ShowNames), typeof(bool), typeof(DesignOptions), new FrameworkPropertyMetadata(false, (s, e) =>
            {
                ((DesignOptions)s).ShowNamesChanged?.Invoke(s, e);
                // Handlers of ShowNamesChanged run before this line, so while they run the static
                // field still holds the previous value.
                showNames = (bool)e.NewValue;
            }));

        /// <summary>
        /// Shared by all instances; it holds the last ShowNames value set on any of them.
        /// </summary>
        private static bool showNames;

        public DesignOptions()
        {
            // Seeds the instance from the shared field; when that is true, the change callback
            // fires and writes the same value back before any handler can subscribe.
            ShowNames = showNames;
        }

        public event DependencyPropertyChangedEventHandler ShowNamesChanged;
        public event DependencyPropertyChangedEventHandler ZoomChanged;
        public event DependencyPropertyChangedEventHandler ShowCompatibilityChanged;

        public bool SceneMode
        {
            get => (bool)GetValue(SceneModeProperty);
            set => SetValue(SceneModeProperty, value);
        }

        public bool SolutionMode
        {
            get => (bool)GetValue(SolutionModeProperty);
            set => SetValue(SolutionModeProperty, value);
        }

        public bool CanDraw
        {
            get => (bool)GetValue(CanDrawProperty);
            set => SetValue(CanDrawProperty, value);
        }

        public bool ShowCompatibility
        {
            get => (bool)GetValue(ShowCompatibilityProperty);
            set => SetValue(ShowCompatibilityProperty, value);
        }

        public double Zoom
        {
            get => (double)GetValue(ZoomProperty);
            set => SetValue(ZoomProperty, value);
        }

        public bool ShowNames
        {
            get => (bool)GetValue(ShowNamesProperty);
            set => SetValue(ShowNamesProperty, value);
        }

        /// <summary>
        /// Clamps to the limits, so 0.05 becomes 0.1 and 25 becomes 10; NaN fails both comparisons
        /// and is returned unchanged.
        /// </summary>
        private static double CoerceZoomToAllowedRange(double zoom)
        {
            if (zoom < ZoomLowerLimit)
                return ZoomLowerLimit;
            if (zoom > ZoomUpperLimit)
                return ZoomUpperLimit;
            return zoom;
        }
    }
}
