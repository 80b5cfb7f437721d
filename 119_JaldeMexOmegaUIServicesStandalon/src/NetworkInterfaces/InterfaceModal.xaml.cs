/*
 * Backs a dialog that lists connection interfaces from a DisplayConnectionInterfaceManager and
 * lets the user refresh the list, add, edit or delete user-defined interfaces, then confirm or
 * cancel. The control creates the view model, sets it as DataContext and runs a 15-second timer
 * that refreshes the list whenever no refresh is already running. The view model keeps a bindable
 * copy of the manager's list and rebuilds it each time the manager raises
 * DisplayInterfacesChanged. Every add, edit and delete goes through the manager. OK saves the user
 * interfaces; both OK and Cancel record a result and raise OnButtonClicked so the hosting window
 * can read DialogResult.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using JaldeMex.Omega.Common.Controls;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Services;
using JaldeMex.Omega.Services.Resources;
using JaldeMex.Omega.Services.Standalone;
using JaldeMex.Omega.Services.Standalone.EtsManagement;
using JaldeMex.Omega.UI.Services.Standalone.Resources;
using DialogButtons = JaldeMex.Omega.Common.Controls.DialogButtons;
using DialogButtonResult = JaldeMex.Omega.Common.Controls.DialogButtonResult;

namespace JaldeMex.Omega.UI.Services.Standalone.NetworkInterfaces
{
    /// <summary>
    /// Interaction logic for InterfaceModal.xaml
    /// </summary>
    public partial class InterfaceModal
    {
        #region Attributes

        /// <summary>
        /// The views model
        /// </summary>
        internal readonly InterfaceModalViewModel interfaceModalViewModel;

        /// <summary>
        /// Ticks run on the UI dispatcher, so Timer_Elapsed can read IsBusy and start a refresh
        /// without marshalling between threads.
        /// </summary>
        private readonly DispatcherTimer dispatcherTimer;
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="InterfaceModal" /> class.
        /// </summary>
        /// <param name="modalModel">The modal model.</param>
        internal InterfaceModal(DisplayConnectionInterfaceManager modalModel)
        {
        
            // Init the windows controls
            InitializeComponent();
            // DataContext is set after InitializeComponent so the XAML bindings, including the
            // per-row Edit and Delete commands, resolve against this view model; its constructor
            // already starts the first refresh.
            interfaceModalViewModel = new InterfaceModalViewModel(modalModel);
            DataContext = interfaceModalViewModel;
            dispatcherTimer = new DispatcherTimer();
            dispatcherTimer.Tick += Timer_Elapsed;
            // The first tick comes 15 s after construction, because the initial load is done by
            // the view model's constructor.
            dispatcherTimer.Interval = new TimeSpan(0, 0, 15);
            dispatcherTimer.Start();
            // Stopping on Unloaded keeps the timer from firing refreshes once the dialog has left
            // the visual tree.
            Unloaded += ControlClosed;
        }

        private void ControlClosed(object sender, RoutedEventArgs e)
        {
            dispatcherTimer.Stop();
        }

        private void Timer_Elapsed(object sender, EventArgs e)
        {
            // Skips a tick while a refresh is still awaiting, so slow refreshes never stack up;
            // the skipped refresh waits for the next 15 s interval.
            if (interfaceModalViewModel.IsBusy)
            {
                return;
            }

            interfaceModalViewModel.RefreshInterfaces();
        }

        private void DataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Double-clicking anywhere in the grid acts like pressing OK: it saves the user
            // interfaces and reports result Ok.
            interfaceModalViewModel.OkCommand.Execute(null);
        }
        #endregion
    }

    /// <summary>
    /// Interface modal view model
    /// </summary>
    internal class InterfaceModalViewModel : NotifyPropertyChangedBase
    {
        #region Event

        /// <summary>
        /// Event fired when OK or Cancel button is clicked.
        /// </summary>
        public event EventHandler OnButtonClicked;

        #endregion

        #region Attributes

        private ICommand okCommand;
        private ICommand cancelCommand;
        private ICommand refreshCommand;
        private DialogButtonResult dialogResult;
        private bool isBusy;
        private string currentWork;
        private ObservableCollection<DisplayConnectionInterface> displayInterfaces;
        private DisplayConnectionInterface selectedInterface;
        private readonly IDialogService dialogService;
        private readonly DisplayConnectionInterfaceManager model;
        private ICommand addInterfaceCommand;
        private ICommand editInterfaceCommand;
        private ICommand deleteInterfaceCommand;

        #endregion

        #region Properties


        /// <summary>
        /// Replaced as a whole rather than edited in place; the setter's change notification makes
        /// the DataGrid rebind to the new copy.
        /// </summary>
        public ObservableCollection<DisplayConnectionInterface> DisplayInterfaces
        {
            get => displayInterfaces;
            set
            {
                if (displayInterfaces != value)
                {
                    displayInterfaces = value;
                    OnPropertyChanged(nameof(DisplayInterfaces));
                }
            }
        }

        public DisplayConnectionInterface SelectedInterface
        {
            get => selectedInterface;
            set
            {
                if (selectedInterface != value)
                {
                    selectedInterface = value;
                    OnPropertyChanged(nameof(SelectedInterface));
                }
            }
        }

        /// <summary>
        /// Read by the host after OnButtonClicked; it stays Cancel unless OkExecute ran to
        /// completion.
        /// </summary>
        public DialogButtonResult DialogResult => dialogResult;

        /// <summary>
        /// True from StartWork until StopWork; the control's timer checks it so it never starts a
        /// second refresh.
        /// </summary>
        public bool IsBusy
        {
            get => isBusy;
            set
            {
                if (isBusy != value)
                {
                    isBusy = value;
                    OnPropertyChanged(nameof(IsBusy));
                }
            }
        }

        /// <summary>
        /// Shown in the label beside Refresh; string.Empty means idle, which is what CanRefresh
        /// tests.
        /// </summary>
        public string CurrentWork
        {
            get => currentWork;
            set
            {
                if (currentWork != value)
                {
                    currentWork = value;
                    OnPropertyChanged(nameof(CurrentWork));
                }
            }
        }

        #endregion

        #region Constructor

        internal InterfaceModalViewModel(DisplayConnectionInterfaceManager model)
        {
            this.model = model;
            // Used only to ask for confirmation before a deletion.
            dialogService = DIHelper.GetRequiredService<IDialogService>() as IDialogService;

            // Default result is Cancel
            dialogResult = DialogButtonResult.Cancel;
            IsBusy = false;

            // Subscribes before taking the first snapshot, so a change raised between the two
            // steps is not missed.
            model.DisplayInterfacesChanged += Model_DisplayInterfacesChanged;
            DisplayInterfaces = new ObservableCollection<DisplayConnectionInterface>(model.DisplayInterfaces);

            // RefreshInterfaces is async void, so the constructor returns before the refresh
            // completes and the grid first shows the snapshot taken above.
            RefreshInterfaces();
        }

        private void Model_DisplayInterfacesChanged(object sender, EventArgs e)
        {
            // Each raise produces a fresh copy, so changes from refreshes, adds, edits and deletes
            // appear in the grid only when the manager raises this event.
            DisplayInterfaces = new ObservableCollection<DisplayConnectionInterface>(model.DisplayInterfaces);
        }

        #endregion

        #region Command Properties

        /// <summary>
        /// Gets the OK command.
        /// </summary>
        public ICommand OkCommand
        {
            get
            {
                return okCommand ??
                       (okCommand = new DelegateCommand(OkExecute));
            }
        }

        /// <summary>
        /// Gets the cancel command.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                return cancelCommand ?? (cancelCommand = new DelegateCommand(CancelExecute));
            }
        }

        /// <summary>
        /// Gets the refresh command.
        /// </summary>
        public ICommand RefreshCommand
        {
            get
            {
                return refreshCommand ?? (refreshCommand = new DelegateCommand(RefreshInterfaces, CanRefresh));
            }
        }

        /// <summary>
        /// Saves before setting the result, so if SaveUserInterfaces throws, dialogResult stays
        /// Cancel and OnButtonClicked is not raised.
        /// </summary>
        private void OkExecute()
        {
            // Save interfaces in the config project
            model.SaveUserInterfaces();
            dialogResult = DialogButtonResult.Ok;

            // Notify the parent view that the OK button has been clicked
            OnButtonClicked?.Invoke(this, EventArgs.Empty);
        }

        private void CancelExecute()
        {
            dialogResult = DialogButtonResult.Cancel;

            // Notify the parent view that the CANCEL button has been clicked
            OnButtonClicked?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Disables the Refresh button while a refresh runs, because StartWork puts a status text
        /// into CurrentWork until StopWork clears it.
        /// </summary>
        private bool CanRefresh()
        {
            return CurrentWork == string.Empty;
        }

        #endregion

        /// <summary>
        /// Sets the busy state, awaits the manager's refresh and then clears the state again;
        /// called by the Refresh button, the constructor and the control's timer.
        /// </summary>
        public async void RefreshInterfaces()
        {
            StartWork(Resources_Preferences.txtRefreshing);
            try
            {
                await model.RefreshInterfaces();
            }
            catch (Exception)
            {
                // A failed refresh keeps the current list; the next timer tick tries again.
            }
            finally
            {
                StopWork();
            }
        }

        private void StartWork(string state)
        {
            CurrentWork = state;
            IsBusy = true;
        }

        private void StopWork()
        {
            IsBusy = false;
            CurrentWork = string.Empty;
            // Prompts WPF to re-query command availability, so the Refresh button can re-enable
            // now that CurrentWork is empty without waiting for user input.
            CommandManager.InvalidateRequerySuggested();
        }

        public ICommand AddInterfaceCommand
        {
            get { return addInterfaceCommand ?? (addInterfaceCommand = new DelegateCommand(AddInterfaceExecute)); }
        }

        public ICommand EditInterfaceCommand
        {
            get
            {
                return editInterfaceCommand ??
                       (editInterfaceCommand = new DelegateCommand<DisplayConnectionInterface>(EditInterfaceExecute));
            }
        }

        public ICommand DeleteInterfaceCommand
        {
            get
            {
                return deleteInterfaceCommand ??
                       (deleteInterfaceCommand =
                           new DelegateCommand<DisplayConnectionInterface>(DeleteInterfaceExecute));
            }
        }

        /// <summary>
        /// Shows the add form modally. The form's view model is given the window's Close method, so
        /// it can close the window itself after setting ButtonResult.
        /// </summary>
        private void AddInterfaceExecute()
        {
            AddInterfaceControl view = new AddInterfaceControl();
            AddInterfaceViewModel viewModel = new AddInterfaceViewModel();
            ModalDialogWindow modalDialogWindow = new ModalDialogWindow(view, true,
                Resources_StandAlone.txtInterfaceAddTitle, DialogButtons.OkCancel,
                DialogIcon.None, "", "",
                true, true, false);
            view.DataContext = viewModel;

            viewModel.CloseModal = modalDialogWindow.Close;
            // Blocks until the form closes; only a non-Cancel result goes on to the manager.
            modalDialogWindow.ShowDialog(true);

            if (viewModel.ButtonResult == DialogButtonResult.Cancel)
            {
                return;
            }

            // UInt16.Parse throws if Port is not a whole number from 0 to 65535.
            model.AddInterface(viewModel.Name, viewModel.IndividualAddress, viewModel.IpAddress, viewModel.Server,
                UInt16.Parse(viewModel.Port), viewModel.UseNat);
        }

        /// <summary>
        /// Same flow as adding, but the form starts from connectionInterface's values, and it is
        /// passed back to EditInterface together with the edited fields.
        /// </summary>
        private void EditInterfaceExecute(DisplayConnectionInterface connectionInterface)
        {
            AddInterfaceControl view = new AddInterfaceControl();
            AddInterfaceViewModel viewModel = new AddInterfaceViewModel(connectionInterface);
            ModalDialogWindow modalDialogWindow = new ModalDialogWindow(view, true,
                Resources_StandAlone.txtInterfaceEditTitle, DialogButtons.OkCancel,
                DialogIcon.None, "", "",
                true, true, false);
            view.DataContext = viewModel;

            viewModel.CloseModal = modalDialogWindow.Close;
            modalDialogWindow.ShowDialog(true);

            if (viewModel.ButtonResult == DialogButtonResult.Cancel)
            {
                return;
            }

            model.EditInterface(connectionInterface, viewModel.Name, viewModel.IndividualAddress, viewModel.IpAddress,
                viewModel.Server,
                UInt16.Parse(viewModel.Port), viewModel.UseNat);
        }

        private void DeleteInterfaceExecute(DisplayConnectionInterface item)
        {
            // Only an OK answer continues; any other answer leaves the list unchanged.
            UserInputResult result = dialogService.ShowDialog(
                Resources_StandAlone.txtInterfaceDeletionConfirmation, true,
                Resources_StandAlone.txtInterfaceDeletionConfirmationTitle,
                DialogServiceButtons.OK | DialogServiceButtons.CANCEL,
                DialogServiceIcon.INFORMATION);
            if (result != UserInputResult.OK)
            {
                return;
            }

            // Only user interfaces may be removed: the grid shows Edit and Delete buttons only for
            // rows whose IsUserInterface is true, and any other item raises an exception here.
            if (!item.IsUserInterface)
            {
                throw new Exception("This should not happen, but in case, throw exception.");
            }
            
            model.RemoveInterface(item);
        }
    }
}
