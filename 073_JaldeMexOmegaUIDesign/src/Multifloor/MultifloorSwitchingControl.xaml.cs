/*
 * Floor-switching dialog: the control binds a view model listing every floor of the design except
 * the selected one, with the first of them preselected. OK and Cancel record a DialogResult and
 * then call the CloseDialog action, which the host has to set; pressing Return in the grid acts as
 * OK.
 */
using JaldeMex.Omega.Common.Toolkit;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace JaldeMex.Omega.UI.Design.Multifloor
{

    /// <summary>
    /// Interaction logic for MultifloorSwitchingControl.xaml
    /// </summary>
    public partial class MultifloorSwitchingControl : UserControl
    {
        private MultifloorSwitchingControlViewModel viewModel;

        public MultifloorSwitchingControlViewModel ViewModel
        {
            get { return viewModel; }
            set { viewModel = value; }
        }

        public MultifloorSwitchingControl(DesignViewModel item)
        {
            InitializeComponent();
            // The view model is built from the design before it becomes the DataContext, so the
            // bindings see the floor list at once.
            ViewModel = new MultifloorSwitchingControlViewModel(item);
            this.DataContext = ViewModel;
        }

        private void OnKeyDownHandler(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Return runs the same command as the OK button, with no parameter.
                ViewModel.Ok.Execute(null);
            }
        }
    }

    public class MultifloorSwitchingControlViewModel : NotifyPropertyChangedBase, ICloseDialogInvoker
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        private readonly IReadOnlyCollection<Domains.FloorViewModel> floors;
        private Domains.FloorViewModel selectedFloor;
        private ICommand ok;
        private ICommand cancel;

        public Domains.FloorViewModel SelectedFloor
        {
            get { return selectedFloor; }

            set
            {
                selectedFloor = value;
                OnPropertyChanged("SelectedFloor");
            }
        }

        public IReadOnlyCollection<Domains.FloorViewModel> Floors => floors;

        /// <summary>
        /// Each command is created on first access and reused afterwards.
        /// </summary>
        public ICommand Ok => ok ?? (ok = new DelegateCommand(OkExecute));

        public ICommand Cancel => cancel ?? (cancel = new DelegateCommand(CancelExecute));

        public DialogResult ButtonResult
        {
            get; set;
        }

        public Action CloseDialog
        {
            get;
            set;
        }

        public MultifloorSwitchingControlViewModel(DesignViewModel design)
        {
            // The current floor is excluded by reference; First throws when the design has no
            // other floor, so the dialog needs at least two floors.
            floors = design.Floors.Where(f => f != design.SelectedFloor).ToList();
            SelectedFloor = floors.First();
            // Cancel is the default, so a dialog closed without either button reports Cancel.
            ButtonResult = DialogResult.Cancel;
        }

        private void OkExecute()
        {
            // The result is set before the check, so it is already Ok when a missing CloseDialog
            // throws.
            ButtonResult = DialogResult.Ok;
            if (CloseDialog == null)
            {
                throw new NullReferenceException("CloseDialog action is null");
            }

            CloseDialog();
        }

        private void CancelExecute()
        {
            ButtonResult = DialogResult.Cancel;
            if (CloseDialog == null)
            {
                throw new NullReferenceException("CloseDialog action is null");
            }

            CloseDialog();
        }
    }
}
