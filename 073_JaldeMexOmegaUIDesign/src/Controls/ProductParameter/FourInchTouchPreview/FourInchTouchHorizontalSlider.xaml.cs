/*
 * Wraps a WPF Slider whose range and value come from a private view model that the constructor
 * sets as DataContext. Owners set the range through the MinValue and MaxValue dependency
 * properties. Their change callbacks copy the new bound into the view model and move the value to
 * the middle of the range, which the view model then clamps. The XAML binds the inner slider's
 * Minimum, Maximum, Value and Margin to that view model.
 */
namespace JaldeMex.Omega.UI.Design.Controls.ProductParameter.FourInchTouchPreview
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for FourInchTouchHorizontalSlider.xaml
    /// </summary>
    public partial class FourInchTouchHorizontalSlider : UserControl
    {
        #region MinValue DependencyProperty
        /// <summary>
        /// Defaults to 0.0. The callback runs only when the value actually changes, so setting 0.0
        /// on a new control does nothing.
        /// </summary>
        public static readonly DependencyProperty MinValueProperty =
            DependencyProperty.Register("MinValue",
                typeof(double), typeof(FourInchTouchHorizontalSlider),
                new FrameworkPropertyMetadata(0.0, OnMinValuePropertyChanged));

        public double MinValue
        {
            get { return (double)GetValue(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }

        private static void OnMinValuePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var slider = sender as FourInchTouchHorizontalSlider;
            if (slider == null)
            {
                return;
            }

            // The callback acts only while DataContext is still the slider view model. If a parent
            // replaces the DataContext, range changes are dropped.
            var viewModel = slider.DataContext as FourInchTouchHorizontalSliderViewModel;
            if (viewModel == null)
            {
                return;
            }

            viewModel.MinValue = (double)e.NewValue;
            // Recentres after each bound change. For example, Min 10 with Max 90 puts Value at (90
            // + 10) / 2 = 50.
            viewModel.Value = (viewModel.MaxValue + viewModel.MinValue) / 2.0;
        }
        #endregion // MinValue DependencyProperty

        #region MaxValue DependencyProperty
        public static readonly DependencyProperty MaxValueProperty =
            DependencyProperty.Register("MaxValue",
                typeof(double), typeof(FourInchTouchHorizontalSlider),
                new FrameworkPropertyMetadata(0.0, OnMaxValuePropertyChanged));

        public double MaxValue
        {
            get { return (double)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }

        private static void OnMaxValuePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var slider = sender as FourInchTouchHorizontalSlider;
            if (slider == null)
            {
                return;
            }

            var viewModel = slider.DataContext as FourInchTouchHorizontalSliderViewModel;
            if (viewModel == null)
            {
                return;
            }

            viewModel.MaxValue = (double)e.NewValue;
            // The same recentring as for MinValue, so whichever bound is set last decides the
            // starting value.
            viewModel.Value = (viewModel.MaxValue + viewModel.MinValue) / 2.0;
        }
        #endregion // MaxValue DependencyProperty

        private FourInchTouchHorizontalSliderViewModel _viewModel;

        public FourInchTouchHorizontalSlider()
        {
            InitializeComponent();

            _viewModel = new FourInchTouchHorizontalSliderViewModel();
            // Both bounds are still 0 here, so Value stays 0. The real starting point comes from
            // the callbacks once MinValue and MaxValue are set.
            _viewModel.Value = (_viewModel.MaxValue - _viewModel.MinValue) / 2.0;
            // The callbacks above depend on this DataContext being the slider view model.
            DataContext = _viewModel;
        }
    }
}
