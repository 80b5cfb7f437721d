/*
 * Draws a circular WPF gauge made of a background circle, an animated meter arc and an optional
 * peak-hold pointer, with a value label, a unit label, bound labels and a state area for
 * out-of-range readings. An IGaugeCalculation turns each input value into an angle. Move starts an
 * animated meter move and sets the changing flag, and OnMeterMoveCompleted clears it after
 * refreshing the labels and the state area, so only one move runs at a time. Shift sets the angle
 * at once instead. Child parts are created in OnInitialized, then aligned and wired to calculator
 * and meter events in OnLoad, and unwired in OnUnload. Optional stages map threshold values to
 * colors that tint the meter, and they are rescaled when the calculator reports a calibration
 * change.
 */
using Selsatia.Common.L10N;
using dalnetix.UI.Extension;
using dalnetix.UI.Shape;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace dalnetix.UI.Components.Meter
{
    public class CircleGauge : Grid, ICircleGauge, IGauge, ILocalizable
    {
        /// <summary>
        /// Start boundary given in OnInitialized to a calculator that is already set by then; the
        /// default calculator built there does not receive it.
        /// </summary>
        protected const int DefaultStartBoundary = 250;
        /// <summary>
        /// Initial value of belowPeakThreshold: how many below-peak readings MovePointer tolerates
        /// before the pointer falls back.
        /// </summary>
        protected const byte DefaultBelowPeakThreshold = 3;
        /// <summary>
        /// Minimum number of entries every stage setter demands; it also sizes stateAreaIcons to
        /// two slots.
        /// </summary>
        protected const byte StagesCount = 3;
        public static readonly int ID = typeof(CircleGauge).FullName.GetHashCode();

        public static readonly DependencyProperty CircleProperty = DependencyProperty.Register(
            "Circle", typeof(CircleSector), typeof(CircleGauge));
        
        public static readonly DependencyProperty MeterProperty = DependencyProperty.Register(
            "Meter", typeof(MovableCircleSector), typeof(CircleGauge));
        
        public static readonly DependencyProperty PointerProperty = DependencyProperty.Register(
            "Pointer", typeof(MovableCircleSector), typeof(CircleGauge));

        public static readonly DependencyProperty LabelProperty = DependencyProperty.Register(
            "Label", typeof(TextBlock), typeof(CircleGauge));

        public static readonly DependencyProperty UnitLabelProperty = DependencyProperty.Register(
            "UnitLabel", typeof(TextBlock), typeof(CircleGauge));

        public static readonly DependencyProperty UnitProperty = DependencyProperty.Register(
            "Unit", typeof(string), typeof(CircleGauge));

        public static readonly DependencyProperty DatumFormatProperty = DependencyProperty.Register(
            "DatumFormat", typeof(string), typeof(CircleGauge));

        /// <summary>
        /// This property and UseStateArea are the only ones with a change callback. The bound
        /// labels are created in OnInitialized only if this is true at that point, so turning it on
        /// later makes no labels appear.
        /// </summary>
        public static readonly DependencyProperty BoundLabelsVisibleProperty = DependencyProperty.Register(
            "BoundLabelsVisible", typeof(bool), typeof(CircleGauge),
            new FrameworkPropertyMetadata(
                true,
                FrameworkPropertyMetadataOptions.AffectsMeasure |
                FrameworkPropertyMetadataOptions.AffectsArrange |
                FrameworkPropertyMetadataOptions.AffectsRender,
                new PropertyChangedCallback(OnDependencyPropertyChanged)));

        public static readonly DependencyProperty LowerBoundLabelProperty = DependencyProperty.Register(
            "LowerBoundLabel", typeof(TextBlock), typeof(CircleGauge));

        public static readonly DependencyProperty UpperBoundLabelProperty = DependencyProperty.Register(
            "UpperBoundLabel", typeof(TextBlock), typeof(CircleGauge));

        /// <summary>
        /// Changing this after initialization neither creates nor removes the state area; the
        /// callback only runs Update, which touches the bound labels.
        /// </summary>
        public static readonly DependencyProperty UseStateAreaProperty = DependencyProperty.Register(
            "UseStateArea", typeof(bool), typeof(CircleGauge),
            new FrameworkPropertyMetadata(
                true,
                FrameworkPropertyMetadataOptions.AffectsMeasure |
                FrameworkPropertyMetadataOptions.AffectsArrange |
                FrameworkPropertyMetadataOptions.AffectsRender,
                new PropertyChangedCallback(OnDependencyPropertyChanged)));

        public static readonly DependencyProperty StateIcon1Property = DependencyProperty.Register(
            "StateIcon1", typeof(string), typeof(CircleGauge));
        
        public static readonly DependencyProperty StateIcon2Property = DependencyProperty.Register(
            "StateIcon2", typeof(string), typeof(CircleGauge));

        private IFormatProvider formatProvider = System.Globalization.NumberFormatInfo.CurrentInfo;
        /// <summary>
        /// Icons for the state area: index 0 for a reading beyond the lower bound, index 1 for one
        /// beyond the upper bound. Nothing in this class assigns the slots; StateAreaIcons returns
        /// this same array so callers can fill it.
        /// </summary>
        private readonly Canvas[] stateAreaIcons = new Canvas[StagesCount - 1];
        private Viewbox stateArea;
        private IGaugeCalculation calculator;
        /// <summary>
        /// Maps stage threshold to color; GetColor and both rescaling methods depend on the order
        /// in which the dictionary enumerates its entries.
        /// </summary>
        private Dictionary<double, Color> stages;
        /// <summary>
        /// Value the pointer currently holds; it is reset to the lower bound when a calculator is
        /// assigned and to 0 on calibration changes.
        /// </summary>
        private double peak;
        private double target;
        private double value;
        /// <summary>
        /// Below-peak readings counted since the pointer last dropped; it is not reset when a new
        /// peak arrives.
        /// </summary>
        private byte belowPeakCounter;
        private byte belowPeakThreshold = DefaultBelowPeakThreshold;
        private bool isLoaded;
        private bool usePointer;
        private bool useStages;
        private bool scaleStages;
        /// <summary>
        /// Set by Move and cleared in OnMeterMoveCompleted; while it is true, further Move calls
        /// are ignored.
        /// </summary>
        private volatile bool changing;

        /// <summary>
        /// Hooks Loaded and Unloaded so the subscriptions to the calculator and the meter exist
        /// only while the gauge is loaded.
        /// </summary>
        public CircleGauge() : base()
        {
            this.Loaded += OnLoad;
            this.Unloaded += OnUnload;
        }

        /// <summary>
        /// A calculator supplied here gets the start boundary and a range derived from the meter in
        /// OnInitialized.
        /// </summary>
        public CircleGauge(IGaugeCalculation calculator) : this()
        {
            this.calculator = calculator;
        }

        /// <summary>
        /// Ignores changes until OnLoad sets isLoaded, so values applied during XAML initialization
        /// do not run Update early.
        /// </summary>
        private static void OnDependencyPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            CircleGauge gauge = sender as CircleGauge;
            if (gauge != null)
            {
                if (gauge.isLoaded)
                {
                    gauge.OnDependencyPropertyChanged(args);
                }
            }
        }

        private void OnDependencyPropertyChanged(DependencyPropertyChangedEventArgs args)
        {
            this.Update();
        }

        public CircleSector Circle
        {
            get { return (CircleSector)GetValue(CircleProperty); }
            set { SetValue(CircleProperty, value); }
        }

        public MovableCircleSector Meter
        {
            get { return (MovableCircleSector)GetValue(MeterProperty); }
            set { SetValue(MeterProperty, value); }
        }

        public MovableCircleSector Pointer
        {
            get { return (MovableCircleSector)GetValue(PointerProperty); }
            set { SetValue(PointerProperty, value); }
        }

        /// <summary>
        /// The ChangeEvent subscription moves from the old calculator to the new one only while
        /// loaded; otherwise OnLoad and OnUnload handle it. The peak resets to the new lower bound,
        /// or to 0 when the calculator is cleared.
        /// </summary>
        public IGaugeCalculation Calculator
        {
            get { return calculator; }
            set
            {
                if (IsLoaded && calculator != null)
                {
                    calculator.ChangeEvent -= OnCalibrationChanged;
                }
                calculator = value;
                peak = calculator == null ? 0 : calculator.LowerBound;
                if (IsLoaded && calculator != null)
                {
                    calculator.ChangeEvent += OnCalibrationChanged;
                }
            }
        }

        public TextBlock Label
        {
            get { return (TextBlock)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }

        public TextBlock UnitLabel
        {
            get { return (TextBlock)GetValue(UnitLabelProperty); }
            set { SetValue(UnitLabelProperty, value); }
        }

        public string Unit
        {
            get { return (string)GetValue(UnitProperty); }
            set { SetValue(UnitProperty, value); }
        }

        public string DatumFormat
        {
            get { return (string)GetValue(DatumFormatProperty); }
            set { SetValue(DatumFormatProperty, value); }
        }

        public bool BoundLabelsVisible
        {
            get { return (bool)GetValue(BoundLabelsVisibleProperty); }
            set { SetValue(BoundLabelsVisibleProperty, value); }
        }

        public TextBlock LowerBoundLabel
        {
            get { return (TextBlock)GetValue(LowerBoundLabelProperty); }
            set { SetValue(LowerBoundLabelProperty, value); }
        }

        public TextBlock UpperBoundLabel
        {
            get { return (TextBlock)GetValue(UpperBoundLabelProperty); }
            set { SetValue(UpperBoundLabelProperty, value); }
        }

        public Canvas[] StateAreaIcons
        {
            get { return stateAreaIcons; }
        }

        public Viewbox StateArea
        {
            get { return stateArea; }
        }

        public bool UseStateArea
        {
            get { return (bool)GetValue(UseStateAreaProperty); }
            set
            {
                SetValue(UseStateAreaProperty, value);
            }
        }

        public string StateIcon1
        {
            get { return (string)GetValue(StateIcon1Property); }
            set { SetValue(StateIcon1Property, value); }
        }

        public string StateIcon2
        {
            get { return (string)GetValue(StateIcon2Property); }
            set { SetValue(StateIcon2Property, value); }
        }

        /// <summary>
        /// Turns true on the first SetStages call and is never turned off here; it decides whether
        /// Move and Shift color the meter.
        /// </summary>
        public bool UseStages
        {
            get { return useStages; }
        }

        public bool ScaleStages
        {
            get { return scaleStages; }
            set { scaleStages = value; }
        }

        public bool UsePointer
        {
            get { return usePointer; }
            set { usePointer = value; }
        }

        public byte BelowPeakThreshold
        {
            get { return belowPeakThreshold; }
            set { belowPeakThreshold = value; }
        }

        public bool IsChanging
        {
            get { return changing; }
            protected set { changing = value; }
        }

        protected double Target
        {
            get { return target; }
            set { target = value; }
        }

        protected double Value
        {
            get { return value; }
            set { this.value = value; }
        }

        protected Dictionary<double, Color> Stages
        {
            get { return stages; }
        }

        /// <summary>
        /// Picks up the current culture for number formatting. The label is rebuilt only after
        /// initialization because Label is created in OnInitialized.
        /// </summary>
        public virtual void Localize()
        {
            formatProvider = System.Globalization.NumberFormatInfo.CurrentInfo;
            if (IsInitialized)
            {
                UpdateLabel();
            }
        }

        /// <summary>
        /// Returns the thresholds as a new array, or null if no stages have been set.
        /// </summary>
        public double[] GetStages()
        {
            if (stages == null)
            {
                return null;
            }
            return stages.Keys.ToArray();
        }

        /// <summary>
        /// Gives every threshold the default Color value and passes the pairs to the keyed
        /// overload.
        /// </summary>
        public virtual void SetStages(params double[] values)
        {
            if (values == null || values.Length < StagesCount)
            {
                throw new ArgumentException("At least three stage values are required.", "values");
            }
            var pairs = new KeyValuePair<double, string>[values.Length];
            for (var i = 0; i < values.Length; i++)
            {
                pairs[i] = new KeyValuePair<double, string>(values[i], default(Color).ToString());
            }
            SetStages(pairs);
        }

        /// <summary>
        /// Adds or overwrites entries by key, so a repeated key keeps its last color and existing
        /// keys not listed stay. Each string is parsed by ColorConverter, for example "#FF00FF00"
        /// or "Red". A string that cannot be parsed throws, leaving the earlier entries in place
        /// and useStages unchanged.
        /// </summary>
        public virtual void SetStages(params KeyValuePair<double, string>[] values)
        {
            if (values == null || values.Length < StagesCount)
            {
                throw new ArgumentException("At least three stage values are required.", "values");
            }
            if (stages == null)
            {
                stages = new Dictionary<double, Color>(StagesCount);
            }
            foreach (var pair in values)
            {
                stages[pair.Key] = (Color)ColorConverter.ConvertFromString(pair.Value);
            }
            useStages = true;
        }

        /// <summary>
        /// Replaces the thresholds position by position and keeps the colors in enumeration order:
        /// keys {30, 70, 100} with values {20, 50, 90} give {20, 50, 90} with the same three
        /// colors. Extra values are ignored, fewer values than keys throw, and nothing happens when
        /// no stages exist.
        /// </summary>
        public virtual void UpdateStages(params double[] values)
        {
            if (values == null || values.Length < StagesCount)
            {
                throw new ArgumentException("At least three stage values are required.", "values");
            }
            if (stages != null)
            {
                var keys = stages.Keys.ToArray();
                var cvalues = stages.Values.ToArray();
                if (keys != null && keys.Length >= StagesCount)
                {
                    if (values.Length < keys.Length)
                    {
                        throw new ArgumentException("A value is required for each stage.", "values");
                    }
                    // Cleared before re-adding so the old keys do not linger next to the new ones.
                    stages.Clear();
                    for (var i = 0; i < keys.Length; i++)
                    {
                        stages[values[i]] = cvalues[i];
                    }
                }
            }
        }

        /// <summary>
        /// Creates the named child parts with CreateComponent. The pointer, the bound labels and
        /// the state area are created only if their flags are set at this point, so those flags
        /// must be set before initialization.
        /// </summary>
        protected override void OnInitialized(EventArgs args)
        {
            base.OnInitialized(args);
            Circle = this.CreateComponent<CircleSector>("circle");
            Meter = this.CreateComponent<MovableCircleSector>("meter");
            Label = this.CreateComponent<TextBlock>("label");
            UnitLabel = this.CreateComponent<TextBlock>("unitLabel");
            // Without a calculator, a StaticGaugeCalculator with fixed arguments is created and
            // left as it is; a supplied calculator is fitted to the meter instead.
            if (calculator == null)
            {
                calculator = new StaticGaugeCalculator(180, 0, 100);
            }
            else
            {
                var spinAngle = Math.Abs(Meter.StartAngle);
                // The range is twice the magnitude of the meter's start angle minus 180; for
                // StartAngle -225 this gives 225 + 225 - 180 = 270.
                var range = spinAngle + spinAngle - 180;

                calculator.StartBoundary = DefaultStartBoundary;
                calculator.Range = range;
            }
            if (usePointer)
            {
                Pointer = this.CreateComponent<MovableCircleSector>("pointer");
            }
            // "N" is the standard numeric format: grouped digits with the culture's default number
            // of decimals.
            if (string.IsNullOrEmpty(DatumFormat))
            {
                DatumFormat = "N";
            }
            if (BoundLabelsVisible)
            {
                LowerBoundLabel = this.CreateComponent<TextBlock>("lowerBoundLabel");
                UpperBoundLabel = this.CreateComponent<TextBlock>("upperBoundLabel");
            }
            if (UseStateArea)
            {
                stateArea = this.CreateComponent<Viewbox>("stateArea");
            }
        }

        protected override Visual GetVisualChild(int index)
        {
            return base.GetVisualChild(index);
        }

        protected override int VisualChildrenCount
        {
            get
            {
                return base.VisualChildrenCount;
            }
        }

        /// <summary>
        /// Jumps the meter to the value without animation and without touching the changing flag,
        /// and updates the label at once. With stages on, the solid brush is copied with
        /// CloneCurrentValue so that a frozen or shared brush can still be recolored.
        /// </summary>
        public virtual void Shift(double to)
        {
            value = to;
            try
            {
                Meter.Angle = calculator.Calculate(to);
                if (useStages)
                {
                    var brush = Meter.Fill as SolidColorBrush;
                    if (brush != null)
                    {
                        var cb = brush.CloneCurrentValue();
                        cb.Color = GetColor(to);
                        Meter.Fill = cb;
                    }
                }
            }
            catch (ArgumentException e)
            {
                // An ArgumentException naming "to" marks a value the calculator rejects, and the
                // meter is then sent to the full range; any other ArgumentException propagates.
                if (e.ParamName == "to")
                {
                    Meter.Move(calculator.Range);
                } else
                {
                    throw;
                }
            }
            UpdateLabel();
        }

        /// <summary>
        /// Starts an animated move unless one is already running. Calls that arrive before
        /// OnMeterMoveCompleted are dropped, not queued. The label and the state area refresh only
        /// when the animation completes.
        /// </summary>
        public virtual void Move(double to)
        {
            if (!changing)
            {
                changing = true;
                value = to;
                try
                {
                    target = Calculator.Calculate(to);
                    if (!useStages)
                    {
                        Meter.Move(target);
                    }
                    else
                    {
                        // With stages on, the meter also animates toward the stage color that
                        // GetColor picks from the raw value.
                        Meter.Move(target, GetColor(to));
                    }
                    if (usePointer)
                    {
                        MovePointer();
                    }
                }
                catch (ArgumentException e)
                {
                    if (e.ParamName == "to")
                    {
                        Meter.Move(calculator.Range);
                    }
                    else
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Peak hold: a higher value moves the pointer at once, while lower values only raise the
        /// counter. With a threshold of 3, the fourth below-peak call since the last drop (counter
        /// 4 &gt; 3) moves the pointer down to the current value and resets the counter.
        /// </summary>
        protected void MovePointer()
        {
            if (value > peak)
            {
                peak = value;
                Pointer.Move(target);
            }
            else
            {
                if (++belowPeakCounter > belowPeakThreshold)
                {
                    peak = value;
                    Pointer.Move(target);
                    belowPeakCounter = 0;
                }
            }
        }

        /// <summary>
        /// Runs on each Loaded event and pairs with OnUnload, which removes the same subscriptions.
        /// </summary>
        protected virtual void OnLoad(object sender, RoutedEventArgs args)
        {
            // The circle takes its geometry from the meter, not the other way round.
            Synchronize(Meter, Circle);
            if (Pointer == null)
            {
                usePointer = false;
            } else
            {
                if (usePointer)
                {
                    SynchronizePointer();
                } else
                {
                    // A pointer that exists while UsePointer is off is removed, so it never shows
                    // a stale position.
                    this.ClearComponent<MovableCircleSector>("pointer");
                    Pointer = null;
                }
            }
            // Update runs before isLoaded is set; after that, the flag lets later property changes
            // call Update.
            Update();
            isLoaded = true;
            UpdateLabel();
            UpdateBoundLabels();
            UnitLabel.Text = Unit;

            if (calculator != null)
            {
                // The state area shows the calculator's current bound state straight away instead
                // of waiting for the first completed move.
                UpdateStateArea(new MeterEventArgs(calculator.BoundExceeded, calculator.IsBeyondLowerBound, calculator.IsBeyondUpperBound));
                calculator.ChangeEvent += OnCalibrationChanged;
            }
            if (Meter != null)
            {
                Meter.CompletionEvent += OnMeterMoveCompleted;
            }
        }

        protected virtual void OnUnload(object sender, RoutedEventArgs args)
        {
            if (calculator != null) {
                calculator.ChangeEvent -= OnCalibrationChanged;
            }
            if (Meter != null)
            {
                Meter.CompletionEvent -= OnMeterMoveCompleted;
            }
        }

        /// <summary>
        /// Any BaseGaugeCalculator change drops the held peak so the pointer follows the next
        /// reading. Dynamic calculators rescale the stages only when ScaleStages is on; static ones
        /// always rescale them and refresh the bound labels. Other senders are ignored.
        /// </summary>
        protected virtual void OnCalibrationChanged(object sender, MeterEventArgs args)
        {
            if (sender is BaseGaugeCalculator)
            {
                peak = 0; // reset pointer
                if (sender is DynamicGaugeCalculator)
                {
                    if (ScaleStages)
                    {
                        UpdateStages(args);
                    }
                }
                else if (sender is StaticGaugeCalculator)
                {
                    UpdateBoundLabels();
                    UpdateStages(args);
                }
            }
        }

        /// <summary>
        /// Ends an animated move. The finally block clears changing even if an update throws, so
        /// Move is not locked out afterwards.
        /// </summary>
        protected virtual void OnMeterMoveCompleted(object sender, EventArgs args)
        {
            try
            {
                UpdateLabel();
                // Bound labels are refreshed only after a calibration change; the state area is
                // refreshed here only when MayScale is false.
                if (calculator.CalibrationChanged)
                {
                    UpdateBoundLabels();
                }
                if (!calculator.MayScale)
                {
                    UpdateStateArea();
                }
            } finally
            {
                changing = false;
            }
        }

        /// <summary>
        /// Returns the color of the first threshold above the value in enumeration order, or the
        /// last entry's color if none matches. With {30: green, 70: yellow, 100: red}, a value of
        /// 50 gives yellow and 120 gives red.
        /// </summary>
        protected Color GetColor(double value)
        {
            Color res = default(Color);
            res = stages.FirstOrDefault(x => value < x.Key).Value;
            if (res.Equals(default(Color)))
            {
                res = stages.LastOrDefault().Value;
            }
            return res;
        }

        /// <summary>
        /// Reuses an existing solid brush by changing its color, or installs a new one.
        /// </summary>
        protected void SetColor(CircleSector circle, string hexcolor)
        {
            var fill = (Color)ColorConverter.ConvertFromString(hexcolor);
            var solidBrush = circle.Fill as SolidColorBrush;
            if (solidBrush == null)
            {
                solidBrush = new SolidColorBrush(fill);
            }
            else
            {
                solidBrush.Color = fill;
            }
            circle.Fill = solidBrush;
        }

        /// <summary>
        /// Copies geometry and size onto the target every time. Angle, gap and animation settings
        /// are copied only while the target still holds the exact values tested here, so a target
        /// that was given its own value keeps it.
        /// </summary>
        protected void Synchronize(CircleSector source, CircleSector target)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            if (target == null)
            {
                throw new ArgumentNullException("target");
            }

            // shapes
            target.Diameter = source.Diameter;
            target.Radius = source.Radius;
            target.Center = source.Center;

            // sizes
            target.Width = source.Width;
            target.Height = source.Height;

            // angles
            if (target.StartAngle == -90d)
            {
                target.StartAngle = source.StartAngle;
            }

            // gaps
            if (!target.HasGap)
            {
                target.HasGap = source.HasGap;
            }
            if (target.GapScale == 1d)
            {
                target.GapScale = source.GapScale;
            }

            // Animation timings are copied only when both shapes can move, as with the meter and
            // the pointer.
            var movableMeter = source as MovableCircleSector;
            var movablePointer = target as MovableCircleSector;
            if (movableMeter != null && movablePointer != null) {
                // animation
                if (movablePointer.AngleAccelerationRatio == 0.5)
                {
                    movablePointer.AngleAccelerationRatio = movableMeter.AngleAccelerationRatio;
                }
                if (movablePointer.AngleDecelerationRatio == 0.5)
                {
                    movablePointer.AngleDecelerationRatio = movableMeter.AngleDecelerationRatio;
                }
                if (movablePointer.AngleAnimationDuration == 1000)
                {
                    movablePointer.AngleAnimationDuration = movableMeter.AngleAnimationDuration;
                }
                if (movablePointer.ColorAccelerationRatio == 0.5)
                {
                    movablePointer.ColorAccelerationRatio = movableMeter.ColorAccelerationRatio;
                }
                if (movablePointer.ColorDecelerationRatio == 0.5)
                {
                    movablePointer.ColorDecelerationRatio = movableMeter.ColorDecelerationRatio;
                }
                if (movablePointer.ColorAnimationDuration == 1000)
                {
                    movablePointer.ColorAnimationDuration = movableMeter.ColorAnimationDuration;
                }
            }
        }

        /// <summary>
        /// Gives the pointer the meter's geometry, then strokes only its end line, so it is drawn
        /// as a line at the end of its arc.
        /// </summary>
        void SynchronizePointer()
        {
            Synchronize(Meter, Pointer);
            Pointer.Stroked = true;
            Pointer.StartLineStroked = false;
            Pointer.InnerArcStroked = false;
            Pointer.OuterArcStroked = false;
            Pointer.EndLineStroked = true;
        }

        /// <summary>
        /// Updates the layout arrangement with respect to dynamic bound labels.
        /// </summary>
        void Update()
        {
            // Hidden keeps the labels' layout space, unlike Collapsed, so toggling them does not
            // shift the gauge.
            var visibility = BoundLabelsVisible ? Visibility.Visible : Visibility.Hidden;
            if (LowerBoundLabel != null)
            {
                LowerBoundLabel.Visibility = visibility;
                LowerBoundLabel.InvalidateVisual();
            }
            if (UpperBoundLabel != null)
            {
                UpperBoundLabel.Visibility = visibility;
                UpperBoundLabel.InvalidateVisual();
            }
        }

        /// <summary>
        /// Updates the meter label.
        /// </summary>
        void UpdateLabel()
        {
            // Shows the last value passed to Move or Shift, not the position the meter has reached
            // in its animation.
            Label.Text = value.ToString(DatumFormat, formatProvider);
        }

        /// <summary>
        /// Updates bound labels as values of gauge bounds can be changed by user.
        /// </summary>
        void UpdateBoundLabels()
        {
            // All four conditions are needed because the labels exist only if BoundLabelsVisible
            // was true at initialization.
            if (BoundLabelsVisible && calculator != null && LowerBoundLabel != null && UpperBoundLabel != null)
            {
                LowerBoundLabel.Text = calculator.LowerBound.ToString(formatProvider);
                UpperBoundLabel.Text = calculator.UpperBound.ToString(formatProvider);
            }
        }

        /// <summary>
        /// Updates gauge stages when calibration bounds is completed.
        /// </summary>
        /// <param name="args">The arguments from calibration</param>
        void UpdateStages(MeterEventArgs args)
        {
            // Multiplies the thresholds by ScaleFactor when the upper bound was exceeded and
            // divides them when the lower bound was. Keys {30, 70, 100} with a factor of 2 become
            // {60, 140, 200} or {15, 35, 50}. Colors stay tied to their position, and a factor of
            // 0 or less leaves the stages alone.
            if (args != null && args.ScaleFactor > 0 && stages != null)
            {
                var keys = stages.Keys.ToArray();
                var values = stages.Values.ToArray();
                if (keys != null && keys.Length >= StagesCount)
                {
                    stages.Clear();
                    if (args.IsBeyondUpperBound)
                    {
                        for (var i = 0; i < keys.Length; i++)
                        {
                            keys[i] = keys[i] * args.ScaleFactor;
                        }
                    }
                    else if (args.IsBeyondLowerBound)
                    {
                        for (var i = 0; i < keys.Length; i++)
                        {
                            keys[i] /= args.ScaleFactor;
                        }
                    }
                    for (var i = 0; i < keys.Length; i++)
                    {
                        stages[keys[i]] = values[i];
                    }
                }
            }
        }

        /// <summary>
        /// Updates display of state area from the given calculation state.
        /// </summary>
        /// <param name="args">The arguments of calculation</param>
        void UpdateStateArea(MeterEventArgs args)
        {
            // An empty icon slot keeps whatever child is already shown. Within bounds the area is
            // emptied and hidden.
            if (UseStateArea && stateArea != null) {
                if (args.BoundExceeded)
                {
                    if (args.IsBeyondLowerBound)
                    {
                        if (stateAreaIcons[0] != null)
                        {
                            stateArea.Child = stateAreaIcons[0];
                        }
                    }
                    else if (args.IsBeyondUpperBound)
                    {
                        if (stateAreaIcons[1] != null)
                        {
                            stateArea.Child = stateAreaIcons[1];
                        }
                    }
                    stateArea.Visibility = Visibility.Visible;
                } else
                {
                    if (stateAreaIcons.Length > 0)
                    {
                        stateArea.Child = null;
                    }
                    stateArea.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Updates display of state area.
        /// </summary>
        void UpdateStateArea()
        {
            // Same rules as the overload above, but it reads the calculator's current state, so a
            // calculator must be set.
            if (UseStateArea && stateArea != null)
            {
                if (calculator.BoundExceeded)
                {
                    if (calculator.IsBeyondLowerBound)
                    {
                        if (stateAreaIcons[0] != null)
                        {
                            stateArea.Child = stateAreaIcons[0];
                        }
                    }
                    else if (calculator.IsBeyondUpperBound)
                    {
                        if (stateAreaIcons[1] != null)
                        {
                            stateArea.Child = stateAreaIcons[1];
                        }
                    }
                    stateArea.Visibility = Visibility.Visible;
                }
                else
                {
                    if (stateAreaIcons[0] != null)
                    {
                        stateArea.Child = null;
                    }
                    stateArea.Visibility = Visibility.Hidden;
                }
            }
        }
    }
}
