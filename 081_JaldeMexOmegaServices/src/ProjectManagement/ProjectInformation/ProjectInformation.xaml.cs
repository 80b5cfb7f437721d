/*
 * Shows a form for a project's information, bound to a view model built from the given project,
 * and puts the cursor in the name box once the form is shown.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using JaldeMex.Omega.Services.ProjectManagement;

namespace JaldeMex.Omega.Services.ProjectManagement.ProjectInformation
{
    /// <summary>
    /// Interaction logic for ProjectInformation.xaml
    /// </summary>
    public partial class ProjectInformation : UserControl
    {
        private ProjectInformationViewModel viewModel;

        public ProjectInformationViewModel ViewModel { get => viewModel; set => viewModel = value; }

        public ProjectInformation(OmegaProject omegaProject)
        {
            InitializeComponent();
            ViewModel = new ProjectInformationViewModel(omegaProject);
            DataContext = ViewModel;

            // Focus is queued at Input priority because, inside the constructor, the text box is
            // not yet shown and cannot take focus.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() =>
            {
                TextBoxName.Focus();
                Keyboard.Focus(TextBoxName);
            }));
        }
    }
}
