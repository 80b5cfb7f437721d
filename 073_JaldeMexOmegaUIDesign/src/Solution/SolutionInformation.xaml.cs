/*
 * Code-behind for the dialog that edits a solution's name, description, category flags, thumbnail
 * and icon. The constructor binds a view model that is empty for a new solution or prefilled from
 * an existing one, then moves keyboard focus to the name box. Pressing Enter submits through the
 * view model's Ok command when the entered information is valid.
 */
using JaldeMex.Omega.UI.Design.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace JaldeMex.Omega.UI.Design.Solution
{
    /// <summary>
    /// Interaction logic for SolutionInformation.xaml
    /// </summary>
    public partial class SolutionInformation : UserControl
    {
        private SolutionInformationViewModel viewModel;

        #region Properties

        /// <summary>
        /// Gets or sets the view model.
        /// </summary>
        /// <value>
        /// The view model.
        /// </value>
        public SolutionInformationViewModel ViewModel
        {
            get { return viewModel; }
            set { viewModel = value; }
        }

        #endregion

        /// <summary>
        /// Default constructor.
        /// </summary>
        public SolutionInformation()
            : this(null)
        { }

        /// <summary>
        /// Constructor used when edition of solution select one.
        /// </summary>
        /// <param name="solution">Selected solution</param>
        public SolutionInformation(SolutionToSerialize solution)
        {
            // InitializeComponent must come first so that TextBoxName exists before focus is set.
            InitializeComponent();

            ViewModel = solution == null ? new SolutionInformationViewModel() : new SolutionInformationViewModel(solution);

            DataContext = ViewModel;

            // Focus is deferred through the dispatcher at Input priority so it runs after the
            // dialog has shown the control.
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Input,
                new System.Action(() =>
                {
                    TextBoxName.Focus();
                    Keyboard.Focus(TextBoxName);
                }));
        }

        /// <summary>
        /// Event called when a key is pressed in the solution information window.
        /// </summary>
        /// <param name="sender">Ref. of sender object.</param>
        /// <param name="e">Event's arguments.</param>
        private void OnKeyDownHandler(object sender, KeyEventArgs e)
        {
            //If "Enter" pressed with "Name" textbox and information correct.
            if (e.Key == Key.Return && ViewModel.ValidatedInfo)
            {
                // This uses the same ValidatedInfo condition that enables the OK button through
                // its binding.
                ViewModel.Ok.Execute(null);
            }
        }
    }
}
