/*
 * Draws a slider as a Canvas of three vector icons (background, bar and knob) plus two rounded
 * borders, and converts mouse positions into a value between 0 and Range. Types 1 and 2 are
 * vertical and type 3 is horizontal; other types always compute 0. run picks the border geometry
 * and knob size from the type and hooks the mouse handlers. SetSliderValue moves the knob and
 * clips the bar. Dragging raises onSlide in steps larger than one hundredth of Range, while a
 * release, leaving during a press, or Step raises onClick. The borders stay hidden until BrushBG
 * is assigned after run, which also hides the bar icon.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Input;

namespace dalnetix.UI.Components
{
    public sealed class CSlider : Canvas
    {
        private Canvas parent;
        private int left;
        private int top;
        private int width;
        private int height;
        /// <summary>
        /// Holds the knob height for vertical types and the knob width for type 3, taken from the
        /// layout's knob cell.
        /// </summary>
        private int knobDimension;
        private string nameBG;
        private string nameBar;
        private string nameKnob;
        private CIconVector iconBG;
        private CIconVector iconBar;
        private CIconVector iconKnob;
        private Border borderBG;
        private Border borderBG_outside;
        private Border borderBar;
        private Border borderKnob;
        /// <summary>
        /// Starts at -1, outside the clamped range 0..Range, so the first SetSliderValue is never
        /// skipped as unchanged.
        /// </summary>
        private double sliderValue = -1.0;
        /// <summary>
        /// Full-scale value, 100 by default.
        /// </summary>
        private double range = 100.0;
        public event Action<double> onSlide = null;
        public event Action<double> onClick = null;
        private bool isDown = false;
        /// <summary>
        /// The value last reported through onSlide, used to throttle drag notifications. It starts
        /// at 0.
        /// </summary>
        private double tmpValue;
        private Brush brushBG;

        public double SliderValue
        {
            get { return this.sliderValue; }
            set { this.SetSliderValue(value); }
        }
        
        public Brush BrushBG
        {
            get { return this.brushBG; }
            set { this.SetBrushBG(value); }
        }

        public double Range
        {
            get { return this.range; }
            set { this.range = value; }
        }
        
        public static CSlider create(CSliderData data, Canvas parent)
        {
            if (data != null)
            {
                CSlider _slider = new CSlider(data);
                _slider.run(parent);
                return _slider;
            }
            return null;
        }

        public CSlider(CSliderData data)
        {
            if (data != null)
            {
                this.loadData(data);
            }
        }
        
        /// <summary>
        /// loadData overwrites this default with the record's type.
        /// </summary>
        int type = 1;

        public static string GetClassName()
        {
            return typeof(CSlider).FullName;
        }
        
        /// <summary>
        /// Builds the borders and icons first, then adds the slider to the parent and positions it.
        /// </summary>
        public void run(Canvas parent)
        {
            this.parent = parent;
            double _top = 0;
            double _left = 0;
            double _width = this.width;
            // Vertical types get a background border 18 wide, centred horizontally. For example,
            // width 60 gives left (60 - 18) / 2 = 21.
            if (this.type < 3)
            {
                _width = 18;
                _left = (this.width - _width) / 2;
            }
            double _height = this.height;
            // Horizontal types get a border one third of the height, placed in the middle third.
            // For example, height 30 gives a border 10 high at top 10.
            if (this.type >= 3)
            {
                _height = _height / 3;
                _top = _height;
            }
            // Border
            this.borderBG = new Border();
            this.borderBG.Width = _width;
            this.borderBG.Height = _height;
            this.borderBG.SetValue(Canvas.TopProperty, _top);
            this.borderBG.SetValue(Canvas.LeftProperty, _left);
            this.borderBG.BorderThickness = new Thickness(2.2, 2.2, 2.2, 2.2);
            this.borderBG.CornerRadius = new CornerRadius(8, 8, 8, 8);
            // Uses whatever BrushBG held before run, which may be null.
            this.borderBG.Background = this.brushBG;
            this.borderBG.BorderBrush = this.brushBG;
            // Both borders start hidden, and SetBrushBG shows them.
            this.borderBG.Visibility = Visibility.Hidden;
            this.Children.Add(this.borderBG);
            
            this.borderBG_outside = new Border();
            this.borderBG_outside.Width = _width;
            this.borderBG_outside.Height = _height;
            this.borderBG_outside.SetValue(Canvas.TopProperty, _top);
            this.borderBG_outside.SetValue(Canvas.LeftProperty, _left);
            this.borderBG_outside.BorderThickness = new Thickness(1, 1, 1, 1);
            this.borderBG_outside.CornerRadius = new CornerRadius(8, 8, 8, 8);
            this.borderBG_outside.BorderBrush = Brushes.Black;
            this.borderBG_outside.Visibility = Visibility.Hidden;
            this.Children.Add(this.borderBG_outside);
            
            // Drawing Icons on vectorShape
            if (!String.IsNullOrEmpty(this.nameBG) && this.iconBG == null)
            {
                this.iconBG = CIconVector.create(this.nameBG, this.width, this.height, this);
                this.iconBG.Visibility = Visibility.Visible;
            }
            // Drawing Icons on vectorShape
            if (this.iconBar == null)
            {
                this.iconBar = CIconVector.create(this.nameBar, this.width, this.height, this);
                this.iconBar.Visibility = Visibility.Visible;
            }
            // Drawing Icons on vectorShape
            if (this.iconKnob == null)
            {
                // For vertical types the knob spans the full width and is knobDimension high.
                // Otherwise it is knobDimension wide and spans the full height.
                if (this.type <= 2)
                {
                    this.iconKnob = CIconVector.create(this.nameKnob, this.width, this.knobDimension, this);
                }
                else
                {
                    this.iconKnob = CIconVector.create(this.nameKnob, this.knobDimension, this.height, this);
                }
                this.iconKnob.Visibility = Visibility.Visible;
            }
            this.parent.Children.Add(this);
            this.SetValue(Canvas.LeftProperty, (double)this.left);
            this.SetValue(Canvas.TopProperty, (double)this.top);
            this.Width = width;
            this.Height = height;
            this.MouseMove += this.onMouseMove;
            this.MouseLeftButtonDown += this.onMouseLeftButtonDown;
            this.MouseLeftButtonUp += this.onMouseLeftButtonUp;
            this.MouseLeave += this.onMouseLeave;
        }

        /// <summary>
        /// Removes the borders and icons created by run and detaches the slider from the parent.
        /// Each step is skipped when its field is already null.
        /// </summary>
        public void clear()
        {
            if (this.iconBG != null)
            {
                this.iconBG.clear();
                this.iconBG = null;
            }
            if (this.borderBG != null)
            {
                this.Children.Remove(this.borderBG);
                this.borderBG = null;
            }
            if (this.borderBG_outside != null)
            {
                this.Children.Remove(this.borderBG_outside);
                this.borderBG_outside = null;
            }
            if (this.iconBar != null)
            {
                this.iconBar.clear();
                this.iconBar = null;
            }
            if (this.borderBar != null)
            {
                this.Children.Remove(this.borderBar);
                this.borderBar = null;
            }
            if (this.iconKnob != null)
            {
                this.iconKnob.clear();
                this.iconKnob = null;
            }
            if (this.borderKnob != null)
            {
                this.Children.Remove(this.borderKnob);
                this.borderKnob = null;
            }
            if (this.parent != null)
            {
                this.parent.Children.Remove(this);
                this.parent = null;
            }
        }

        /// <summary>
        /// Icon names are copied only for parts the layout does not flag as drawn, so a drawn part
        /// keeps a null name.
        /// </summary>
        private void loadData(CSliderData data)
        {
            try
            {
                this.type = data.Type;
                this.left = data.Left;
                this.top = data.Top;
                this.width = data.Width;
                this.height = data.Height;
                this.knobDimension = data.KnobDimension;
                if (!data.drawingBG)
                {
                    this.nameBG = data.iconBG;
                }
                if (!data.drawingBar)
                {
                    this.nameBar = data.iconBar;
                }
                if (!data.drawingKnob)
                {
                    this.nameKnob = data.iconKnob;
                }
            }
            catch (System.Exception e)
            {
                CLog.logError(e.ToString());
            }
        }

        /// <summary>
        /// Starts a drag; onMouseMove acts only while this flag is set.
        /// </summary>
        private void onMouseLeftButtonDown(object sender, EventArgs e)
        {
            this.isDown = true;
        }

        /// <summary>
        /// A release jumps the value to the clicked position, but only when an onClick handler
        /// exists. The value is applied before the handler runs, so the handler reads the new
        /// SliderValue.
        /// </summary>
        private void onMouseLeftButtonUp(object sender, EventArgs e)
        {
            this.isDown = false;
            if (this.onClick != null)
            {
				var pos = this.calculateValue(((MouseEventArgs)e).GetPosition(this));
                var cB = this.onClick;
                this.SetSliderValue(pos);
                cB(pos);
            }
        }

        /// <summary>
        /// While pressed, a new value is applied and reported only when it differs from the last
        /// reported one by more than Range / 100. With the default range of 100, that means more
        /// than 1.
        /// </summary>
        private void onMouseMove(object sender, EventArgs e)
        {
            if (this.isDown)
            {
				var pos = this.calculateValue(((MouseEventArgs)e).GetPosition(this));
                if (this.onSlide != null)
                {
                    if (Math.Abs(this.tmpValue - pos) > this.range/100)
                    {
                        this.tmpValue = pos;
                        var cB = this.onSlide;
                        this.SetSliderValue(pos);
                        cB(pos);
                    }
                }
            }
        }

        /// <summary>
        /// Leaving during a press ends the drag and reports the current value through onClick
        /// without moving the knob.
        /// </summary>
        private void onMouseLeave(object sender, EventArgs e)
        {
            if (this.isDown)
            {
                if (this.onClick != null)
                {
                    this.onClick(this.sliderValue);
                }
            }
            this.isDown = false;
        }

        /// <summary>
        /// Returns the knob offset along the slider's axis, capped at the knob's full travel: the
        /// height or width minus the knob size. Offsets below zero are not capped here;
        /// SetSliderValue clamps the resulting value instead.
        /// </summary>
        private double calculatePosition(Point pnt)
        {
            switch (this.type)
            {
                case 1:
                    if (pnt.Y > this.Height - this.iconKnob.Height)
                    {
                        return (this.Height - this.iconKnob.Height);
                    }
                    return pnt.Y;
                case 2:
                    if (pnt.Y > this.Height - this.iconKnob.Height)
                    {
                        return (this.Height - this.iconKnob.Height);
                    }
                    return pnt.Y;
                case 3:
                    if (pnt.X > this.Width - this.iconKnob.Width)
                    {
                        return (this.Width - this.iconKnob.Width);
                    }
                    return pnt.X;
                case 4:
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Maps the knob offset to 0..Range. Type 1 counts from the bottom: height 200, knob 20 and
        /// Y 45 give 100 - 45 * 100 / 180 = 75. Type 2 counts from the top, so the same point gives
        /// 25. Type 3 uses the width: width 300, knob 30 and X 54 give 100 - 54 * 100 / 270 = 80.
        /// </summary>
        private double calculateValue(Point pnt)
        {
            switch (this.type)
            {
                case 1:
                    return (this.Range - (this.calculatePosition(pnt) * this.Range / (this.Height - this.iconKnob.Height)));
                case 2:
                    return (this.calculatePosition(pnt) * Range / (this.Height - this.iconKnob.Height));
                case 3:
                    return (this.Range - (this.calculatePosition(pnt) * this.Range / (this.Width - this.iconKnob.Width)));
                case 4:
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Clamps to 0..Range and returns early when the value is unchanged, so repeated values do
        /// not touch the visuals.
        /// </summary>
        private void SetSliderValue(double value)
        {
            if (value < 0)
            {
                value = 0;
            }
            if (value > this.Range)
            {
                value = this.Range;
            }
            if (value == this.sliderValue)
            {
                return;
            }
            this.sliderValue = value;
            // For other types the value is stored but the visuals are left alone.
            switch (this.type)
            {
                // Type 1 puts the knob at the bottom for 0 and at the top for Range. Height 200,
                // knob 20 and value 25 give top 180 - 180 * 25 / 100 = 135, and the bar is clipped
                // from the top at that offset.
                case 1:
                    {
						int _value = (int)((this.Height - this.iconKnob.Height) - (((this.Height - this.iconKnob.Height) * value) / this.range));
                        this.iconKnob._top = _value;
                        this.iconBar._clipTop = _value;
                        return;
                    }
                // Type 2 runs the other way, so value 25 gives top 45, and the bar is clipped at
                // the bottom by that offset.
                case 2:
                    {
						var _value = (int)(((this.Height - this.iconKnob.Height) * value) / this.range);
                        this.iconKnob._top = (int)(((this.Height - this.iconKnob.Height) * value) / this.range);
                        this.iconBar._clipBottom = _value;
                        return;
                    }
                // Type 3 places the knob at offset 0 for Range and at full travel for 0. The bar
                // is clipped from the right by its width minus that offset.
                case 3:
                    {
						int _value = (int)((this.Width - this.iconKnob.Width) - (((this.Width - this.iconKnob.Width) * value) / this.range));
                        this.iconKnob._left = _value;
                        this.iconBar._clipRight = (this.iconBar._width - _value);
                        return;
                    }
            }
        }

        /// <summary>
        /// percent is a share of Range and must lie strictly between -100 and 100. Range 100 and
        /// percent 10 add 10. SetSliderValue clamps the sum, and onClick is raised even when the
        /// clamp leaves the value unchanged.
        /// </summary>
        public void Step(double percent)
        {
            if (percent > -100 && percent < 100)
            {
                var diff = this.Range / 100.0 * percent;
                this.SliderValue = this.SliderValue + diff;
                if (this.onClick != null)
                {
                    this.onClick(this.SliderValue);
                }
            }
        }

        /// <summary>
        /// Once run has created the borders, the background fills with the brush and both borders
        /// get fixed grey outlines. Before run, the brush is only stored for run to use. The bar
        /// icon is hidden whenever it exists.
        /// </summary>
        private void SetBrushBG(Brush value)
        {
            this.brushBG = value;
            if (this.borderBG != null)
            {
                this.borderBG_outside.BorderBrush = new SolidColorBrush(Color.FromArgb(255, 185, 185, 185));
                this.borderBG_outside.Visibility = Visibility.Visible;
                this.borderBG.BorderBrush = new SolidColorBrush(Color.FromArgb(255, 222, 222, 222));
                this.borderBG.Visibility = Visibility.Visible;
                this.borderBG.Background = value;
            }
            if (this.iconBar != null)
            {
                this.iconBar.Visibility = Visibility.Hidden;
            }
        }

    }
}
