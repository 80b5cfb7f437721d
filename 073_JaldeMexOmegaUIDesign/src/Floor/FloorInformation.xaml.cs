/*
 * Hosts the add or edit floor form. The constructor builds a FloorInformationViewModel from the
 * project path, the existing floor names and an optional floor, and makes it the DataContext. It
 * then queues keyboard focus onto the name box.
 */
using JaldeMex.Omega.Common.Controls;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace JaldeMex.Omega.UI.Design.Floor
{
    public partial class FloorInformation : UserControl
    {
        private FloorInformationViewModel viewModel;

        public FloorInformationViewModel ViewModel { get => viewModel; set => viewModel = value; }

        public FloorInformation(string currentProjectPath, IEnumerable<string> floorNames, Domains.FloorViewModel item = null)
        {
            InitializeComponent();

            ViewModel = new FloorInformationViewModel(floorNames, item, currentProjectPath);

            DataContext = ViewModel;

            // Queued at Input priority, so focus is asked for after construction, once
            // higher-priority layout and Loaded work has run.
            Dispatcher.BeginInvoke(
                DispatcherPriority.Input,
                new System.Action(() =>
                {
                    TextBoxName.Focus();
                    Keyboard.Focus(TextBoxName);
                }
            ));

            Unloaded += FloorInformation_Unloaded;
        }

        /// <summary>
        /// Drops the view model on unload, so a caller that needs ButtonResult must keep its own
        /// reference to it.
        /// </summary>
        private void FloorInformation_Unloaded(object sender, RoutedEventArgs e)
        {
            ViewModel = null;
            DataContext = null;
        }
    }
}
